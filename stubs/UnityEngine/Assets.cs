// Stand-in for UnityEngine: text assets, the development build flag, the enabled cameras and a transform's
// position and rotation set at once.
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; } = "";
    }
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
