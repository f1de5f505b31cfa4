using UnityEngine;

namespace Components.Cam
{
    /// <summary>
    /// The app's cameras. Partial: the presets and the UI camera are with the camera part.
    /// </summary>
    public partial class CameraManager
    {
        /// <summary>The camera that shows the world now: the main camera.</summary>
        public static Camera ActiveCamera => Camera.main;
    }
}
