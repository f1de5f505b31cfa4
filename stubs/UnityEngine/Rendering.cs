// Stand-in for UnityEngine: cameras, textures, sprites, materials and layers. Nothing is drawn: a camera keeps its
// settings, a texture is its size.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

    public partial class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }

        /// <summary>Renders one frame into targetTexture; nothing is drawn here.</summary>
        public void Render() { }

        /// <summary>The first enabled camera whose object is tagged MainCamera.</summary>
        public static Camera main =>
            StandInPlayer.Roots.Where(r => r.activeInHierarchy).SelectMany(r => r.GetComponentsInChildren<Camera>())
                .FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        /// <summary>The ray from the camera through a screen point (pixels from the bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float aspect = (float)Screen.width / Screen.height;
            float x = 2f * pos.x / Screen.width - 1f, y = 2f * pos.y / Screen.height - 1f;
            var t = transform;
            if (orthographic)
                return new Ray(t.position + t.rotation * new Vector3(x * orthographicSize * aspect, y * orthographicSize, 0), t.forward);
            var tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Ray(t.position, t.rotation * new Vector3(x * tan * aspect, y * tan, 1f));
        }

        /// <summary>A world point in screen pixels from the bottom left; z is its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            var t = transform;
            var local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float hx = orthographic ? orthographicSize * aspect : local.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * aspect;
            float hy = orthographic ? orthographicSize : local.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector3((local.x / hx + 1f) * Screen.width / 2f, (local.y / hy + 1f) * Screen.height / 2f, local.z);
        }

        /// <summary>The world point at the screen point, z units in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var ray = ScreenPointToRay(position);
            var forward = transform.forward;
            return orthographic ? ray.origin + forward * position.z : ray.GetPoint(position.z / Vector3.Dot(ray.direction, forward));
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

    public class RenderTexture : Texture
    {
        static readonly List<RenderTexture> pool = new List<RenderTexture>();

        public int depth { get; }
        public RenderTextureFormat format { get; }
        internal bool inUse;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        /// <summary>A texture from the pool that fits, or a new one; give it back with ReleaseTemporary.</summary>
        public static RenderTexture GetTemporary(int width, int height, int depth = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            var t = pool.Find(p => !p.inUse && p.width == width && p.height == height && p.depth == depth && p.format == format);
            if (t == null) pool.Add(t = new RenderTexture(width, height, depth, format));
            t.inUse = true;
            return t;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null) temp.inUse = false;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class Shader : Object { }

    public partial class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material() { }

        public Material(Shader shader) { }

        /// <summary>A copy of the source's textures.</summary>
        public Material(Material source)
        {
            foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void SetTexture(string name, Texture value) => textures[name] = value;

        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
    }

    public struct LayerMask
    {
        /// <summary>Unity's built-in layers, then each other name the program uses, in the order first asked for
        /// (standing in for the project's layer settings).</summary>
        static readonly List<string> Layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>-1 for no name, or when the 32 layers are taken.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            var i = Layers.IndexOf(layerName);
            if (i >= 0 || Layers.Count >= 32) return i;
            Layers.Add(layerName);
            return Layers.Count - 1;
        }

        public static string LayerToName(int layer) => layer >= 0 && layer < Layers.Count ? Layers[layer] ?? "" : "";

        /// <summary>The mask of the named layers.</summary>
        public static int GetMask(params string[] layerNames)
        {
            var mask = 0;
            foreach (var n in layerNames)
            {
                var layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
