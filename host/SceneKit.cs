// Host example: helpers that build a scene in code as Unity's scene loader would - objects, inspector fields set by
// name, the game's tables from Resources/game_data.json, and blank placeholders for every reference still unset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

public static class SceneKit
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static JsonElement tables;

    /// <summary>A new object (with a RectTransform) under parent, holding the given components.</summary>
    public static GameObject Go(string name, UnityEngine.Object parent = null, bool active = true, params Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent) go.transform.SetParent(parent is GameObject g ? g.transform : ((Component)parent).transform, false);
        go.SetActive(active);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>A new object holding T (and the other components); returns the T.</summary>
    public static T Add<T>(string name, UnityEngine.Object parent = null, bool active = true, params Type[] more) where T : Component
        => Go(name, parent, active, more).AddComponent<T>();

    /// <summary>Sets a field (public or [SerializeField] private) as the inspector does.</summary>
    public static void Set(object target, string field, object value) => Field(target.GetType(), field).SetValue(target, value);

    static FieldInfo Field(Type t, string name)
    {
        for (; t != null; t = t.BaseType)
        {
            var f = t.GetField(name, All);
            if (f != null) return f;
        }
        throw new MissingFieldException(name);
    }

    /// <summary>Copies the game_data.json entry named after the component's class onto it, field by field.</summary>
    public static void LoadTables(Component c)
    {
        if (tables.ValueKind == JsonValueKind.Undefined)
            tables = JsonDocument.Parse(Resources.Load<TextAsset>("game_data").text).RootElement;
        if (tables.TryGetProperty(c.GetType().Name, out var e)) Copy(e, c);
    }

    static void Copy(JsonElement e, object target)
    {
        foreach (var p in e.EnumerateObject()) Set(target, p.Name, Value(p.Value, Field(target.GetType(), p.Name).FieldType));
    }

    static object Value(JsonElement e, Type t)
    {
        if (t.IsArray)
        {
            var a = Array.CreateInstance(t.GetElementType(), e.GetArrayLength());
            for (int i = 0; i < a.Length; i++) a.SetValue(Value(e[i], t.GetElementType()), i);
            return a;
        }
        if (e.ValueKind != JsonValueKind.Object) return t == typeof(string) ? e.GetString() : Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
        var o = Activator.CreateInstance(t);
        Copy(e, o);
        return o;
    }

    /// <summary>
    /// Gives every serialized reference field still unset a blank of its type: GameObject -> an inactive child, an engine
    /// component -> a child holding it, Sprite/AudioClip/Font/Texture2D -> a blank asset named after the field (and index,
    /// two digits), string -> "", a [Serializable] record -> a new one filled the same way. Unset arrays and lists get the
    /// length named in lengths ("btn_lang=3 intro=12"), else none; set ones keep theirs and have their elements filled.
    /// </summary>
    public static T Fill<T>(T c, string lengths = "") where T : Component
    {
        var len = new Dictionary<string, int>();
        foreach (var kv in lengths.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            len[kv.Split('=')[0]] = int.Parse(kv.Split('=')[1]);
        FillFields(c, c.transform, "", -1, len);
        return c;
    }

    static bool Engine(Type t) => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("I2") || t.Namespace.StartsWith("DG"));

    static void FillFields(object o, Transform owner, string prefix, int index, Dictionary<string, int> len)
    {
        for (var t = o.GetType(); t != null && t != typeof(object) && !Engine(t); t = t.BaseType)
            foreach (var f in t.GetFields(All))
            {
                if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                Type ft = f.FieldType;
                object v = f.GetValue(o);
                if (ft.IsArray)
                {
                    var a = (Array)v ?? Array.CreateInstance(ft.GetElementType(), len.GetValueOrDefault(f.Name));
                    for (int i = 0; i < a.Length; i++)
                        a.SetValue(Blank(ft.GetElementType(), a.GetValue(i), owner, prefix + f.Name, i, len), i);
                    v = a;
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var l = (IList)v ?? (IList)Activator.CreateInstance(ft);
                    for (int i = l.Count; i < len.GetValueOrDefault(f.Name); i++)
                        l.Add(Blank(ft.GetGenericArguments()[0], null, owner, prefix + f.Name, i, len));
                    v = l;
                }
                else v = Blank(ft, v, owner, prefix + f.Name, index, len, false);
                f.SetValue(o, v);
            }
    }

    static bool Record(Type t) => t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t != typeof(string);

    // name is the object's path-like name ("inven_arr03.inven_num_text"); i the array index, or the enclosing element's.
    static object Blank(Type t, object v, Transform owner, string name, int i, Dictionary<string, int> len, bool element = true)
    {
        string asset = name.Substring(name.LastIndexOf('.') + 1) + (i < 0 ? "" : i.ToString("D2"));
        string obj = element ? name + i.ToString("D2") : name;
        if (v is UnityEngine.Object u ? (bool)u : v != null)
        {
            if (Record(t)) FillFields(v, owner, obj + ".", i, len);
            return v;
        }
        if (t == typeof(string)) return "";
        if (t == typeof(GameObject)) return Go(obj, owner, false);
        if (t == typeof(Sprite)) return new Sprite { name = asset };
        if (t == typeof(AudioClip)) return new AudioClip { name = asset };
        if (t == typeof(Font)) return new Font { name = asset };
        if (t == typeof(Texture2D)) return new Texture2D(1, 1) { name = asset };
        if (typeof(Component).IsAssignableFrom(t) && Engine(t) && !t.IsAbstract)
        {
            var go = Go(obj, owner);
            return typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t);
        }
        if (Record(t))
        {
            v = Activator.CreateInstance(t);
            FillFields(v, owner, obj + ".", i, len);
        }
        return v;
    }
}
