/*
 * Hosts a docked AutoCAD palette that holds a WebView2 page and passes JSON messages between that
 * page and the open drawing. The first call to Show builds the palette set and its panel. Each
 * call to Show then sizes the palette and, once the page has loaded, pushes the current drawing.
 * SendDrawing exports the active document as DXF on the UI thread and posts it base64-encoded, or
 * posts an error-type message if that fails. The panel holds outgoing JSON until a navigation
 * completes and routes incoming messages by their type field: resend the drawing, open a link, run
 * a command or import DXF text.
 */
using System.Text.Json;
using Localization;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using UserControl = System.Windows.Forms.UserControl;

#pragma warning disable IDE0059, IDE0220
namespace App.Guard {
    internal static class PaletteHost {
        internal const string PageUrl = "https://app.example/kalypsi.html";
        internal const string HostName = "palette.app.example";

        /// <summary>
        /// Shared by Show and PostMessage, and both stay null until the first Show. Because
        /// PostMessage uses a null-conditional call, payloads sent before then are dropped.
        /// </summary>
        static Autodesk.AutoCAD.Windows.PaletteSet ps;
        static WebViewPanel panel;

        internal static void Show() {
            // Built only on the first call; every later call reuses the same palette set and
            // panel.
            if (ps is null) {
                ps = new(StringTable.GetString415(), new(StringTable.GetString416())) {
                    Style = Autodesk.AutoCAD.Windows.PaletteSetStyles.ShowPropertiesMenu |
                        Autodesk.AutoCAD.Windows.PaletteSetStyles.ShowAutoHideButton |
                        Autodesk.AutoCAD.Windows.PaletteSetStyles.ShowCloseButton,
                    MinimumSize = new(420, 420),
                };
                panel = new();
                ps.Add(StringTable.GetString417(), panel);
                ps.DockEnabled = Autodesk.AutoCAD.Windows.DockSides.Left |
                    Autodesk.AutoCAD.Windows.DockSides.Right;
            }
            ps.Visible = true;
            // Widens a narrow palette to 760 and keeps its height at least 700. For example,
            // 500x600 becomes 760x700 and 500x900 becomes 760x900. Any exception from the resize
            // is swallowed.
            try { if (ps.Size.Width < 560) ps.Size = new(760, Math.Max(ps.Size.Height, 700)); }
            catch { }
            // A floating palette is then set to 980x860, which overrides the widening above.
            if (ps.Dock == Autodesk.AutoCAD.Windows.DockSides.None) ps.Size = new(980, 860);
            // Before the page has loaded, nothing is pushed here; the page can ask for the drawing
            // later through a message.
            if (panel is not null && panel.PageReady) SendDrawing();
        }

        internal static void PostMessage(object payload) => panel?.Send(payload);

        /// <summary>
        /// The export runs through PalettePanel.InvokeOnUi. With no document it posts an error-type
        /// message; if the export fails it writes the error to the editor and also posts it.
        /// </summary>
        internal static void SendDrawing() => PalettePanel.InvokeOnUi(StringTable.GetString418(), static () => {
            var doc = CadExporter.Doc;
            if (doc is null) { PostMessage(new { type = StringTable.LookupString319(), text = StringTable.GetString687() }); return; }
            byte[] dxf = CadExporter.ExportDxfBytes(out string err);
            if (dxf is null) { CadExporter.WriteToEditor(StringTable.GetString688() + err); PostMessage(new { type = StringTable.LookupString319(), text = err }); return; }
            // Takes the file name without its extension and adds a suffix; a fallback string
            // stands in when Name is null.
            string name = Path.GetFileNameWithoutExtension(doc.Name ?? StringTable.LookupString275()) + StringTable.LookupString105();
            // Integer division reports whole kilobytes, so 5000 bytes shows as 4.
            CadExporter.WriteToEditor(StringTable.GetString689() + (dxf.Length / 1024) + StringTable.GetString690());
            // The bytes are sent as base64 so they fit in a JSON string.
            PostMessage(new { type = StringTable.GetString423(), name, dwg = Convert.ToBase64String(dxf) });
        });

        private sealed class WebViewPanel : UserControl {
            /// <summary>
            /// Set to true by OnNavigationCompleted and not cleared anywhere in this class.
            /// </summary>
            internal bool PageReady;

            /// <summary>
            /// Turns the control width into CSS pixels on a 96 DPI base and sets zoom to width/900,
            /// kept between 0.6 and 1.0. For example, 1080 px at 144 DPI gives scale 1.5, 720 CSS
            /// px and zoom 0.8. Changes smaller than 0.02 are skipped.
            /// </summary>
            private void UpdateZoom() {
                try {
                    if (webView.CoreWebView2 is null) return;
                    double scale = DeviceDpi / 96.0;
                    double cssWidth = ClientSize.Width / Math.Max(1, scale);
                    double want = Math.Max(.6, Math.Min(1.0, cssWidth / 900.0));
                    if (Math.Abs(webView.ZoomFactor - want) > .02) webView.ZoomFactor = want;
                } catch { /* zoom is cosmetic */ }
            }

            private readonly WebView2 webView = new() { Dock = System.Windows.Forms.DockStyle.Fill };
            private readonly System.Windows.Forms.Label statusLabel = new() { Dock = System.Windows.Forms.DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Font = new(StringTable.GetString405(), 11), Text = StringTable.GetString672() };
            private readonly List<string> pending = []; // messages sent before the page has finished loading
            /// <summary>
            /// Only the status label is added here; OnLoad adds the web view later and hides the
            /// label.
            /// </summary>
            public WebViewPanel() {
                Dock = System.Windows.Forms.DockStyle.Fill;
                ParentChanged += OnParentChanged;
                Controls.Add(statusLabel);
                Load += OnLoad;
            }

            static void OpenExternal(string url) => PalettePanel.OpenUrl(url);

            /// <summary>
            /// Serializes right away, so queued entries are fixed strings that
            /// OnNavigationCompleted sends in the order they arrived.
            /// </summary>
            internal void Send(object payload) {
                string json = JsonSerializer.Serialize(payload);
                if (PageReady && webView.CoreWebView2 is not null) webView.CoreWebView2.PostWebMessageAsJson(json);
                else pending.Add(json);
            }

            /// <summary>
            /// A message with no type property gets a fallback type. A missing required property
            /// makes GetProperty throw, and every exception is logged instead of passed on.
            /// </summary>
            private void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e) {
                try {
                    using JsonDocument document = JsonDocument.Parse(e.WebMessageAsJson);
                    JsonElement root = document.RootElement;
                    string type = root.TryGetProperty(StringTable.GetString673(), out var typeElement) ? typeElement.GetString() : StringTable.LookupString54();
                    if (type == StringTable.GetString674() || type == StringTable.GetString675()) {
                        SendDrawing();
                    } else if (type == StringTable.GetString676()) {
                        OpenExternal(root.GetProperty(StringTable.GetString680()).GetString());
                    } else if (type == StringTable.GetString677()) {
                        PalettePanel.InvokeOnUi(StringTable.GetString681(), static () => LorveNex.Main.Entry.Cmd(StringTable.LookupString296()));
                    } else if (type == StringTable.GetString678()) {
                        PalettePanel.InvokeOnUi(StringTable.GetString682(), static () => LorveNex.Main.Entry.Cmd(StringTable.LookupString297()));
                    } else if (type == StringTable.GetString679()) {
                        string dxfText = root.GetProperty(StringTable.GetString423()).GetString();
                        string sourceName = root.TryGetProperty(StringTable.GetString683(), out var nameElement) ? nameElement.GetString() : StringTable.GetString415();
                        // True only when the property is the JSON literal true; a missing property
                        // or any other value gives false.
                        bool sideBySide = root.TryGetProperty(StringTable.GetString684(), out var sideElement) && sideElement.ValueKind == JsonValueKind.True;
                        // The import runs on the UI thread, and its result message, including
                        // CadExporter.HasPending, goes back to the page through Send.
                        PalettePanel.InvokeOnUi(StringTable.GetString685(), () => {
                            string msg = CadExporter.ImportDxfText(dxfText, sourceName, false, sideBySide);
                            CadExporter.WriteToEditor(msg);
                            Send(new { type = StringTable.LookupString313(), text = msg, pending = CadExporter.HasPending });
                        });
                    }
                } catch (Exception ex) { LorveNex.Main.Entry.Log(ex, StringTable.GetString686()); }
            }

            private System.Windows.Forms.Control resizeParent;
            private EventHandler parentResize;

            /// <summary>
            /// Detaches the handler from the previous parent first so that a reparented panel
            /// doesn't keep resizing with its old parent.
            /// </summary>
            private void OnParentChanged(object sender, EventArgs e) {
                if (resizeParent is not null) resizeParent.Resize -= parentResize;
                resizeParent = Parent;
                if (Parent is not { } parent) return;
                Size = parent.ClientSize;
                parent.Resize += parentResize = (_, _) => {
                    try { Size = parent.ClientSize; UpdateZoom(); } catch { }
                };
            }

            /// <summary>
            /// Being async void, any exception ends up in the status label. The steps run in order:
            /// pick a loader folder, create the environment with a per-user data folder, set up the
            /// core, configure it, then navigate.
            /// </summary>
            private async void OnLoad(object sender, EventArgs e) {
                try {
                    string dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.LookupString242(), StringTable.GetText751(), StringTable.GetString420());
                    string pluginDir = Path.GetDirectoryName(typeof(PaletteHost).Assembly.Location)!;

                    // Checks three candidate subfolders of the plugin folder for a file. The first
                    // match sets the WebView2 loader folder and ends the search.
                    foreach (string sub in new[] { Path.Combine(StringTable.GetText752(), StringTable.GetText753(), StringTable.GetText754()), StringTable.GetText755(), StringTable.LookupString54() })
                        if (File.Exists(Path.Combine(pluginDir, sub, StringTable.GetText756()))) { try { CoreWebView2Environment.SetLoaderDllFolderPath(Path.Combine(pluginDir, sub)); } catch { } break; }

                    SecurityGuard.ClearSuspiciousVariables();
                    // The environment is created only after SecurityGuard.ClearSuspiciousVariables
                    // has run.
                    CoreWebView2Environment env = await CoreWebView2Environment.CreateAsync(null, dataDir);
                    Controls.Add(webView);
                    webView.BringToFront();
                    await webView.EnsureCoreWebView2Async(env);

                    webView.CoreWebView2.Settings.AreDevToolsEnabled = false;
                    try { webView.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false; } catch { }
                    webView.CoreWebView2.WebMessageReceived += OnWebMessageReceived;
                    // Pop-up windows are cancelled and their address is opened through
                    // PalettePanel.OpenUrl instead.
                    webView.CoreWebView2.NewWindowRequested += static (_, e) => { e.Handled = true; OpenExternal(e.Uri); };
                    // downloads go to the user's Documents folder
                    try { webView.CoreWebView2.Profile.DefaultDownloadFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments); } catch { }
                    Resize += (_, _) => UpdateZoom();
                    UpdateZoom();
                    // Subscribed before Source is set, so the first completion can't be missed.
                    webView.CoreWebView2.NavigationCompleted += OnNavigationCompleted;

                    string url = StringTable.GetText757();
                    string www = Path.Combine(pluginDir, StringTable.GetString419());
                    // If the local page file exists, the folder is mapped to a virtual host name.
                    // If the mapping throws, url keeps its default value.
                    bool local = File.Exists(Path.Combine(www, StringTable.GetText758()));
                    if (local) {
                        try {
                            webView.CoreWebView2.SetVirtualHostNameToFolderMapping(StringTable.GetText759(), www, CoreWebView2HostResourceAccessKind.Allow);
                            url = StringTable.GetText760();
                        } catch { }
                    }
                    // Adds LorveNex.Main.Entry.Plat and Version to the URL.
                    string pageUrl = url + StringTable.GetText761() + LorveNex.Main.Entry.Plat + StringTable.GetText762() + LorveNex.Main.Entry.Version;
                    PalettePanel.HookNavigation(webView.CoreWebView2, StringTable.GetText758(), StringTable.GetText759(), () => pageUrl);
                    webView.Source = new Uri(pageUrl);
                    // The label is hidden as soon as navigation starts, not when it completes.
                    statusLabel.Visible = false;
                } catch (Exception ex) { statusLabel.Text = StringTable.GetText763() + ex.Message + StringTable.LookupString254(); }
            }

            /// <summary>
            /// Runs after every navigation. The queue is emptied the first time and stays empty
            /// after that, because Send posts directly once PageReady is true.
            /// </summary>
            private void OnNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e) {
                PageReady = true;
                UpdateZoom();
                foreach (string json in pending) webView.CoreWebView2.PostWebMessageAsJson(json);
                pending.Clear();
            }
        }
    }
}
