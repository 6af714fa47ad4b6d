/*
 * Entry is the plug-in's static start point and command dispatcher inside AutoCAD. Start records
 * the loader directory, platform, version and date. It loads the license, hooks Idle and queues UI
 * setup, then starts a background loop that refreshes the license and checks for updates. Work
 * from other threads reaches the main thread through one shared concurrent queue, which is drained
 * on Idle or through a hidden control's BeginInvoke. Cmd maps command strings to palette, export,
 * hashing, import and login actions, most of them gated by NeedLic. Log reports failures to the
 * license log, the editor and an error file.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;


namespace LorveNex.Main;

/// <summary>
/// Everything is static, so this one set of fields serves the whole AutoCAD session.
/// </summary>
public static class Entry
{
    /// <summary>
    /// Steps that call other components mostly sit in their own try blocks, so one failing step
    /// does not stop the startup steps after it.
    /// </summary>
    public static void Start(string loaderDir, string plat, string loaderVer)
    {
        LoaderDir = loaderDir;
        Plat = plat;

        var av = typeof(Entry).Assembly.GetName().Version!;
        Version = av.Major + Localization.StringTable.LookupString83() + av.Minor + Localization.StringTable.LookupString83() + av.Build;
        try
        {
            // If several metadata attributes carry the key, the last one read wins; a null value
            // falls back to the same default VerDate starts with.
            foreach (AssemblyMetadataAttribute a in typeof(Entry).Assembly.GetCustomAttributes(typeof(AssemblyMetadataAttribute), false))
                if (a.Key == Localization.StringTable.LookupString255())
                    VerDate = a.Value ?? Localization.StringTable.LookupString54();
        }
        catch { }

        // PlatLabel becomes the looked-up prefix plus the first space-separated token of a system
        // variable; if the read fails, PlatLabel keeps its initial value.
        try { PlatLabel = Localization.StringTable.LookupString256() + Convert.ToString(Autodesk.AutoCAD.ApplicationServices.Core.Application
            .GetSystemVariable(Localization.StringTable.LookupString257())).Split(' ')[0]; } catch { }
        // The license is loaded before anything reads currentLicense, such as the queued editor
        // banner or NeedLic.
        try { global::App.Guard.LicenseManager.LoadLicense(); } catch { }
        // QueueForUi only enqueues, so everything passed to it before this point runs on the first
        // Idle after Start returns.
        Autodesk.AutoCAD.ApplicationServices.Core.Application.Idle += OnIdle;
        // Creating the control and reading Handle forces its window handle onto this thread, so a
        // later BeginInvoke from any thread runs Drain here. If that fails, dispatcher stays null
        // and queued work waits for the next Idle event.
        try { dispatcher = new Control(); _ = dispatcher.Handle; } catch { dispatcher = null; }
        // This first batch runs ribbon setup, key lookup, palette binding and a file deletion
        // under UpdateChecker.Root, each guarded on its own so one failure does not skip the rest.
        QueueForUi(() =>
        {
            try { global::App.Guard.RibbonSetup.Initialize(); } catch { }
            try { global::App.Guard.KeyLocator.Initialize(); } catch { }
            try
            {
                // This binds the palette to the document active at load time; the handler on the
                // next line then follows later activations.
                try { global::App.Guard.PalettePanel.OnDocumentChanged(global::App.Guard.CadExporter.Doc); } catch { }
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.DocumentActivated += (d, e) => { try { global::App.Guard.PalettePanel.OnDocumentChanged(e.Document); } catch { } };
            }
            catch { }
            try { System.IO.File.Delete(System.IO.Path.Combine(global::App.Guard.UpdateChecker.Root, Localization.StringTable.GetString641())); } catch { }
        });
        // Later both enqueues the refresh and posts a Drain, so the panel refresh reaches the main
        // thread whichever thread raises Changed.
        global::App.Guard.LicenseManager.Changed += () => Entry.Later(() => global::App.Guard.PalettePanel.RefreshAllPanels());

        // The notice is read synchronously here, but its bubble waits in the queue with the other
        // startup work.
        var pending = global::App.Guard.UpdateChecker.ReadPendingNotice();
        if (pending != null)
            QueueForUi(() => global::App.Guard.RibbonSetup.ShowBubble(Localization.StringTable.GetString421(), pending));

        QueueForUi(() =>
        {
            // The queue is FIFO, so this banner appears after the setup batch and any
            // pending-notice bubble; it shows VerLabel and one of two strings depending on license
            // state.
            global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.GetString621() + VerLabel + Localization.StringTable.GetString642()
                + (global::App.Guard.LicenseManager.currentLicense.IsActive ? Localization.StringTable.LookupString54() : Localization.StringTable.GetString643()));
        });

        try { global::App.Guard.LicenseManager.SendLog(Localization.StringTable.LookupString258(), PlatLabel); } catch { }
        // The background task is not awaited and runs on the thread pool, so every UI effect
        // inside it goes through Later. Its loop never exits and lasts as long as the process.
        _ = System.Threading.Tasks.Task.Run(async () =>
        {
            // The first license refresh waits 8 seconds, then the expiry reminder and one update
            // check run in that order.
            await System.Threading.Tasks.Task.Delay(8000);
            await global::App.Guard.LicenseManager.RefreshAsync();
            // A null expiry means there is no reminder to show.
            var expiry = global::App.Guard.LicenseManager.WriteExpiryReminder();
            if (expiry != null) Entry.Later(() => global::App.Guard.RibbonSetup.ShowBubble(Localization.StringTable.GetString645(), expiry + Localization.StringTable.GetString646()));
            var firstNotice = await global::App.Guard.UpdateChecker.CheckForUpdateAsync(false);
            if (firstNotice != null) Entry.Later(() => global::App.Guard.RibbonSetup.ShowBubble(Localization.StringTable.GetString644(), firstNotice + Localization.StringTable.GetString647()));
            while (true)
            {
                // After the first check, the update check repeats every 3 hours with false, while
                // the manual command in Cmd passes true.
                await System.Threading.Tasks.Task.Delay(TimeSpan.FromHours(3));
                var notice = await global::App.Guard.UpdateChecker.CheckForUpdateAsync(false);
                if (notice != null) Entry.Later(() => global::App.Guard.RibbonSetup.ShowBubble(Localization.StringTable.GetString644(), notice + Localization.StringTable.GetString647()));
            }
        });
    }

    public static void Stop()
    {
    }

    // ---- main-thread dispatch ---------------------------------------------
    private static void QueueForUi(Action a) { ui.Enqueue(a); }

    /// <summary>
    /// Later can be called from any thread: the enqueue is concurrent, and BeginInvoke posts Drain
    /// to the thread that owns the dispatcher's handle. Each call posts its own Drain, and a Drain
    /// that finds the queue empty does nothing.
    /// </summary>
    internal static void Later(Action a)
    {
        ui.Enqueue(a);
        try { if (dispatcher != null && dispatcher.IsHandleCreated) dispatcher.BeginInvoke(Drain); } catch { }
    }

    private static void Drain()
    {
        // Draining continues until the queue is empty, including actions added meanwhile; an
        // action that throws is logged and the remaining ones still run.
        while (ui.TryDequeue(out var a))
            try { a(); } catch (Exception ex) { Log(ex, null); }
    }

    private static void OnIdle(object s, EventArgs e) { Drain(); }

    // ---- diagnostics: license log + editor + error log file ----------------
    internal static void Log(Exception ex, string where = null)
    {
        // When where is null, string concatenation adds nothing, so the log tag is just the
        // prefix.
        try { global::App.Guard.LicenseManager.SendLog(Localization.StringTable.LookupString259() + where, ex.ToString()); } catch { }
        // The editor gets only ex.Message, with where wrapped in the looked-up brackets when it is
        // given; the file below gets the full ex.ToString.
        try { global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.LookupString260() + (where != null ? Localization.StringTable.LookupString253() + where + Localization.StringTable.LookupString254() : Localization.StringTable.LookupString54()) + Localization.StringTable.LookupString118() + ex.Message); } catch { }
        try
        {
            // The error file sits under the roaming ApplicationData folder in two looked-up
            // subfolders. CreateDirectory comes first because AppendAllText does not create
            // missing folders.
            var p = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                           Localization.StringTable.LookupString242(), Localization.StringTable.LookupString243(), Localization.StringTable.LookupString261());
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(p));
            // Each record joins a timestamp, VerLabel, PlatLabel, where and the full exception
            // text with the looked-up separators.
            System.IO.File.AppendAllText(p,
                DateTime.Now.ToString(Localization.StringTable.LookupString262()) + Localization.StringTable.LookupString263() + VerLabel + Localization.StringTable.LookupString263() + PlatLabel + Localization.StringTable.LookupString263() + where + Localization.StringTable.LookupString264() + ex + Localization.StringTable.LookupString265());
        }
        catch { }
    }

    /// <summary>
    /// The logged copy has one substring replaced, but the document receives c unchanged.
    /// SendStringToExecute is called with activate true, wrapUpInactiveDoc false and echoCommand
    /// true. Nothing is sent when no document is open.
    /// </summary>
    internal static void SendCommand(string c) { try { global::App.Guard.LicenseManager.SendLog(Localization.StringTable.LookupString266(), c.Replace(Localization.StringTable.LookupString41(), Localization.StringTable.LookupString267())); } catch { } var doc = global::App.Guard.CadExporter.Doc; if (doc != null) doc.SendStringToExecute(c, true, false, true); }

    // ---- license gate -------------------------------------------------------
    private static bool NeedLic()
    {
        // NeedLic returns true when the caller must stop: it prints the status message and opens
        // the login dialog through Cmd. The caller stops either way, so the command runs only when
        // issued again with an active license.
        if (global::App.Guard.LicenseManager.currentLicense.IsActive) return false;
        global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.LookupString268() + global::App.Guard.LicenseManager.currentLicense.StatusMessage + Localization.StringTable.LookupString269());
        Cmd(Localization.StringTable.LookupString270());
        return true;
    }

    /// <summary>
    /// Start overwrites Plat and LoaderDir; these values apply only before Start runs.
    /// </summary>
    public static string Plat = Localization.StringTable.LookupString326();
    public static string LoaderDir = Localization.StringTable.LookupString54();

    public static string Version = Localization.StringTable.LookupString327();
    public static string VerDate = Localization.StringTable.LookupString54();
    /// <summary>
    /// VerLabel is just Version while VerDate still equals its initial default; otherwise VerDate
    /// follows, wrapped in the same bracket strings Log uses for where.
    /// </summary>
    internal static string VerLabel {
        get { return Version + (VerDate != Localization.StringTable.LookupString54() ? Localization.StringTable.LookupString253() + VerDate + Localization.StringTable.LookupString254() : Localization.StringTable.LookupString54()); } }
    internal static string PlatLabel = Localization.StringTable.LookupString328();
    /// <summary>
    /// Background tasks write to this queue and the main thread reads it, so it must stay a
    /// concurrent queue.
    /// </summary>
    static readonly System.Collections.Concurrent.ConcurrentQueue<Action> ui =
        new System.Collections.Concurrent.ConcurrentQueue<Action>();
    /// <summary>
    /// Start is the only place that assigns dispatcher.
    /// </summary>
    static Control dispatcher;

    /// <summary>
    /// These are titles for the task commands that Cmd routes to RunTask.
    /// </summary>
    static readonly System.Collections.Generic.Dictionary<string, string> TaskTitle =
        new System.Collections.Generic.Dictionary<string, string>
        {
            { Localization.StringTable.LookupString293(), Localization.StringTable.LookupString329() }, { Localization.StringTable.LookupString306(), Localization.StringTable.LookupString330() },
            { Localization.StringTable.LookupString307(), Localization.StringTable.LookupString155() }, { Localization.StringTable.LookupString309(), Localization.StringTable.LookupString331() },
            { Localization.StringTable.LookupString312(), Localization.StringTable.LookupString332() }, { Localization.StringTable.LookupString302(), Localization.StringTable.LookupString333() },
            { Localization.StringTable.LookupString294(), Localization.StringTable.LookupString334() },
        };

    /// <summary>
    /// work is non-null only for the prefixed commands at the end of Cmd. Without forcePick, an
    /// open and shown palette gets the task directly. Otherwise RunTask either prepares layers or
    /// exports the selection.
    /// </summary>
    static void RunTask(string task, string work, bool forcePick = false)
    {
        if (NeedLic()) return;
        if (!forcePick && global::App.Guard.PalettePanel.IsOpen && global::App.Guard.PalettePanel.IsPaletteShown)
        {
            global::App.Guard.PalettePanel.ShowPalette();
            // The task name is lowercased, and the title falls back to the raw task name when
            // TaskTitle has no entry.
            global::App.Guard.PalettePanel.PostMessage(new TaskRequest<string, string, string, string>(Localization.StringTable.LookupString271(), task.ToLowerInvariant(), work,
                TaskTitle.TryGetValue(task, out var title) ? title : task));
            return;
        }
        // Without base layers there is nothing to export. With a work value, its layer group is
        // applied and reported, then the command ends so the user can run it again. Without one,
        // the version picker opens.
        if (!global::App.Guard.CadExporter.HasBaseLayers())
        {
            if (work != null)
            {
                var result = global::App.Guard.CadExporter.ApplyLayerGroup(work);
                if (result != null)
                    global::App.Guard.CadExporter.WriteToEditor(result);
                global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.LookupString272());
                return;
            }
            var picked = global::App.Guard.VersionPickerForm.ShowVersionPicker(Localization.StringTable.LookupString273());
            if (picked != null)
                global::App.Guard.CadExporter.WriteToEditor(picked);
            return;
        }
        // The message is printed even when export succeeds, and a null byte array ends the command
        // after that.
        var bytes = global::App.Guard.CadExporter.ExportSelection(out var message);
        if (message != null) global::App.Guard.CadExporter.WriteToEditor(message);
        if (bytes == null) return;
        global::App.Guard.PalettePanel.ShowPalette();
        // The palette receives the task request first and then the exported bytes, named after the
        // drawing with the LookupString105 extension.
        global::App.Guard.PalettePanel.PostMessage(new TaskRequest<string, string, string, string>(Localization.StringTable.LookupString274(), task.ToLowerInvariant(), work,
            TaskTitle.TryGetValue(task, out var exportTitle) ? exportTitle : task));
        global::App.Guard.PalettePanel.PostFileData(System.IO.Path.GetFileNameWithoutExtension(global::App.Guard.CadExporter.Doc?.Name ?? Localization.StringTable.LookupString275()) + Localization.StringTable.LookupString105(), bytes);
    }

    /// <summary>SHA-512 over a drawing file: the open drawing when it qualifies,
    /// otherwise a converted sibling or a file picked by the user.</summary>
    static void HashDrawing()
    {
        if (NeedLic()) return;
        string path = null;
        var doc = global::App.Guard.CadExporter.Doc;
        try
        {
            // The first choice is the open drawing itself, used only when its name has the
            // LookupString105 extension, the file exists and the read system variable is 0. A
            // failed read leaves filedia at -1, which skips this choice.
            var name = doc?.Name ?? Localization.StringTable.LookupString54();
            int filedia = -1;
            try { filedia = Convert.ToInt32(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable(Localization.StringTable.LookupString276())); } catch { }
            if (name.EndsWith(Localization.StringTable.LookupString105(), StringComparison.OrdinalIgnoreCase) && System.IO.File.Exists(name) && filedia == 0)
                path = name;
        }
        catch { }
        if (path == null)
            try
            {
                var name = doc?.Name ?? Localization.StringTable.LookupString54();
                // The second choice applies when the open drawing has the LookupString277
                // extension: a sibling with the same path and the LookupString105 extension is
                // written and then hashed.
                if (name.EndsWith(Localization.StringTable.LookupString277(), StringComparison.OrdinalIgnoreCase) && System.IO.File.Exists(name))
                {
				var target = System.IO.Path.ChangeExtension(name, Localization.StringTable.LookupString105());
				// The sibling is written without asking when it is absent; an existing one is
				// overwritten only after a Yes.
				if (!System.IO.File.Exists(target) || MessageBox.Show(Localization.StringTable.LookupString278() + System.IO.Path.GetFileName(target) + Localization.StringTable.LookupString279(), Localization.StringTable.LookupString280(),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					var db = doc.Database;
					// The save method is found by reflection. The three-parameter overload is
					// preferred and gets target, 16 and an enum value parsed into its third
					// parameter's type; otherwise the two-parameter overload is used. If neither
					// exists, First throws into the catch below.
					var method = db.GetType().GetMethods().FirstOrDefault(m => m.Name == Localization.StringTable.GetString629() && m.GetParameters().Length == 3);
					using (doc.LockDocument())
					    if (method != null)
						method.Invoke(db, new object[] { target, 16, Enum.Parse(method.GetParameters()[2].ParameterType, Localization.StringTable.LookupString24()) });
					    else
						db.GetType().GetMethods().First(m => m.Name == Localization.StringTable.GetString629() && m.GetParameters().Length == 2).Invoke(db, new object[] { target, 16 });
					global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.LookupString281() + target);
				}
				// If the user answers No, the existing sibling is still hashed.
				if (System.IO.File.Exists(target)) path = target;
                }
            }
            catch (Exception ex) { global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.LookupString282() + (ex.InnerException ?? ex).Message + Localization.StringTable.LookupString283()); }
        if (path == null)
        {
            // The last choice is a file dialog that opens in the drawing's folder when that file
            // exists; cancelling ends the command without a hash.
            var dlg = new OpenFileDialog { Title = Localization.StringTable.LookupString284(), Filter = Localization.StringTable.LookupString285(), CheckFileExists = true };
            using (dlg)
            {
            try
            {
                var docName = doc?.Name;
                if (!string.IsNullOrEmpty(docName) && System.IO.File.Exists(docName))
                    dlg.InitialDirectory = System.IO.Path.GetDirectoryName(docName);
            } catch { }
            if (dlg.ShowDialog() != DialogResult.OK) return;
            path = dlg.FileName;
            }
        }
        var data = System.IO.File.ReadAllBytes(path);
        string hash;
        // SHA-512 gives 64 bytes, which BitConverter.ToString turns into 128 uppercase hex digits
        // in hyphen-joined pairs; the Replace then strips the looked-up string.
        using (var sha = SHA512.Create())
            hash = BitConverter.ToString(sha.ComputeHash(data)).Replace(Localization.StringTable.LookupString286(), Localization.StringTable.LookupString54());
        global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.LookupString287() + System.IO.Path.GetFileName(path) + Localization.StringTable.LookupString288() + hash + Localization.StringTable.LookupString289());
        // If SetText throws, the confirmation line is skipped and the hash appears only in the
        // editor.
        try { System.Windows.Forms.Clipboard.SetText(hash); global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.LookupString290()); } catch { }
        // Unlike RunTask, which posts a generated file name, this posts the full path with the
        // bytes.
        global::App.Guard.PalettePanel.PostFileData(path, data);
    }

    // Cmd(string): the command entry point for both menu and toolbar.
    public static void Cmd(string c)
    {
        if (c == Localization.StringTable.LookupString291())
        {
            if (NeedLic()) return;
            global::App.Guard.PalettePanel.ShowPalette();
        }
        else if (c == Localization.StringTable.LookupString292())
        {
            if (NeedLic()) return;
            global::App.Guard.PalettePanel.ShowPalette();
            global::App.Guard.PalettePanel.PostMessage(new Notice<string>(Localization.StringTable.LookupString315()));
            global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.LookupString316());
        }
        else if (c == Localization.StringTable.LookupString293() || c == Localization.StringTable.LookupString294()
            || c == Localization.StringTable.LookupString302() || c == Localization.StringTable.LookupString306()
            || c == Localization.StringTable.LookupString307() || c == Localization.StringTable.LookupString309()
            || c == Localization.StringTable.LookupString312())
        {
            // These commands arrive without a work value, so RunTask decides between the palette
            // handoff and export.
            RunTask(c, null);
        }
        else if (c == Localization.StringTable.LookupString295())
        {
            // A null result ends the command with no output; otherwise the palette also receives
            // the current HasPending flag.
            var msg = global::App.Guard.CadExporter.PromptRevertOption();
            if (msg == null) return;
            global::App.Guard.CadExporter.WriteToEditor(msg);
            global::App.Guard.PalettePanel.PostMessage(new ResultMessage<string, string, bool>(Localization.StringTable.LookupString313(), msg, global::App.Guard.CadExporter.HasPending));
        }
        else if (c == Localization.StringTable.LookupString296())
        {
            var msg = global::App.Guard.CadExporter.RestoreColors();
            global::App.Guard.CadExporter.WriteToEditor(msg);
            global::App.Guard.PalettePanel.PostMessage(new ResultMessage<string, string, bool>(Localization.StringTable.LookupString313(), msg, false));
        }
        else if (c == Localization.StringTable.LookupString297())
        {
            var msg = global::App.Guard.CadExporter.RevertPending(false);
            global::App.Guard.CadExporter.WriteToEditor(msg);
            global::App.Guard.PalettePanel.PostMessage(new ResultMessage<string, string, bool>(Localization.StringTable.LookupString313(), msg, false));
        }
        else if (c == Localization.StringTable.LookupString298())
        {
            // A null argument here, unlike the RunTask path, opens the picker without its
            // looked-up text.
            var picked = global::App.Guard.VersionPickerForm.ShowVersionPicker(null);
            if (picked != null) global::App.Guard.CadExporter.WriteToEditor(picked);
        }
        else if (c == Localization.StringTable.LookupString299())
        {
            // The manual check passes true, and its bubble shows the notice without the suffix
            // that the periodic checks add.
            _ = System.Threading.Tasks.Task.Run(async () =>
            {
                var notice = await global::App.Guard.UpdateChecker.CheckForUpdateAsync(true);
                if (notice != null) Entry.Later(() => global::App.Guard.RibbonSetup.ShowBubble(Localization.StringTable.GetString644(), notice));
            });
        }
        else if (c == Localization.StringTable.LookupString300())
        {
            // This command has no license gate.
            global::App.Guard.PaletteHost.Show(); global::App.Guard.PaletteHost.SendDrawing();
        }
        else if (c == Localization.StringTable.LookupString301())
        {
            if (NeedLic()) return;
            // The palette opens when at least one point was imported or a message exists. For
            // example, count 0 with no message ends silently, while count 0 with a message posts
            // false.
            var imported = global::App.Guard.GeoPointImporter.ImportPointsFromFile();
            if (imported.message != null) global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.LookupString268() + imported.message);
            if (imported.count <= 0 && imported.message == null) return;
            global::App.Guard.PalettePanel.ShowPalette();
            global::App.Guard.PalettePanel.PostMessage(new CountMessage<string, bool, int, string>(Localization.StringTable.LookupString317(), imported.count > 0, imported.count, imported.message));
        }
        else if (c == Localization.StringTable.LookupString303())
        {
            if (NeedLic()) return;
            // This is the same layer check and export as RunTask, but the bytes go to the palette
            // without a TaskRequest and without showing it.
            if (!global::App.Guard.CadExporter.HasBaseLayers())
            {
                var picked = global::App.Guard.VersionPickerForm.ShowVersionPicker(Localization.StringTable.LookupString314());
                if (picked != null) global::App.Guard.CadExporter.WriteToEditor(picked);
                return;
            }
            var bytes = global::App.Guard.CadExporter.ExportSelection(out var message);
            if (message != null) global::App.Guard.CadExporter.WriteToEditor(message);
            if (bytes == null) return;
            global::App.Guard.PalettePanel.PostFileData(System.IO.Path.GetFileNameWithoutExtension(global::App.Guard.CadExporter.Doc?.Name ?? Localization.StringTable.LookupString275()) + Localization.StringTable.LookupString105(), bytes);
        }
        else if (c == Localization.StringTable.LookupString304())
        {
            HashDrawing();
        }
        else if (c == Localization.StringTable.LookupString305())
        {
            // An inactive license ends this command silently, with no login prompt, unlike
            // NeedLic.
            if (!global::App.Guard.LicenseManager.currentLicense.IsActive) return;
            var bytes = global::App.Guard.CadExporter.ExportSelection(out var message);
            if (bytes != null)
            {
                global::App.Guard.PalettePanel.PostFileData(System.IO.Path.GetFileNameWithoutExtension(global::App.Guard.CadExporter.Doc?.Name ?? Localization.StringTable.LookupString275()) + Localization.StringTable.LookupString105(), bytes);
                if (message != null) global::App.Guard.CadExporter.WriteToEditor(message);
            }
            else
            {
                // When export fails without a message, the looked-up default reason is used in the
                // editor, the palette and the log alike.
                var why = message ?? Localization.StringTable.LookupString318();
                global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.LookupString268() + why);
                global::App.Guard.PalettePanel.PostMessage(new PathMessage<string, string>(Localization.StringTable.LookupString319(), why));
                global::App.Guard.LicenseManager.SendLog(Localization.StringTable.LookupString320(), why);
            }
        }
        else if (c == Localization.StringTable.LookupString308())
        {
            // The target is opened through the shell, and a failure is ignored.
            try { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Localization.StringTable.LookupString325()) { UseShellExecute = true }); } catch { }
        }
        else if (c == Localization.StringTable.LookupString270())
        {
            // NeedLic routes here; the dialog is shown modally through AutoCAD's ShowModalDialog.
            using (var form = new global::App.Guard.LoginForm())
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(form);
        }
        else if (c == Localization.StringTable.LookupString310())
        {
            global::App.Guard.PaletteHost.Show();
        }
        else if (c == Localization.StringTable.LookupString311())
        {
            if (NeedLic()) return;
            global::App.Guard.GeoPointImporter.StartCapture();
        }
        else if (c.StartsWith(Localization.StringTable.LookupString321()))
            RunTask(Localization.StringTable.LookupString309(), c.Substring(4).ToLowerInvariant());
        else if (c.StartsWith(Localization.StringTable.LookupString322()))
        {
            // For input shaped like prefix:task:work, parts[1] is the task and parts[2] is the
            // lowercased work. With no task, LookupString293 is used. An empty work becomes null.
            // forcePick skips the palette handoff, so the layer or export path runs.
            var parts = c.Split(':');
            RunTask(parts.Length > 1 ? parts[1] : Localization.StringTable.LookupString293(), parts.Length > 2 && parts[2].Length > 0 ? parts[2].ToLowerInvariant() : null, forcePick: true);
        }
        else
            global::App.Guard.CadExporter.WriteToEditor(Localization.StringTable.LookupString323() + c + Localization.StringTable.LookupString324());
    }

}
