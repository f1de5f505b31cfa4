using System;
using UnityEngine;

namespace Components.Cam
{
    /// <summary>
    /// Where a preset puts the camera: its position, its rotation (Euler angles) and its field of view. Presets of
    /// one type are one preset.
    /// </summary>
    [Serializable]
    public class CameraPreset : IEquatable<CameraPreset>
    {
        public CameraPresetType type;
        public Vector3 position;
        public Vector3 eulerAngles;
        public float fieldOfView = 60f;

        public CameraPreset(CameraPresetType type, Vector3 position, Vector3 eulerAngles, float fieldOfView)
        {
            this.type = type;
            this.position = position;
            this.eulerAngles = eulerAngles;
            this.fieldOfView = fieldOfView;
        }

        /// <summary>Puts the camera where the preset says.</summary>
        public void ApplyTo(Camera camera)
        {
            camera.transform.position = position;
            camera.transform.rotation = Quaternion.Euler(eulerAngles);
            camera.fieldOfView = fieldOfView;
        }

        public bool Equals(CameraPreset other) => !(other is null) && other.type == type;

        public override bool Equals(object obj) => Equals(obj as CameraPreset);

        public override int GetHashCode() => (int)type;

        public static bool operator ==(CameraPreset a, CameraPreset b) => a is null ? b is null : a.Equals(b);

        public static bool operator !=(CameraPreset a, CameraPreset b) => !(a == b);
    }

    /// <summary>The presets of the app's places.</summary>
    public static class CameraPresetHelper
    {
        public static readonly CameraPreset RoomMainCamera = new CameraPreset(CameraPresetType.RoomMainCamera, new Vector3(0, 10, -10), new Vector3(45, 0, 0), 60);
        public static readonly CameraPreset RoomGameReady = new CameraPreset(CameraPresetType.RoomGameReady, new Vector3(0, 4, -6), new Vector3(25, 0, 0), 45);
        public static readonly CameraPreset RoomGameReadyFarShot = new CameraPreset(CameraPresetType.RoomGameReadyFarShot, new Vector3(0, 8, -14), new Vector3(30, 0, 0), 60);
        public static readonly CameraPreset Home3D = new CameraPreset(CameraPresetType.Home3D, new Vector3(0, 10, -10), new Vector3(35, 0, 0), 60);
        public static readonly CameraPreset Home3DAvatarCloseup = new CameraPreset(CameraPresetType.Home3DAvatarCloseup, new Vector3(0, 2, -4), new Vector3(10, 0, 0), 40);

        public static readonly CameraPreset[] All = { RoomMainCamera, RoomGameReady, RoomGameReadyFarShot, Home3D, Home3DAvatarCloseup };
    }

    /// <summary>A camera of the scene at a preset.</summary>
    public class CameraWithId
    {
        public readonly CameraPreset preset;
        public readonly Camera camera;

        public CameraWithId(CameraPreset preset, Camera camera)
        {
            this.preset = preset;
            this.camera = camera;
        }
    }

    /// <summary>The camera a scene gives a preset.</summary>
    public class CameraId
    {
        public Camera camera;
    }

    /// <summary>Told on App.Topics whenever the camera's preset changes.</summary>
    public class CameraStatus
    {
        public CameraPreset Preset;
    }
}
