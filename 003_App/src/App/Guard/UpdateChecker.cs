using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace App.Guard
{
    /// <summary>
    /// Asks the update server for the newest version. The server's address is the setting
    /// LORVENEX_UPDATE_URL; it serves the newest version number as the text of version.txt.
    /// </summary>
    internal static class UpdateChecker
    {
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        /// <summary>The per-user folder where the loader looks for newer copies of the main assembly.</summary>
        internal static string Root =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DRAVOTO-APP", "GeoCAD", LorveNex.Main.Entry.Plat);

        private static string NoticeFile => Path.Combine(Root, "notice.txt");

        private static string ServerUrl =>
            (Environment.GetEnvironmentVariable("LORVENEX_UPDATE_URL") ?? "http://localhost:8742/").TrimEnd('/') + "/";

        /// <summary>Returns and removes a notice that an earlier run left for this start.</summary>
        internal static string ReadPendingNotice()
        {
            try
            {
                if (!File.Exists(NoticeFile)) return null;
                string text = File.ReadAllText(NoticeFile).Trim();
                File.Delete(NoticeFile);
                return text.Length > 0 ? text : null;
            }
            catch { return null; }
        }

        /// <summary>
        /// The text to show, or null when there is nothing to say. Only a manual check reports
        /// that the version is current or that the server could not be asked.
        /// </summary>
        internal static async Task<string> CheckForUpdateAsync(bool manual)
        {
            // Entry.Version is built from this same assembly version.
            Version mine = typeof(LorveNex.Main.Entry).Assembly.GetName().Version;
            try
            {
                string text = (await http.GetStringAsync(ServerUrl + "version.txt").ConfigureAwait(false)).Trim();
                if (!System.Version.TryParse(text, out Version newest))
                    return manual ? "The update server sent no version number." : null;
                if (newest > mine)
                {
                    string notice = "Version " + newest + " is available; this is " + mine + ".";
                    try { File.WriteAllText(NoticeFile, notice); } catch { }
                    return notice;
                }
                return manual ? "This is the newest version (" + mine + ")." : null;
            }
            catch (Exception ex)
            {
                return manual ? "The update check failed: " + (ex.InnerException ?? ex).Message : null;
            }
        }
    }
}
