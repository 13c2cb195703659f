// Stand-in for the Unity player loop: scenes, frames, messages, coroutines and trigger contacts.
// Its public members are the host's hooks, for the example and the tests only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static bool building;
        static List<(string name, Action build)> buildList = new List<(string, Action)>();
        static List<Action> later = new List<Action>();
        static List<(MonoBehaviour owner, IEnumerator it, float wake, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static object pendingLevel;
        internal static int frame;

        /// <summary>Input for the next frame only: one touch moving by this delta, the scroll wheel.</summary>
        public static Vector2? touch;
        public static float scroll;
        public static string deviceId = "device-1";

        /// <summary>Adds a scene to the build list; its builder makes the scene's objects.</summary>
        public static void Register(string name, Action build) => buildList.Add((name, build));

        /// <summary>Takes an object out of the scene: a prefab that only Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            foreach (Transform t in go.Tree()) scene.Remove(t.gameObject);
            return go;
        }

        /// <summary>A prefab that Resources.Load finds by its name.</summary>
        public static GameObject Resource(GameObject go) => (GameObject)(Resources.assets[go.name] = Prefab(go));

        public static void Reset()
        {
            foreach (GameObject g in scene.ToArray()) Object.Destroy(g);
            scene.Clear(); buildList.Clear(); later.Clear(); routines.Clear(); contacts.Clear();
            Resources.assets.Clear();
            pendingLevel = null; touch = null; scroll = 0; frame = 0;
            Time.time = 0;
            Application.loadedLevel = -1; Application.loadedLevelName = null;
            deviceId = "device-1";
            PlayerPrefs.values.Clear();
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.values.Clear();
            AppodealAds.Unity.Api.Appodeal.types = 0;
            PlayFab.PlayFabService.Reset();
            PhotonNetwork.Reset();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        static void Frame()
        {
            frame++;
            Action[] due = later.ToArray();
            later.Clear();
            foreach (Action a in due) Guard(a);
            foreach (MonoBehaviour m in Live())
                if (!m.started && m && m.gameObject.activeInHierarchy) { m.started = true; Send(m, "Start"); }
            // FixedUpdate runs exactly once each frame here, whereas Unity runs it as many times
            // as fixed steps fit in the elapsed time, which can be none or several.
            Each("FixedUpdate");
            Triggers();
            Each("Update");
            foreach (var r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.frame == frame || Time.time < r.wake) continue;
                routines.Remove(r);
                if (r.owner && r.owner.gameObject.activeInHierarchy) Step(r.owner, r.it);
            }
            Each("LateUpdate");
            touch = null;
            scroll = 0;
            Time.time += Time.deltaTime;
            if (pendingLevel != null) Load();
        }

        static IEnumerable<MonoBehaviour> Live() =>
            scene.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(m => m.enabled);

        static void Each(string message)
        {
            foreach (MonoBehaviour m in Live())
                if (m.started && m && m.enabled && m.gameObject.activeInHierarchy) Send(m, message);
        }

        /// <summary>Sends a callback to every active script that has a method of that name.</summary>
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour m in Live()) Send(m, message, args);
        }

        internal static void Later(Action a) => later.Add(a);

        internal static void Load()
        {
            object level = pendingLevel;
            pendingLevel = null;
            int index = level is int n ? n : buildList.FindIndex(s => s.name == (string)level);
            foreach (GameObject g in scene.ToArray())
                if (g.transform.parent == null && !g.kept) Object.Destroy(g);
            routines.RemoveAll(r => !r.owner);
            Application.loadedLevel = index;
            Application.loadedLevelName = buildList[index].name;
            int first = scene.Count;
            building = true;
            try { buildList[index].build(); }
            finally { building = false; }
            foreach (GameObject g in scene.Skip(first).ToArray())
                if (g.transform.parent == null) Activate(g);
        }

        /// <summary>Awake and OnEnable for what has just become active.</summary>
        internal static void Activate(GameObject go, Component only = null)
        {
            if (building || go.prefab || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour m && (only == null || c == only) && m)
                {
                    if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
                    if (m.enabled && m) Send(m, "OnEnable");
                }
            if (only == null)
                foreach (Transform t in go.transform.children.ToArray()) Activate(t.gameObject);
        }

        /// <summary>Calls a script's method by name, public or not, as Unity's messages and buttons do.</summary>
        public static object Send(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return null;
            object result = null;
            Guard(() => result = m.Invoke(c, args));
            if (result is IEnumerator e && c is MonoBehaviour mb) Step(mb, e);
            return result;
        }

        static void Guard(Action a)
        {
            // Like the player, an exception in a script is logged and the frame goes on.
            try { a(); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator it)
        {
            bool more = false;
            Guard(() => more = it.MoveNext());
            if (!more) return;
            // Only WaitForSeconds delays a coroutine here, and any other yielded value resumes it
            // on the next frame after Update. Unity instead waits for a yielded nested coroutine
            // to finish and resumes after WaitForEndOfFrame at the end of the same frame.
            float wake = it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            routines.Add((owner, it, wake, frame));
        }

        static void Triggers()
        {
            BoxCollider[] boxes = Physics.Boxes().ToArray();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && Physics.Overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach (var p in now) Touch(p, contacts.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in contacts.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) Touch(p, "OnTriggerExit");
            contacts = now;
        }

        static void Touch((BoxCollider a, BoxCollider b) p, string message)
        {
            foreach (MonoBehaviour m in p.a.gameObject.GetComponents<MonoBehaviour>()) Send(m, message, p.b);
            foreach (MonoBehaviour m in p.b.gameObject.GetComponents<MonoBehaviour>()) Send(m, message, p.a);
        }

        internal static IEnumerable<Transform> Tree(this GameObject g) =>
            new[] { g.transform }.Concat(g.transform.children.SelectMany(c => c.gameObject.Tree()));
    }
}
