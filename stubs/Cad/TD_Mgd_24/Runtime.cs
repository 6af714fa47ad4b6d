// Stand-in for the CAD host's runtime library (Teigha.Runtime): the plug-in interface and the
// command attribute that the CAD reads to register commands. No CAD program runs here.
using System;

namespace Teigha.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [Flags]
    public enum CommandFlags { Modal = 0, Transparent = 1, UsePickSet = 2, Session = 0x200000 }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags)
        {
            GroupName = groupName;
            GlobalName = globalName;
            Flags = flags;
        }

        public string GroupName { get; }
        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }
}
