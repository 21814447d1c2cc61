// Stand-in for the Unity engine (UnityEngine): objects, components, hierarchy and the frame loop.
// Plain: it keeps state and runs the frame loop that the host (stubs/Player) steps. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum HideFlags { None }

    public class Object
    {
        public virtual string name { get; set; }
        public HideFlags hideFlags { get; set; }
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;
        /// <summary>
        /// Unlike Unity's unique instance ids, the runtime hash code used here can repeat between
        /// objects.
        /// </summary>
        public int GetInstanceID() => RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, null, null);
        /// <summary>
        /// worldPositionStays is ignored: the copy is always placed relative to parent, as Unity
        /// does only when the flag is false.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Engine.Clone(original, parent, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, position, rotation);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null) return;
            if (t > 0) Engine.Later(t, () => Engine.doomed.Add(obj));
            else Engine.doomed.Add(obj);
        }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The root of a child object is kept here, whereas Unity applies DontDestroyOnLoad
            // only to root objects and warns otherwise.
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var all = Engine.AllObjects().Where(g => g.activeInHierarchy);
            if (type == typeof(GameObject)) return all.ToArray<Object>();
            return all.SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray<Object>();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool keep;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (value == activeSelfField) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (was == now) return;
            foreach (var b in Engine.BehavioursIn(this))
            {
                if (now) Engine.Activate(b);
                else Engine.Deactivate(b);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                var rt = new RectTransform { gameObject = this };
                rt.CopyFrom(transform);
                rt.parentField = transform.parentField;
                rt.children.AddRange(transform.children);
                if (rt.parentField != null) rt.parentField.children[rt.parentField.children.IndexOf(transform)] = rt;
                foreach (var child in rt.children) child.parentField = rt;
                components[components.IndexOf(transform)] = rt;
                transform = rt;
                return rt;
            }
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { r.m_Type0, r.m_Type1 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            if (c is Behaviour b && activeInHierarchy) Engine.Activate(b);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Engine.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            Engine.Send(this, methodName, value, options, value != null);
        public void SendMessage(string methodName, SendMessageOptions options) => Engine.Send(this, methodName, null, options, false);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // options is ignored and receivers are never required, so no error is logged for a
            // missing one, unlike Unity with RequireReceiver.
            foreach (var g in Engine.Tree(this).ToList()) Engine.Send(g, methodName, value, SendMessageOptions.DontRequireReceiver, value != null);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var r in name.StartsWith("/") ? Engine.roots.ToList() : Engine.AllObjects().ToList())
                {
                    if (r.name != parts[0]) continue;
                    var t = parts.Length == 1 ? r.transform : r.transform.Find(string.Join("/", parts.Skip(1)));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// Any string is accepted as a tag: an undefined one matches nothing, while Unity throws
        /// for a tag not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public virtual Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.BroadcastMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        internal bool awoken, started, onEnableDone;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (!gameObject.activeInHierarchy) return;
                if (value) Engine.Activate(this); else Engine.Deactivate(this);
            }
        }
        public bool isActiveAndEnabled => enabledField && gameObject.activeInHierarchy;
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitingOn;
        internal bool done;
        internal int frame = -1;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.unscaledTime + time; }
        public override bool keepWaiting => Time.unscaledTime < until - 1e-5f;
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Engine.Timer> invokes = new List<Engine.Timer>();

        public bool useGUILayout { get; set; }
        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
        public bool IsInvoking() => invokes.Count > 0;
        public bool IsInvoking(string methodName) => invokes.Any(i => i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return c; }
            coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Engine.FindMethod(GetType(), methodName, value != null);
            return StartCoroutine((IEnumerator)m.Invoke(this, value != null ? new[] { value } : null));
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in coroutines.Where(c => c.routine == routine).ToList()) StopCoroutine(c);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.Where(c => c.routine.GetType().Name.Contains("<" + methodName + ">")).ToList()) StopCoroutine(c);
        }
        public void StopAllCoroutines()
        {
            foreach (var c in coroutines.ToList()) StopCoroutine(c);
        }
    }

    /// <summary>The frame loop and object registry behind the stand-in; the host steps it.</summary>
    internal static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public float at; public float repeat; }
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<(float at, Action act)> later = new List<(float, Action)>();
        internal static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static bool holdAwake;
        internal static readonly List<Behaviour> held = new List<Behaviour>();
        internal static readonly List<Action> frameHooks = new List<Action>();

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in Tree(c.gameObject)) yield return d;
        }
        internal static IEnumerable<GameObject> AllObjects() => roots.ToList().SelectMany(Tree);
        internal static IEnumerable<Behaviour> BehavioursIn(GameObject g) =>
            Tree(g).Where(o => o.activeSelfField || o == g).SelectMany(o => o.components.OfType<Behaviour>()).ToList();

        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).ToList();
                var m = ms.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault(x => x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        internal static object Call(Component target, string method, object arg = null, bool withArg = false)
        {
            var m = FindMethod(target.GetType(), method, withArg);
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Fit(arg, ps[0].ParameterType) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static object Fit(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg)) return arg;
            if (arg is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum) return Convert.ChangeType(arg, type);
            return arg;
        }

        internal static void Send(GameObject g, string method, object value, SendMessageOptions options, bool withArg)
        {
            if (!g.activeInHierarchy) return;
            bool found = false;
            foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (c.destroyed || FindMethod(c.GetType(), method, withArg) == null) continue;
                found = true;
                Call(c, method, value, withArg);
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + g.name + "!");
        }

        internal static void Activate(Behaviour b)
        {
            if (holdAwake) { if (!held.Contains(b)) held.Add(b); return; }
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed && !b.onEnableDone)
            {
                b.onEnableDone = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Deactivate(Behaviour b)
        {
            if (b.onEnableDone) { b.onEnableDone = false; Call(b, "OnDisable"); }
            if (b is MonoBehaviour m && !b.gameObject.activeInHierarchy) m.StopAllCoroutines();
        }

        internal static void ReleaseHeld()
        {
            holdAwake = false;
            var list = held.ToList();
            held.Clear();
            foreach (var b in list) if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in list) if (b.gameObject.activeInHierarchy) Activate(b);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            owner.invokes.Add(new Timer { owner = owner, method = method, at = Time.time + time, repeat = repeat });

        /// <summary>Objects given to Destroy; they go at the end of the frame, as in the engine.</summary>
        internal static readonly List<Object> doomed = new List<Object>();
        internal static void FlushDestroys()
        {
            while (doomed.Count > 0)
            {
                var list = doomed.ToList();
                doomed.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        internal static void Later(float t, Action act) => later.Add((Time.time + t, act));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (var b in BehavioursIn(g)) if (b.gameObject.activeInHierarchy) Deactivate(b);
                foreach (var o in Tree(g).ToList())
                {
                    foreach (var c in o.components.ToList()) { if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy"); c.destroyed = true; }
                    o.destroyed = true;
                }
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                roots.Remove(g);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.gameObject.activeInHierarchy) Deactivate(b);
                if (c is MonoBehaviour m) { m.StopAllCoroutines(); m.CancelInvoke(); if (m.awoken) Call(m, "OnDestroy"); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>One frame: input events, Start, Update, coroutines, invokes, physics, LateUpdate.</summary>
        internal static void Step(float dt)
        {
            Time.Advance(dt);
            Input.DispatchMouse();
            var all = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (var b in all)
                if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
            foreach (var b in all)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
            foreach (var m in AllObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) // invokes run on inactive objects too
            {
                if (m.destroyed) continue;
                foreach (var c in m.coroutines.ToList())
                    if (!c.done && c.frame != Time.frameCount && m.gameObject.activeInHierarchy) Advance(c);
                foreach (var t in m.invokes.ToList())
                {
                    if (t.at > Time.time + 1e-5f || m.destroyed || !m.invokes.Contains(t)) continue;
                    if (t.repeat < 0) m.invokes.Remove(t); else t.at += Math.Max(t.repeat, 1e-4f);
                    Call(m, t.method);
                }
            }
            foreach (var (at, act) in later.ToList())
                if (at <= Time.time + 1e-5f) { later.Remove((at, act)); act(); }
            // FixedUpdate is never sent, and physics runs once per frame after Update, coroutines
            // and invokes, while Unity steps physics at a fixed rate before Update.
            Physics2D.Simulate(Time.deltaTime);
            foreach (var b in all)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate");
            foreach (var h in frameHooks.ToList()) h();
            FlushDestroys();
            Input.EndFrame();
        }

        internal static void Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            while (true)
            {
                switch (c.waitingOn)
                {
                    case WaitForSeconds w when Time.time + 1e-5f < w.seconds:
                        return;
                    case IEnumerator e when e.MoveNext():
                        return;
                    case Coroutine inner when !inner.done:
                        return;
                }
                c.waitingOn = null;
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (!more || c.done) { c.done = true; c.owner.coroutines.Remove(c); return; }
                object y = c.routine.Current;
                // WaitForEndOfFrame and WaitForFixedUpdate match no wait case above, so they
                // resume on the next frame like a null yield, not at the end of the same frame or
                // after the physics step as in Unity.
                if (y is WaitForSeconds ws) c.waitingOn = new WaitForSeconds(Time.time + ws.seconds);
                else if (y is IEnumerator nested && !(y is CustomYieldInstruction)) c.waitingOn = c.owner.StartCoroutine(nested);
                else c.waitingOn = y;
                return;
            }
        }

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            bool was = holdAwake;
            holdAwake = true;
            var copy = CopyTree(src, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component comp && !(comp is Transform)) Remap(comp, map);
            holdAwake = was;
            if (!was) ReleaseHeld();
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag, layer = src.layer };
            g.activeSelfField = src.activeSelfField;
            g.transform.CopyFrom(src.transform);
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and unserialized ones included,
                // while Unity's Instantiate copies only serialized fields.
                var clone = (Component)CloneMethod.Invoke(c, null);
                clone.gameObject = g;
                if (clone is Behaviour b) { b.awoken = b.started = b.onEnableDone = false; }
                if (clone is MonoBehaviour mb)
                {
                    typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mb, new List<Coroutine>());
                    typeof(MonoBehaviour).GetField("invokes", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mb, new List<Engine.Timer>());
                }
                if (clone is IEngineCopy ec) ec.AfterCopy();
                g.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CopyTree(child.gameObject, map);
                roots.Remove(cc);
                cc.transform.parentField = g.transform;
                g.transform.children.Add(cc.transform);
            }
            foreach (var b in g.components.OfType<Behaviour>()) held.Add(b);
            return g;
        }

        static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static void Remap(Component comp, Dictionary<object, object> map)
        {
            for (var t = comp.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(comp);
                    if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(comp, m);
                    else if (v is Array a && !f.FieldType.GetElementType().IsValueType)
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out var me)) na.SetValue(me, i);
                        f.SetValue(comp, na);
                    }
                    else if (v is Array va) f.SetValue(comp, va.Clone());
                    else if (v is IList l && v.GetType().IsGenericType && !(v is Array))
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out var me) ? me : e);
                        f.SetValue(comp, nl);
                    }
                }
        }

        /// <summary>Scene change: every object not kept by DontDestroyOnLoad goes.</summary>
        internal static void ClearScene(bool atEndOfFrame = false)
        {
            foreach (var g in roots.ToList()) if (!g.keep) { if (atEndOfFrame) doomed.Add(g); else DestroyNow(g); }
            later.Clear();
        }

        internal static void Reset()
        {
            foreach (var g in roots.ToList()) DestroyNow(g);
            roots.Clear();
            later.Clear();
            doomed.Clear();
            frameHooks.Clear();
            held.Clear();
            holdAwake = false;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Random.InitState(0);
            Physics2D.gravity = new Vector2(0, -9.81f);
        }
    }

    /// <summary>A component that fixes up its own state after Instantiate copies it.</summary>
    internal interface IEngineCopy { void AfterCopy(); }
}
