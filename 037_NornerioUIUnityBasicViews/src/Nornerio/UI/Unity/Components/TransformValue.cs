using UnityEngine;

namespace Nornerio.UI.Unity.Components {
    /// <summary>A transform's position, rotation (Euler angles in degrees) and scale, local or in the world.</summary>
    public struct TransformValue {
        public Vector3 Position;
        public Vector3 Rotation;
        public Vector3 Scale;

        /// <summary>The rotation as a quaternion.</summary>
        public Quaternion Quaternion {
            get => UnityEngine.Quaternion.Euler(Rotation);
            set => Rotation = value.eulerAngles;
        }
    }
}
