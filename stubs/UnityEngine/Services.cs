// Stand-ins for Unity's UnityEngine.Time, Debug, PlayerPrefs (kept in a file), Resources (the
// Resources folder beside the program), TextAsset and Application.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    public static class Time
    {
        /// <summary>
        /// Stays 0 unless code in this assembly sets it; Unity's engine updates it each frame.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        #region Public Methods and Operators

        public static void Log(object message)
        {
            Console.WriteLine("[Log] {0}", message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("[Warning] {0}", message);
        }

        #endregion
    }

    /// <summary>
    /// Integers by key, kept in a text file of "key TAB value" lines.
    /// </summary>
    public static class PlayerPrefs
    {
        #region Static Fields

        private static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        private static Dictionary<string, int> values;

        #endregion

        #region Public Properties

        /// <summary>
        /// Not part of Unity: the file the values are kept in.
        /// </summary>
        public static string FilePath
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
                values = null;
            }
        }

        #endregion

        #region Properties

        private static Dictionary<string, int> Values
        {
            get
            {
                return values ?? (values = File.Exists(path)
                                               ? File.ReadAllLines(path)
                                                   .Select(line => line.Split('\t'))
                                                   .ToDictionary(parts => parts[0], parts => int.Parse(parts[1], CultureInfo.InvariantCulture))
                                               : new Dictionary<string, int>());
            }
        }

        #endregion

        #region Public Methods and Operators

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            // Nothing reaches the file until Save; Unity also writes prefs when the application
            // quits, which this stub's Quit does not.
            File.WriteAllLines(path, Values.Select(pair => pair.Key + "\t" + pair.Value.ToString(CultureInfo.InvariantCulture)));
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        #endregion
    }

    public static class Resources
    {
        /// <summary>
        /// An empty ".prefab" file gives a prefab named after it, any other file a TextAsset with
        /// its text, and nothing gives null.
        /// </summary>
        public static Object Load(string resourcePath)
        {
            string directory = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(resourcePath));
            string file = Directory.Exists(directory)
                              ? Directory.GetFiles(directory, Path.GetFileName(resourcePath) + ".*").FirstOrDefault()
                              : null;
            if (file == null)
            {
                return null;
            }

            return Path.GetExtension(file) == ".prefab"
                       ? (Object)Engine.CreatePrefab(Path.GetFileName(resourcePath))
                       : new TextAsset { name = Path.GetFileName(resourcePath), text = File.ReadAllText(file) };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Application
    {
        #region Public Events

        public static event Action quitting;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Only runs the quitting handlers and returns, so the program goes on; Unity's Quit also
        /// shuts the player down.
        /// </summary>
        public static void Quit()
        {
            var handler = quitting;
            if (handler != null)
            {
                handler();
            }
        }

        #endregion
    }
}
