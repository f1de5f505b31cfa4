// Stand-in for UnityEngine: a vector of two coordinates, z being 0.
namespace UnityEngine
{
    public partial struct Vector3
    {
        public Vector3(float x, float y) : this(x, y, 0f) { }
    }
}
