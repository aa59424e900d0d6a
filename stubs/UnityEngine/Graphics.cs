// Stand-in for Unity's 2D graphics types (Sprite, SpriteRenderer, Texture2D, RenderTexture, Camera, Canvas, CanvasGroup, Font):
// plain data holders, nothing is drawn. Texture2D keeps RGBA pixels and writes real PNG files.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, RGB565 = 7 }

    public class Font : Object { }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        byte[] pixels; // RGBA, rows bottom-up as in Unity

        /// <summary>
        /// textureFormat and mipChain are ignored, so every texture keeps four bytes per pixel.
        /// Unity stores RGB24 and RGB565 in their own layouts.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.RGBA32, bool mipChain = true)
        {
            this.width = width; this.height = height;
            pixels = new byte[width * height * 4];
        }

        // Takes the size from a PNG header (no pixel decoding); other data leaves the texture as it is and returns false.
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            pixels = new byte[width * height * 4];
            return true;
        }

        // Nothing is rendered, so the read area becomes opaque black.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int px = destX + x, py = destY + y;
                    if (px < 0 || py < 0 || px >= width || py >= height) continue;
                    int i = (py * width + px) * 4;
                    pixels[i] = pixels[i + 1] = pixels[i + 2] = 0; pixels[i + 3] = 255;
                }
        }

        /// <summary>
        /// The body is empty because no pixels live on a GPU here. Unity uploads the changed pixels
        /// in this call.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                raw.Write(pixels, y * width * 4, width * 4);
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(ihdr, width);
            BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), height);
            ihdr[8] = 8; ihdr[9] = 6; // 8-bit RGBA
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
            data.CopyTo(body, 4);
            var n = new byte[8];
            BinaryPrimitives.WriteInt32BigEndian(n, data.Length);
            BinaryPrimitives.WriteUInt32BigEndian(n.AsSpan(4), Crc32(body));
            s.Write(n, 0, 4); s.Write(body); s.Write(n, 4, 4);
        }

        static uint Crc32(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return ~c;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            // The texture, rect, pivot and pixelsPerUnit are all dropped, so the sprite carries
            // none of them. Unity's sprite keeps its texture and rect.
            return new Sprite();
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // Orthographic camera looking along +z without rotation.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect pixelRect;
        public RenderTexture targetTexture;
        float m_Aspect;

        // The enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            // Unity returns null when no enabled camera is tagged MainCamera. This stub falls back
            // to another camera instead.
            get
            {
                Camera first = null;
                foreach (var go in EngineHost.AllObjects)
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam == null || !cam.isActiveAndEnabled) continue;
                    if (go.tag == "MainCamera") return cam;
                    if (first == null) first = cam;
                }
                return first;
            }
        }

        public float aspect
        {
            get { return m_Aspect > 0 ? m_Aspect : Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
            set { m_Aspect = value; }
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }

        /// <summary>
        /// The body is empty, so targetTexture is never filled. Unity draws the camera's view into
        /// it.
        /// </summary>
        public void Render() { }
    }

    public class Canvas : Behaviour
    {
        // The outermost Canvas above (or on) this one.
        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }
}
