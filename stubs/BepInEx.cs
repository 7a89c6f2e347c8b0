// Stand-in for BepInEx, the plugin loader: the plugin attribute, the plugin base class, its log and its config.
using System;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string Name;
        public BepInPlugin(string GUID, string Name, string Version) { this.Name = Name; }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        protected Logging.ManualLogSource Logger { get; }
        protected Configuration.ConfigFile Config { get; } = new();
        protected BaseUnityPlugin() { Logger = new(GetType().GetCustomAttribute<BepInPlugin>().Name); }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        readonly string name;
        public ManualLogSource(string name) { this.name = name; }
        public void LogMessage(object data) => Console.WriteLine($"[Message:{name}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T> { public T Value; }

    public class ConfigFile
    {
        /// <summary>
        /// Always gives the default here; BepInEx instead reads any saved value from the config
        /// file.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) => new() { Value = defaultValue };
    }
}
