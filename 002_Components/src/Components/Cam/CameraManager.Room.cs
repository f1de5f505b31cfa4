using System.Linq;
using UnityEngine;

namespace Components.Cam
{
    public partial class CameraManager
    {
        /// <summary>The camera of the scenes' UI: the camera named "UI Camera".</summary>
        public Camera UICamera => Camera.allCameras.FirstOrDefault(c => c.name == "UI Camera");
    }
}
