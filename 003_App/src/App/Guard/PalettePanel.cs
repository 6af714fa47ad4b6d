/*
 * Hosts one WebView2 page per open AutoCAD drawing inside a single dockable palette, keyed by the
 * drawing's Document object, or by a sentinel object when no drawing is open. ShowPalette builds
 * the PaletteSet and its HostPanel once. ShowPanelFor then creates or reveals that drawing's
 * WebPanel, hides every other one and prunes panels whose drawing has closed; OnDocumentChanged
 * calls it on each drawing switch. The static activePanel is the shared target of PostMessage,
 * InvokeOnUi, PostStatusMessage and PostFileData. Each WebPanel starts WebView2 asynchronously on
 * Load, queues outgoing JSON until its first navigation completes, and dispatches page messages by
 * their type field, letting only the active panel act on the drawing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using LorveNex.Main;
using Localization;

namespace App.Guard;

/// <summary>
/// The AutoCAD dockable palette hosting the embedded web app inside WebView2,
/// with one instance per open drawing.
/// </summary>
internal static class PalettePanel
{
    /// <summary>
    /// Fills the palette and follows the size of its parent's client area; every WebPanel is added
    /// to it as a child.
    /// </summary>
    private sealed class HostPanel : UserControl
    {

        public HostPanel()
        {
            Dock = DockStyle.Fill;

            // Stretch to the full palette size once the control is parented into its host.
            ParentChanged += OnParentChanged;
        }



        /// <summary>
        /// Remembers whose Resize event carries parentResize, so that exact delegate can be
        /// unsubscribed when the control is reparented.
        /// </summary>
        private Control? resizeParent;
        private EventHandler? parentResize;

        private void OnParentChanged(object? sender, EventArgs e)
        {
            // Unhooks from the previous parent first, so a moved control stops resizing to its old
            // parent. On the first call both fields are still null.
            if (resizeParent != null)
            {
                resizeParent.Resize -= parentResize;
            }

            Control? parent = resizeParent = Parent;
            if (parent == null)
            {
                return;
            }

            // Sizes the control at once, because the parent's Resize may not fire until the user
            // resizes it.
            Size = parent.ClientSize;
            // The handler captures this parent and is stored, so a later reparenting can remove
            // the same delegate instance.
            parent.Resize += parentResize = delegate (object? s, EventArgs args)
            {
                try { Size = parent.ClientSize; } catch { }
            };
        }

    }



    /// <summary>
    /// Keys are Document objects or noDocumentKey, compared with the dictionary's default key
    /// equality. A panel stays here until PrunePanels finds its drawing closed.
    /// </summary>
    private static readonly Dictionary<object, WebPanel> panels =
        new Dictionary<object, WebPanel>();        // per-drawing instances
    /// <summary>
    /// palette and host are created together in ShowPalette; a null host means the palette has not
    /// been built, which OnDocumentChanged and ShowPanelFor both check.
    /// </summary>
    private static PaletteSet? palette;
    private static HostPanel? host;                 // palette host for the per-drawing panels
    private static WebPanel? activePanel;
    private static object? activeKey;               // key of the drawing the active instance serves
    /// <summary>
    /// A Dictionary rejects null keys, so this sentinel stands for the "no drawing" case.
    /// </summary>
    private static readonly object noDocumentKey = new object(); // key for "no drawing"


    internal const string HelpPageUrl = "https://site.example/syntetagmenes.html";
    internal const string VirtualHostName = "geometry.app.example";
    /// <summary>
    /// Written by page messages and by StartTracking; volatile makes every read see the latest
    /// write from any thread.
    /// </summary>
    internal static volatile bool IsPaletteShown;

    /// <summary>
    /// Returns null until ShowPanelFor has set activePanel, despite the null-forgiving operator.
    /// </summary>
    internal static IWin32Window Owner => activePanel!;
    /// <summary>
    /// A folder next to the plugin assembly; OnLoad builds the same path when it maps the local web
    /// content.
    /// </summary>
    internal static string WebDir => Path.Combine(Path.GetDirectoryName(typeof(PalettePanel).Assembly.Location)!, StringTable.GetString419());
    /// <summary>
    /// Same path that OnLoad passes to WebView2 as its user data folder.
    /// </summary>
    internal static string DataDir => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.LookupString242(), StringTable.LookupString243(), StringTable.GetString420());

    internal static void ShowPalette()
    {
        if (palette == null)
        {
            // Built only once, with a fixed Guid that identifies this palette set to AutoCAD
            // across sessions.
            palette = new PaletteSet(StringTable.GetString421(), new Guid(StringTable.GetString422()))
            {
                Style = PaletteSetStyles.ShowCloseButton | PaletteSetStyles.ShowPropertiesMenu
                         | PaletteSetStyles.ShowAutoHideButton,
                MinimumSize = new Size(380, 400),
            };
            host = new HostPanel();
            palette.Add(StringTable.LookupString111(), host);
            palette.DockEnabled = DockSides.Left | DockSides.Right;
        }

        // Each drawing gets its own instance; visibility is swapped on a drawing switch.
        ShowPanelFor(CadExporter.Doc);
        palette.Visible = true;
        // A palette under 400 px wide is widened to 460, with height at least 600; for example
        // 300x500 becomes 460x600. Any failure is ignored.
        try { if (palette.Size.Width < 400) palette.Size = new Size(460, Math.Max(palette.Size.Height, 600)); }
        catch { }

        // A floating palette always gets 560x820, overriding the widening above.
        if (palette.Dock == DockSides.None)
        {
            palette.Size = new Size(560, 820);
        }
    }

    internal static bool Visible => palette != null && palette.Visible;

    /// <summary>
    /// Does nothing when no panel is active; otherwise the panel queues the message until its page
    /// has loaded.
    /// </summary>
    internal static void PostMessage(object message)
    {
        activePanel?.SendMessage(message);
    }


    /// <summary>Runs <paramref name="action"/> on the UI thread, logging its start and end; logs any exception and reports it to the page.</summary>
    internal static void InvokeOnUi(string label, Action action)
    {
        // Wraps the action in start and end log entries. Any exception is logged and sent to the
        // page as an error message, so it never propagates to the caller.
        Action run = () =>
        {
            try
            {
                LicenseManager.SendLog(StringTable.GetString716(), label);
                action();
                LicenseManager.SendLog(StringTable.GetString717(), label);
            }
            catch (Exception ex)
            {
                Entry.Log(ex, label);
                try { activePanel?.SendMessage(new { type = StringTable.LookupString319(), msg = StringTable.GetString718() + ex.Message }); }
                catch { }
            }
        };
        // With a live window handle, BeginInvoke queues run on the UI thread and returns at once.
        // Without an active panel or handle, or if BeginInvoke throws, Entry.Later runs it
        // instead.
        try
        {
            if (activePanel != null && activePanel.IsHandleCreated)
            {
                activePanel.BeginInvoke(run);
                return;
            }

        }
        catch { }
        Entry.Later(run);
    }

    /// <summary>Brings the palette forward and posts a status message to the page.</summary>
    internal static void PostStatusMessage(string title, string text)
    {
        // Shows the palette first so that activePanel exists to receive the message.
        ShowPalette();
        activePanel?.SendMessage(new { type = StringTable.GetString423(), title, text });
    }

    internal static bool IsOpen => activePanel != null;

    /// <summary>Re-sends the current license state to every drawing's instance.</summary>
    internal static void RefreshAllPanels()
    {
        foreach (WebPanel panel in panels.Values)
        {
            // Panels whose page has not loaded queue the state; a failure in one panel does not
            // stop the others.
            try { panel.SendState(); }
            catch { }
        }
    }

    internal static bool IsActivePanel(object panel)
    {
        return ReferenceEquals(panel, activePanel);
    }

	/// <summary>
	/// Makes the palette follow the active drawing: on a drawing switch the new document
	/// is tracked and that drawing's instance is shown; a null doc means "No Drawings".
	/// </summary>
	internal static void OnDocumentChanged(Document? document)
	{
		object key = document ?? noDocumentKey;
		// Repeated notifications for the same drawing return here, so tracking and the visibility
		// swap are not redone.
		if (ReferenceEquals(key, activeKey))
		{
			return;
		}

		if (host is null)
		{
			// Records the key only so that a repeat notification returns early; ShowPalette later
			// selects the panel from CadExporter.Doc.
			activeKey = key;
			return; // palette not built yet; it opens on this drawing if asked
		}

		// Also called with null when the last drawing closes.
		try { GeoPointImporter.TrackDocument(document); }
		catch { }

		ShowPanelFor(document);
	}

	/// <summary>Shows the instance for drawing <paramref name="document"/> (null = "No Drawings"), lazily creating it inside the palette host — visibility swap, never a rebuild.</summary>
	private static void ShowPanelFor(Document? document)
	{
		if (host is null)
		{
			return;
		}

		object key = document ?? noDocumentKey;

		WebPanel? panel;
		// Created on first use. Adding it to host.Controls parents it, which triggers its sizing
		// in OnParentChanged and, once shown, its Load, where WebView2 starts.
		if (!panels.TryGetValue(key, out panel))
		{
			panel = new WebPanel();
			panels[key] = panel;
			host.Controls.Add(panel);
		}

		activeKey = key;
		activePanel = panel;

		// show ONLY this drawing's instance
		foreach (WebPanel other in panels.Values)
		{
			if (!ReferenceEquals(other, panel))
			{
				try { other.Visible = false; }
				catch { }
			}
		}

		try
		{
			panel.Visible = true;
			panel.BringToFront();
		}
		catch { }

		// reportedVisible is updated even while a panel is inactive, so the global flag takes this
		// panel's last report at once.
		IsPaletteShown = panel.reportedVisible;
		// Runs a tracking restart the page asked for while this panel was inactive.
		panel.ApplyPendingRefresh();
		// Pruning after activeKey is set keeps the panel just shown.
		PrunePanels();
	}

	/// <summary>Drops instances of drawings that are no longer open (keeps the panel light over long sessions).</summary>
	private static void PrunePanels()
	{
		try
		{
			var openDocuments = new HashSet<object>();
			// Collects the open Document objects so that panel keys can be matched against them.
			foreach (object document in Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager)
			{
				if (document != null)
				{
					openDocuments.Add(document);
				}
			}

			// Stale keys are gathered first, because removing entries while enumerating
			// panels.Keys would throw.
			var stale = new List<object>();
			foreach (object key in panels.Keys)
			{
				// The active key and the no-drawing key are never pruned.
				if (!ReferenceEquals(key, activeKey) && !ReferenceEquals(key, noDocumentKey) && !openDocuments.Contains(key))
				{
					stale.Add(key);
				}
			}

			foreach (object key in stale)
			{
				WebPanel panel = panels[key];
				// The entry leaves the dictionary even if removing or disposing the control fails
				// below.
				panels.Remove(key);
				try
				{
					host!.Controls.Remove(panel);
					panel.Dispose();
				}
				catch { }
			}
		}
		catch { }
	}


    /// <summary>Opens a URL in the system browser. Links to the site's domain are re-routed to its main origin.</summary>
    internal static void OpenUrl(string url)
    {
        // A malformed URL makes the Uri constructor throw, and then nothing opens.
        try
        {
            var uri = new Uri(url);
            // Matches by host suffix and keeps only path, query and fragment; for example
            // /docs?p=1#top is appended unchanged to the fixed origin prefix.
            if (uri.Host.EndsWith(StringTable.GetString424(), StringComparison.OrdinalIgnoreCase))
            {
                url = StringTable.GetString425() + uri.PathAndQuery + uri.Fragment;
            }

            // UseShellExecute must be true to open a URL with the system's default handler.
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
        catch { }
    }


    /// <summary>
    /// Keeps the web view on its own page: system schemes pass, other pages on the own
    /// hosts are cancelled and the start page is reloaded (at most every five seconds),
    /// and any other link opens in the system browser.
    /// </summary>
    internal static void HookNavigation(CoreWebView2 webView, string startPath, string allowedHost, Func<string> pathProvider)
    {
        // Captured by this one handler, so the five-second throttle is per web view.
        DateTime lastNavigation = DateTime.MinValue;
        webView.NavigationStarting += delegate (object? sender, CoreWebView2NavigationStartingEventArgs e)
        {
            try
            {
                var uri = new Uri(e.Uri);

                // system/blank navigations must pass through untouched
                if (uri.Scheme == StringTable.GetString719() || uri.Scheme == StringTable.GetString720() || uri.Scheme == StringTable.GetString721())
                {
                    return;
                }

                // Strips leading slashes and lowercases, so "/Index.HTML" becomes "index.html";
                // startPath must therefore be given lowercase without a leading slash.
                string path = uri.AbsolutePath.TrimStart('/').ToLowerInvariant();
                bool ownHost = uri.Host.Equals(allowedHost, StringComparison.OrdinalIgnoreCase)
                         || uri.Host.Equals(StringTable.GetString722(), StringComparison.OrdinalIgnoreCase)
                         || uri.Host.Equals(StringTable.GetString723(), StringComparison.OrdinalIgnoreCase);

                if (ownHost && path == startPath)
                {
                    return; // our own page: proceed
                }

                // Every navigation below this point is cancelled: it either reloads the start page
                // or opens outside.
                e.Cancel = true;

                // Known own paths reload the start page in place of the requested one.
                if (ownHost && (path == StringTable.LookupString54() || path == StringTable.GetString724() || path == StringTable.GetString725() || path == StringTable.GetString726() || path == StringTable.GetString727() || path == StringTable.GetString728()))
                {
                    // Reloads at most once per five seconds; a second attempt three seconds after
                    // the first is cancelled without a reload.
                    if ((DateTime.Now - lastNavigation).TotalSeconds > 5)
                    {
                        lastNavigation = DateTime.Now;
                        string pageUrl = pathProvider();
                        if (!string.IsNullOrEmpty(pageUrl))
                        {
                            // Posting defers Navigate until after this handler returns. Without a
                            // SynchronizationContext nothing is reloaded.
                            SynchronizationContext.Current?.Post(delegate (object? state)
                            {
                                try { webView.Navigate(pageUrl); }
                                catch { }
                            }, null);
                        }
                    }

                    return;
                }

                // Other hosts, and own-host paths outside the known set, open in the system
                // browser.
                OpenUrl(e.Uri);
            }
            catch { }
        };
    }

    /// <summary>Hands a saved file to the web UI.</summary>
    internal static void PostFileData(string path, byte[] data)
    {
        ShowPalette();
        // The bytes travel as Base64 inside the JSON message, together with the bare file name and
        // its folder.
        activePanel?.SendMessage(new { type = StringTable.GetString426(), name = Path.GetFileName(path), dir = Path.GetDirectoryName(path)!, data = Convert.ToBase64String(data) });
    }

    /// <summary>
    /// One embedded browser for one drawing. It shows a status label until WebView2 is ready, then
    /// exchanges JSON messages with its page.
    /// </summary>
    private sealed class WebPanel : UserControl
    {
        /// <summary>
        /// Set only in OnNavigationCompleted; until then SendMessage queues instead of posting.
        /// </summary>
        private bool pageLoaded;
        internal bool reportedVisible;                      // visibility last reported by the page
        /// <summary>
        /// Set by an inactive panel when the page asks for tracking, and consumed by
        /// ApplyPendingRefresh.
        /// </summary>
        private bool reopenPending;               // restart tracking once this instance becomes active
        /// <summary>
        /// Shared by all panels, so every instance uses one environment and data folder. It is
        /// recreated only if the earlier attempt faulted.
        /// </summary>
        private static Task<CoreWebView2Environment>? environmentTask;

        /// <summary>
        /// Scale the page's zoom with the palette width so the narrow layout
        /// fits at any panel size.
        /// </summary>
        private void FitZoom()
        {
            try
            {
                if (webView.CoreWebView2 is null)
                {
                    return;
                }

                // Converts device pixels to CSS pixels and scales against a 440 px layout, clamped
                // to 0.55–1. For example 495 px at 144 DPI is 330 CSS px, giving zoom 0.75.
                double scale = DeviceDpi / 96.0;
                double width = ClientSize.Width / Math.Max(1.0, scale); // CSS px

                double zoom = Math.Max(0.55, Math.Min(1.0, width / 440.0));
                // Changes of 0.02 or less are skipped, avoiding a relayout on tiny resizes.
                if (Math.Abs(webView.ZoomFactor - zoom) > 0.02)
                {
                    webView.ZoomFactor = zoom;
                }
            }
            catch { }
        }

        /// <summary>Runs a tracking restart that was deferred while this instance was inactive.</summary>
        internal void ApplyPendingRefresh()
        {
            if (reopenPending)
            {
                // Clears the flag before restarting, so each request causes one restart.
                reopenPending = false;
                StartTracking();
            }
        }

        /// <summary>Resets the reported state and restarts tracking of the current drawing.</summary>
        private void StartTracking()
        {
            // Resets both the panel's and the global visibility before resending state. On the UI
            // thread it then either runs a command, when closed polylines exist, or tracks the
            // current drawing.
            reportedVisible = false;
            IsPaletteShown = false;
            SendState();

            InvokeOnUi(StringTable.GetString691(), delegate
            {
                if (CadExporter.HasClosedPolylines())
                {
                    Entry.Cmd(StringTable.LookupString305());
                    return;
                }

                GeoPointImporter.TrackDocument(CadExporter.Doc);
            });
        }

        /// <summary>
        /// Added to Controls only after the environment is ready; until then statusLabel fills the
        /// panel.
        /// </summary>
        private readonly WebView2 webView = new WebView2 { Dock = DockStyle.Fill };
        private readonly Label statusLabel = new Label
        {
            Dock = DockStyle.Fill,
            TextAlign = ContentAlignment.MiddleCenter,
            Font = new Font(StringTable.GetString405(), 11),
            Text = StringTable.GetString692()
        };
        /// <summary>
        /// Serialized JSON waiting for the page, flushed in order by OnNavigationCompleted.
        /// </summary>
        private List<string> pendingMessages = new();

        public WebPanel()
        {
            Dock = DockStyle.Fill;
            ParentChanged += OnParentChanged;
            Controls.Add(statusLabel);
            Load += OnLoad;
        }

        /// <summary>
        /// async void with its own catch, so failures go back to the page as ok false. A null
        /// location also gives ok false.
        /// </summary>
        private async void SendAccountInfo()
        {
            try
            {
                var (location, detail) = await GeoService.LocateAsync();
                SendMessage(new { type = StringTable.GetText769(), ok = location != null, location, detail });
            }
            catch (Exception ex)
            {
                SendMessage(new { type = StringTable.GetText769(), ok = false, msg = ex.Message });
            }
        }

        private static void OpenLink(string url)
        {
            OpenUrl(url);
        }

        internal void SendMessage(object message)
        {
            string json = JsonSerializer.Serialize(message);
            if (pageLoaded && webView.CoreWebView2 is not null)
            {
                webView.CoreWebView2.PostWebMessageAsJson(json);
            }
            else
            {
                pendingMessages.Add(json); // delivered once the page has loaded
            }
        }

        internal void SendState()
        {
            // Days are sent only for an active license with an expiry date; for an inactive
            // license days, email and trial are all null.
            LicenseManager.LicenseInfo license = LicenseManager.currentLicense;
            SendMessage(new
            {
                type = StringTable.GetString693(),
                ver = 1,
                proto = 1,
                plat = Entry.Plat,
                platLabel = Entry.PlatLabel,
                buildVersion = Entry.Version,
                buildDate = Entry.VerDate,
                lic = new { ok = license.IsActive, msg = license.StatusMessage, days = license.IsActive && license.ExpiresAt.HasValue ? LicenseManager.DaysLeft : (int?)null, email = license.IsActive ? license.Payload : null, trial = license.IsActive ? license.Signature : null }
            });
        }

        private void OnWebMessageReceived(object? sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            try
            {
                using var document = JsonDocument.Parse(e.WebMessageAsJson);
                JsonElement root = document.RootElement;
                // A message without a type field falls back to a fixed default type.
                string? type = root.TryGetProperty(StringTable.GetString673(), out JsonElement typeElement) ? typeElement.GetString() : StringTable.LookupString54();

                // record the page's stage in the log
                if (type != StringTable.GetString694() && type != StringTable.GetString695())
                {
                    try { LicenseManager.SendLog(StringTable.GetString634(), type); }
                    catch { }
                }

                bool isActive = IsActivePanel(this);

                // The reported visibility is kept even by an inactive instance.
                if (type == StringTable.GetString694())
                {
                    // Only a JSON true counts as visible; a missing or non-boolean value means
                    // hidden.
                    reportedVisible = root.TryGetProperty(StringTable.GetString696(), out JsonElement visible) && visible.ValueKind == JsonValueKind.True;
                    if (isActive)
                    {
                        IsPaletteShown = reportedVisible;
                    }

                    return;
                }

                // Answered by any panel, active or not, since it does not touch the drawing.
                if (type == StringTable.GetString695())
                {
                    SendAccountInfo();
                    return;
                }

                // Only the active instance may act on the drawing; an inactive one only
                // remembers a tracking restart for when it becomes active.
                if (!isActive)
                {
                    if (type == StringTable.GetString674())
                    {
                        reopenPending = true;
                    }

                    return;
                }

                if (type == StringTable.GetString674())
                {
                    StartTracking();
                }
                else if (type == StringTable.GetString697())
                {
                    // Joins a prefix, the first field, a separator and the second field, then
                    // uppercases the whole; a missing field uses the default string, and a JSON
                    // null adds nothing.
                    string command = (StringTable.LookupString322()
                        + (root.TryGetProperty(StringTable.LookupString274(), out JsonElement first) ? first.GetString() : StringTable.LookupString54())
                        + StringTable.GetString702()
                        + (root.TryGetProperty(StringTable.GetString626(), out JsonElement second) ? second.GetString() : StringTable.LookupString54())).ToUpperInvariant();
                    InvokeOnUi(StringTable.GetString703(), delegate { Entry.Cmd(command); });
                }
                else if (type == StringTable.GetString698())
                {
                    InvokeOnUi(StringTable.GetString703(), delegate { Entry.Cmd(StringTable.LookupString303()); });
                }
                else if (type == StringTable.LookupString317())
                {
                    CadExporter.WriteToEditor(StringTable.GetString704());
                    InvokeOnUi(StringTable.GetString705(), delegate { Entry.Cmd(StringTable.LookupString301()); });
                }
                else if (type == StringTable.GetString699())
                {
                    InvokeOnUi(StringTable.GetString706(), delegate { Entry.Cmd(StringTable.LookupString311()); });
                }
                else if (type == StringTable.GetString700())
                {
                    InvokeOnUi(StringTable.GetString707(), RunPolylineCheck);
                }
                else if (type == StringTable.GetString599())
                {
                    // Runs directly, without InvokeOnUi's logging and error reporting.
                    Entry.Cmd(StringTable.LookupString270());
                }
                else if (type == StringTable.GetString677())
                {
                    InvokeOnUi(StringTable.GetString681(), delegate { Entry.Cmd(StringTable.LookupString296()); });
                }
                else if (type == StringTable.GetString678())
                {
                    InvokeOnUi(StringTable.GetString682(), delegate { Entry.Cmd(StringTable.LookupString297()); });
                }
                else if (type == StringTable.GetString676())
                {
                    // GetProperty throws when the field is absent; the outer catch logs it.
                    JsonElement link = root.GetProperty(StringTable.GetString680());
                    OpenLink(link.GetString()!);
                }
                else if (type == StringTable.GetString701())
                {
                    JsonElement value = root.GetProperty(StringTable.GetString683());
                    // GetFileName drops any directory part, so the file lands in the chosen
                    // folder; a null name uses a default.
                    string fileName = Path.GetFileName(value.GetString() ?? StringTable.GetString708());
                    string? folder = root.TryGetProperty(StringTable.GetString709(), out JsonElement dirElement) ? dirElement.GetString() : null;
                    // An empty or non-existent folder falls back to My Documents.
                    if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                    {
                        folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    }

                    string path = Path.Combine(folder, fileName);
                    value = root.GetProperty(StringTable.GetString710());
                    // Overwrites any existing file. Invalid Base64 throws and is logged by the
                    // outer catch.
                    File.WriteAllBytes(path, Convert.FromBase64String(value.GetString()!));
                    CadExporter.WriteToEditor(StringTable.GetString711() + path);
                    // explorer.exe with /select opens the folder with the saved file highlighted.
                    try { Process.Start(new ProcessStartInfo("explorer.exe", "/select,\"" + path + "\"")); }
                    catch { }
                }
                else if (type == StringTable.GetString679())
                {
                    // Without an active license a command runs in place of the import.
                    if (!LicenseManager.currentLicense.IsActive)
                    {
                        Entry.Cmd(StringTable.LookupString270());
                    }
                    else
                    {
                        // auto is true only for a JSON true. It suppresses editor output, but the
                        // result and the pending flag are still sent back.
                        bool auto = root.TryGetProperty(StringTable.LookupString109(), out JsonElement autoElement) && autoElement.ValueKind == JsonValueKind.True;
                        JsonElement text = root.GetProperty(StringTable.GetString423());
                        string result = CadExporter.ImportDxfText(text.GetString()!, root.TryGetProperty(StringTable.GetString683(), out JsonElement nameElement) ? nameElement.GetString() : null, auto, false);
                        if (!auto)
                        {
                            CadExporter.WriteToEditor(result);
                        }

                        SendMessage(new
                        {
                            type = StringTable.LookupString313(), msg = result, pending = CadExporter.HasPending, auto
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Entry.Log(ex, StringTable.GetString712());
            }
        }

        private Control? resizeParent;
        private EventHandler? parentResize;

        /// <summary>
        /// Same reparenting logic as HostPanel, except that each parent resize also refits the
        /// zoom.
        /// </summary>
        private void OnParentChanged(object? sender, EventArgs e)
        {
            if (resizeParent != null)
            {
                resizeParent.Resize -= parentResize;
            }

            Control? parent = resizeParent = Parent;
            if (parent == null)
            {
                return;
            }

            Size = parent.ClientSize;
            parent.Resize += parentResize = delegate (object? s, EventArgs args)
            {
                try { Size = parent.ClientSize; FitZoom(); }
                catch { }
            };
        }

        private async void OnLoad(object? sender, EventArgs e)
        {
            // Installs a Windows Forms context when missing, so awaits resume on the UI thread and
            // HookNavigation's Post has a target.
            if (SynchronizationContext.Current == null)
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            }

            try
            {
                string dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                          StringTable.LookupString242(), StringTable.LookupString243(), StringTable.GetString420());
                string baseDir = Path.GetDirectoryName(typeof(PalettePanel).Assembly.Location)!;

                // Point the loader at the first bundled WebView2 loader folder found.
                foreach (string folder in new[] { Path.Combine(StringTable.GetText752(), StringTable.GetText753(), StringTable.GetText754()), StringTable.GetText755(), StringTable.LookupString54() })
                {
                    if (File.Exists(Path.Combine(baseDir, folder, StringTable.GetText756())))
                    {
                        try { CoreWebView2Environment.SetLoaderDllFolderPath(Path.Combine(baseDir, folder)); break; }
                        catch { break; }
                    }
                }

                SecurityGuard.ClearSuspiciousVariables();

                if (environmentTask is null || environmentTask.IsFaulted)
                {
                    environmentTask = CoreWebView2Environment.CreateAsync(null, dataDir, null);
                }

                CoreWebView2Environment environment = await environmentTask;
                Controls.Add(webView);
                webView.BringToFront();
                // Attaches this control to the shared environment; every CoreWebView2 access below
                // depends on it.
                await webView.EnsureCoreWebView2Async(environment);

                webView.CoreWebView2.Settings.AreDevToolsEnabled = false;
                try { webView.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false; }
                catch { }

                webView.CoreWebView2.WebMessageReceived += OnWebMessageReceived;

                // links open in the system browser
                webView.CoreWebView2.NewWindowRequested += delegate (object? s, CoreWebView2NewWindowRequestedEventArgs args)
                {
                    args.Handled = true;
                    OpenLink(args.Uri);
                };

                // auto-fit the narrow UI whenever the palette is resized (incl. its current size at load)
                Resize += OnResized;

                FitZoom();

                HookNavigationCompleted();

                // The default start URL is replaced by the virtual-host URL only when the local
                // web folder contains the start page and the mapping succeeds.
                string startUrl = StringTable.GetText764();
                string webDir = Path.Combine(baseDir, StringTable.GetString419());
                if (File.Exists(Path.Combine(webDir, StringTable.GetText765())))
                {
                    try
                    {
                        webView.CoreWebView2.SetVirtualHostNameToFolderMapping(
                            StringTable.GetText766(), webDir, CoreWebView2HostResourceAccessKind.Allow);
                        startUrl = StringTable.GetText767();
                    }
                    catch { }
                }

                // Appends the platform and version to the start URL; HookNavigation's reloads use
                // this same string.
                string url = startUrl + StringTable.GetText761() + Entry.Plat + StringTable.GetText762() + Entry.Version;
                HookNavigation(webView.CoreWebView2, StringTable.GetText765(), StringTable.GetText766(),
                    delegate { return url; });
                webView.Source = new Uri(url);
                // Reached only on success; on any failure the label stays and shows the error text
                // instead.
                statusLabel.Visible = false;
            }
            catch (Exception ex)
            {
                statusLabel.Text = StringTable.GetText768() + ex.Message + StringTable.LookupString254();
            }
        }

        private void HookNavigationCompleted()
        {
            // Diagnostics: record whether the page committed.
            webView.CoreWebView2.NavigationCompleted += OnNavigationCompleted;
        }

        private void OnResized(object? sender, EventArgs e)
        {
            FitZoom();
        }

        private void OnNavigationCompleted(object? sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            try
            {
                LicenseManager.SendLog(StringTable.GetString713(), e.IsSuccess.ToString() + StringTable.LookupString263() + e.WebErrorStatus.ToString() + StringTable.LookupString263() + webView.Source?.ToString());
            }
            catch { }


            // Set even when the navigation failed. Every completed navigation, including reloads,
            // resends state before flushing queued messages in order.
            pageLoaded = true;
            FitZoom();
            SendState();
            foreach (string message in pendingMessages)
            {
                webView.CoreWebView2.PostWebMessageAsJson(message);
            }

            // Cleared after the flush, so each queued message is sent once.
            pendingMessages.Clear();
        }

        private void RunPolylineCheck()
        {
            // Runs a command when closed polylines exist; otherwise writes a notice to the editor
            // and reports it to the page.
            if (CadExporter.HasClosedPolylines())
            {
                Entry.Cmd(StringTable.LookupString305());
                return;
            }

            CadExporter.WriteToEditor(StringTable.GetString714());
            SendMessage(new
            {
                type = StringTable.LookupString319(),
                msg = StringTable.GetString715()
            });
        }
    }
}
