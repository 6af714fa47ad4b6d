/*
 * A modal options dialog for importing a parsed table. It shows the file name, the record count,
 * the header, the first eight records in a list, an optional map preview in a WebView2 control,
 * and any parse warnings. It also offers a text-height field and three check boxes. The caller's
 * settings object supplies the starting values and is changed only when the dialog closes with OK.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using Localization;

namespace App.Guard
{
    internal sealed class ExportOptionsDialog : Form
    {
        /// <summary>
        /// Stays null if the page file is missing or setup throws before the control is created;
        /// the Load handler uses it later.
        /// </summary>
        WebView2 previewView;
        /// <summary>
        /// Adds the browser control to p and serializes the preview data right away. Browser setup
        /// waits until the form's Load event. Every failure is swallowed, so the dialog still opens
        /// with just the list.
        /// </summary>
        void LoadPreview(TableLayoutPanel p, TableParser.ParseResult preview)
        {
            try
            { // optional interactive map; without the page the list still works
                if (!File.Exists(Path.Combine(PalettePanel.WebDir, StringTable.GetString464()))) return;
                previewView = new WebView2 { Width = 620, Height = 300, Margin = new Padding(0, 0, 0, 8) };
                p.Controls.Add(previewView);
                // Sends at most the first 3000 records, e.g. 5000 parsed become 3000. Null labels
                // get the placeholder string, and both values are rounded to three decimals, so
                // 12.34567 becomes 12.346.
                object[][] rows = preview.Records.Take(3000).Select(row => new object[] { row.Label ?? StringTable.LookupString54(), Math.Round(row.FirstValue, 3), Math.Round(row.SecondValue, 3) }).ToArray();
                string previewJson = JsonSerializer.Serialize(new { kmlUrl = StringTable.GetString465(), rows });
                Load += async (_, _) =>
                {
                    try
                    {
                        // Installs a WinForms context when none is present so the awaits below
                        // resume on the UI thread, which WebView2 calls require.
                        if (SynchronizationContext.Current == null)
                            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                        // The null first argument selects the default browser runtime; DataDir
                        // serves as the user data folder.
                        var environment = await CoreWebView2Environment.CreateAsync(null, PalettePanel.DataDir);
                        await previewView.EnsureCoreWebView2Async(environment);
                        previewView.CoreWebView2.Settings.AreDevToolsEnabled = false;
                        // A failure of this one setting is ignored so the rest of setup continues.
                        try { previewView.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false; } catch { }
                        // Marking every new-window request handled stops the page from opening
                        // pop-up windows.
                        previewView.CoreWebView2.NewWindowRequested += (_, e) => e.Handled = true;
                        // Serves files from WebDir under a virtual host name so the page loads
                        // from local disk.
                        previewView.CoreWebView2.SetVirtualHostNameToFolderMapping(StringTable.GetText766(), PalettePanel.WebDir, CoreWebView2HostResourceAccessKind.Allow);
                        // Posts the JSON after each completed navigation, so a reload receives the
                        // rows again. It is subscribed before Source is set so the first
                        // navigation is not missed.
                        previewView.CoreWebView2.NavigationCompleted += (_, e) =>
                        {
                            try { previewView.CoreWebView2.PostWebMessageAsJson(previewJson); } catch { }
                        };
                        previewView.Source = new Uri(StringTable.GetText770());
                    }
                    catch { try { previewView.Visible = false; } catch { } }
                };
            }
            catch { }
        }

        /// <summary>
        /// Builds the whole layout here. Controls are added top to bottom into one column, so the
        /// order of Add calls is the visual order.
        /// </summary>
        public ExportOptionsDialog(string fileName, TableParser.ParseResult preview, GeoPointImporter.ImportOptions settings)
        {
            Text = StringTable.GetString466();
            Font = new System.Drawing.Font(StringTable.GetString405(), 11);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            AutoScaleMode = AutoScaleMode.Dpi;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(14), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            Controls.Add(layout);
            // A height of 0 in MaximumSize leaves height unbounded, so long text wraps at 620
            // pixels and grows downward.
            Func<string, bool, Label> mkLabel = (text, bold) => new Label { Text = text, AutoSize = true, MaximumSize = new System.Drawing.Size(620, 0), Margin = new Padding(0, 2, 0, 6), Font = bold ? new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) : Font };
            layout.Controls.Add(mkLabel(fileName + StringTable.LookupString118() + preview.Records.Count + StringTable.GetString467(), true));
            layout.Controls.Add(mkLabel(StringTable.GetString468() + preview.Header, false));
            var list = new ListView { View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true, HeaderStyle = ColumnHeaderStyle.Nonclickable, Width = 620, Height = 180, Margin = new Padding(0, 4, 0, 8) };
            // Widths are picked by matching header text: the last header gets 100, the first 130
            // and the rest 120.
            foreach (string h in new[] { StringTable.GetString469(), StringTable.GetString470(), StringTable.GetString471(), StringTable.GetString472(), StringTable.GetString473() })
                list.Columns.Add(h, h == StringTable.GetString473() ? 100 : h == StringTable.GetString469() ? 130 : 120);
            // Only eight rows are listed. Numbers use the invariant culture, and a missing third
            // value or null tag shows the placeholder.
            foreach (TableParser.ParsedRecord row in preview.Records.Take(8))
                list.Items.Add(new ListViewItem(new[] { row.Label, row.FirstValue.ToString(StringTable.LookupString92(), System.Globalization.CultureInfo.InvariantCulture), row.SecondValue.ToString(StringTable.LookupString92(), System.Globalization.CultureInfo.InvariantCulture), row.ThirdValue.HasValue ? row.ThirdValue.Value.ToString(StringTable.GetString447(), System.Globalization.CultureInfo.InvariantCulture) : StringTable.LookupString54(), row.Tag ?? StringTable.LookupString54() }));
            layout.Controls.Add(list);
            // Called after the list is added, so the map sits below it.
            LoadPreview(layout, preview);
            foreach (string w in preview.Warnings) { var wl = mkLabel(StringTable.GetString474() + w, false); wl.ForeColor = System.Drawing.Color.FromArgb(150, 85, 0); layout.Controls.Add(wl); }
            var optionsRow = new FlowLayoutPanel { AutoSize = true, WrapContents = true, Margin = new Padding(0, 6, 0, 0), MaximumSize = new System.Drawing.Size(640, 0) };
            optionsRow.Controls.Add(new Label { Text = StringTable.GetString475(), AutoSize = true, Margin = new Padding(0, 7, 6, 0) });
            // The starting value is clamped because NumericUpDown throws when Value falls outside
            // Minimum..Maximum. For example, a TextHeight of 25 shows as 20 and 0 shows as 0.05.
            var size = new NumericUpDown { DecimalPlaces = 2, Increment = (decimal)0.1, Minimum = (decimal)0.05, Maximum = 20, Width = 80, Value = (decimal)Math.Max(0.05, Math.Min(20, settings.TextHeight)) };
            optionsRow.Controls.Add(size);
            layout.Controls.Add(optionsRow);
            var names = new CheckBox { Text = StringTable.GetString476(), Checked = settings.Names, AutoSize = true };
            // Enabled only if some record has a third value. A disabled box still keeps its
            // Checked state from the settings, and that state is written back on OK.
            var elev = new CheckBox { Text = StringTable.GetString477(), Checked = settings.Elev, AutoSize = true, Enabled = preview.Records.Any(r => r.ThirdValue.HasValue) };
            var three = new CheckBox { Text = StringTable.GetString478(), Checked = settings.ThreeD, AutoSize = true, Enabled = preview.Records.Any(r => r.ThirdValue.HasValue) };
            var checkRow = new FlowLayoutPanel { AutoSize = true, WrapContents = true, MaximumSize = new System.Drawing.Size(640, 0) };
            checkRow.Controls.Add(names); checkRow.Controls.Add(elev); checkRow.Controls.Add(three);
            layout.Controls.Add(checkRow);
            layout.Controls.Add(mkLabel(StringTable.GetString479(), false));
            var buttonRow = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, Margin = new Padding(0, 10, 0, 0) };
            // The button's DialogResult closes the modal dialog with that result, so no click
            // handler is needed.
            var buildButton = new Button { Text = StringTable.GetString480(), AutoSize = true, Padding = new Padding(10, 4, 10, 4), DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = StringTable.GetString414(), AutoSize = true, Padding = new Padding(10, 4, 10, 4), DialogResult = DialogResult.Cancel };
            buttonRow.Controls.Add(buildButton); buttonRow.Controls.Add(cancelButton);
            layout.Controls.Add(buttonRow);
            AcceptButton = buildButton; CancelButton = cancelButton;
            AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Copies the values back only for OK. Cancel, Esc or the title-bar close leave the
            // settings untouched.
            FormClosing += (_, _) => { if (DialogResult == DialogResult.OK) { settings.TextHeight = (double)size.Value; settings.Names = names.Checked; settings.Elev = elev.Checked; settings.ThreeD = three.Checked; } };
        }
    }
}
