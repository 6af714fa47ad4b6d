/*
 * Loads a main assembly into an IntelliCAD session and forwards each registered command to it by
 * reflection. Initialize defers the load to the host's first idle event, unless a marker file from
 * an earlier start still exists; in that case it deletes the marker and waits until a command asks
 * for the load. SafeLoad writes the marker, then Load collects copies of LorveNex.Main.dll, tries
 * them newest version first and keeps the first whose Entry.Start succeeds. A resolve handler
 * supplies dependencies from the host's loaded libraries or from the chosen main's folder.
 * Commands routes everything through App.Call, which loads on demand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using IntelliCAD.ApplicationServices;
using IntelliCAD.ApplicationServices.Core;
using IntelliCAD.EditorInput;
using Teigha.Runtime;
using Core = IntelliCAD.ApplicationServices.Core;

namespace LorveNex.Loader
{
    public class App : IExtensionApplication
    {
        /// <summary>
        /// Passed to Entry.Start and used as the last folder of UserRoot, so each platform has its
        /// own user-data tree.
        /// </summary>
        public const string Plat = "icad24";

        /// <summary>
        /// Non-null only after some candidate's Start returned without throwing; Call and Terminate
        /// use it as the "loaded" test.
        /// </summary>
        internal static Type Entry;
        internal static string MainPath;
        /// <summary>
        /// skipped is set when Initialize found the marker and makes Call show a notice once;
        /// loading stops SafeLoad from re-entering while a load is in progress.
        /// </summary>
        private static bool skipped = false, loading = false;

        /// <summary>
        /// Set to a candidate's folder before that candidate is loaded, so Resolve can serve its
        /// dependencies during the load; it keeps the last folder tried.
        /// </summary>
        private static string MainDir;

        /// <summary>
        /// Per thread, so loads made inside Resolve that trigger resolution again return null
        /// instead of recursing.
        /// </summary>
        [ThreadStatic] private static bool inResolve;
        /// <summary>
        /// Makes sure the handler is added only once, even when Load runs again after a failure.
        /// </summary>
        private static bool resolveOn;

        /// <summary>Δείκτης «φορτώνουμε» — αν μείνει σκαρφαλωμένος το επόμενο άνοιγμα
        /// δεν το ακολουθούμε, το ανοίγει ο ίδιος ο χρήστης με GEOPANEL.</summary>
        private static string Marker()
        {
            return Path.Combine(UserRoot(), "starting");
        }

        public void Initialize()
        {
            try
            {
                if (File.Exists(Marker()))
                {
                    // The marker is deleted so the next start loads automatically again; this
                    // start waits for a command.
                    try { File.Delete(Marker()); } catch { }
                    skipped = true;
                    return;
                }
                Core.Application.Idle += OnFirstIdle;
            }
            catch { }
        }

        /// <summary>Φόρτωση στο πρώτο idle, αφού έχει ανοίξει το πρόγραμμα.</summary>
        private static void OnFirstIdle(object s, EventArgs e)
        {
            // Unsubscribing first makes the load run on the first idle only.
            try { Core.Application.Idle -= OnFirstIdle; } catch { }
            SafeLoad();
        }

        internal static bool SafeLoad()
        {
            if (Entry != null) return true;
            if (loading) return false;      /* δεν ξαναμπαίνουμε ενώ φορτώνει */
            loading = true;
            try
            {
                try
                {
                    Directory.CreateDirectory(UserRoot());
                    // Written before Load, so if the host dies during the load the marker remains
                    // and the next start skips the automatic load.
                    File.WriteAllText(Marker(), DateTime.Now.ToString("o"));   /* μπαίνει ΠΡΙΝ το main.dll */
                }
                catch { }
                Load();
                return true;
            }
            catch (Exception e)
            {
                // On failure the marker is removed, so a normal error does not block automatic
                // loading next time.
                try { File.Delete(Marker()); } catch { }
                Say("DRAVOTO-APP GEOmetry: δεν φορτώθηκε (" + e.Message + ")");
                return false;
            }
            finally { loading = false; }
        }

        public void Terminate()
        {
            // Stop is called only if a load succeeded; errors are swallowed so host shutdown goes
            // on.
            try { if (Entry != null) Call("Stop"); } catch { }
        }

        private static string Here()
        {
            return Path.GetDirectoryName(typeof(App).Assembly.Location);
        }

        public static string UserRoot()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DRAVOTO-APP", "GeoCAD", Plat);
        }

        private static Version VerOf(string dll)
        {
            // An unreadable file gets version 0.0 and sorts after every readable candidate.
            try { return AssemblyName.GetAssemblyName(dll).Version; } catch { return new Version(0, 0); }
        }

        private static Assembly Resolve(object s, ResolveEventArgs a)
        {
            if (inResolve) return null;
            inResolve = true;
            try
            {
                var asm = new AssemblyName(a.Name).Name;
                // Returning null for satellite resource and serializer assemblies leaves them to
                // the runtime's normal probing.
                if (asm.EndsWith(".resources", StringComparison.OrdinalIgnoreCase) ||
                    asm.EndsWith(".XmlSerializers", StringComparison.OrdinalIgnoreCase))
                    return null;

                /* Οι βιβλιοθήκες του CAD ζητούνται με εκδοτικό όνομα (π.χ. IcMgd_24.12_17).
                 * Προτιμάμε ό,τι έχει ήδη φορτωθεί. */
                foreach (string prefix in new[] { "IcMgd_", "IcCoreMgd_", "TD_Mgd_" })
                {
                    if (asm.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var x in AppDomain.CurrentDomain.GetAssemblies())
                        {
                            string n = x.GetName().Name;
                            // Any loaded assembly with the same prefix is accepted whatever its
                            // version suffix, except names containing Brep; for example, a request
                            // for IcMgd_X is answered with the loaded IcMgd_ library.
                            if (n.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) &&
                                n.IndexOf("Brep", StringComparison.OrdinalIgnoreCase) < 0)
                                return x;
                        }
                        /* Αλλιώς το πρώτο αρχείο με εκδοτικό όνομα στον φάκελο του προγράμματος.
                         * Κόβει στον πρώτο διαθέσιμο. */
                        foreach (var f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, prefix + "*.dll"))
                        {
                            string n = Path.GetFileNameWithoutExtension(f);
                            // A digit must follow the prefix, so IcMgd_24….dll qualifies but
                            // IcMgd_Foo.dll does not.
                            if (n.Substring(prefix.Length).Length > 0 && char.IsDigit(n[prefix.Length]))
                                return Assembly.LoadFrom(f);
                        }
                        // A prefixed name that matched nothing ends here without looking in
                        // MainDir.
                        return null;
                    }
                }

                /* Οι υπόλοιπες εξαρτήσεις φορτώνουν από τον φάκελο του LorveNex.Main.dll. */
                string d;
                // A copy already loaded from MainDir is reused, so the same file is not loaded a
                // second time.
                if (MainDir != null)
                    foreach (var x in AppDomain.CurrentDomain.GetAssemblies())
                        if (x.GetName().Name == asm && !x.IsDynamic && x.Location.StartsWith(MainDir, StringComparison.OrdinalIgnoreCase))
                            return x;
                if (MainDir != null && File.Exists(d = Path.Combine(MainDir, asm + ".dll")))
                    return Assembly.LoadFrom(d);

                return null;
            }
            catch { return null; }
            finally { inResolve = false; }
        }

        private static void Load()
        {
            if (!resolveOn) { AppDomain.CurrentDomain.AssemblyResolve += Resolve; resolveOn = true; }
            var mains = new List<string>();
            // The copy beside the loader is always a candidate and is never marked bad.
            string built = Path.Combine(Here(), "LorveNex.Main.dll");
            if (File.Exists(built)) mains.Add(built);                 /* του φακέλου του loader */
            string root = UserRoot();
            if (Directory.Exists(root))
                foreach (var d in Directory.GetDirectories(root))
                {
                    string m = Path.Combine(d, "LorveNex.Main.dll");
                    // A user-data copy counts only when its folder has an ok file and no bad file.
                    if (File.Exists(m) && !File.Exists(Path.Combine(d, "bad")) && File.Exists(Path.Combine(d, "ok")))
                        mains.Add(m);
                }

            /* Νεότερη πρώτα. */
            foreach (string p in mains.OrderByDescending(VerOf))
            {
                try
                {
                    // Candidates are tried in descending version order; the first Start that does
                    // not throw wins.
                    MainDir = Path.GetDirectoryName(p);
                    Type t = Assembly.LoadFrom(p).GetType("LorveNex.Main.Entry", true);
                    // Start receives the loader's folder, the platform tag and the loader's own
                    // version string.
                    t.GetMethod("Start").Invoke(null, new object[] { Here(), Plat, typeof(App).Assembly.GetName().Version.ToString() });
                    Entry = t; MainPath = p;
                    return;
                }
                catch (Exception e)
                {
                    // A failing user-data copy gets a bad file holding the exception text, which
                    // excludes it from later loads.
                    try { if (p != built) File.WriteAllText(Path.Combine(Path.GetDirectoryName(p), "bad"), e.ToString()); } catch { }
                }
            }
            // Reached when there are no candidates or every candidate failed; SafeLoad catches
            // this and reports it.
            throw new Exception("δεν βρέθηκε LorveNex.Main.dll");
        }

        internal static object Call(string m, params object[] a)
        {
            if (Entry == null)
            {
                if (skipped)
                {
                    skipped = false;            /* δεν ξαναεμφανίζεται */
                    Say("DRAVOTO-APP GEOmetry: την προηγούμενη φορά δεν ολοκληρώθηκε η φόρτωση, γι' αυτό δεν φορτώθηκε αυτόματα. Φορτώνεται τώρα…");
                }
                // A failed or re-entrant load makes the command return null without running
                // anything.
                if (!SafeLoad()) return null;
            }
            // Exceptions thrown inside the invoked method arrive wrapped, so the inner message is
            // shown; only this exception type is caught here.
            try { return Entry.GetMethod(m).Invoke(null, a); }
            catch (TargetInvocationException e)
            {
                Say("DRAVOTO-APP GEOmetry: " + (e.InnerException != null ? e.InnerException.Message : e.Message));
                return null;
            }
        }

        internal static void Say(string s)
        {
            try
            {
                // With no active document the message is dropped.
                var d = Core.Application.DocumentManager.MdiActiveDocument;
                if (d != null) d.Editor.WriteMessage("\n" + s + "\n");
            }
            catch { }
        }
    }

    /// <summary>
    /// Each command passes a fixed keyword to Entry.Cmd through App.Call; any command can therefore
    /// trigger the first load.
    /// </summary>
    public class Commands
    {
        [CommandMethod("DRAVOTO", "GEOPANEL", CommandFlags.Session)]
        public void Panel() { App.Call("Cmd", "PANEL"); }

        /// <summary>
        /// Sends the same keyword as GEOPANEL.
        /// </summary>
        [CommandMethod("DRAVOTO", "LORVENEX", CommandFlags.Session)]
        public void Start() { App.Call("Cmd", "PANEL"); }

        [CommandMethod("DRAVOTO", "GEOLAYERS", CommandFlags.Modal)]
        public void Layers() { App.Call("Cmd", "LAYERS"); }

        [CommandMethod("DRAVOTO", "HEXISMP", CommandFlags.Session)]
        public void MasterPlan() { App.Call("Cmd", "MP"); }

        static bool PromptOk(PromptStatus s) { return s == PromptStatus.OK; }

        [CommandMethod("DRAVOTO", "GEOCMD", CommandFlags.Modal)]
        public void Any()
        {
            var d = Core.Application.DocumentManager.MdiActiveDocument;
            if (d == null) return;
            var r = d.Editor.GetString("\nDRAVOTO-APP GEOmetry εντολή: ");
            // Cancelled or empty input is ignored; other text is upper-cased, so "prop" is sent as
            // "PROP".
            if (!PromptOk(r.Status) || r.StringResult.Length == 0) return;
            App.Call("Cmd", r.StringResult.ToUpperInvariant());
        }

        [CommandMethod("DRAVOTO", "GEOPROP", CommandFlags.UsePickSet)]
        public void Prop() { App.Call("Cmd", "PROP"); }

        [CommandMethod("DRAVOTO", "GEOPLACE", CommandFlags.Modal)]
        public void Place() { App.Call("Cmd", "PLACE"); }

        [CommandMethod("DRAVOTO", "GEOLIC", CommandFlags.Session)]
        public void Lic() { App.Call("Cmd", "LIC"); }

        [CommandMethod("DRAVOTO", "GEOUPDATE", CommandFlags.Session)]
        public void Upd() { App.Call("Cmd", "UPDATE"); }

        [CommandMethod("DRAVOTO", "GEOHELP", CommandFlags.Session)]
        public void Help() { App.Call("Cmd", "HELP"); }
    }
}
