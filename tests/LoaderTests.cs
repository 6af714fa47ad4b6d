/*
 * Tests of the loader. Each test runs the host program CadHost.exe under mono as a separate
 * process, feeds command names on standard input and reads everything the host prints. Each run
 * gets its own data home through XDG_DATA_HOME, so the copies of the main assembly and the marker
 * files found there are isolated. The licence URL points at a free port with no listener, while
 * the update URL reuses the server started by Stack.
 */
using System;
using System.Diagnostics;
using System.IO;
using Localization;
using Mono.Cecil;
using Xunit;

/// <summary>The loader as the CAD hosts it: the host example in its own process.</summary>
public class LoaderTests
{
    /// <summary>
    /// Standard error is read asynchronously while standard output is read to the end, so neither
    /// pipe can fill up and block the child. Closing standard input after the optional wait ends
    /// the host's command loop, after which the host raises Idle and calls Terminate.
    /// </summary>
    static string Host(string dataHome, string input, int wait = 0)
    {
        var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Ui.BuildDir, "CadHost.exe") + "\"")
        {
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        start.EnvironmentVariables["XDG_DATA_HOME"] = dataHome;
        start.EnvironmentVariables["LORVENEX_LICENSE_URL"] = Ui.FreeUrl();
        start.EnvironmentVariables["LORVENEX_UPDATE_URL"] = Stack.UpdateUrl;
        using (var process = Process.Start(start))
        {
            process.StandardInput.Write(input);
            process.StandardInput.Flush();
            System.Threading.Thread.Sleep(wait);
            process.StandardInput.Close();
            var error = process.StandardError.ReadToEndAsync();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000));
            return output + error.Result;
        }
    }

    /// <summary>
    /// Builds the text for version major.0.0 using the separator from StringTable. For example, 9
    /// gives 9, separator, 0, separator, 0.
    /// </summary>
    static string VersionLabel(int major) => major + StringTable.LookupString83() + 0 + StringTable.LookupString83() + 0;

    [Fact]
    public void LoadsTheMainAssemblyAndForwardsCommandsToEntry()
    {
        // GEOCMD is expected to take the next line, foo, as its argument. It should report that
        // argument upper-cased, in the same form MainTests expects for an unknown command.
        string output = Host(Ui.TempDir(), "GEOCMD\nfoo\nGEOHELP\n");
        Assert.Contains(StringTable.LookupString323() + "FOO" + StringTable.LookupString324(), output);
        Assert.Contains(StringTable.LookupString323() + "HELP" + StringTable.LookupString324(), output);
        Assert.Contains(StringTable.GetString621() + VersionLabel(1), output);
    }

    [Fact]
    public void PicksTheNewestCopyMarkedOkAndSkipsOneMarkedBad()
    {
        string dataHome = Ui.TempDir();
        string folder = Path.Combine(dataHome, "DRAVOTO-APP", "GeoCAD", "icad24", "9.0.0");
        Directory.CreateDirectory(folder);
        // Reading in memory means the source file is not held open while the changed copy is
        // written.
        var main = AssemblyDefinition.ReadAssembly(Path.Combine(Ui.BuildDir, "LorveNex.Main.dll"), new ReaderParameters { InMemory = true });
        main.Name.Version = new Version(9, 0, 0, 0);
        main.Write(Path.Combine(folder, "LorveNex.Main.dll"));

        Assert.Contains(StringTable.GetString621() + VersionLabel(1), Host(dataHome, "GEOHELP\n"));
        File.WriteAllText(Path.Combine(folder, "ok"), "");
        Assert.Contains(StringTable.GetString621() + VersionLabel(9), Host(dataHome, "GEOHELP\n"));
        File.WriteAllText(Path.Combine(folder, "bad"), "");
        Assert.Contains(StringTable.GetString621() + VersionLabel(1), Host(dataHome, "GEOHELP\n"));
    }

    [Fact]
    public void AStartSkippedAfterAnUnfinishedLoadIsNotLoadedAtShutdown()
    {
        string dataHome = Ui.TempDir();
        // A leftover starting marker marks an earlier load as unfinished. With empty input the
        // main assembly is expected never to load, not even at Terminate, and the marker is
        // expected to be removed.
        string marker = Path.Combine(dataHome, "DRAVOTO-APP", "GeoCAD", "icad24", "starting");
        Directory.CreateDirectory(Path.GetDirectoryName(marker));
        File.WriteAllText(marker, "");
        Assert.DoesNotContain(StringTable.GetString621(), Host(dataHome, ""));
        Assert.False(File.Exists(marker));
    }

    [Fact]
    public void StartupUpdateCheckShowsItsBubbleAndLeavesANoticeForTheNextStart()
    {
        Stack.Ensure();
        // The first run waits ten seconds before closing input so the startup update check can
        // finish and show its message. The second run is expected to repeat the same notice at
        // start.
        File.WriteAllText(Stack.VersionFile, "9.9.9");
        string dataHome = Ui.TempDir();
        string notice = "Version 9.9.9 is available; this is 1.0.0.0.";
        Assert.Contains(StringTable.GetString644() + ": " + notice + StringTable.GetString647(), Host(dataHome, "GEOHELP\n", 10000));
        Assert.Contains(StringTable.GetString421() + ": " + notice, Host(dataHome, "GEOHELP\n"));
    }
}
