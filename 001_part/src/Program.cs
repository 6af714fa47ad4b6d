/*
 * Reads the assembly names of the installed CAD's managed DLLs into a lookup, then uses Mono.Cecil
 * to rewrite matching assembly references in two plug-in DLLs. Exit codes are 0 on success, 1 on
 * any exception, 2 for too few arguments and 3 when a required CAD DLL is missing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using Mono.Cecil;

// Ευθυγραμμίζει τις αναφορές assemblies του plug-in (Loader/Main.dll)
// με τις managed βιβλιοθήκες του εγκατεστημένου CAD — συγκεκριμένα BrxMgd, TD_Mgd, IcMgd_, IcCoreMgd_, TD_Mgd_.
// Τα αρχεία επεξεργάζονται in-place μέσα στον φάκελο του plug-in.
internal static class PluginAssemblyPatcher
{
    private static int Main(string[] args)
    {
        try
        {
            if (args.Length < 2) { Console.WriteLine("χρήση: IcadPatch <plugin dir> <progeCAD dir>"); return 2; }
            // Trailing backslashes and double quotes are stripped, so an argument such as
            // C:\Plugin\" becomes C:\Plugin before Path.Combine is used.
            var pluginDir = args[0].TrimEnd('\\', '"');
            var cadDir = args[1].TrimEnd('\\', '"');
            // Keys are the BricsCAD base names or the progeCAD prefixes. Values carry the target
            // name, version and public key token.
            var refs = new Dictionary<string, AssemblyName>(StringComparer.OrdinalIgnoreCase);
            // The presence of bricscad.exe picks the mode, which also decides the match test and
            // the final message.
            bool brics = File.Exists(Path.Combine(cadDir, "bricscad.exe"));
            if (brics)
            {
                // BricsCAD: οι managed αναφορές του ονομάζονται απλά BrxMgd.dll / TD_Mgd.dll.
                foreach (var n in new[] { "BrxMgd", "TD_Mgd" })
                {
                    var p = Path.Combine(cadDir, n + ".dll");
                    if (!File.Exists(p)) { Console.WriteLine("Δεν βρέθηκε " + n + ".dll στο " + cadDir); return 3; }
                    refs[n] = AssemblyName.GetAssemblyName(p);
                }
            }
            else
            {
                // progeCAD: ονόματα με αριθμητικό επίθημα (IcMgd_<n>, IcCoreMgd_<n>, TD_Mgd_<n>).
                foreach (var pre in new[] { "IcMgd_", "IcCoreMgd_", "TD_Mgd_" })
                {
                    // Takes the first file whose name has a digit right after the prefix. For
                    // example, IcMgd_24.dll qualifies, while IcMgd_.dll or IcMgd_x.dll is skipped.
                    var found = Directory.GetFiles(cadDir, pre + "*.dll").FirstOrDefault(x => {
                        var stem = Path.GetFileNameWithoutExtension(x); return stem.Length > pre.Length && char.IsDigit(stem[pre.Length]); });
                    if (found == null) { Console.WriteLine("Δεν βρέθηκε " + pre + "*.dll στο " + cadDir); return 3; }
                    refs[pre] = AssemblyName.GetAssemblyName(found);
                }
            }
            int patched = 0;
            foreach (var f in new[] { "LorveNex.Loader.dll", "LorveNex.Main.dll" })
            {
                var p = Path.Combine(pluginDir, f);
                if (!File.Exists(p)) continue;
                // InMemory loads the whole image, so the source file is not held open and can be
                // overwritten later.
                var readerParameters = new ReaderParameters { ReadWrite = false, InMemory = true };
                using (var module = ModuleDefinition.ReadModule(p, readerParameters))
                {
                    bool changed = false;
                    foreach (var r in module.AssemblyReferences)
                    {
                        foreach (var kv in refs)
                        {
                            // For BricsCAD, a reference matches on the exact name with a different
                            // version. For progeCAD, it matches on the prefix with a different
                            // full name, so IcMgd_22 against an installed IcMgd_24 is retargeted,
                            // while an identical name is left alone.
                            bool match = brics
                                         ? string.Equals(r.Name, kv.Key, StringComparison.OrdinalIgnoreCase) && r.Version != kv.Value.Version
                                         : r.Name.StartsWith(kv.Key, StringComparison.OrdinalIgnoreCase) && !string.Equals(r.Name, kv.Value.Name, StringComparison.OrdinalIgnoreCase);
                            if (match)
                            {
                                Console.WriteLine(f + ": " + r.Name + " " + r.Version + " → " + kv.Value.Name + " " + kv.Value.Version);
                                r.Name = kv.Value.Name;
                                r.Version = kv.Value.Version;
                                // An unsigned target gives a null token, which becomes an empty
                                // array.
                                r.PublicKeyToken = kv.Value.GetPublicKeyToken() ?? new byte[0];
                                changed = true;
                            }
                        }
                    }
                    if (changed)
                    {
                        // Output goes to a side file because the original path is replaced only
                        // after the module is disposed.
                        module.Write(p + ".new");
                        patched++;
                    }
                }
                // Runs whether or not this pass changed anything, so any existing .new file
                // replaces the DLL.
                if (File.Exists(p + ".new")) { File.Copy(p + ".new", p, true); File.Delete(p + ".new"); }
            }
            Console.WriteLine(patched == 0 ? (brics ? "Το plug-in ταιριάζει ήδη με αυτό το BricsCAD." : "Το plug-in ταιριάζει ήδη με αυτό το progeCAD.") : "Έγινε προσαρμογή (" + patched + " αρχεία).");
            return 0;
        }
        catch (Exception ex) { Console.WriteLine("Σφάλμα: " + ex.Message); return 1; }
    }
}
