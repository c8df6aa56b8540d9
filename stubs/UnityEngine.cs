// Stand-in for the Unity engine (UnityEngine), which cannot run here: a plain host that runs the
// game's scripts frame by frame the way the engine does. It holds only the members the scripts
// call, and Engine, the controls of the program that hosts the levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public static void Destroy(Object target)
        {
            if (target != null) Engine.Doomed.Add(target);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal readonly List<Component> components = new List<Component>();
        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
            this.AddComponent<Transform>();
        }
        public Transform transform => this.GetComponent<Transform>();
        public void SetActive(bool value) => this.activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            this.components.Add(component);
            Engine.Call(component, "Awake", false, null);
            return component;
        }
        public T GetComponent<T>() where T : Component => this.components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        public void SendMessage(string methodName) => this.Send(methodName, false, null);
        public void SendMessage(string methodName, object value) => this.Send(methodName, true, value);
        private void Send(string methodName, bool hasValue, object value)
        {
            if (!this.activeSelf) return;
            bool received = false;
            foreach (MonoBehaviour behaviour in this.components.OfType<MonoBehaviour>().ToArray())
                received |= Engine.Call(behaviour, methodName, hasValue, value);
            if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => this.gameObject.transform;
        public string tag => this.gameObject.tag;
        public T GetComponent<T>() where T : Component => this.gameObject.GetComponent<T>();
        public void SendMessage(string methodName) => this.gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => this.gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles;
        /// <summary>
        /// Rotate only adds the angles to eulerAngles, whereas Unity composes them as a rotation in
        /// local space.
        /// </summary>
        public void Rotate(float x, float y, float z) => this.eulerAngles += new Vector3(x, y, z);
        public void Rotate(Vector3 eulers) => this.eulerAngles += eulers;
    }

    public class Collider : Component { }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Objects.Where(o => o.activeSelf && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class AudioListener : Behaviour
    {
        /// <summary>
        /// Only a flag here, since the stub plays no audio, while in Unity setting it pauses audio.
        /// </summary>
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying;
        /// <summary>
        /// Play only sets isPlaying, which never turns false again; Unity plays the clip and clears
        /// isPlaying when it ends.
        /// </summary>
        public void Play() => this.isPlaying = true;
    }

    public class AnimationState
    {
        public float length;
    }

    public class Animation : Behaviour
    {
        /// <summary>Set by the host: the length in seconds of each clip.</summary>
        public readonly Dictionary<string, float> clipLengths = new Dictionary<string, float>();
        /// <summary>The clips played and queued, in order.</summary>
        public readonly List<string> played = new List<string>();
        /// <summary>
        /// Play and CrossFadeQueued only record the clip name; Unity plays it, and CrossFadeQueued
        /// waits for the clips before it.
        /// </summary>
        public void Play(string animation) => this.played.Add(animation);
        public void CrossFadeQueued(string animation) => this.played.Add(animation);
        /// <summary>
        /// Each read makes a new state holding only the length from clipLengths.
        /// </summary>
        public AnimationState this[string name] => new AnimationState { length = this.clipLengths[name] };
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) => generator.Next(min, max);
        /// <summary>
        /// Picks one of 1,000,001 evenly spaced values from min to max, both ends included; Unity's
        /// float Range is not limited to such a grid.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * generator.Next(0, 1000001) / 1000000f;
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    /// <summary>
    /// == on this record compares components exactly, whereas Unity's Vector3 == treats very close
    /// vectors as equal; the scripts' position == target checks still hold because MoveTowards
    /// returns target itself once within reach.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 delta = target - current;
            float distance = (float)Math.Sqrt(delta.x * delta.x + delta.y * delta.y + delta.z * delta.z);
            return distance <= maxDistanceDelta ? target : current + delta * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public record struct Matrix4x4(Vector3 position, Vector3 scale)
    {
        /// <summary>
        /// Keeps only the position and scale and drops the rotation, unlike Unity's full 4x4
        /// matrix.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4(pos, s);
    }

    public record struct Rect(float x, float y, float width, float height)
    {
        public bool Contains(Vector3 point) => point.x >= this.x && point.x < this.x + this.width && point.y >= this.y && point.y < this.y + this.height;
    }

    public class Texture2D : Object { }

    public class GUIStyle { }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.TRS(default, Quaternion.identity, new Vector3(1f, 1f, 1f));
        /// <summary>
        /// Records the texture's name instead of drawing anything; Label likewise records its text.
        /// </summary>
        public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) =>
            Engine.Drawn.Add("[" + image?.name + "]");
        public static void Label(Rect position, string text, GUIStyle style) => Engine.Drawn.Add(text);
        /// <summary>True when the host's click point of this frame lies in the rect as the matrix scales it.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            // Unlike Unity, which reports a click when the mouse is released over the button, this
            // is true in any frame whose host click point lies inside.
            Vector3 s = matrix.scale, p = matrix.position;
            return Engine.ClickPoint is Vector3 click
                && new Rect(position.x * s.x + p.x, position.y * s.y + p.y, position.width * s.x, position.height * s.y).Contains(click);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        /// <summary>Set by the host: the touches, mouse button 0, the keys pressed this frame and the axes.</summary>
        public static Touch[] touches = new Touch[0];
        public static bool mouseButton0;
        public static readonly List<KeyCode> keysDown = new List<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => button == 0 && mouseButton0;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Returns the host's value at once, without the smoothing Unity applies to input-manager
        /// axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static string loadedLevelName = string.Empty;
        public static int loadedLevel => Engine.Levels.FindIndex(l => l.name == loadedLevelName);
        public static void LoadLevel(string name) => Engine.NextLevel = name;
        public static void LoadLevel(int index) => LoadLevel(Engine.Levels[index].name);
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 800;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        /// <summary>
        /// Values live only in memory for the run, while Unity writes PlayerPrefs to disk.
        /// </summary>
        public static int GetInt(string key) => saved.TryGetValue(key, out object value) && value is int i ? i : 0;
        public static string GetString(string key) => saved.TryGetValue(key, out object value) && value is string s ? s : string.Empty;
        public static bool HasKey(string key) => saved.ContainsKey(key);
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
    }

    /// <summary>
    /// The host's controls: the levels in build order, one frame at a time, what the frame drew
    /// and where the player clicks.
    /// </summary>
    public static class Engine
    {
        public static readonly List<(string name, Action build)> Levels = new List<(string name, Action build)>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        /// <summary>The textures ([name]) and labels that OnGUI drew in the last frame.</summary>
        public static readonly List<string> Drawn = new List<string>();
        /// <summary>Where the player clicks in the next frame, in screen pixels.</summary>
        public static Vector3? ClickPoint;
        internal static readonly List<Object> Doomed = new List<Object>();
        internal static string NextLevel;
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frame;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
        }

        private static MonoBehaviour[] Live() => Objects.Where(o => o.activeSelf)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();

        /// <summary>Plays one frame of the given length in unscaled seconds.</summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start", false, null);
            }
            foreach (MonoBehaviour behaviour in Live()) Call(behaviour, "Update", false, null);
            foreach (Routine routine in routines.ToArray())
                if (routines.Contains(routine) && routine.frame < frame && Time.time >= routine.until && routine.owner.gameObject.activeSelf)
                    Resume(routine);
            Drawn.Clear();
            foreach (MonoBehaviour behaviour in Live()) Call(behaviour, "OnGUI", false, null);
            foreach (Object doomed in Doomed)
            {
                Objects.Remove(doomed as GameObject);
                (doomed as Component)?.gameObject.components.Remove((Component)doomed);
                routines.RemoveAll(r => r.owner == doomed || r.owner.gameObject == doomed);
            }
            Doomed.Clear();
            Input.keysDown.Clear();
            ClickPoint = null;
            if (NextLevel == null) return;
            Application.loadedLevelName = NextLevel;
            NextLevel = null;
            Objects.Clear();
            routines.Clear();
            Levels.Find(l => l.name == Application.loadedLevelName).build();
        }

        /// <summary>Clears the objects, the saved prefs and the engine's state, for a new run.</summary>
        public static void Reset()
        {
            Objects.Clear();
            routines.Clear();
            Doomed.Clear();
            PlayerPrefs.saved.Clear();
            Input.touches = new Touch[0];
            Input.mouseButton0 = false;
            Input.axes.Clear();
            Application.platform = RuntimePlatform.LinuxPlayer;
            NextLevel = null;
            Time.time = 0f;
            Time.timeScale = 1f;
            AudioListener.pause = false;
            Screen.sleepTimeout = 0;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        private static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.until = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        /// <summary>Calls every method of that name on the target, with the value when it takes one.</summary>
        internal static bool Call(object target, string methodName, bool hasValue, object value)
        {
            bool called = false;
            foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.Name != methodName) continue;
                int count = method.GetParameters().Length;
                if (count > 1 || (count == 1 && !hasValue)) continue;
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, count == 0 ? null : new[] { value }, null);
                called = true;
            }
            return called;
        }
    }
}
