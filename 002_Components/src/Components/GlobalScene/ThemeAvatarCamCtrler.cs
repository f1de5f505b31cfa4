/*
 * Keeps the theme avatar touch UI and the theme camera rotation in step with the app. Scene loads
 * into Home or RoomScene, app status changes and four topics each call Refresh. Refresh pushes a
 * touch UI model along with callbacks for touch, double click, drag rotation and hide. The model's
 * visibility depends on the game status, the current camera preset, kick-out guiding and whether
 * the server list is expanded. Refresh then pushes a rotation reset. The double-click callback
 * toggles camCloseup and asks for the matching camera in the current context, which
 * GetThemeCamRotateContext works out from the camera manager and the user scene.
 */
using System;
using System.Collections.Generic;
using Components.Cam;
using Components.Cam.Obsolete;
using Components.DataCenter;
using Components.Friends;
using Components.GameEntrance;
using Components.HonorLevel;
using Components.Prop;
using Components.Topic;
using Nornerio.Bamboo.PubSub;
using Home3D;
using UniRx;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Components.GlobalScene
{
    public class ThemeAvatarCamCtrler : SubCtrler
    {
        private bool isKickOutGuiding;
        private bool isShowServer;
        private bool camCloseup = false;
        
        public ThemeAvatarCamCtrler Init()
        {
            SceneLoader.Instance.OnSceneLoadFinish
                .Where(x => x == SceneType.Home || x == SceneType.RoomScene)
                .Subscribe(sceneType =>
                {
                    // Resetting the close-up state means a double click after a scene load always
                    // goes to the close-up view first.
                    camCloseup = false;
                    Refresh();
                });
            
            App.database.OnAppStatusChanged += _ =>
            {
                camCloseup = false;
                Refresh();
            };
            
            return this;
        }

        /// <summary>
        /// Each yielded subscription is an IDisposable handed to SubCtrler. Every handler ends in
        /// Refresh, and the kick-out and entrance handlers first store the flags that Refresh
        /// reads.
        /// </summary>
        protected override IEnumerable<IDisposable> SubscribeTopic(PubSub topics)
        {
            yield return topics.Subscribe<CameraStatus>(Refresh);
            yield return topics.Subscribe<KickOutTopic>(topic =>
            {
                isKickOutGuiding = topic.isGuiding;
                Refresh();
            });
            yield return topics.Subscribe<EntranceViewUpdatedTopic>(topic =>
            {
                var model = topic.Model;
                isShowServer = model.IsShow && model.IsExpandServer;
                Refresh();
            });
            yield return topics.Subscribe<HonorLevelUpView.Model>(Refresh);
        }

        /// <summary>
        /// Returns true for the listed close-up and special presets. It returns false for any other
        /// preset, or when no camera manager exists. A true result hides the touch UI.
        /// </summary>
        private bool NeedHideByCamera()
        {
            var cameraManager = CameraManager.FindInstance;
            if (cameraManager == null)
            {
                return false;
            }
            
            var currentPreset = cameraManager.CurrentCameraPreset.type;
            switch (currentPreset)
            {
                default:
                    return false;
                
                // 任务箱模型近景
                case CameraPresetType.MainlineTaskBoxClose:
                // 任务箱模型近景
                case CameraPresetType.MainlineTaskBoxNear:
                // 比赛排行榜特写
                case CameraPresetType.MatchBoardCloseup:
                // 任务达成领取 3D物体近景展示
                case CameraPresetType.Task3DFlowerCloseup:
                // 彩金物体近景
                case CameraPresetType.MusicBoxFlowerCloseup:
                // 好友门附近浏览
                case CameraPresetType.FriendDoorCloseup:
                // 好友门附近浏览 2021/03
                case CameraPresetType.FriendDoorForHomeCloseup:
                // 设置全局界面专用的相机
                case CameraPresetType.TreasureBox:
                // 特制封顶
                case CameraPresetType.FinalScore:
                    return true;
            }
        }

        private void Refresh()
        {
            // Example: in the hall with the FinalScore preset, NeedHideByCamera returns true, so
            // isShow is false. The callbacks are still attached to the model.
            PushToViewNoBlocking(new ThemeAvatarTouchUIView.Model()
            {
                isShow = (App.database.CurrentGameStatus == GameStatus.Hall) && (!NeedHideByCamera()) && (!isKickOutGuiding) && (!isShowServer),
                onTouch = avatarType =>
                {
                    GA.Report(GADesigns.ThemeAvatarCamOnTouch(App.database.NowUserScene.IsInGame ? "room" : "home"));
                    
                    PushToView(new Home3DAvatarShowView.Model()
                    {
                        avatarType = avatarType,
                        showType = Home3DAvatarShowView.ShowType.greeting,
                    });
                },
                onDoubleClick = () =>
                {
                    GA.Report(GADesigns.ThemeAvatarCamOnDoubleClick(App.database.NowUserScene.IsInGame ? "room" : "home"));
                    
                    // Example: in the Home context, the first double click sets camCloseup true
                    // and asks for Home3DAvatarCloseup; the next one sets it false and returns to
                    // Home3D.
                    camCloseup = !camCloseup;
                    RequireCamera(camCloseup, GetThemeCamRotateContext());
                },
                
                onDragRotate = rotateAngle =>
                {
                    PushToView(new ThemeCamRotateView.Model()
                    {
                        context = GetThemeCamRotateContext(),
                        rotateAngle = rotateAngle
                    });
                },
                
                onEndDragRotate = () =>
                {
                    GA.Report(GADesigns.ThemeAvatarCamOnDragRotate(App.database.NowUserScene.IsInGame ? "room" : "home"));
                },

                onHide = () =>
                {
                    // 注意 若切换Preset app里主动隐藏
                    if (CameraManager.FindInstance.CurrentCameraPreset.type ==
                        CameraPresetType.Home3DAvatarCloseup)
                    {
                        // Only the home close-up preset is undone here, by requesting the
                        // non-close-up camera for the current context. camCloseup itself is left
                        // unchanged.
                        RequireCamera(false, GetThemeCamRotateContext());
                    }
                },
            });
            
            // After every refresh, the rotation view is reset for the current context.
            PushToView(new ThemeCamRotateView.Model()
            {
                context = GetThemeCamRotateContext(),
                isReset = true
            });
        }

        /// <summary>
        /// Home and Room choose between two global presets by the flag. Friend and Pip ignore the
        /// flag and push a FriendRoomView model that switches the camera.
        /// </summary>
        private void RequireCamera(bool isCamCloseup, ThemeCamRotateContext context)
        {
            switch (context)
            {
                case ThemeCamRotateContext.Home:
                    CameraManagerObsolete.RequireGlobalCamera(CameraManager.FindInstance, isCamCloseup ? CameraPresetHelper.Home3DAvatarCloseup : CameraPresetHelper.Home3D);
                    break;
                case ThemeCamRotateContext.Room:
                    CameraManagerObsolete.RequireGlobalCamera(CameraManager.FindInstance, isCamCloseup ? CameraPresetHelper.RoomGameReady : CameraPresetHelper.RoomGameReadyFarShot);
                    break;
                case ThemeCamRotateContext.Friend:
                    PushToView(new FriendRoomView.Model()
                    {
                        switchCam = true
                    });
                    break;
                
                case ThemeCamRotateContext.Pip:
                    PushToView(new FriendRoomView.Model()
                    {
                        switchActiveCam = true
                    });
                    break;
            }
        }

        /// <summary>
        /// The checks run in priority order. An inactive main camera means Pip, and a friend-home
        /// preset means Friend; only after that does the user scene pick Room or Home. With no
        /// camera manager, the scene alone decides.
        /// </summary>
        private ThemeCamRotateContext GetThemeCamRotateContext()
        {
            var cameraManager = CameraManager.FindInstance;
            if (cameraManager != null)
            {
                if (!cameraManager.IsMainCameraActive)
                {
                    return ThemeCamRotateContext.Pip;
                }

                var currentPreset = cameraManager.CurrentCameraPreset.type;
                if (currentPreset == CameraPresetType.FriendHome
                    || currentPreset == CameraPresetType.FriendHomeClose)
                {
                    return ThemeCamRotateContext.Friend;
                }
            }

            if (App.database.NowUserScene.IsInGame)
            {
                return ThemeCamRotateContext.Room;
            }
            return ThemeCamRotateContext.Home;
        }
    }
}
