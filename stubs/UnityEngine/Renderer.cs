// Stand-in for UnityEngine: renderers and the assets scripts make in the editor. A renderer keeps its materials;
// nothing is drawn.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;

        public bool enabled { get; set; } = true;

        public Material[] sharedMaterials { get => shared; set { shared = value ?? new Material[0]; instanced = false; } }

        public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set => sharedMaterials = new[] { value }; }

        /// <summary>The renderer's own copies of its materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (!instanced) shared = Array.ConvertAll(shared, m => m == null ? null : new Material(m));
                instanced = true;
                return shared;
            }
            set { shared = value ?? new Material[0]; instanced = true; }
        }

        /// <summary>The renderer's own first material; a renderer without one gets a new one on first use.</summary>
        public Material material
        {
            get => materials.Length > 0 ? materials[0] : (materials = new[] { new Material() })[0];
            set => materials = new[] { value };
        }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>A text drawn in the world.</summary>
    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    /// <summary>An asset holding data, made with CreateInstance.</summary>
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

    /// <summary>Unity's random numbers: a seeded generator shared by the scripts.</summary>
    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static float value => (float)random.NextDouble();

        /// <summary>An int in [min, max), or min when the range is empty.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        /// <summary>A float in [min, max].</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
