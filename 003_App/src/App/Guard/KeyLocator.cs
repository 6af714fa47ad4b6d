using System.IO;

namespace App.Guard
{
    /// <summary>
    /// Finds a licence key that the installer left beside the loader (license.key) when none is
    /// stored yet. The key only fills the sign-in form; the server still has to confirm it.
    /// </summary>
    internal static class KeyLocator
    {
        internal static void Initialize()
        {
            if (!string.IsNullOrEmpty(LicenseManager.currentLicense.LicenseKey)) return;
            string file = Path.Combine(LorveNex.Main.Entry.LoaderDir, "license.key");
            if (File.Exists(file))
                LicenseManager.currentLicense.LicenseKey = File.ReadAllText(file).Trim().ToUpperInvariant();
        }
    }
}
