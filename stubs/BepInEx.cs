// Stand-in for the BepInEx plugin loader (BepInEx, BepInEx.Configuration, BepInEx.Logging), which
// is not served here. Only the members that the plugin calls: its metadata attribute, the plugin
// base class with its logger and its config file, and the config file itself, which is real.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }

        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
        }
    }

    public static class Paths
    {
        /// <summary>
        /// BepInEx/config under the working folder, which stands for the game's folder.
        /// </summary>
        public static string ConfigPath => Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
    }

    /// <summary>
    /// The logger and the config file come from the plugin's BepInPlugin attribute: the logger
    /// takes its name, the config file its GUID.
    /// </summary>
    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected ManualLogSource Logger { get; }
        public ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            BepInPlugin metadata = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            Logger = new ManualLogSource(metadata.Name);
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, metadata.GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Configuration
{
    /// <summary>
    /// A file of sections, "key = value" lines and "#" comments. Bind takes the file's value where
    /// it has one that parses, and writes every bound entry back.
    /// </summary>
    public class ConfigFile
    {
        private readonly string configFilePath;
        private readonly Dictionary<string, string> fileValues = new Dictionary<string, string>();
        private readonly List<ConfigEntryBase> entries = new List<ConfigEntryBase>();

        public ConfigFile(string configPath)
        {
            configFilePath = configPath;
            if (!File.Exists(configFilePath))
            {
                return;
            }
            string section = "";
            foreach (string rawLine in File.ReadAllLines(configFilePath))
            {
                string line = rawLine.Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2);
                }
                else if (!line.StartsWith("#") && equals > 0)
                {
                    fileValues[section + "\n" + line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            ConfigEntry<T> entry = new ConfigEntry<T>(section, key, defaultValue, description);
            string text;
            if (fileValues.TryGetValue(section + "\n" + key, out text))
            {
                try
                {
                    entry.Value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    // A value that does not parse, such as "0" for a bool, keeps the default, so
                    // a slip in the file does not stop the plugin loading.
                }
            }
            entries.Add(entry);
            Save();
            return entry;
        }

        private void Save()
        {
            List<string> lines = new List<string>();
            foreach (IGrouping<string, ConfigEntryBase> section in entries.GroupBy(entry => entry.Section))
            {
                lines.Add("[" + section.Key + "]");
                lines.Add("");
                foreach (ConfigEntryBase entry in section)
                {
                    lines.Add("## " + entry.Description);
                    lines.Add("# Default value: " + Convert.ToString(entry.DefaultValue, CultureInfo.InvariantCulture));
                    lines.Add(entry.Key + " = " + Convert.ToString(entry.BoxedValue, CultureInfo.InvariantCulture));
                    lines.Add("");
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(configFilePath));
            File.WriteAllLines(configFilePath, lines);
        }
    }

    public abstract class ConfigEntryBase
    {
        internal string Section { get; }
        internal string Key { get; }
        internal string Description { get; }
        internal object DefaultValue { get; }
        internal abstract object BoxedValue { get; }

        protected ConfigEntryBase(string section, string key, object defaultValue, string description)
        {
            Section = section;
            Key = key;
            DefaultValue = defaultValue;
            Description = description;
        }
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        public T Value { get; set; }

        internal override object BoxedValue => Value;

        internal ConfigEntry(string section, string key, T defaultValue, string description) : base(section, key, defaultValue, description)
        {
            Value = defaultValue;
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string sourceName;

        public ManualLogSource(string sourceName)
        {
            this.sourceName = sourceName;
        }

        public void LogWarning(object data)
        {
            Console.WriteLine("[Warning:" + sourceName + "] " + data);
        }

        public void LogError(object data)
        {
            Console.WriteLine("[Error  :" + sourceName + "] " + data);
        }
    }
}
