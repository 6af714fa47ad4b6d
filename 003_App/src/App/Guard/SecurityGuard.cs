using System;
using System.Collections;

namespace App.Guard
{
    /// <summary>
    /// Removes from this process the variables that redirect the embedded browser (its program,
    /// data folder, channel or command-line arguments), before a browser environment is created.
    /// </summary>
    internal static class SecurityGuard
    {
        internal static void ClearSuspiciousVariables()
        {
            foreach (DictionaryEntry variable in Environment.GetEnvironmentVariables())
            {
                string name = (string)variable.Key;
                if (name.StartsWith("WEBVIEW2_", StringComparison.OrdinalIgnoreCase))
                    Environment.SetEnvironmentVariable(name, null);
            }
        }
    }
}
