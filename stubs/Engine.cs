// Stand-in for the game engine's object model and frame loop, written for this project from what
// its scripts call. It is not the engine: objects, components, messages, timers, coroutines,
// destroy, instantiate and scene loads, run one frame at a time by the host (see Host).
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
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0);
        /// <summary>Removes obj (a game object with its children, or one component) at the end of the frame after t seconds.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.pendingDestroy.Add((obj, Time.time + t));
        }
        public static void DestroyObject(Object obj) => Destroy(obj, 0);
        public static void DestroyObject(Object obj, float t) => Destroy(obj, t);

        /// <summary>Clones the object, its children and components, named "name(Clone)", placed at position and rotation.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Engine.CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            clone.transform.parent = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Engine.Repoint(c, map);
            foreach (var go in map.Values.OfType<GameObject>()) Engine.AwakeAll(go);
            return original is GameObject ? clone : map[original];
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
        /// defined in the project is assigned.
        /// </summary>
        public string tag = "Untagged";
        internal bool active = true;
        /// <summary>A prefab: an asset outside the scene, which only its clones enter.</summary>
        internal bool asset;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && !asset && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            active = value;
            // Only Awake is sent here, and only when the object ends up active in the hierarchy.
            // Unity also sends OnEnable when an object or added script becomes active and
            // OnDisable when it goes inactive, and this stub never sends either.
            if (activeInHierarchy) Engine.AwakeAll(this);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour mb) Engine.Awake(mb);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && c);
        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();
        /// <summary>Components of type on this object and below, disabled ones too, skipping inactive objects (unless asked).</summary>
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class =>
            GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!go || (!includeInactive && !go.activeInHierarchy)) return;
            found.AddRange(go.components.Where(c => type.IsInstanceOfType(c) && c));
            foreach (var child in go.transform.children.ToList()) Collect(child.gameObject, type, includeInactive, found);
        }

        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentsInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class => gameObject.GetComponentsInChildren<T>(includeInactive);

        public Animation animation => gameObject.animation;
        public AudioSource audio => gameObject.audio;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Collider collider => gameObject.collider;
        public Renderer renderer => gameObject.renderer;
        public Camera camera => gameObject.camera;

        /// <summary>Called on the copy that Instantiate makes, to copy what a shallow clone would share.</summary>
        internal virtual void Cloned() { }
        internal Component ShallowClone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.owner == this && i.method == methodName);

        /// <summary>Runs the routine up to its first yield now, then on from frame to frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine starts whether or not the owner's object is active. Unity instead
            // refuses to start a coroutine on an inactive object and logs an error. Here the
            // routine runs to its first yield, and RunCoroutines then drops it.
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            Engine.Resume(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName, 0).Invoke(this, null));
        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal Coroutine waitFor;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
    }

    /// <summary>The stand-in's own state: live objects, timers, coroutines and the per-frame message order.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float due;
            internal readonly float repeat;
            internal Invocation(MonoBehaviour owner, string method, float due, float repeat)
            { this.owner = owner; this.method = method; this.due = due; this.repeat = repeat; }
        }

        /// <summary>A message found by name and parameter count, whatever its access, on the script's own classes.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args.Length) ?? (args.Length > 0 ? FindMethod(mb.GetType(), name, 0) : null);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        /// <summary>Sends a message to every live behaviour on the object, enabled or not, as the engine does.</summary>
        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb) Call(mb, name, arg);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }
        internal static void AwakeAll(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Awake(mb);
            foreach (var child in go.transform.children.ToList()) AwakeAll(child.gameObject);
        }

        internal static IEnumerable<MonoBehaviour> Live() =>
            objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b && b.enabled);

        internal static void Resume(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); }
                if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is WaitForSeconds w) { co.resumeAt = Time.time + w.seconds; return; }
                if (y is Coroutine other) { co.waitFor = other; return; }
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.resumeAt = Time.time + 1e-6f;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void Frame()
        {
            foreach (var mb in Live())
                if (!mb.started)
                {
                    mb.started = true;
                    Call(mb, "Main");
                    if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            Physics.Step();
            foreach (var mb in Live()) if (mb.started) Call(mb, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (var mb in Live()) if (mb.started) Call(mb, "LateUpdate");
            foreach (var anim in objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animation>()).ToList())
                anim.Advance(Time.deltaTime);
            foreach (var cam in Camera.allCameras)
                foreach (var mb in cam.gameObject.components.OfType<MonoBehaviour>().Where(b => b && b.enabled && b.started).ToList())
                    Call(mb, "OnPreCull");
            GUI.Frame(Live().Where(b => b.started).ToList());
            EndOfFrame();
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (!inv.owner) { invokes.Remove(inv); continue; }
                if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.waitFor != null) { if (!co.waitFor.done) continue; co.waitFor = null; }
                else if (co.resumeAt > Time.time) continue;
                Resume(co);
            }
        }

        static void EndOfFrame()
        {
            foreach (var entry in pendingDestroy.Where(p => p.at <= Time.time).ToList())
            {
                pendingDestroy.Remove(entry);
                DestroyNow(entry.obj);
            }
            Application.FinishLoad();
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                // The destroyed behaviours get no message here; they are only marked destroyed and
                // unlinked. Unity calls OnDisable and OnDestroy on the behaviours it destroys.
                foreach (var c in go.components) c.destroyed = true;
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
            obj.destroyed = true;
            invokes.RemoveAll(i => !i.owner);
            coroutines.RemoveAll(co => !co.owner);
        }

        internal static void DestroyAll()
        {
            foreach (var go in objects.Where(g => g.transform.parent is null).ToList()) DestroyNow(go);
            objects.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag };
            clone.active = source.activeSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private and non-serialized ones too, and
                // shares arrays and other reference values with the original. Unity's Instantiate
                // copies only serialized fields and gives the clone its own arrays and lists.
                Component copy = c.ShallowClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
                copy.Cloned();
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children.ToList())
                CloneTree(child.gameObject, map).transform.SetParent(clone.transform, false);
            return clone;
        }

        /// <summary>Points a clone's references to parts of the original at the matching parts of the copy.</summary>
        internal static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var replacement)) f.SetValue(c, replacement);
        }
    }
}
