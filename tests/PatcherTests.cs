using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Cecil;
using Xunit;

public class PatcherTests
{
    /// <summary>
    /// Wrapping args in an object array makes the whole string array Main's single parameter; the
    /// boxed result is the exit code.
    /// </summary>
    static int Patch(params string[] args) =>
        (int)Type.GetType("PluginAssemblyPatcher, IcadPatch").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });

    static void Library(string path, string name, Version version, params string[] references)
    {
        var assembly = AssemblyDefinition.CreateAssembly(new AssemblyNameDefinition(name, version), name, ModuleKind.Dll);
        foreach (string r in references) assembly.MainModule.AssemblyReferences.Add(new AssemblyNameReference(r, new Version(1, 0, 0, 0)));
        assembly.Write(path);
    }

    static string[] References(string dll) =>
        ModuleDefinition.ReadModule(dll, new ReaderParameters { InMemory = true }).AssemblyReferences.Select(r => r.Name + " " + r.Version).ToArray();

    [Fact]
    public void RewritesNumberedLibrariesThenReportsAlreadyMatching()
    {
        string plugin = Ui.TempDir(), cad = Ui.TempDir();
        File.Copy(Path.Combine(Ui.BuildDir, "LorveNex.Loader.dll"), Path.Combine(plugin, "LorveNex.Loader.dll"));
        foreach (string n in new[] { "IcMgd_25", "IcCoreMgd_25", "TD_Mgd_25" }) Library(Path.Combine(cad, n + ".dll"), n, new Version(25, 1, 0, 0));
        Library(Path.Combine(cad, "IcMgd_Brep.dll"), "IcMgd_Brep", new Version(1, 0, 0, 0));

        Assert.Equal(0, Patch(plugin, cad));
        var refs = References(Path.Combine(plugin, "LorveNex.Loader.dll"));
        Assert.Contains("IcMgd_25 25.1.0.0", refs);
        Assert.Contains("TD_Mgd_25 25.1.0.0", refs);
        // The _25 libraries replaced the plugin's numbered references, and the unnumbered
        // IcMgd_Brep was not used as a target.
        Assert.DoesNotContain(refs, r => r.StartsWith("IcMgd_24") || r.StartsWith("IcMgd_Brep"));

        var before = File.ReadAllBytes(Path.Combine(plugin, "LorveNex.Loader.dll"));
        var output = new StringWriter();
        var old = Console.Out;
        Console.SetOut(output);
        // The appended backslash-quote must still be accepted as the plugin folder.
        try { Assert.Equal(0, Patch(plugin + "\\\"", cad)); } finally { Console.SetOut(old); }
        Assert.Contains("ταιριάζει ήδη", output.ToString());
        // Identical bytes show the second run left the file unwritten.
        Assert.Equal(before, File.ReadAllBytes(Path.Combine(plugin, "LorveNex.Loader.dll")));
    }

    [Fact]
    public void FirstKindChangesOnlyTheVersionOfFixedNames()
    {
        string plugin = Ui.TempDir(), cad = Ui.TempDir();
        // With an empty bricscad.exe here, only versions may change.
        File.WriteAllText(Path.Combine(cad, "bricscad.exe"), "");
        Library(Path.Combine(cad, "BrxMgd.dll"), "BrxMgd", new Version(23, 1, 0, 0));
        Library(Path.Combine(cad, "TD_Mgd.dll"), "TD_Mgd", new Version(23, 1, 0, 0));
        Library(Path.Combine(plugin, "LorveNex.Main.dll"), "LorveNex.Main", new Version(1, 0, 0, 0), "BrxMgd", "TD_Mgd", "System");

        Assert.Equal(0, Patch(plugin, cad));
        Assert.Equal(new[] { "BrxMgd 23.1.0.0", "TD_Mgd 23.1.0.0", "System 1.0.0.0" }, References(Path.Combine(plugin, "LorveNex.Main.dll")));
    }

    [Fact]
    public void UsageAndMissingLibraryGiveTheirExitCodes()
    {
        // A single argument gives exit code 2.
        Assert.Equal(2, Patch(Ui.TempDir()));
        string cad = Ui.TempDir();
        Assert.Equal(3, Patch(Ui.TempDir(), cad));
        File.WriteAllText(Path.Combine(cad, "bricscad.exe"), "");
        Library(Path.Combine(cad, "TD_Mgd.dll"), "TD_Mgd", new Version(23, 1, 0, 0));
        // BrxMgd.dll is absent, so this still gives exit code 3.
        Assert.Equal(3, Patch(Ui.TempDir(), cad));
    }
}
