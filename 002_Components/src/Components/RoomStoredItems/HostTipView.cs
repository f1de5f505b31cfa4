/*
 * Shows the host-room caption on a TextMesh by putting the host user name into the serialized
 * format string at {0}.
 */
using System;
using UnityEngine;
using Animator = UnityEngine.Animator;
using Random = UnityEngine.Random;

namespace Components.RoomStoredItems
{
    public class HostTipView:MonoBehaviour
    {
        [SerializeField] private string _tipFormat = "「{0}」的主场";
        [SerializeField] private TextMesh _tipText;

        public void UpdateView(string hostUserName)
        {
            _tipText.text = String.Format(_tipFormat, hostUserName);
        }
    }
}
