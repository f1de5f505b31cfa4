using System.Linq;
using UnityEngine;

namespace Components.Cam
{
    public partial class CameraManager
    {
        private static readonly CameraManager _instance = new CameraManager();

        /// <summary>The app's camera manager.</summary>
        public static CameraManager FindInstance => _instance;

        /// <summary>The camera of the scenes' UI: the camera named "UI Camera".</summary>
        public Camera UICamera => Camera.allCameras.FirstOrDefault(c => c.name == "UI Camera");
    }
}
