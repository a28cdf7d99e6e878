// The host's side of the Unity stand-in: what the engine does around the scripts. It loads a scene
// by calling the builder registered for its number, and runs one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static float step = 0.02f;
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();

        // Back to a new process: no scene, no saved prefs, no input, the editor platform.
        public static void Reset()
        {
            Clear();
            scenes.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Application.platform = RuntimePlatform.WindowsEditor;
            Application.loadedLevel = 0;
            Application.levelToLoad = -1;
            Input.mouseHeld = false;
            Input.keysHeld.Clear();
            Input.axes.Clear();
            Input.touches.Clear();
            Input.EndFrame();
        }

        static void Clear()
        {
            foreach (var g in GameObject.scene.ToList()) GameObject.Unlist(g, true);
            started.Clear();
            routines.Clear();
            GUI.drawn.Clear();
        }

        public static void Load(int index)
        {
            Clear();
            Application.loadedLevel = index;
            Application.levelToLoad = -1;
            if (scenes.TryGetValue(index, out var build)) build();
            else Debug.LogError("Scene " + index + " is not registered");
        }

        // Keeps an object out of the scene, as a prefab that Instantiate copies.
        public static GameObject Prefab(GameObject g)
        {
            GameObject.Unlist(g, false);
            return g;
        }

        public static void Frame()
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            var fresh = Live().Where(started.Add).ToList();
            foreach (var b in fresh) Call(b, "Awake");
            foreach (var b in fresh) Call(b, "Start");
            if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit))
                Deliver(hit.collider.gameObject, "OnMouseDown", null);
            foreach (var b in Live()) Call(b, "Update");
            foreach (var r in routines.ToList())
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (Time.time >= r.resumeAt) Resume(r);
            GUI.drawn.Clear();
            foreach (var b in Live())
            {
                GUIUtility.angle = 0;
                Call(b, "OnGUI");
            }
            Input.EndFrame();
            if (Application.levelToLoad >= 0) Load(Application.levelToLoad);
        }

        // Enabled behaviours on active objects, checked again as each one's turn comes.
        static IEnumerable<MonoBehaviour> Live() => GameObject.scene.ToList()
            .SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
            .Where(b => b && b.enabled && b.gameObject.activeInHierarchy);

        // As in Unity, an inactive object gets no messages.
        internal static bool Deliver(GameObject g, string message, object value)
        {
            if (!g.activeInHierarchy) return false;
            bool received = false;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) received |= Call(b, message, value);
            return received;
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        static bool Call(MonoBehaviour b, string name, object value = null)
        {
            var method = b.GetType().GetMethod(name, Members);
            if (method == null) return false;
            try { Invoke(b, method, value); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        static object Invoke(MonoBehaviour b, MethodInfo method, object value) =>
            method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });

        // Runs the coroutine up to its first yield, as Unity does.
        internal static void StartCoroutine(MonoBehaviour owner, string name, object value)
        {
            var routine = new Routine { owner = owner, steps = (IEnumerator)Invoke(owner, owner.GetType().GetMethod(name, Members), value) };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine r)
        {
            try
            {
                if (r.steps.MoveNext())
                {
                    r.resumeAt = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
                    return;
                }
            }
            catch (Exception e) { Debug.LogError(e); }
            routines.Remove(r);
        }
    }
}
