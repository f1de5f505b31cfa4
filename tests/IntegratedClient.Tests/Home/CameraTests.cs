using System;
using System.Collections.Generic;
using Components;
using Components.Cam;
using Components.DataCenter;
using Components.InteractiveProp.Scripts;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.Home.HomeClient;

namespace IntegratedClient.Tests.Home
{
    // The cameras: CameraManager puts the scene's camera at a preset while it is required and back when released;
    // the theme avatar's touch layer (ThemeAvatarCamCtrler), shown at Home (the hall), switches the close-up and
    // rotates its camera rig; TransformAnchorsAdapter anchors an element to a point of a viewport.
    public sealed class CameraTests : IDisposable
    {
        readonly HomeApp app = new HomeApp(SceneType.Home);
        readonly List<CameraPreset> statuses = new List<CameraPreset>();

        public CameraTests() => App.Topics.Subscribe<CameraStatus>(s => statuses.Add(s.Preset));

        public void Dispose() => app.Dispose();

        static CameraManager Cameras => CameraManager.FindInstance;

        [Fact]
        public void A_camera_preset_required_holds_until_released()
        {
            Assert.Equal(CameraPresetType.Home3D, Cameras.CurrentCameraPreset.type);
            var closeup = Cameras.Require(new CameraWithId(CameraPresetHelper.Home3DAvatarCloseup, Camera.main));
            Assert.Equal(CameraPresetType.Home3DAvatarCloseup, Cameras.CurrentCameraPreset.type);
            Assert.Equal(CameraPresetHelper.Home3DAvatarCloseup.position, Camera.main.transform.position);
            Assert.Equal(40f, Camera.main.fieldOfView);

            closeup.Dispose();
            Assert.Equal(CameraPresetType.Home3D, Cameras.CurrentCameraPreset.type);
            Assert.Equal(CameraPresetHelper.Home3D.position, Camera.main.transform.position);
            Assert.Equal(new[] { CameraPresetType.Home3DAvatarCloseup, CameraPresetType.Home3D }, statuses.ConvertAll(p => p.type));
            // A requirement of a camera that went with its scene is dropped.
            Cameras.Require(new CameraWithId(CameraPresetHelper.Home3DAvatarCloseup, Camera.main));
            App.SceneLoader.LoadScene(SceneType.RoomScene);
            HomeApp.Frames();
            Assert.Equal(CameraPresetType.RoomMainCamera, Cameras.CurrentCameraPreset.type);
        }

        [Fact]
        public void The_theme_avatar_switches_its_close_up_and_rotates_at_home_only()
        {
            // Home is the hall, where the layer shows.
            Assert.Equal(GameStatus.Hall, App.database.CurrentGameStatus);
            Assert.True(Find("Global UI/ThemeAvatarTouch").activeSelf);

            Click("Global UI/ThemeAvatarTouch/doubleClickBtn/btn");
            Assert.Equal(CameraPresetType.Home3DAvatarCloseup, Cameras.CurrentCameraPreset.type);
            Click("Global UI/ThemeAvatarTouch/rotateRightBtn/btn");
            Click("Global UI/ThemeAvatarTouch/rotateRightBtn/btn");
            HomeApp.Frames(1);
            Assert.Equal(60f, GameObject.Find("Home3D/ThemeCamRotate").GetComponent<ThemeCamRotateView>().Angle);
            Click("Global UI/ThemeAvatarTouch/touchBtn/btn");
            HomeApp.Frames(1);
            Assert.Equal(Home3D.Home3DAvatarShowView.ShowType.greeting, GameObject.Find("Home3D/ThemeAvatar").GetComponent<Home3D.Home3DAvatarShowView>().Showing);

            // In the room the layer hides; on the way back Home the props flown in the room are cleared, and at Home
            // the layer shows again and its close-up is Home's.
            var cleared = new List<bool>();
            App.viewModelPubsub.Subscribe<InteractiveSendView.Model>(m => cleared.Add(m.clear));
            App.SceneLoader.LoadScene(SceneType.RoomScene);
            HomeApp.Frames();
            Assert.False(Find("Global UI/ThemeAvatarTouch").activeSelf);
            Assert.Empty(cleared);
            App.SceneLoader.LoadScene(SceneType.Home);
            HomeApp.Frames();
            Assert.Equal(new[] { true }, cleared);
            Assert.True(Find("Global UI/ThemeAvatarTouch").activeSelf);
            Click("Global UI/ThemeAvatarTouch/doubleClickBtn/btn");
            Assert.Equal(CameraPresetType.Home3DAvatarCloseup, Cameras.CurrentCameraPreset.type);
        }

        [Fact]
        public void An_element_is_anchored_to_a_point_of_the_viewport_and_scaled_with_it()
        {
            var go = new GameObject("Anchored", typeof(RectTransform));
            go.SetActive(false);
            var adapter = go.AddComponent<TransformAnchorsAdapter>();
            typeof(TransformAnchorsAdapter).GetField("position", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(adapter, TransformAnchorPosition.Up);
            typeof(TransformAnchorsAdapter).GetField("scalable", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(adapter, true);
            adapter.AdaptTransformAnchors(new Rect(0.5f, 0, 0.5f, 1));
            var rect = (RectTransform)go.transform;
            Assert.Equal((new Vector2(0.75f, 1), new Vector2(0.75f, 1)), (rect.anchorMin, rect.anchorMax));
            Assert.Equal(new Vector3(0.5f, 1, 0), rect.localScale);
        }
    }
}
