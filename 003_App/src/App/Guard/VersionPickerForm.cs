using System;
using System.Linq;
using System.Windows.Forms;

namespace App.Guard
{
    /// <summary>
    /// Lets the user pick one of the layer groups when the drawing has none of the base layers,
    /// and applies it.
    /// </summary>
    internal sealed class VersionPickerForm : Form
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        private VersionPickerForm(string prompt)
        {
            Text = "LorveNex";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(420, 320);

            list.Items.AddRange(CadExporter.LayerGroups.Select(g => (object)g.Label).ToArray());
            if (list.Items.Count > 0) list.SelectedIndex = 0;
            list.DoubleClick += delegate { if (list.SelectedIndex >= 0) { DialogResult = DialogResult.OK; Close(); } };

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 100 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 100 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(list);
            Controls.Add(buttons);
            if (prompt != null) Controls.Add(new Label { Text = prompt, Dock = DockStyle.Top, Height = 48 });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The picked group's result text, or null when cancelled.</summary>
        internal static string ShowVersionPicker(string prompt)
        {
            using (var form = new VersionPickerForm(prompt))
            {
                if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(form) != DialogResult.OK || form.list.SelectedIndex < 0)
                    return null;
                return CadExporter.ApplyLayerGroup(CadExporter.LayerGroups[form.list.SelectedIndex].Prompt);
            }
        }
    }
}
