// Host example standing in for the CAD program: it loads the plug-in, calls Initialize, raises
// Idle, and runs each command name read from standard input through the plug-in's own
// [CommandMethod]s, raising Idle after each one; at the end of input it calls Terminate.
// Usage: CadHost.exe [LorveNex.Loader.dll]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Teigha.Runtime;
using CadApplication = Autodesk.AutoCAD.ApplicationServices.Core.Application;

static class CadHost
{
    [STAThread]
    static int Main(string[] args)
    {
        string plugin = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LorveNex.Loader.dll"));
        Assembly assembly = Assembly.LoadFrom(plugin);
        var applications = assembly.GetTypes().Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract)
            .Select(t => (IExtensionApplication)Activator.CreateInstance(t)).ToList();
        foreach (IExtensionApplication application in applications)
            application.Initialize();
        Idle();

        var commands = assembly.GetTypes().SelectMany(t => t.GetMethods())
            .Select(m => (Method: m, Attribute: m.GetCustomAttribute<CommandMethodAttribute>()))
            .Where(c => c.Attribute != null)
            .ToDictionary(c => c.Attribute.GlobalName, c => c.Method, StringComparer.OrdinalIgnoreCase);

        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            string name = line.Trim();
            if (name.Length == 0) continue;
            if (!commands.TryGetValue(name, out MethodInfo method))
            {
                Console.WriteLine("Unknown command: " + name);
                continue;
            }
            Console.WriteLine("Command: " + name);
            method.Invoke(Activator.CreateInstance(method.DeclaringType), null);
            Idle();
        }
        Idle();
        foreach (IExtensionApplication application in applications)
            application.Terminate();
        return 0;
    }

    static void Idle()
    {
        Application.DoEvents();
        CadApplication.RaiseIdle();
    }
}
