// Stand-in for Unity's audio, sprites and textures, camera and renderers, 2D physics bodies,
// PlayerPrefs, Resources and WWW (which reads the offline mirror under UNITY_WWW_ROOT).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, spatialBlend, time, pitch = 1;
        public bool playOnAwake = true, loop;

        /// <summary>
        /// Prints the clip name instead of playing sound, and ignores volume, pitch and loop.
        /// </summary>
        public void Play() { if (clip) Engine.Print("audio " + clip.name); }
        public void Stop() { }
    }

    public class Sprite : Object
    {
        public Rect rect;

        /// <summary>
        /// Ignores the texture and pivot and keeps only the rect.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect }; }
    }

    public enum TextureFormat { ARGB32 }
    public enum FilterMode { Trilinear }

    public class Texture2D : Object
    {
        public int width, height;
        public FilterMode filterMode;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }

        public bool LoadImage(byte[] data)
        {
            try
            {
                // Only reads the image size; Unity's LoadImage also replaces the texture's pixel
                // data.
                ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
                width = image.Width;
                height = image.Height;
                return true;
            }
            catch (Exception) { return false; }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed at 5 here, where Unity's orthographicSize is a settable property.
        /// </summary>
        internal const float orthographicSize = 5;

        /// <summary>
        /// Takes the first camera on any active object, without checking the MainCamera tag or the
        /// camera's enabled flag as Unity does.
        /// </summary>
        public static Camera main { get { return Engine.All().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        internal float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * halfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
    }

    public class Renderer : Component
    {
        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                if (!cam) return false;
                Vector3 d = transform.position - cam.transform.position;
                // Counts only the renderer's position inside the main camera's view, where Unity
                // tests its bounds against every camera.
                return Math.Abs(d.x) <= cam.halfWidth && Math.Abs(d.y) <= Camera.orthographicSize;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic, simulated = true;

        /// Every body has a mass of 1.
        public void AddForce(Vector2 force) { velocity = velocity + force * 0.02f; }

        /// <summary>
        /// Applies gravity and velocity only, with no collision response, unlike Unity's 2D
        /// physics.
        /// </summary>
        internal void Step(float dt)
        {
            if (!simulated || isKinematic) return;
            velocity.y -= 9.81f * dt;
            transform.position = transform.position + (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D { }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file;

        static Dictionary<string, object> Values
        {
            get
            {
                // Values live in a tab-separated text file under persistentDataPath instead of
                // Unity's platform store.
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (values != null && path == file) return values;
                file = path;
                values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3) values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? (object)int.Parse(p[2]) : Uri.UnescapeDataString(p[2]);
                    }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static void Save()
        {
            string[] lines = Values.Select(kv => (kv.Value is int ? "i\t" : "s\t") + Uri.EscapeDataString(kv.Key) + "\t"
                + (kv.Value is int ? kv.Value.ToString() : Uri.EscapeDataString((string)kv.Value))).ToArray();
            File.WriteAllLines(file, lines);
        }
    }

    public class ResourceRequest : YieldInstruction
    {
        internal int frame = Engine.frameCount;
        public Object asset;
        /// <summary>
        /// Done from the next frame on, though the asset itself is loaded at once when LoadAsync is
        /// called.
        /// </summary>
        public bool isDone { get { return Engine.frameCount > frame; } }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Func<Object>> assets = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> made = new Dictionary<string, Object>();

        /// The host registers each asset by path; it is made on its first load.
        public static void Add(string path, Func<Object> make) { assets[path] = make; made.Remove(path); }

        public static Object Load(string path)
        {
            if (!assets.TryGetValue(path, out Func<Object> make)) return null;
            if (!made.TryGetValue(path, out Object o)) made[path] = o = Engine.Asset(make);
            return o;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path) }; }
    }

    public class WWW : YieldInstruction, IDisposable
    {
        readonly int frame = Engine.frameCount;
        Texture2D image;
        public byte[] bytes;
        public string error;

        public WWW(string url)
        {
            string root = Environment.GetEnvironmentVariable("UNITY_WWW_ROOT");
            if (string.IsNullOrEmpty(root)) { error = "Cannot resolve destination host"; return; }
            Uri uri = new Uri(url);
            string path = Path.Combine(root, uri.Host) + Uri.UnescapeDataString(uri.AbsolutePath);
            if (path.EndsWith("/")) path += "index.html";
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "404 Not Found";
        }

        public bool isDone { get { return Engine.frameCount > frame; } }
        public void Dispose() { bytes = null; image = null; }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                if (image == null) { image = new Texture2D(8, 8, TextureFormat.ARGB32, false); if (bytes != null) image.LoadImage(bytes); }
                return image;
            }
        }
    }
}
