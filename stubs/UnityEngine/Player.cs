// Stand-in for Unity's runtime services: time, input, log, application, preferences, file access,
// and the components that render, play sound or animate, kept as plain values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool anyKeyDown
        {
            get { return Engine.tapDown; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            // Only Escape can read true and any other key gives false, unlike Unity, which reports
            // a press of any KeyCode.
            return key == KeyCode.Escape && Engine.escapeDown;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Fixed at Android whatever the host runs on, where Unity reports the real platform.
            get { return RuntimePlatform.Android; }
        }

        /// <summary>The folder of the built game, standing for the APK.</summary>
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static string identifier = "com.example.game";

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static bool fullScreen;
        public static int width = 720;
        public static int height = 1280;
    }

    /// <summary>Kept in a file (PLAYERPREFS_FILE, else beside the game) and written on each change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Application.dataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                        }
                    }
                }
                return values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>Reads file:// and jar:file://APK!/entry, where the APK is the game's folder.</summary>
    public class WWW : IDisposable
    {
        public readonly string text;

        public WWW(string url)
        {
            string path = url.StartsWith("jar:file://") ? url.Substring(11).Replace("!/", "/") : url.Substring(7);
            // The file is read at once in the constructor, so isDone is always true; Unity's WWW
            // loads in the background and fills text later.
            text = File.ReadAllText(path);
        }

        public bool isDone
        {
            get { return true; }
        }

        public void Dispose() { }
    }

    public sealed class HideInInspector : Attribute { }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
        public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : new Vector2(); }
        public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
        public Vector2 GetTextureScale(string property) { return scales.TryGetValue(property, out Vector2 v) ? v : new Vector2(1, 1); }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => ((Camera)c).tag == "MainCamera"); }
        }

        /// <summary>Plain linear map: world units around the camera to pixels.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            // Camera rotation and perspective are ignored and the view is always treated as
            // orthographic, unlike Unity, which uses the camera's full projection.
            float unit = Screen.height / (2f * orthographicSize);
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) * unit, Screen.height / 2f + (p.y - c.y) * unit, p.z - c.z);
        }
    }

    public class AudioClip : Object { }

    /// <summary>A device: keeps what was played and how loud, for a run or test to read.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public readonly List<KeyValuePair<AudioClip, float>> oneShots = new List<KeyValuePair<AudioClip, float>>();

        /// <summary>
        /// No sound is produced: these only set isPlaying or record each shot with its volume
        /// scale.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip shot) { PlayOneShot(shot, 1f); }
        public void PlayOneShot(AudioClip shot, float volumeScale) { oneShots.Add(new KeyValuePair<AudioClip, float>(shot, volumeScale)); }
    }

    /// <summary>States by name; events (a method at a time in a state) are given by the scene, as a clip's.</summary>
    public class Animator : Behaviour
    {
        private readonly List<(string state, float time, string method)> events = new List<(string, float, string)>();
        public string state { get; private set; }
        private float stateTime;

        public void AddEvent(string stateName, float time, string method)
        {
            events.Add((stateName, time, method));
        }

        public void Play(string stateName)
        {
            Play(stateName, 0, 0f);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            stateTime = normalizedTime;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            // Switches at once and ignores transitionDuration, where Unity blends between the
            // states over that time.
            Play(stateName);
        }

        public void Update(float deltaTime)
        {
            float from = stateTime;
            stateTime += deltaTime;
            string current = state;
            foreach (var e in events.Where(e => e.state == current && e.time > from && e.time <= stateTime).ToList())
            {
                gameObject.SendMessage(e.method);
            }
        }
    }
}
