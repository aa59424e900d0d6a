// Stand-in for Unity's Resources and TextAsset (UnityEngine): assets from the Resources folder beside the program; text and bytes files load as TextAsset.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textTypes = { ".txt", ".csv", ".json", ".bytes" };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            // Only TextAsset or its base types can load. Any other type, such as Sprite or
            // GameObject, gives null here, where Unity would load the asset.
            if (!Directory.Exists(root) || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string file = Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories)
                .FirstOrDefault(f => textTypes.Contains(Path.GetExtension(f).ToLowerInvariant())
                    && Path.ChangeExtension(Path.GetRelativePath(root, f), null).Replace('\\', '/') == path);
            return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
        }
    }

    public class TextAsset : Object
    {
        internal TextAsset(byte[] data) { bytes = data; }

        public byte[] bytes { get; }
        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public override string ToString() => text;
    }
}
