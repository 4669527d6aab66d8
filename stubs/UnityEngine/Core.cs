// Stand-in for the Unity engine (not Unity's code): maths, time, input, the player's settings and files,
// with just the members that the game and the example call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    // Only the turn about z is kept.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// The result is always below max here, since NextDouble is under 1, whereas Unity's float
        /// Range can return max itself.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s, unlike Unity, where it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 1 / 60f;
        public static float time { get; internal set; }
    }

    public enum KeyCode { Return, Space, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool anyKeyDown => down.Count > 0;
    }

    public static class Debug
    {
        /// <summary>
        /// Both write to standard error, unlike Unity, which logs to its console and player log.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1024 here, unlike Unity, which gives the actual screen width.
        /// </summary>
        public static int width => 1024;
    }

    public enum SystemLanguage { English, Turkish, Spanish, Unknown }

    public enum RuntimePlatform { LinuxPlayer, Android, WebGLPlayer }

    public static class Application
    {
        static string saves = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "game");
        static SystemLanguage? language;

        public static string persistentDataPath { get => Directory.CreateDirectory(saves).FullName; set => saves = value; }
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage
        {
            get => language ?? CultureInfo.CurrentCulture.TwoLetterISOLanguageName switch
            {
                "en" => SystemLanguage.English,
                "tr" => SystemLanguage.Turkish,
                "es" => SystemLanguage.Spanish,
                _ => SystemLanguage.Unknown
            };
            set => language = value;
        }
    }

    public static class PlayerPrefs
    {
        static string file => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, string> Read() =>
            File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static string GetString(string key) => Read().TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            File.WriteAllText(file, JsonConvert.SerializeObject(prefs));
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            // Only a .json file under Resources beside the program is found, and it comes back as
            // a TextAsset, unlike Unity, which loads assets of any type from the project.
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
