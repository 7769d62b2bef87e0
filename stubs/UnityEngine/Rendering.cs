// Stand-in for the Unity engine's pictures: Camera (Camera.main, WorldToScreenPoint, Render,
// targetTexture), RenderTexture.active, Texture2D (ReadPixels, Apply, EncodeToPNG writing a real PNG
// of its pixels, Compress), Application.CaptureScreenshot, renderers and materials, lights and
// Gizmos. There is no renderer: a camera renders a blank picture of its background colour.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
    public class Texture : Object {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, DXT1 = 10, DXT5 = 12 }

    public class RenderTexture : Texture {
        /// <summary>The texture that ReadPixels reads; null for the screen.</summary>
        public static RenderTexture active;
        public int depth;
        internal Color[] pixels;
        public RenderTexture(int width, int height, int depth) {
            this.width = width; this.height = height; this.depth = depth;
            pixels = new Color[Math.Max(0, width * height)];
        }
    }

    public class Texture2D : Texture {
        private Color[] m_pixels;
        private TextureFormat m_format;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
            this.width = width; this.height = height; m_format = format;
            m_pixels = new Color[Math.Max(0, width * height)];
            for (int i = 0; i < m_pixels.Length; i++) m_pixels[i] = new Color(0.8f, 0.8f, 0.8f, 1);
        }

        public void SetPixel(int x, int y, Color c) {
            if (x >= 0 && y >= 0 && x < width && y < height) m_pixels[y * width + x] = c;
        }

        /// <summary>Copies the source rectangle of RenderTexture.active (or of the screen) to (destX, destY); y counts from the bottom.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) {
            RenderTexture rt = RenderTexture.active;
            int sw = rt != null ? rt.width : Screen.width, sh = rt != null ? rt.height : Screen.height;
            Color screen = Camera.ScreenColour();
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++) {
                    int sx = (int)source.x + x, sy = (int)source.y + y;
                    if (sx < 0 || sy < 0 || sx >= sw || sy >= sh) continue;
                    SetPixel(destX + x, destY + y, rt != null ? rt.pixels[sy * sw + sx] : screen);
                }
        }

        public void Apply() { Apply(true); }
        public void Apply(bool updateMipmaps) { }

        /// <summary>Turns the texture into a compressed format (DXT1, or DXT5 with alpha); the pixels stay readable here.</summary>
        public void Compress(bool highQuality) {
            if (m_format == TextureFormat.RGBA32 || m_format == TextureFormat.ARGB32 || m_format == TextureFormat.Alpha8) m_format = TextureFormat.DXT5;
            else if (m_format == TextureFormat.RGB24) m_format = TextureFormat.DXT1;
        }

        /// <summary>A PNG of the pixels: RGB for a texture without alpha, RGBA otherwise.</summary>
        public byte[] EncodeToPNG() {
            bool alpha = m_format != TextureFormat.RGB24 && m_format != TextureFormat.DXT1;
            int bpp = alpha ? 4 : 3;
            var raw = new byte[height * (1 + width * bpp)];
            int o = 0;
            for (int y = height - 1; y >= 0; y--) {
                raw[o++] = 0;
                for (int x = 0; x < width; x++) {
                    Color c = m_pixels[y * width + x];
                    raw[o++] = Byte(c.r); raw[o++] = Byte(c.g); raw[o++] = Byte(c.b);
                    if (alpha) raw[o++] = Byte(c.a);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)width); BigEndian(ihdr, 4, (uint)height);
            ihdr[8] = 8; ihdr[9] = (byte)(alpha ? 6 : 2);
            Chunk(png, "IHDR", ihdr);
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static byte Byte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255); }
        private static void BigEndian(byte[] b, int at, uint v) {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }
        private static void Chunk(Stream s, string type, byte[] data) {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc(0xFFFFFFFFu, head, 4, 4);
            crc = Crc(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
            var tail = new byte[4];
            BigEndian(tail, 0, crc);
            s.Write(tail, 0, 4);
        }
        private static uint[] s_crcTable;
        private static uint Crc(uint crc, byte[] b, int at, int n) {
            if (s_crcTable == null) {
                var t = new uint[256];
                for (uint i = 0; i < 256; i++) {
                    uint c = i;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[i] = c;
                }
                s_crcTable = t;
            }
            for (int i = at; i < at + n; i++) crc = s_crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }

    public class Camera : Behaviour {
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main {
            get {
                foreach (GameObject go in Engine.AllGameObjects)
                    if (go.activeInHierarchy && go.CompareTag("MainCamera"))
                        foreach (Component c in go.components)
                            if (c is Camera cam && IsAlive(cam) && cam.enabled) return cam;
                return null;
            }
        }

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1; } }

        /// <summary>Renders into targetTexture: with nothing drawn, the picture is the background colour.</summary>
        public void Render() {
            if (targetTexture == null) return;
            for (int i = 0; i < targetTexture.pixels.Length; i++) targetTexture.pixels[i] = backgroundColor;
        }

        /// <summary>Screen pixels of a world point (x right, y up from the bottom left); z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hx, hy;
            if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
            else {
                float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                hy = v.z * tan; hx = hy * aspect;
                if (hy == 0) return new Vector3(float.NaN, float.NaN, v.z);
            }
            return new Vector3((v.x / hx + 1) / 2 * pixelWidth, (v.y / hy + 1) / 2 * pixelHeight, v.z);
        }

        internal void ScreenRay(Vector2 p, out Vector3 origin, out Vector3 dir) {
            float nx = p.x / pixelWidth * 2 - 1, ny = p.y / pixelHeight * 2 - 1;
            Quaternion r = transform.rotation;
            if (orthographic) {
                origin = transform.position + r * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0);
                dir = r * Vector3.forward;
            } else {
                float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                origin = transform.position;
                dir = (r * new Vector3(nx * tan * aspect, ny * tan, 1)).normalized;
            }
        }

        /// <summary>What the screen shows: the main camera's background, or black with no camera.</summary>
        internal static Color ScreenColour() {
            Camera c = main;
            Color bg = c != null ? c.backgroundColor : Color.black;
            return new Color(bg.r, bg.g, bg.b, 1);
        }
    }

    public static partial class Application {
        /// <summary>Writes a PNG of the screen; a relative name goes under persistentDataPath, as on the phone.</summary>
        public static void CaptureScreenshot(string filename) {
            var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            RenderTexture was = RenderTexture.active;
            RenderTexture.active = null;
            tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            RenderTexture.active = was;
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, tex.EncodeToPNG());
        }
    }

    public class Material : Object {
        private readonly System.Collections.Generic.Dictionary<string, Vector2> m_offsets = new System.Collections.Generic.Dictionary<string, Vector2>();
        public Material() { }
        public void SetTextureOffset(string name, Vector2 value) { m_offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { return m_offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
    }

    public class Renderer : Component {
        /// <summary>The material shared with every renderer that uses it.</summary>
        public Material sharedMaterial;
    }

    public enum LightShadows { None = 0, Soft = 2 }
    public class Light : Behaviour {
        public LightShadows shadows = LightShadows.None;
    }

    /// <summary>Editor drawing of the scene view; there is no editor here, so nothing is drawn.</summary>
    public static class Gizmos {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
