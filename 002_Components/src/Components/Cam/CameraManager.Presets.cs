using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Components.Cam
{
    /// <summary>
    /// The app's camera (one manager for the app): the main camera of the scene that is up serves every preset.
    /// Require puts a camera at a preset until the requirement is released, when the one required before it comes
    /// back; without one the camera is at its scene's start (Home3D at home, RoomMainCamera in a room). A
    /// requirement of a camera that went with its scene is dropped. Each change is told on App.Topics as a
    /// CameraStatus.
    /// </summary>
    public partial class CameraManager
    {
        private static CameraManager _instance;

        private readonly List<CameraWithId> _required = new List<CameraWithId>();

        public static CameraManager CurrentInstance => _instance ??= new CameraManager();

        public static CameraManager FindInstance => CurrentInstance;

        /// <summary>The camera each preset is shown by: the main camera of the scene that is up.</summary>
        public Dictionary<CameraPreset, CameraId> CameraIdHub => CameraPresetHelper.All.ToDictionary(p => p, p => new CameraId { camera = ActiveCamera });

        /// <summary>The preset required last and not released, else the start preset of the scene that is up.</summary>
        public CameraPreset CurrentCameraPreset
        {
            get
            {
                _required.RemoveAll(r => r.camera == null);
                if (_required.Count > 0) return _required[_required.Count - 1].preset;
                return App.SceneLoader?.NowSceneName == SceneType.RoomScene ? CameraPresetHelper.RoomMainCamera : CameraPresetHelper.Home3D;
            }
        }

        /// <summary>Whether the scene's main camera shows the world (rather than a picture in a picture).</summary>
        public bool IsMainCameraActive => ActiveCamera != null && ActiveCamera.isActiveAndEnabled;

        /// <summary>Puts the camera at its preset; disposing the result releases it.</summary>
        public IDisposable Require(CameraWithId cameraWithId)
        {
            _required.Add(cameraWithId);
            Changed();
            return System.Reactive.Disposables.Disposable.Create(() =>
            {
                if (_required.Remove(cameraWithId)) Changed();
            });
        }

        private void Changed()
        {
            var preset = CurrentCameraPreset;
            var camera = _required.Count > 0 ? _required[_required.Count - 1].camera : ActiveCamera;
            if (camera != null) preset.ApplyTo(camera);
            App.Topics?.Publish(new CameraStatus { Preset = preset });
        }
    }
}
