using System;
using Components.Cam;
using Nornerio.CoreData.StoredItem;
using Nornerio.CoreData.User;

namespace Components.Honor
{
    /// <summary>The intro of a player's honors at their seat, after a delay; the camera's changes can pause it.</summary>
    public class HonorViewModel
    {
        public int ViewSeatTypeIndex;
        public UserPropInfo RawInfo;
        public UserItem[] Honors;
        public TimeSpan Delay;
        public IObservable<CameraStatus> OnCameraStatusChanged;
        /// <summary>Called when the intro ends.</summary>
        public Action OnFinishCallback;
    }
}
