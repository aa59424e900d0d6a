// Stand-in for Unity's native player loop (UnityEngine): object registry, life-cycle messages, coroutines, Invoke timers, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public float at; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static bool building, inFrame;

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // The method of that name on the type or a base type, with that many parameters (-1: zero or one).
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(All).Where(x => x.Name == name && (args < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == args))
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name, args)] = m;
        }

        internal static object Call(Object target, MethodInfo m, object arg = null)
        {
            try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); return null; }
        }

        static void Message(Behaviour b, string name)
        {
            var m = FindMethod(b.GetType(), name, 0);
            // Any message method that returns IEnumerator is started as a coroutine here. Unity
            // allows that for Start but rejects it for Awake and Update.
            if (m != null && Call(b, m) is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
        }

        internal static bool SendMessage(GameObject go, string name, object arg)
        {
            bool found = false;
            if (!go.activeInHierarchy) return false;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                var m = FindMethod(b.GetType(), name, -1);
                if (m == null || b.destroyed) continue;
                found = true;
                Call(b, m, arg);
            }
            return found;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (c is Behaviour b) { behaviours.Add(b); Refresh(b); }
        }

        internal static Component ToRectTransform(GameObject go)
        {
            var old = go.transform;
            var rt = new RectTransform { go = go, parentT = old.parentT, children = old.children, localPosition = old.localPosition, localScale = old.localScale };
            go.components[0] = rt;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            foreach (var c in rt.children) c.parentT = rt;
            old.destroyed = true;
            return rt;
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object's activity (held back while a scene is built).
        internal static void Refresh(Behaviour b)
        {
            if (building || b.destroyed || b.go == null) return;
            if (b.go.activeInHierarchy && !b.awoken) { b.awoken = true; Message(b, "Awake"); }
            bool on = b.go.activeInHierarchy && b.enabled && !b.destroyed && b.awoken;
            if (on == b.enabledState) return;
            b.enabledState = on;
            if (!on && !b.go.activeInHierarchy) foreach (var c in coroutines.Where(c => c.owner == b)) c.done = true;
            Message(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var b in go.GetComponentsInChildren<Behaviour>(true)) Refresh(b);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        static void Resume(Coroutine co)
        {
            co.wait = null;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; break; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; break; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                break;
            }
            if (co.done) foreach (var w in coroutines.Where(w => w.wait == co && !w.done).ToList()) Resume(w);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || co.waitFrame >= Time.frameCount) return false;
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.waitUntil;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.owner.destroyed) co.done = true;
                if (!co.done && Ready(co, endOfFrame)) Resume(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            invokes.RemoveAll(t => t.owner.destroyed);
            foreach (var t in invokes.ToList())
            {
                if (t.owner.destroyed || !invokes.Contains(t) || Time.time < t.at || t.frame >= Time.frameCount) continue;
                invokes.Remove(t);
                var m = FindMethod(t.owner.GetType(), t.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                else Call(t.owner, m);
            }
        }

        static void Each(string message, Func<Behaviour, bool> when)
        {
            foreach (var b in behaviours.ToList())
                if (!b.destroyed && b.enabledState && b is MonoBehaviour && when(b)) Message(b, message);
        }

        internal static void Frame(float dt)
        {
            inFrame = true;
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            // No cap is applied here; Unity limits Time.deltaTime to Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledClock += dt;
            Time.clock += (double)dt * Time.timeScale;
            Each("Start", b => !b.started && (b.started = true));
            // The only physics: each active 2D body moves by its velocity.
            foreach (var body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            Each("Update", b => b.started);
            RunCoroutines(false);
            RunInvokes();
            Each("LateUpdate", b => b.started);
            RunCoroutines(true);
            foreach (var d in doomed.ToList()) if (Time.time >= d.at) { doomed.Remove(d); DestroyNow(d.obj); }
            behaviours.RemoveAll(b => b.destroyed);
            inFrame = false;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            if (t <= 0 && !inFrame) DestroyNow(obj);
            else doomed.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            // Destroying a Transform here destroys its whole object; Unity refuses to destroy a
            // Transform and logs an error instead.
            if (obj is Transform tr) { DestroyNow(tr.go); return; }
            if (obj is GameObject go)
            {
                var tree = go.GetComponentsInChildren<Transform>(true).Select(t => t.go).ToList();
                var bs = tree.SelectMany(g => g.components.OfType<Behaviour>()).ToList();
                foreach (var b in bs) if (b.enabledState) { b.enabledState = false; Message(b, "OnDisable"); }
                foreach (var b in bs) if (b.awoken) Message(b, "OnDestroy");
                go.transform.parentT?.children.Remove(go.transform);
                foreach (var g in tree) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
                objects.RemoveAll(g => g.destroyed);
                return;
            }
            if (obj is Behaviour beh)
            {
                if (beh.enabledState) { beh.enabledState = false; Message(beh, "OnDisable"); }
                if (beh.awoken) Message(beh, "OnDestroy");
            }
            obj.destroyed = true;
            (obj as Component)?.go.components.Remove((Component)obj);
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.go.keepOnLoad = true;
        }

        // Destroys all objects (but those kept on load, unless all) and clears the pending work that belonged to them.
        internal static void Clear(bool all)
        {
            for (int i = 0; i < 5; i++) // OnDestroy may create objects again
                foreach (var g in objects.Where(g => g.transform.parentT == null && (all || !g.keepOnLoad)).ToList()) DestroyNow(g);
            if (all) { coroutines.Clear(); invokes.Clear(); doomed.Clear(); }
            doomed.RemoveAll(d => d.obj.destroyed);
        }

        internal static Object Instantiate(Object original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var srcGo = original as GameObject ?? (original as Component)?.go;
            if (srcGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var root = CloneTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
            if (parent != null) root.transform.SetParent(parent, false);
            RefreshTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            bool wasBuilding = building;
            building = true;
            var dst = new GameObject(src.name, src.transform.GetType()) { tag = src.tag, activeSelf = src.activeSelf };
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(dst, nc);
                map[c] = nc;
                if (c is Behaviour b) ((Behaviour)nc).enabled = b.enabled;
            }
            foreach (var child in src.transform.children)
            {
                var ct = CloneTree(child.go, map).transform;
                ct.parentT = dst.transform;
                dst.transform.children.Add(ct);
            }
            building = wasBuilding;
            return dst;
        }

        // Copies what Unity would serialize: every field of engine types, public or [SerializeField] fields of script types; references into the clone are remapped.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(All))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsLiteral) continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static bool Serializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine" && t.IsValueType
            || t.IsArray && Serializable(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
            || !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var r) ? r : o;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(Remap(x, map));
                    return nl;
                default:
                    var type = v.GetType();
                    if (type.IsPrimitive || type.IsEnum || v is string || type.Namespace != null && type.Namespace.StartsWith("UnityEngine") || !type.IsDefined(typeof(SerializableAttribute), false)) return v;
                    var copy = Activator.CreateInstance(type, true);
                    CopyFields(v, copy, map);
                    return copy;
            }
        }
    }
}
