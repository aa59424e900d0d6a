// Host example: the typed commands - they advance time and do what a player's taps, the physics engine and the
// inspector would do to the scene's objects, and print fields back.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    public const string Help = @"frames N | seconds S              advance time by N frames or S seconds
send OBJECT METHOD [ARG]           call METHOD on OBJECT's scripts (ARG: int, float or text), as onClick/SendMessage
click OBJECT                       tap OBJECT's Button (runs its onClick)
press|release OBJECT [DX DY]       pointer down/up on OBJECT, DX DY from its centre
drag OBJECT DX DY                  drag the pointer to DX DY from OBJECT's centre
trigger-enter|trigger-exit OBJECT TAG [NAME]   a collider tagged TAG (named NAME) enters/leaves OBJECT's trigger
collide OBJECT TAG [NAME]          a collider tagged TAG (named NAME) collides with OBJECT
state-exit OBJECT                  the state of OBJECT's Animator exits
key Escape|Tab                     press a key for one frame
get OBJECT COMPONENT PATH          print a field or property (PATH like inven_arr[3].item)
set OBJECT COMPONENT PATH VALUE    set a field or property
text OBJECT | active OBJECT        print OBJECT's Text, or whether it is active
list [OBJECT]                      list the active objects (under OBJECT)
help | quit
OBJECT is a name (inactive objects too) or a path Parent/Child.";

    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>Runs one command line; returns what it prints ("" for none). Errors are returned, not thrown.</summary>
    public static string Run(string line)
    {
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return "";
        string Arg(int i) => i < a.Length ? a[i] : null;
        try
        {
            switch (a[0])
            {
                case "frames": EngineHost.Step(int.Parse(Arg(1) ?? "1")); return "";
                case "seconds": EngineHost.Advance(float.Parse(a[1], Inv)); return "";
                case "send": return Send(Find(a[1]), a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null);
                case "click":
                    var button = Find(a[1]).GetComponent<Button>();
                    if (!button.IsActive() || !button.interactable) return "error: " + a[1] + " is not active or not interactable";
                    button.onClick.Invoke();
                    return "";
                case "press": return Pointer<IPointerDownHandler>(a, (h, e) => h.OnPointerDown(e));
                case "release": return Pointer<IPointerUpHandler>(a, (h, e) => h.OnPointerUp(e));
                case "drag": return Pointer<IDragHandler>(a, (h, e) => h.OnDrag(e));
                case "trigger-enter": return Contact(a, "OnTriggerEnter2D", false);
                case "trigger-exit": return Contact(a, "OnTriggerExit2D", false);
                case "collide": return Contact(a, "OnCollisionEnter2D", true);
                case "state-exit": Find(a[1]).GetComponent<Animator>().ExitState(); return "";
                case "key":
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
                    EngineHost.Step();
                    return "";
                case "get": return Format(Walk(Find(a[1]), a[2], a[3], null));
                case "set": Walk(Find(a[1]), a[2], a[3], string.Join(" ", a.Skip(4))); return "";
                case "text": return Find(a[1]).GetComponent<Text>().text;
                case "active":
                    var go = Find(a[1]);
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
            return "error: " + (e is IndexOutOfRangeException && a.Length < 3 ? "missing argument" : e.GetType().Name + ": " + e.Message);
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

    static string Send(GameObject go, string method, string arg)
    {
        for (int pass = 0; pass < 2; pass++)
            foreach (var c in go.GetComponents<MonoBehaviour>())
                foreach (var m in c.GetType().GetMethods(All).Where(m => m.Name == method))
                {
                    var p = m.GetParameters();
                    if (p.Length != (arg == null ? 0 : 1) && (pass == 0 || p.Length > 1)) continue;
                    object[] args = p.Length == 0 ? new object[0] : new[] { arg == null ? Default(p[0].ParameterType) : Convert(arg, p[0].ParameterType) };
                    object r = m.Invoke(c, args);
                    if (r is IEnumerator routine) c.StartCoroutine(routine);
                    return r == null || r is IEnumerator ? "" : Format(r);
                }
        return "error: " + go.name + " has no method " + method;
    }

    static object Default(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;

    static object Convert(string s, Type t)
    {
        if (t == typeof(string) || t == typeof(object)) return s;
        if (t.IsEnum) return Enum.Parse(t, s, true);
        return System.Convert.ChangeType(s, t, Inv);
    }

    static string Pointer<T>(string[] a, Action<T, PointerEventData> call)
    {
        var go = Find(a[1]);
        var handlers = go.GetComponents<T>();
        if (handlers.Length == 0) return "error: " + a[1] + " has no " + typeof(T).Name;
        var offset = a.Length > 3 ? new Vector2(float.Parse(a[2], Inv), float.Parse(a[3], Inv)) : Vector2.zero;
        var e = new PointerEventData(EventSystem.current) { position = (Vector2)go.transform.position + offset };
        foreach (var h in handlers) call(h, e);
        return "";
    }

    // A collider tagged TAG and named NAME (default TAG), on a new object at OBJECT's place, touches OBJECT.
    static string Contact(string[] a, string message, bool collision)
    {
        var target = Find(a[1]);
        if (!target.activeInHierarchy) return "error: " + a[1] + " is not active";
        var other = new GameObject(a.Length > 3 ? a[3] : a[2]);
        other.tag = a[2];
        other.transform.position = target.transform.position;
        var collider = other.AddComponent<CircleCollider2D>();
        collider.isTrigger = !collision;
        target.SendMessage(message, collision ? new Collision2D { collider = collider } : collider, SendMessageOptions.DontRequireReceiver);
        UnityEngine.Object.Destroy(other);
        return "";
    }

    // Follows PATH (fields or properties, [i] for elements) from OBJECT's COMPONENT; sets the last one to value unless it is null.
    static object Walk(GameObject go, string component, string path, string value)
    {
        object o = go.GetComponent(component) ?? (object)(component == "GameObject" ? go : throw new ArgumentException(go.name + " has no " + component));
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
            MemberInfo member = null;
            for (var t = o.GetType(); t != null && member == null; t = t.BaseType)
                member = (MemberInfo)t.GetField(s, All | BindingFlags.DeclaredOnly) ?? t.GetProperty(s, All | BindingFlags.DeclaredOnly);
            if (member is FieldInfo f)
            {
                if (last) f.SetValue(o, Convert(value, f.FieldType));
                else o = f.GetValue(o);
            }
            else if (member is PropertyInfo p)
            {
                if (last) p.SetValue(o, Convert(value, p.PropertyType));
                else o = p.GetValue(o);
            }
            else throw new ArgumentException(o.GetType().Name + " has no " + s);
        }
        return o;
    }

    static string Format(object o)
    {
        if (o is UnityEngine.Object u) return u ? u.name : "null";
        if (o == null) return "null";
        if (o is string s) return s;
        if (o is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        if (o is IFormattable f && o.GetType().IsPrimitive) return f.ToString(null, Inv);
        var fields = o.GetType().GetFields();
        if (o.GetType().IsPrimitive || o.GetType().IsEnum || fields.Length == 0 || o.GetType().Namespace == "UnityEngine") return System.Convert.ToString(o, Inv);
        return "{" + string.Join(", ", fields.Select(x => x.Name + "=" + Format(x.GetValue(o)))) + "}";
    }
}
