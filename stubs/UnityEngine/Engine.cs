// Stand-in for the rest of the Unity engine that the game's scripts call: input, time, screen,
// application, saved prefs, log, text, sprites, sound, animation, immediate-mode GUI, textures,
// resources and the Android bridge, each doing what Unity does in the plainest way.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, Android = 11 }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        // Set by the host each frame: the pointer, mouse button 0, the keys held, axes and touches.
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static List<Touch> touches = new List<Touch>();
        static bool mouseWasHeld;
        static HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();

        internal static void EndFrame()
        {
            mouseWasHeld = mouseHeld;
            keysWereHeld = new HashSet<KeyCode>(keysHeld);
        }

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetMouseButton(int button) => mouseHeld;
        public static bool GetMouseButtonDown(int button) => mouseHeld && !mouseWasHeld;
        public static bool GetMouseButtonUp(int button) => !mouseHeld && mouseWasHeld;
        public static bool GetKeyUp(KeyCode key) => keysWereHeld.Contains(key) && !keysHeld.Contains(key);
    }

    public static class Time
    {
        // time counts scaled seconds; the host sets deltaTime each frame.
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static int loadedLevel { get; internal set; }
        internal static int levelToLoad = -1;

        // As in Unity, the scene changes at the end of the frame.
        public static void LoadLevel(int index) => levelToLoad = index;
    }

    // Kept for the life of the process.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class SpriteRenderer : Behaviour { }
    public class AudioClip : Object { }
    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) => isPlaying = true;
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        public Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        public bool isPlaying;
        public AnimationState this[string name] => clips.GetValueOrDefault(name);
        public void Play() => isPlaying = true;
    }

    public static class GUI
    {
        public static Color color;
        public static int depth;
        // What was drawn this frame, and at which angle.
        public static List<(Rect position, Texture2D image, float angle)> drawn = new List<(Rect, Texture2D, float)>();
        public static void DrawTexture(Rect position, Texture2D image) => drawn.Add((position, image, GUIUtility.angle));
    }

    public static class GUIUtility
    {
        internal static float angle;
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUIUtility.angle += angle;
    }

    public class Texture2D : Object
    {
        public int width, height;
    }

    public static class Resources
    {
        // Reads the size of Resources/NAME.png beside the program from the PNG header.
        public static Object Load(string path, Type systemTypeInstance)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            var png = File.ReadAllBytes(file);
            return new Texture2D { name = path, width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) };
        }
    }

    // No Java here: the calls are written to the log.
    public class AndroidJavaObject
    {
        protected string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName) => Debug.Log(className + "." + methodName + "()");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T CallStatic<T>(string methodName)
        {
            Debug.Log(className + "." + methodName + "()");
            return (T)(object)new AndroidJavaObject(className);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
