/*
 * Shared test helpers. Ui queues all WinForms work onto one background STA thread and blocks each
 * test until that work ends, answers modal forms by polling from a WinForms timer on that thread,
 * and copies the console into a StringWriter so tests can read what was printed after a mark.
 * Stack's static constructor starts the licence and update servers on free loopback ports,
 * publishes their URLs through environment variables and then starts the main assembly once on the
 * UI thread. Drawing reads and appends model-space entities inside transactions. Parallel test
 * runs are switched off because all of this state is process-wide.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs WinForms work on an STA thread, answers modal dialogs, captures the command line.</summary>
static class Ui
{
    /// <summary>
    /// Work items wait here, and the consuming loop on the STA thread runs them one at a time in
    /// the order Run added them.
    /// </summary>
    static readonly System.Collections.Concurrent.BlockingCollection<Action> work = new System.Collections.Concurrent.BlockingCollection<Action>();

    /// <summary>All WinForms work runs on one STA thread, where the first control is made.</summary>
    static readonly Thread thread = StartThread();

    /// <summary>
    /// The thread is a background thread, so an empty queue does not keep the test process alive.
    /// The apartment state must be set before Start, which is why it is set here.
    /// </summary>
    static Thread StartThread()
    {
        var t = new Thread(() => { foreach (var a in work.GetConsumingEnumerable()) a(); }) { IsBackground = true };
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        return t;
    }

    /// <summary>
    /// Blocks the caller until the action has run on the UI thread, for at most 120 seconds. An
    /// exception thrown there is caught, so the queue loop keeps running, and it is rethrown here
    /// with the original as the inner exception.
    /// </summary>
    public static void Run(Action action)
    {
        Exception error = null;
        var done = new ManualResetEventSlim();
        work.Add(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
        Assert.True(done.Wait(120000), "the UI work did not finish");
        if (error != null) throw new Exception("UI thread: " + error.Message, error);
    }

    /// <summary>Calls <paramref name="act"/> once, from inside the modal loop, when a form of type T is shown.</summary>
    public static void WhenShown<T>(Action<T> act) where T : Form
    {
        // A WinForms timer ticks on the thread that pumps messages. WhenShown must therefore be
        // called on the UI thread before the modal call that shows the form. Each 100 ms tick
        // looks for a visible form of type T.
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += delegate
        {
            var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form == null) return;
            // The timer is disposed before act runs, so act is called at most once, even if act
            // pumps messages or the form stays open.
            timer.Dispose();
            act(form);
        };
        timer.Start();
    }

    /// <summary>Pumps messages and raises the host's Idle until the condition holds.</summary>
    public static void WaitFor(Func<bool> condition, Func<string> state = null, int milliseconds = 20000)
    {
        var clock = Stopwatch.StartNew();
        // Each pass pumps pending messages and raises the host's Idle, so work that the code under
        // test posts to either one can advance. Once the time budget runs out (20 s by default),
        // the assertion fails and shows the optional state text.
        while (!condition())
        {
            Assert.True(clock.ElapsedMilliseconds < milliseconds, "timed out waiting: " + state?.Invoke());
            Application.DoEvents();
            Autodesk.AutoCAD.ApplicationServices.Core.Application.RaiseIdle();
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// Set when the class initialises, so capture starts the first time any Ui member is used. Mark
    /// and Since both index into this one growing buffer.
    /// </summary>
    public static readonly StringWriter Output = Capture();

    static StringWriter Capture()
    {
        var writer = new StringWriter();
        // The synchronized wrapper serialises writes that come from different threads into both
        // targets.
        Console.SetOut(TextWriter.Synchronized(new Tee(Console.Out, writer)));
        return writer;
    }

    /// <summary>The runner shares this console, so what is captured is also passed on.</summary>
    sealed class Tee : TextWriter
    {
        readonly TextWriter first, second;
        public Tee(TextWriter first, TextWriter second) { this.first = first; this.second = second; }
        public override System.Text.Encoding Encoding => first.Encoding;
        public override void Write(char value) { first.Write(value); second.Write(value); }
        public override void Write(string value) { first.Write(value); second.Write(value); }
        public override void Flush() => first.Flush();
    }

    /// <summary>
    /// Returns only what was printed after an earlier Mark. For example, a mark of 120 in a buffer
    /// of 150 characters gives the last 30.
    /// </summary>
    public static string Since(int mark) => Output.ToString().Substring(mark);
    public static int Mark => Output.ToString().Length;

    public static string FreeUrl()
    {
        // Binding to port 0 lets the system pick an unused loopback port. The port is read back
        // and released so an HttpListener can take it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return "http://localhost:" + port + "/";
    }

    public static string TempDir()
    {
        // Each call makes a fresh directory with a GUID in its name, so tests do not share files.
        string dir = Path.Combine(Path.GetTempPath(), "lorvenex-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// The test assembly's folder, where the tests also find CadHost.exe and LorveNex.Main.dll.
    /// </summary>
    public static string BuildDir => Path.GetDirectoryName(typeof(Ui).Assembly.Location);
}

/// <summary>The licence and update server stand-ins, and the main assembly started as the loader starts it.</summary>
static class Stack
{
    /// <summary>
    /// Static field initialisers run before the static constructor body, so VersionFile and
    /// UpdateUrl are already set when the update server is started with them.
    /// </summary>
    public static readonly string VersionFile = Path.Combine(Ui.TempDir(), "version.txt");
    public static readonly string UpdateUrl = Ui.FreeUrl();

    static Stack()
    {
        string licenseUrl = Ui.FreeUrl();
        StubServers.StartLicenseServer(licenseUrl);
        StubServers.StartUpdateServer(UpdateUrl, VersionFile);
        // Both servers are listening and both variables are set before Entry.Start runs on the UI
        // thread.
        Environment.SetEnvironmentVariable("LORVENEX_LICENSE_URL", licenseUrl);
        Environment.SetEnvironmentVariable("LORVENEX_UPDATE_URL", UpdateUrl);
        Ui.Run(() => LorveNex.Main.Entry.Start(Ui.BuildDir, "icad24", "1.0.0"));
    }

    /// <summary>
    /// Has no body. Calling it forces the static constructor to run once, before the first test
    /// that needs the servers and the started main assembly.
    /// </summary>
    public static void Ensure() { }
}

/// <summary>Reads and adds to the stand-in's drawings as the code under test does.</summary>
static class Drawing
{
    public static Autodesk.AutoCAD.ApplicationServices.Document New() =>
        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.Add("Drawing" + Guid.NewGuid().ToString("N") + ".dwg");

    /// <summary>
    /// Opens model space for read and returns every entity in it. The transaction is disposed
    /// without Commit because nothing changed.
    /// </summary>
    public static System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.Entity> ModelSpace(Autodesk.AutoCAD.DatabaseServices.Database db)
    {
        using (var tr = db.TransactionManager.StartTransaction())
            return ((Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)tr.GetObject(Autodesk.AutoCAD.DatabaseServices.SymbolUtilityServices.GetBlockModelSpaceId(db), Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead))
                .Cast<Autodesk.AutoCAD.DatabaseServices.ObjectId>().Select(id => (Autodesk.AutoCAD.DatabaseServices.Entity)tr.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)).ToList();
    }

    /// <summary>
    /// Appends each entity to model space and commits, so the entities stay in the drawing.
    /// </summary>
    public static void Append(Autodesk.AutoCAD.DatabaseServices.Database db, params Autodesk.AutoCAD.DatabaseServices.Entity[] entities)
    {
        using (var tr = db.TransactionManager.StartTransaction())
        {
            var space = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)tr.GetObject(Autodesk.AutoCAD.DatabaseServices.SymbolUtilityServices.GetBlockModelSpaceId(db), Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
            foreach (var e in entities) space.AppendEntity(e);
            tr.Commit();
        }
    }

    public static string CurrentLayer(Autodesk.AutoCAD.DatabaseServices.Database db) =>
        ((Autodesk.AutoCAD.DatabaseServices.LayerTableRecord)db.TransactionManager.StartTransaction().GetObject(db.Clayer, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)).Name;
}
