using System.Threading.Tasks;
using UnityEngine;

namespace Components.Friends
{
    /// <summary>A friend's room: its close and far cameras, and the picture-in-picture camera over it.</summary>
    public class FriendRoomView : ModelingView<FriendRoomView.Model>
    {
        public class Model
        {
            /// <summary>Switches between the close and the far camera.</summary>
            public bool switchCam;
            /// <summary>Switches which camera is shown, the room's or the picture in picture.</summary>
            public bool switchActiveCam;
        }

        [SerializeField] private Camera closeCamera;
        [SerializeField] private Camera farCamera;

        public override Task UpdateView(Model model)
        {
            if (model.switchCam)
            {
                closeCamera.enabled = !closeCamera.enabled;
                farCamera.enabled = !closeCamera.enabled;
            }
            if (model.switchActiveCam) gameObject.SetActive(!gameObject.activeSelf);
            return Task.CompletedTask;
        }
    }
}
