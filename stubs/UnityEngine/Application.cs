// Stand-in for the Unity engine's Debug, Application and PlayerPrefs: Unity itself is not here.
// Only the members that the project's files and the example call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unity's console is the program's standard output here.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// The player settings are those of the running program.
    /// </summary>
    public static class Application
    {
        public static string productName
        {
            get { return Assembly.GetEntryAssembly().GetName().Name; }
        }

        public static string version
        {
            get { return Assembly.GetEntryAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// There is no browser here: the link is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>
    /// Kept in a JSON file under the user's local data folder, in a folder named after the product,
    /// so the values last from one start to the next.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly string _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.productName, "PlayerPrefs.json");

        private static readonly Dictionary<string, string> _values = File.Exists(_path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_path))
            : new Dictionary<string, string>();

        public static void SetString(string key, string value)
        {
            _values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            _values.Remove(key);
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonSerializer.Serialize(_values));
        }
    }
}
