using System.Drawing;
using System.Windows.Forms;

namespace App.Guard
{
    /// <summary>The notification area icon through which bubbles reach the user.</summary>
    internal static class RibbonSetup
    {
        private static NotifyIcon icon;

        internal static void Initialize()
        {
            if (icon != null) return;
            icon = new NotifyIcon { Icon = SystemIcons.Information, Text = "LorveNex", Visible = true };
        }

        /// <summary>Shows a bubble and repeats it on the command line.</summary>
        internal static void ShowBubble(string title, string text)
        {
            CadExporter.WriteToEditor(title + ": " + text);
            try { icon?.ShowBalloonTip(8000, title, text, ToolTipIcon.Info); } catch { }
        }
    }
}
