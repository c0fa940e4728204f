// Stand-in for Unity's engine (UnityEngine): time, random numbers, the device, the application,
// saved preferences, resources, attributes and the assets the scripts hold.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Both deltas give the same frame time because this stub has no time scale; in Unity
        /// timeScale changes deltaTime but not unscaledDeltaTime.
        /// </summary>
        public static float deltaTime { get { return Engine.frameTime; } }
        public static float unscaledDeltaTime { get { return Engine.frameTime; } }
        public static float time { get { return Engine.time; } }
    }

    /// <summary>A xorshift128 generator: the same seed always gives the same numbers.</summary>
    public static class Random
    {
        [Serializable]
        public struct State { internal uint s0, s1, s2, s3; }

        static State current = Seeded(Environment.TickCount);

        static State Seeded(int seed)
        {
            var s = new State { s0 = (uint)seed };
            s.s1 = s.s0 * 1812433253u + 1;
            s.s2 = s.s1 * 1812433253u + 1;
            s.s3 = s.s2 * 1812433253u + 1;
            return s;
        }

        public static State state { get { return current; } set { current = value; } }
        public static void InitState(int seed) { current = Seeded(seed); }

        static uint Next()
        {
            uint t = current.s0 ^ (current.s0 << 11);
            current.s0 = current.s1; current.s1 = current.s2; current.s2 = current.s3;
            current.s3 = current.s3 ^ (current.s3 >> 19) ^ t ^ (t >> 8);
            return current.s3;
        }

        /// <summary>An int from min up to but not including max.</summary>
        public static int Range(int min, int max) { return max <= min ? min : min + (int)(Next() % (uint)(max - min)); }
        public static float Range(float min, float max) { return min + (max - min) * (Next() / (float)uint.MaxValue); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920, whereas Unity reports the real screen size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class SystemInfo
    {
        public static int graphicsShaderLevel = 50;
        public static string deviceUniqueIdentifier
        {
            // Hex of the first 8 bytes of a SHA-256 of persistentDataPath, so 16 characters that
            // depend on that path, not on the device as in Unity.
            get { return Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(Application.persistentDataPath)), 0, 8); }
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-player");
        public static string identifier = "com.example.app";
        public static string version = "1.0";
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("[log] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[log error] " + message); }
    }

    /// <summary>Kept in a file under persistentDataPath, read at the first use and written on Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 2 && int.TryParse(parts[1], out int v)) values[parts[0]] = v;
                    }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }

        /// <summary>
        /// Changes reach the file only through Save, whereas Unity also writes preferences when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Text assets are the files name.txt in a Resources folder beside the program.</summary>
    public static class Resources
    {
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(TextAsset)); }

        /// <summary>
        /// Only TextAsset loads, from path plus .txt; any other type gives null, whereas Unity
        /// loads many asset types.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(folder, path + ".txt");
            if (type != typeof(TextAsset) || !File.Exists(file)) return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json); }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
        /// <summary>
        /// channels and stream are ignored and no sample data is kept; 44100 samples at 22050 Hz
        /// give a length of 2 seconds.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        float endsAt = -1;

        public bool isPlaying { get { return clip != null && Time.time < endsAt; } }

        public void Play()
        {
            endsAt = clip == null ? -1 : Time.time + clip.length;
            if (clip != null) StandIns.Device.Log("sound", clip.name);
        }

        public void Stop() { endsAt = -1; }
        /// <summary>
        /// Pause forgets the position like Stop, whereas in Unity a paused source resumes where it
        /// stopped.
        /// </summary>
        public void Pause() { endsAt = -1; }
        public void PlayOneShot(AudioClip shot, float volumeScale) { StandIns.Device.Log("sound", shot.name); }
    }

    public sealed class ParticleSystem : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main { get { return Engine.FindAny<Camera>(); } }
    }

    public enum SystemLanguage { English, French, German, Spanish, Italian }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType;
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
}
