// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): Java class names resolve by reflection to the
// C# classes of the same full name (the Android stand-in), and calls go to their public members by name and argument count.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly Type m_Type;
        protected readonly object m_Object;

        internal AndroidJavaObject(object obj) { m_Object = obj; m_Type = obj.GetType(); }

        protected AndroidJavaObject(Type type) { m_Type = type; }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, args)); }

        public T Get<T>(string fieldName) { return Wrap<T>(Read(fieldName, BindingFlags.Instance)); }
        public T GetStatic<T>(string fieldName) { return Wrap<T>(Read(fieldName, BindingFlags.Static)); }

        protected static Type FindType(string className)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(className);
                if (t != null) return t;
            }
            // Unity reports Java errors as AndroidJavaException; this stub and the two lookups
            // below throw a plain Exception that only carries the Java error name in its message.
            throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        object Invoke(string methodName, object[] args)
        {
            args = Unwrap(args ?? new object[0]);
            // A method is picked by name and argument count only, ignoring argument types, unlike
            // Unity, which builds a JNI signature from the types of the arguments passed.
            var m = m_Type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + m_Type.FullName + "." + methodName);
            return m.Invoke(m_Object, args);
        }

        object Read(string name, BindingFlags kind)
        {
            var flags = BindingFlags.Public | kind;
            var f = m_Type.GetField(name, flags);
            if (f != null) return f.GetValue(m_Object);
            var p = m_Type.GetProperty(name, flags);
            if (p != null) return p.GetValue(m_Object);
            throw new Exception("java.lang.NoSuchFieldError: " + m_Type.FullName + "." + name);
        }

        static object[] Unwrap(object[] args)
        {
            return args.Select(a => a is AndroidJavaObject j ? j.m_Object : a).ToArray();
        }

        static T Wrap<T>(object value)
        {
            if (value == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
            if (typeof(T) == typeof(AndroidJavaObject[]))
                return (T)(object)((Array)value).Cast<object>().Select(o => o == null ? null : new AndroidJavaObject(o)).ToArray();
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindType(className)) { }
    }
}
