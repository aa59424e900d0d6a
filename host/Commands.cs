// Host example: the typed commands - they advance time and do what a player's taps, the physics engine and the
// inspector would do to the scene's objects, and print fields back.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    const string Help = @"frames N | seconds S                 advance time
send OBJECT METHOD [ARG]              call a script method (ARG: int, float or text), as onClick/SendMessage do
click OBJECT                          tap its Button (onClick)
press|release OBJECT [DX DY]          pointer down/up at its centre (+DX DY)
drag OBJECT DX DY                     drag the pointer to its centre + DX DY
trigger-enter|trigger-exit|collide OBJECT TAG [NAME]   a collider with that tag (and name) touches OBJECT
state-exit OBJECT                     its Animator's state exits
key Escape|Tab                        press a key for a frame
get|set OBJECT COMPONENT PATH [VALUE] a field or property, static ones too (PATH like inven_arr[3].item)
text|active OBJECT                    its Text, or whether it is active
list [OBJECT]                         the active objects (under OBJECT)
help | quit
OBJECT: a name (inactive objects too) or a path Parent/Child";

    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>Runs one command line; returns what it prints ("" for none). Errors are returned as "error: ...", not thrown.</summary>
    public static string Run(string line)
    {
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return "";
        string A(int i) => i < a.Length ? a[i] : throw new ArgumentException("missing argument (help lists the commands)");
        string Rest(int i) => i < a.Length ? string.Join(" ", a.Skip(i)) : null;
        try
        {
            switch (a[0])
            {
                case "frames": EngineHost.Step(int.Parse(Rest(1) ?? "1")); return "";
                case "seconds": EngineHost.Advance(float.Parse(A(1), Inv)); return "";
                case "send": return Send(Find(A(1)), A(2), Rest(3));
                case "click":
                    var button = Find(A(1)).GetComponent<Button>();
                    if (!button.IsActive() || !button.interactable) return "error: " + a[1] + " is not active or not interactable";
                    button.onClick.Invoke();
                    return "";
                case "press": return Pointer<IPointerDownHandler>(Find(A(1)), Rest(2), (h, e) => h.OnPointerDown(e));
                case "release": return Pointer<IPointerUpHandler>(Find(A(1)), Rest(2), (h, e) => h.OnPointerUp(e));
                case "drag": return Pointer<IDragHandler>(Find(A(1)), A(2) + " " + A(3), (h, e) => h.OnDrag(e));
                case "trigger-enter": return Contact(Find(A(1)), A(2), Rest(3), "OnTriggerEnter2D");
                case "trigger-exit": return Contact(Find(A(1)), A(2), Rest(3), "OnTriggerExit2D");
                case "collide": return Contact(Find(A(1)), A(2), Rest(3), "OnCollisionEnter2D");
                case "state-exit":
                    var animated = Find(A(1));
                    if (!animated.activeInHierarchy) return "error: " + a[1] + " is not active";
                    animated.GetComponent<Animator>().ExitState();
                    return "";
                case "key":
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), A(1), true));
                    EngineHost.Step();
                    return "";
                case "get": return Format(Walk(Find(A(1)), A(2), A(3), null));
                case "set": Walk(Find(A(1)), A(2), A(3), Rest(4) ?? ""); return "";
                case "text": return Find(A(1)).GetComponent<Text>().text;
                case "active":
                    var go = Find(A(1));
                    return go.activeSelf && !go.activeInHierarchy ? "True (parent inactive)" : go.activeSelf.ToString();
                case "list":
                    var root = a.Length > 1 ? Find(a[1]).transform : null;
                    return string.Join("\n", EngineHost.AllObjects.Where(g => g.activeInHierarchy && (root == null || g.transform.IsChildOf(root))).Select(Path));
                case "help": return Help;
                case "quit":
                    foreach (var g in EngineHost.AllObjects.Where(g => g.activeInHierarchy)) g.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
                    return "";
            }
            return "error: unknown command " + a[0] + " (help lists them)";
        }
        catch (Exception e)
        {
            e = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            return "error: " + (e is ArgumentException ? e.Message : e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
        }
    }

    /// <summary>The object named name (a name, or a path Parent/Child), active ones first, inactive ones too.</summary>
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('/');
        GameObject found = null;
        foreach (var g in EngineHost.AllObjects)
        {
            var t = g.transform;
            bool match = g.name == parts[parts.Length - 1];
            for (int i = parts.Length - 2; i >= 0 && match; i--) match = (t = t.parent) != null && t.name == parts[i];
            if (match && g.activeInHierarchy) return g;
            if (match && found == null) found = g;
        }
        return found ?? throw new ArgumentException("no object " + name);
    }

    static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

    // Calls METHOD on the object's scripts with the text argument converted to its parameter (none: its default).
    static string Send(GameObject go, string method, string arg)
    {
        var m = go.GetComponents<MonoBehaviour>().SelectMany(c => c.GetType().GetMethods(All).Where(x => x.Name == method && x.GetParameters().Length < 2)
            .Select(x => (c, x))).OrderBy(p => p.x.GetParameters().Length != (arg == null ? 0 : 1)).FirstOrDefault();
        if (m.x == null) return "error: " + go.name + " has no method " + method;
        var ps = m.x.GetParameters();
        object r = m.x.Invoke(m.c, ps.Length == 0 ? null : new[] { arg == null ? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) : Convert(arg, ps[0].ParameterType) });
        if (r is IEnumerator routine) m.c.StartCoroutine(routine);
        return r == null || r is IEnumerator ? "" : Format(r);
    }

    static object Convert(string s, Type t) => t == typeof(string) || t == typeof(object) ? s : t.IsEnum ? Enum.Parse(t, s, true) : System.Convert.ChangeType(s, t, Inv);

    // Pointer events at OBJECT's centre, or offset by "DX DY".
    static string Pointer<T>(GameObject go, string offset, Action<T, PointerEventData> call)
    {
        var handlers = go.GetComponents<T>();
        if (handlers.Length == 0) return "error: " + go.name + " has no " + typeof(T).Name;
        var d = (offset ?? "0 0").Split(' ');
        var e = new PointerEventData(EventSystem.current) { position = (Vector2)go.transform.position + new Vector2(float.Parse(d[0], Inv), float.Parse(d[1], Inv)) };
        foreach (var h in handlers) call(h, e);
        return "";
    }

    // A collider tagged tag and named name (default: the tag), on a new object at the target's place, touches the target.
    static string Contact(GameObject target, string tag, string name, string message)
    {
        if (!target.activeInHierarchy) return "error: " + target.name + " is not active";
        var other = new GameObject(name ?? tag) { tag = tag };
        other.transform.position = target.transform.position;
        var collider = other.AddComponent<CircleCollider2D>();
        collider.isTrigger = message != "OnCollisionEnter2D";
        target.SendMessage(message, collider.isTrigger ? collider : new Collision2D { collider = collider }, SendMessageOptions.DontRequireReceiver);
        UnityEngine.Object.Destroy(other);
        return "";
    }

    // Follows PATH (fields or properties, static ones too, [i] for elements) from OBJECT's COMPONENT; sets the last one to value unless it is null.
    static object Walk(GameObject go, string component, string path, string value)
    {
        object o = component == "GameObject" ? go : go.GetComponents<Component>().FirstOrDefault(c => Is(c.GetType(), component))
            ?? throw new ArgumentException(go.name + " has no " + component);
        string[] steps = path.Replace("[", ".[").Split('.', StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < steps.Length; i++)
        {
            string s = steps[i];
            bool last = i == steps.Length - 1 && value != null;
            if (s.StartsWith("["))
            {
                int k = int.Parse(s.Trim('[', ']'));
                var list = (IList)o;
                if (last) list[k] = Convert(value, list.GetType().IsArray ? list.GetType().GetElementType() : list.GetType().GetGenericArguments()[0]);
                else o = list[k];
                continue;
            }
            FieldInfo f = null;
            PropertyInfo p = null;
            for (var t = o.GetType(); t != null && f == null && p == null; t = t.BaseType)
                p = (f = t.GetField(s, All | BindingFlags.Static | BindingFlags.DeclaredOnly)) == null ? t.GetProperty(s, All | BindingFlags.Static | BindingFlags.DeclaredOnly) : null;
            Type type = f?.FieldType ?? p?.PropertyType ?? throw new ArgumentException(o.GetType().Name + " has no " + s);
            if (!last) o = f != null ? f.GetValue(o) : p.GetValue(o);
            else if (f != null) f.SetValue(o, Convert(value, type));
            else p.SetValue(o, Convert(value, type));
        }
        return o;
    }

    static bool Is(Type t, string name) => t != null && (t.Name == name || Is(t.BaseType, name));

    static string Format(object o)
    {
        if (o is UnityEngine.Object u) return u ? u.name : "null";
        if (o == null || o is string) return (string)o ?? "null";
        if (o is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        var t = o.GetType();
        if (!t.IsClass || t.Namespace != null) return System.Convert.ToString(o, Inv);
        return "{" + string.Join(", ", t.GetFields().Select(f => f.Name + "=" + Format(f.GetValue(o)))) + "}";
    }
}
