// Stand-in of the Unity engine's assets, audio and storage: Sprite, AudioClip, AudioSource (no sound
// output: it writes a line), Resources.LoadAll from the output folder, PlayerPrefs kept in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1;

        public void Play() => Console.WriteLine("[music] " + clip?.name);

        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("[sound] " + oneShot?.name);
    }

    public static class Resources
    {
        /// <summary>A Sprite for each .png, an AudioClip for each .wav under Resources/path in the
        /// output folder, named by file name, in name order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string pattern = typeof(T) == typeof(Sprite) ? "*.png" : typeof(T) == typeof(AudioClip) ? "*.wav" : null;
            if (pattern == null || !Directory.Exists(dir)) return Array.Empty<T>();
            string[] files = Directory.GetFiles(dir, pattern);
            Array.Sort(files, StringComparer.Ordinal);
            var found = new List<T>();
            foreach (string file in files)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                found.Add((T)(Object)(typeof(T) == typeof(Sprite) ? new Sprite { name = name } : new AudioClip { name = name, length = WavLength(file) }));
            }
            return found.ToArray();
        }

        // Data bytes over bytes per second, from the RIFF header.
        static float WavLength(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            int byteRate = BitConverter.ToInt32(b, 28);
            for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
            {
                if (b[i] == 'd' && b[i + 1] == 'a' && b[i + 2] == 't' && b[i + 3] == 'a') return BitConverter.ToInt32(b, i + 4) / (float)byteRate;
            }
            return 0;
        }
    }

    /// <summary>Kept in a file that the host names (EngineHost.PrefsFile), written on every Set.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static int GetInt(string key) => Get(key, "i:", s => int.Parse(s, CultureInfo.InvariantCulture), 0);

        public static float GetFloat(string key) => Get(key, "f:", s => float.Parse(s, CultureInfo.InvariantCulture), 0f);

        public static string GetString(string key) => Get(key, "s:", s => s, "");

        public static void SetInt(string key, int value) => Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture));

        public static void SetString(string key, string value) => Set(key, "s:" + value);

        static T Get<T>(string key, string kind, Func<string, T> parse, T fallback) =>
            values.TryGetValue(key, out string v) && v.StartsWith(kind, StringComparison.Ordinal) ? parse(v.Substring(2)) : fallback;

        static void Set(string key, string value)
        {
            values[key] = value;
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }
}
