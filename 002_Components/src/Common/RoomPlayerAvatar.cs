/*
 * Keeps the last awakened instance in a static field for lookup, and clears it on destroy only if
 * it is still that instance.
 */
using Components.Avatar;
using UnityEngine;

namespace Common
{
    /// <summary>The avatars at the room's table, by view seat.</summary>
    public class RoomPlayerAvatar : MonoBehaviour
    {
        private static RoomPlayerAvatar _instance;

        public AvatarPlayer[] Avatars = new AvatarPlayer[0];

        public static RoomPlayerAvatar GetInstance() => _instance;

        void Awake() => _instance = this;

        void OnDestroy()
        {
            if (_instance == this) _instance = null;
        }
    }
}
