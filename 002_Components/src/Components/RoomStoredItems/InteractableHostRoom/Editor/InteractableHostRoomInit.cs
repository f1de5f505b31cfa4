/*
 * Editor helper that takes a host tap setting and a game object; calling it has no effect.
 */
using UnityEditor;
using UnityEngine;

namespace Components.RoomStoredItems.InteractableHostRoom.Editor
{
    public static class InteractableHostRoomInit
    {
        public static void InitInteractableHostRoom(HostRoomTapEventView.HostTapSetting setting,GameObject obj)
        {


        }
    }
}
