using System;
using Cheers;
using UnityEngine;

namespace Components.CharacterMovement
{
    [Serializable]
    public class MovementModel
    {
        public Vector3 destination;
        public Avatar.AvatarAnimMix moveAnim;
        public Avatar.AvatarAnimMix idleAnim;
    }
}
