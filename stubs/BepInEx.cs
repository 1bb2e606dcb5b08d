// Stand-in for the BepInEx IL2CPP loader, which creates the plug-in and calls its Load().
using System;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInProcess : Attribute
    {
        public BepInProcess(string ProcessName) { }
    }
}

namespace BepInEx.IL2CPP
{
    public abstract class BasePlugin
    {
        public abstract void Load();
    }
}
