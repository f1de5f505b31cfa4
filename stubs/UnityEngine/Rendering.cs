// Stand-in for UnityEngine: cameras, textures, sprites, materials and layers. Nothing is drawn: a camera keeps its
// settings, a texture is its size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

    public class Camera : Behaviour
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

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { }

        public void SetTexture(string name, Texture value) => textures[name] = value;

        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
    }

    public struct LayerMask
    {
        /// <summary>Unity's built-in layers; a project's own layers are set in its editor and unknown here.</summary>
        static readonly string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(Layers, layerName);

        public static string LayerToName(int layer) => layer >= 0 && layer < Layers.Length ? Layers[layer] ?? "" : "";

        /// <summary>The mask of the named layers; names of no layer add nothing.</summary>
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
