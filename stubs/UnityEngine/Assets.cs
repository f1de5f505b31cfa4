// Stand-in for UnityEngine: assets (text, scriptable objects), the inspector's header of fields, animators and
// mesh renderers. An animator keeps its parameters; a renderer its material.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; } = "";
    }

    /// <summary>An asset of data; ScriptableObject.CreateInstance makes one.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public partial class Material
    {
        public Material() : this((Shader)null) { }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
    }

    public class Renderer : Component
    {
        Material own;

        /// <summary>The renderer's own material, made on first use.</summary>
        public Material material { get => own ??= new Material(); set => own = value; }
    }

    public class MeshRenderer : Renderer { }
}

namespace UnityEngine
{
    public static partial class Debug
    {
        /// <summary>Whether the build is a development build; the stand-in runs a release build.</summary>
        public static bool isDebugBuild => false;
    }
}

namespace UnityEngine
{
    public partial class Camera
    {
        /// <summary>The enabled cameras of the active objects.</summary>
        public static Camera[] allCameras =>
            StandInPlayer.Roots.Where(r => r.activeInHierarchy).SelectMany(r => r.GetComponentsInChildren<Camera>()).Where(c => c.enabled).ToArray();
    }
}

namespace UnityEngine
{
    public partial class Transform
    {
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }
}
