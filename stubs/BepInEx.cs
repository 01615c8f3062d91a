// Stand-in for BepInEx, the game's mod loader, and HarmonyX's UnpatchSelf.
using System.Reflection;
using BepInEx.Configuration;

namespace BepInEx
{
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public string GUID = GUID, Name = Name, Version = Version;
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        public ConfigFile Config;
        protected ManualLogSource Logger;

        protected BaseUnityPlugin()
        {
            var info = GetType().GetCustomAttribute<BepInPlugin>();
            Config = new ConfigFile("BepInEx/config/" + info.GUID + ".cfg");
            Logger = new ManualLogSource(info.Name);
        }
    }

    public class ManualLogSource(string name)
    {
        public void LogInfo(object data) => Console.WriteLine($"[Info: {name}] {data}");
        public void LogWarning(object data) => Console.WriteLine($"[Warning: {name}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value;
    }

    public class ConfigFile(string path)
    {
        // A missing file or line keeps the default.
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            // This stub ignores the section and description, matches the key on any line, and
            // never writes the file, unlike BepInEx, which keys entries by section and saves
            // defaults.
            var line = (File.Exists(path) ? File.ReadAllLines(path) : []).Select(l => l.Split('=')).FirstOrDefault(l => l[0].Trim() == key);
            return new ConfigEntry<T> { Value = line == null ? defaultValue : (T)Convert.ChangeType(line[1].Trim(), typeof(T)) };
        }
    }
}

namespace HarmonyLib
{
    public static class HarmonyXExtensions
    {
        // Removes only this instance's patches.
        public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
    }
}
