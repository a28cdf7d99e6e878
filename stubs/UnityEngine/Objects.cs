// Stand-in for the Unity engine: objects, components and messages, doing what Unity does in the
// plainest way, with only the members the game's scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and cloned components are shallow copies whose
            // fields still point at the original's objects, where Unity accepts any Object and
            // redirects references inside the copied hierarchy to the copy.
            var copy = Copy((GameObject)original, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            foreach (var c in original.components.Skip(1))
            {
                var component = (Component)c.MemberwiseClone();
                component.gameObject = copy;
                copy.components.Add(component);
            }
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Destruction is immediate and takes only a GameObject here, where Unity also accepts
            // components and destroys at the end of the frame.
            var g = (GameObject)obj;
            g.transform.parent = null;
            GameObject.Unlist(g, true);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool active = true;
        /// <summary>
        /// Any string can be assigned as a tag here, where Unity throws for a tag not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Camera camera => GetComponent<Camera>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake runs at the next Host.Frame here, where Unity calls it inside AddComponent on
            // an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // "a/b" finds an active b whose parent is named a.
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            return scene.FirstOrDefault(g => g.activeInHierarchy && Matches(g.transform, path, path.Length - 1));
        }

        static bool Matches(Transform t, string[] path, int i) =>
            t.name == path[i] && (i == 0 || t.parent != null && Matches(t.parent, path, i - 1));

        public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        public void SendMessage(string methodName, object value = null)
        {
            if (!Host.Deliver(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName)
        {
            bool received = false;
            for (var t = transform; t != null; t = t.parent) received |= Host.Deliver(t.gameObject, methodName, null);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Takes the object and its children out of the scene; destroyed, or kept as a prefab.
        internal static void Unlist(GameObject g, bool destroy)
        {
            scene.Remove(g);
            g.destroyed = destroy;
            foreach (var c in g.components) c.destroyed = destroy;
            foreach (var child in g.transform.children) Unlist(child.gameObject, destroy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public AudioSource audio => gameObject.audio;
        public Collider collider => gameObject.collider;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessageUpwards(string methodName) => gameObject.SendMessageUpwards(methodName);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName, object value = null) => Host.StartCoroutine(this, methodName, value);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // As in Unity, a new parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Translate(float x, float y, float z) => Translate(x, y, z, this);
        public void Translate(float x, float y, float z, Transform relativeTo) => position += relativeTo.TransformDirection(new Vector3(x, y, z));
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }
}
