// Stand-in for the Unity engine: time, input, logging, player prefs, application and platform,
// inspector attributes, audio, animation and particles (state only: nothing is heard or drawn).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return Engine.Time; } }

        public static float deltaTime { get { return Engine.FrameTime; } }

    }

    public enum KeyCode
    {
        Escape, Home, C, D, F, I, L, R, F10, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    /// <summary>Keys the host feeds: a press is down for one frame, then held until released.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static void Press(KeyCode key) { held.Add(key); down.Add(key); }

        public static void Release(KeyCode key) { held.Remove(key); up.Add(key); }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        internal static void EndFrame() { down.Clear(); up.Clear(); }

        internal static void Clear() { held.Clear(); EndFrame(); }
    }

    public static class Debug
    {
        /// <summary>Whether Log writes to standard output (the host turns it off for a quiet run).</summary>
        public static bool Enabled = true;

        public static void Log(object message) { if (Enabled) Console.WriteLine(message); }

        /// <summary>
        /// Warnings, and errors at 54, go through Log to standard output with no severity mark and
        /// are silenced along with it, whereas Unity tags them as warnings or errors in its
        /// console.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }

        public static void LogError(object message) { Log(message); }

    }

    /// <summary>Kept between starts, as on a device: each change is written to a file beside the program.</summary>
    public static class PlayerPrefs
    {
        static readonly string path = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static readonly Dictionary<string, string> values = System.IO.File.Exists(path)
            ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(path))
            : new Dictionary<string, string>();

        /// <summary>
        /// Each change is written to the file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        public static void SetString(string key, string value) { values[key] = value; Write(); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out string v) ? v : defaultValue; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteKey(string key) { values.Remove(key); Write(); }

        public static void DeleteAll() { values.Clear(); Write(); }

        static void Write() { System.IO.File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(values)); }
    }

    public static class Application
    {
        /// <summary>Set by the host, as the player's build settings would.</summary>
        public static string version = "1.0";

        public static string identifier = "com.games.tables";

        public static string productName = "Games";

        public static string persistentDataPath = System.IO.Path.GetTempPath();

        public static bool runInBackground { get; set; }

        public static void Quit() { Engine.QuitRequested = true; }

    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This stub always returns the same fixed string, whereas Unity gives an identifier
        /// particular to the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "host-device"; } }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }

        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }

        public RequireComponent(Type type, Type type2) { }
    }

    public class AudioClip : Object
    {
        public AudioClip() { }

        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public bool isPlaying { get; private set; }

        /// <summary>The clips played with PlayOneShot, in order (nothing is heard).</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// isPlaying stays true until Stop because no clip ever ends in this stub, whereas in Unity
        /// it turns false once a non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip c) { oneShots.Add(c); }

        public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
    }

    /// <summary>
    /// Plays named states. A state's clip and its end event are scene data: the builder registers
    /// them with AddClip, and when a clip ends its event method is called on the object's components.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        Clip playing;
        float playingTime;

        public float speed = 1f;

        public string currentState { get; private set; }

        public void AddClip(string state, float length, string endEvent)
        {
            clips[state] = new Clip { state = state, length = length, endEvent = endEvent };
        }

        public void Play(string state) { Play(state, -1, 0f); }

        public void Play(string state, int layer) { Play(state, layer, 0f); }

        public void Play(string state, int layer, float normalizedTime)
        {
            currentState = state;
            clips.TryGetValue(state, out playing);
            playingTime = playing == null ? 0f : playing.length * normalizedTime;
        }

        /// <summary>
        /// Both overloads jump straight to the state and ignore the duration and the layer, whereas
        /// Unity blends into the state over the duration.
        /// </summary>
        public void CrossFade(string state, float duration) { Play(state); }

        public void CrossFade(string state, float duration, int layer) { Play(state); }

        public void StopPlayback() { playing = null; }

        void Update()
        {
            if (playing == null || speed <= 0f) return;
            playingTime += Time.deltaTime * speed;
            if (playingTime < playing.length) return;
            Clip ended = playing;
            playing = null;
            if (ended.endEvent != null)
                foreach (Component c in gameObject.components.ToArray()) Engine.Call(c, ended.endEvent);
        }

        class Clip
        {
            public string state;
            public float length;
            public string endEvent;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Play(bool withChildren) { isPlaying = true; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Canvas : Behaviour { }

    /// <summary>No Android here: calls are accepted and return defaults (objects accept calls in turn).</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string method, params object[] args) { }

        public T Call<T>(string method, params object[] args) { return Default<T>(); }

        public void CallStatic(string method, params object[] args) { }

        public T CallStatic<T>(string method, params object[] args) { return Default<T>(); }

        public T GetStatic<T>(string field) { return Default<T>(); }

        public void Dispose() { }

        static T Default<T>()
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
