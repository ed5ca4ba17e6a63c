// Plain stand-in of the Unity engine with no renderer: Camera and Screen with their coordinate
// conversions, renderers that only keep their state and tell when they leave the main camera's
// view (OnBecameInvisible), materials that record what was set, render textures and a
// Graphics.Blit that draws nothing, ParticleSystem.Emit that counts, and the camera's calls of its
// image effects' OnRenderImage (their base classes are in ImageEffects.cs).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// These are fixed fields that code can assign; Unity's Screen.width and height are
        /// read-only and give the size of the real window.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in cameras)
                    if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera") return c;
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        void Awake() { cameras.Add(this); }
        void OnDestroy() { cameras.Remove(this); }

        /// <summary>
        /// Always works as an orthographic camera with no rotation. Unity uses the camera's
        /// projection, which is perspective unless set to orthographic.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3((w.x - p.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2f * orthographicSize) + 0.5f, w.z - p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }

        // The image effects on the main camera get their OnRenderImage call once a frame.
        internal static void RenderImageEffects()
        {
            Camera cam = main;
            if (cam == null) return;
            var source = new RenderTexture(Screen.width, Screen.height, 0);
            foreach (Component c in cam.gameObject.components.ToArray())
            {
                System.Reflection.MethodInfo render = c.GetType().GetMethod("OnRenderImage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (!(c is MonoBehaviour mb) || !mb.enabled || render == null) continue;
                var destination = new RenderTexture(Screen.width, Screen.height, 0);
                try { render.Invoke(c, new object[] { source, destination }); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
                source = destination;
            }
        }
    }

    public class Sprite : Object
    {
        public Vector2 size = Vector2.one;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name yields a new Shader here, while Unity's Shader.Find gives null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : string.Empty; }

        public void SetColor(string name, Color value) { properties[name] = value; }
        public Color GetColor(string name) { object v; return properties.TryGetValue(name, out v) ? (Color)v : Color.white; }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public void SetVector(string name, Vector4 value) { properties[name] = value; }
        public Vector4 GetVector(string name) { object v; return properties.TryGetValue(name, out v) ? (Vector4)v : new Vector4(0, 0, 0, 0); }
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetColor(string name, Color value) { values[name] = value; }
        public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) ? (float)v : 0f; }
    }

    public class Renderer : Behaviour
    {
        static readonly List<Renderer> renderers = new List<Renderer>();
        Material instance;
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();
        public bool isVisible { get; private set; }

        public Material material
        {
            get { return instance ?? (instance = new Material(Shader.Find("Sprites/Default"))); }
            set { instance = value; }
        }

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.values.Clear();
            foreach (var v in block.values) properties.values[v.Key] = v.Value;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block.values.Clear();
            foreach (var v in properties.values) block.values[v.Key] = v.Value;
        }

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, Vector3.one)); } }

        void Awake() { renderers.Add(this); }
        void OnDisable() { isVisible = false; }
        void OnDestroy() { renderers.Remove(this); }

        // Sends OnBecameInvisible when a renderer leaves the main camera's view.
        internal static void UpdateVisibility()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Vector3 lo = cam.ViewportToWorldPoint(Vector3.zero), hi = cam.ViewportToWorldPoint(Vector3.one);
            foreach (Renderer r in renderers.ToArray())
            {
                if (r.destroyed || !r.enabled || !r.gameObject.activeInHierarchy) continue;
                Bounds b = r.bounds;
                bool visible = b.max.x >= lo.x && b.min.x <= hi.x && b.max.y >= lo.y && b.min.y <= hi.y;
                if (visible == r.isVisible) continue;
                r.isVisible = visible;
                // Unity also sends OnBecameVisible when a renderer comes into view; this stub only
                // sends OnBecameInvisible.
                if (!visible) r.gameObject.SendMessage("OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = sprite != null ? sprite.size : Vector2.one;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class ParticleSystem : Component
    {
        public int emitted { get; private set; }
        public void Emit(int count) { emitted += count; }
    }

    public class RenderTexture : Object
    {
        public int width, height, depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }
}
