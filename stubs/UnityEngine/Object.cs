// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        readonly int instanceId = ++ids;
        internal bool destroyed;
        string objName;

        public string name
        {
            get => this is Component c ? c.go?.objName : objName;
            set { if (this is Component c) c.go.objName = value; else objName = value; }
        }
        public int GetInstanceID() => instanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool Dead(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj is null) return;
            if (t > 0) EngineHost.later.Add((obj, Time.time + t));
            else EngineHost.doomed.Add(obj);
        }

        /// <summary>
        /// The root of the hierarchy is marked even when target sits under a parent. Unity applies
        /// DontDestroyOnLoad only to root objects and logs a warning for any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.ddol = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var g in EngineHost.objects.ToArray())
                if (g.Live) foreach (var c in g.comps) if (c is T t) return t;
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, true, null, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, null, default);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object => Clone(original, parent, instantiateInWorldSpace, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, true, position, rotation);

        static T Clone<T>(T o, Transform parent, bool world, Vector3? pos, Quaternion rot) where T : Object
        {
            if (Dead(o)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var src = o as GameObject ?? (o as Component)?.gameObject;
            if (src is null)
            {
                var copy = (Object)Activator.CreateInstance(o.GetType(), true);
                CopyFields(o, copy, map);
                copy.name = o.name + "(Clone)";
                return (T)copy;
            }
            var root = CloneTree(src, map, null);
            root.name = src.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
            var tr = root.transform;
            if (pos.HasValue) { tr.SetParent(parent, false); tr.position = pos.Value; tr.rotation = rot; }
            else if (world || parent is null) { tr.lp = src.transform.position; tr.lr = src.transform.rotation; tr.SetParent(parent, true); }
            else tr.SetParent(parent, false);
            root.prefab = false;
            if (root.Live) EngineHost.Propagate(root);
            return (T)map[o];
        }

        static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map, Transform parent)
        {
            var g = new GameObject(s.name) { self = s.self, layer = s.layer, prefab = parent is null };
            map[s] = g;
            map[s.transform] = g.transform;
            g.transform.lp = s.transform.lp;
            g.transform.lr = s.transform.lr;
            if (parent != null) { g.transform.p = parent; parent.children.Add(g.transform); }
            foreach (var c in s.comps)
                if (!(c is Transform)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var ch in s.transform.children.ToArray()) CloneTree(ch.gameObject, map, g.transform);
            return g;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, private ones included, unless it is readonly or
            // marked NonSerialized. Unity's Instantiate copies only serialized fields, so a
            // private field without SerializeField keeps its default in a Unity clone.
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Copyable(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>
        /// Fields holding lists or plain serializable classes fail this test and stay at their
        /// defaults in the clone. Unity copies both kinds.
        /// </summary>
        static bool Copyable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray && Copyable(t.GetElementType());

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
                return b;
            }
            return v;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, prefab, ddol;
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            EngineHost.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (c is Behaviour b) EngineHost.behaviours.Add(b);
            return c;
        }

        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy
        {
            get { for (var t = transform; t != null; t = t.p) if (!t.go.self) return false; return true; }
        }
        internal bool Live
        {
            get { for (var t = transform; t != null; t = t.p) if (!t.go.self || t.go.prefab || t.go.destroyed) return false; return true; }
        }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = Live;
            self = value;
            if (was != Live) EngineHost.Propagate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { r.m_Type0, r.m_Type1 })
                    if (rt != null && GetComponent(rt) is null) AddComponent(rt);
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is Behaviour b) EngineHost.Refresh(b);
            return c;
        }

        public Component GetComponent(Type type) => comps.Find(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (var c in comps) if (c is T t) r.Add(t);
            return r.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var a = GetComponentsInChildren<T>(includeInactive);
            return a.Length > 0 ? a[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            Collect(this, r, includeInactive);
            return r.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> r, bool inc)
        {
            if (!inc && !g.activeInHierarchy) return;
            foreach (var c in g.comps) if (c is T t) r.Add(t);
            foreach (var ch in g.transform.children) Collect(ch.go, r, inc);
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = transform; t != null; t = t.p)
                if (includeInactive || t.go.activeInHierarchy)
                    foreach (var c in t.go.comps) if (c is T x) return x;
            return default;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (var c in comps.ToArray())
            {
                var m = c is MonoBehaviour ? EngineHost.Method(c.GetType(), methodName) : null;
                if (m == null) continue;
                found = true;
                EngineHost.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var g in EngineHost.objects.ToArray())
            {
                if (!g.Live) continue;
                var t = g.transform;
                int i = parts.Length - 1;
                for (; i >= 0 && t != null && t.name == parts[i]; i--) t = t.p;
                if (i < 0 && (!rooted || t is null)) return g;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool on = true;
        [NonSerialized] internal bool awoken, isOn, started;
        public bool enabled
        {
            get => on;
            set { if (on != value) { on = value; EngineHost.Refresh(this); } }
        }
        public bool isActiveAndEnabled => isOn;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.done = true; }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in EngineHost.routines) if (c.owner == this && c.root == routine) c.done = true;
        }
        public void StopAllCoroutines() => EngineHost.StopRoutines(this);
        public static void print(object message) => Debug.Log(message);
    }
}
