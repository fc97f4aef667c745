// Stand-in for the Unity engine's object model (Unity itself is not rebuilt): objects with Unity's
// null rule, GameObjects and components, the lifecycle messages, coroutines, Invoke, scene loads and
// Host.Frame, the call with which a host plays one frame of the player loop.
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
        internal bool destroyed;

        internal virtual bool alive => !destroyed;

        static bool isNull(Object o) => ReferenceEquals(o, null) || !o.alive;

        public static implicit operator bool(Object o) => !isNull(o);
        public static bool operator ==(Object a, Object b) => isNull(a) ? isNull(b) : !isNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => this == o as Object;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The rotation argument is ignored here, while Unity applies it to the clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var g = Host.clone(original);
            g.name += "(Clone)";
            g.transform.position = position;
            g.SetActive(original.activeSelf);
            return g;
        }

        /// <summary>
        /// Marks the target's root object as kept, so a child keeps its whole hierarchy alive;
        /// Unity keeps only root objects and logs a warning for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? ((Component)target).gameObject;
            Host.root(g).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool self = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)comps[0];
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (parent == null || parent.activeInHierarchy);

        /// <summary>A Transform subclass (RectTransform) takes the place of the object's Transform.</summary>
        internal T attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            if (c is Transform && comps.Count > 0) comps[0] = c; else comps.Add(c);
            if (activeInHierarchy) c.enable();
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => attach(new T());

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var c = GetComponent<T>();
            foreach (var k in children)
                if (c == null) c = k.GetComponentInChildren<T>();
            return c;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) Host.propagate(this, !was);
        }

        /// <summary>
        /// Matches the whole name only, while Unity also reads a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>Calls the method, public or not, on each component of this object.</summary>
        public void SendMessage(string methodName)
        {
            bool found = false;
            foreach (var c in comps.ToList()) found |= c.send(methodName);
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal bool awoken, on, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool alive => gameObject != null;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal void enable()
        {
            if (!awoken) { awoken = true; send("Awake"); }
            if (!on) { on = true; send("OnEnable"); }
        }

        internal void disable()
        {
            if (on) { on = false; send("OnDisable"); }
        }

        internal Component copy()
        {
            var c = (Component)MemberwiseClone();
            c.awoken = c.on = c.started = false;
            return c;
        }

        /// <summary>Unity's messages: found by name, private ones and those of base classes included; an exception is logged.</summary>
        internal bool send(string method)
        {
            for (var t = GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(this, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return true;
            }
            return false;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Host.startCoroutine(this, routine);

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 position;

        public Transform parent => gameObject.parent?.transform;

        public Vector3 lossyScale
        {
            get
            {
                var s = localScale;
                for (var p = parent; p != null; p = p.parent)
                    s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
                return s;
            }
        }

        public void SetParent(Transform p)
        {
            gameObject.parent?.children.Remove(gameObject);
            gameObject.parent = p?.gameObject;
            p?.gameObject.children.Add(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// The rect is always centred on the object, as if the pivot were (0.5, 0.5), while Unity's
        /// rect follows the pivot. For example, sizeDelta (200, 100) gives x -100, y -50, width 200
        /// and height 100.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    /// <summary>The host's side: the scene's objects and the player loop.</summary>
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();

        /// <summary>The stand-in's clock, in seconds.</summary>
        public static float time;

        static bool live(Component c) => c && c.gameObject.activeInHierarchy;

        /// <summary>Plays one frame: due Starts, Update, due Invokes, coroutine steps; then the clock moves on.</summary>
        public static void Frame(float seconds)
        {
            var steps = routines.ToList();
            var all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).ToList();
            foreach (var c in all)
                if (!c.started && live(c)) { c.started = true; c.send("Start"); }
            foreach (var c in all)
                if (c.started && live(c)) c.send("Update");
            foreach (var i in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(i);
                if (i.owner) i.owner.send(i.method);
            }
            foreach (var r in steps)
            {
                bool waiting = r.routine.Current is WWW w && !w.isDone;
                if (!live(r.owner) || !waiting && !next(r.routine)) routines.Remove(r);
            }
            time += seconds;
        }

        /// <summary>Destroys every object, kept ones too, and drops coroutines and Invokes: a test's fresh scene.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) destroy(g);
            invokes.Clear();
            routines.Clear();
        }

        internal static void startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (next(routine)) routines.Add((owner, routine));
        }

        static bool next(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); return false; }
        }

        internal static GameObject root(GameObject g) => g.parent == null ? g : root(g.parent);

        internal static void propagate(GameObject g, bool on)
        {
            if (on != g.activeInHierarchy) return;
            foreach (var c in g.comps.ToList())
            {
                if (on && !g.activeInHierarchy) return;
                if (on) c.enable(); else c.disable();
            }
            foreach (var k in g.children.ToList())
                if (k.self) propagate(k, on);
        }

        internal static GameObject clone(GameObject o)
        {
            var g = new GameObject(o.name) { self = false };
            g.comps.Clear();
            foreach (var c in o.comps) g.attach(c.copy());
            foreach (var k in o.children)
            {
                var kc = clone(k);
                kc.self = k.self;
                kc.transform.SetParent(g.transform);
            }
            return g;
        }

        internal static void loadScene(string sceneName)
        {
            foreach (var g in objects.ToList())
                if (!root(g).kept) destroy(g);
            Console.WriteLine("LoadScene " + sceneName);
        }

        static void destroy(GameObject g)
        {
            foreach (var c in g.comps)
                if (c.awoken) { c.disable(); c.send("OnDestroy"); }
            g.destroyed = true;
            objects.Remove(g);
        }
    }
}
