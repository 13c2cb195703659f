// Stand-in for the Unity engine: objects, components, the hierarchy and the script messages.
// Not Unity's code: a small engine that runs the project's scripts outside the editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static object Live(Object o) => o is null || o.destroyed ? null : o;
        public static implicit operator bool(Object o) => Live(o) != null;
        public static bool operator ==(Object a, Object b) => Live(a) == Live(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(go, null, map);
            copy.name += "(Clone)";
            // References inside the copy are pointed at the copy's own objects, as Unity does.
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out Object n))
                            f.SetValue(c, n);
                        else if (v is Object[] a && a.Any(x => x != null && map.ContainsKey(x)))
                        {
                            var b = (Object[])a.Clone();
                            for (int i = 0; i < b.Length; i++)
                                if (b[i] != null && map.TryGetValue(b[i], out Object m)) b[i] = m;
                            f.SetValue(c, b);
                        }
                    }
            Host.Activate(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Component c in src.components.Skip(1))
            {
                var n = (Component)c.Copy();
                n.gameObject = go;
                if (n is MonoBehaviour mb) mb.awoken = mb.started = false;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
                Clone(child.gameObject, go.transform, map);
            return go;
        }

        internal object Copy() => MemberwiseClone();

        /// <summary>
        /// Destruction takes effect at once here: the object and its whole subtree leave the scene
        /// and compare equal to null straight away. Unity instead defers the destruction until the
        /// end of the current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                go.transform.parent = null;
                foreach (GameObject g in go.Tree().Select(t => t.gameObject))
                {
                    Host.scene.Remove(g);
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
            }
            else ((Component)o).gameObject.components.Remove((Component)o);
            o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().LastOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept, prefab;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, unlike Unity, where only UI objects have
            // one and other objects get a plain Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Host.scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeSelf; set => SetActive(value); }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Host.Activate(this);
        }

        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => activeInHierarchy
            ? GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray()
            : new T[0];

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!Host.building && activeInHierarchy && Host.scene.Contains(this)) Host.Activate(this, c);
            return c;
        }

        public static GameObject Find(string name) =>
            Host.scene.LastOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            // Only turning a behaviour on sends a message (OnEnable). Turning it off sends
            // nothing, unlike Unity, which calls OnDisable.
            set { bool was = on; on = value; if (!was && value && gameObject.activeInHierarchy && this is MonoBehaviour m && m.awoken) Host.Send(m, "OnEnable"); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        /// <summary>
        /// This returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine handle
        /// that can be passed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position and rotation come from the parent's rotation and position alone:
            // localScale never enters, unlike Unity, where a scaled parent also scales its
            // children's offsets.
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Transform parent { get => up; set => SetParent(value, true); }

        public void SetParent(Transform p, bool keepWorld)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            up?.children.Remove(this);
            up = p;
            p?.children.Add(this);
            if (keepWorld) { position = pos; rotation = rot; }
        }
    }

    public class RectTransform : Transform { }
}
