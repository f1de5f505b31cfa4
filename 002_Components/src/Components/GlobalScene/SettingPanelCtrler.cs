/*
 * Runs the in-game settings panel. Whenever a scene finishes loading, it pushes a settings-button
 * model; clicking that button publishes a click topic, reports, shows the panel and hides the red
 * dot. The panel model is a snapshot of the current audio, vibration, frame-rate and anti-aliasing
 * state, together with callbacks that route each change back here to the audio player, vibration
 * manager, app controller or player archive. Several callbacks close the panel and hand off to
 * another flow (third-party binding, privacy policy, network diagnosis, address book). The
 * frame-rate and privacy flows call ShowSettingPanel again to return. All reports go through
 * SettingReport, which prefixes "settings".
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Components.AddressBookManager;
using Components.Audio;
using Components.BindThirdSetting;
using Components.DataCenter;
using Components.GameEntrance;
using Components.NetworkDiagnosis;
using Components.PrivacyPolicy.Script;
using Components.Topic;
using ActionTopic = Components.Topic.ActionTopic;
using Components.UI.Setting;
using Home2;
using Nornerio.Bamboo.PubSub;
using Nornerio.Bamboo.UniReport;
using Nornerio.ClojureTool;
using MoreMountains.NiceVibrations;
using UniRx;

namespace Components.GlobalScene
{
    public class SettingPanelCtrler : SubCtrler
    {
        /// <summary>
        /// Must be assigned before the panel opens, because ShowSettingPanel calls
        /// AnyValidBindChannel on it and a null reference would throw there.
        /// </summary>
        public BindThirdCtrler BindThirdCtrler;

        /// <summary>
        /// Inserted as the first element of every report list built by SettingReport.
        /// </summary>
        private const string SETTING_ACTION = "settings";

        /// <summary>
        /// Subscribes to scene-load completion and returns this so the call can be chained. A new
        /// button model is pushed on every finished load.
        /// </summary>
        public SettingPanelCtrler Init()
        {
            SceneLoader.Instance.OnSceneLoadFinish.Subscribe(
                (scene) =>
                {
                    PushToView(
                        new SettingButtonView.Model()
                        {
                            onClick = async () =>
                            {
                                App.Topics.Publish(
                                    ExtendGlobalDataCenter.BuildActionClickTopic(
                                        App.database,
                                        ActionTopic.ClickId.ClickSetting));
                                // Reports "show" first, then awaits the panel push, and only after
                                // that clears the red dot.
                                SettingReport("show");
                                await ShowSettingPanel();
                                await PushToView(new SettingRedPointView.Model() {isShow = false});
                            }
                        });
                });
            return this;
        }

        private async Task ShowSettingPanel()
        {
            // All values are read at call time, so calling this again rebuilds the panel from the
            // live state, which is how the frame-rate and privacy flows refresh it.
            await PushToView(new SettingPanelView.Model()
            {
                isShow = true,
                version = Configs.AppVersion,
                isMusicOn = App.audioPlayer.IsAudioGroupOn(AudioGroupType.Music),
                isSoundOn = App.audioPlayer.IsAudioGroupOn(AudioGroupType.Sound),
                isRtcOn = App.audioPlayer.IsAudioGroupOn(AudioGroupType.Rtc),
                musicVol = App.audioPlayer.GetAudioVolume(AudioGroupType.Music),
                soundVol = App.audioPlayer.GetAudioVolume(AudioGroupType.Sound),
                rtcVol = App.audioPlayer.GetAudioVolume(AudioGroupType.Rtc),
                isVibrationOn = MMVibrationManager.isVibrationOn,
                onSwitchMute = OnSwitchMute,
                frameRateLevel = AppController.Instance.GetFrameRateLevel(),
                onVolumeChange = AudioVolumeChange,
                onClickBindThird = () =>
                {
                    App.Topics.Publish(
                        ExtendGlobalDataCenter.BuildActionClickTopic(App.database, ActionTopic.ClickId.ClickSettingBindPhone));
                    OnClose();
                    this.SettingReport("bindPhone");
                    this.BindThirdCtrler.Show();
                },
                isShowBindThirdBtn = this.BindThirdCtrler.AnyValidBindChannel(),
                onSwitchVibration = OnSwitchVibration,
                onSwitchFrameRate = OnSwitchFrameRate,
                isShowAddress = !App.database.gameConfig.App.AppDeliveryConfig.HideAddressEntrance,
                onClickAddress = OnClickAddress,
                onClose = OnClose,
                onPrivacy = OnPrivacy,
                onDiagnose = OnDiagnose,
                showAntiAliasing = FeatureConfig.IsSupportSMAA(),
                onSwitchAntiAliasing = (enable) =>
                {
                    App.Topics.Publish(new GraphicsFeatureTopic() { EnableAntiAliasing = enable });
                    // The setting is stored per user under "EnableSMAA"; the read below uses false
                    // as its default.
                    PlayerArchiveHelper.instance().SetGlobalValue<bool>(App.database.CurrentUsername, "EnableSMAA", enable, false);
                },
                isAntiAliasingEnabled = PlayerArchiveHelper.instance().GetGlobalValue<bool>(App.database.CurrentUsername, "EnableSMAA", false)
            });

            // The version check runs only when it is configured for settings and the user has not
            // cancelled an earlier update.
            if (App.VersionUpdate.IsCheckWhenOpenSettings && !App.VersionUpdate.IsUserCancel)
            {
                App.VersionUpdate.ManualCheck(false);
            }
        }


        private void OnSwitchMute(AudioGroupType type, bool isOn)
        {
            // The report uses the isOn value from the view, but the audio player toggles the group
            // rather than setting it. For example, Music with isOn true reports
            // ["settings","Music","turnOn"].
            SettingReport(type.ToString(), isOn ? "turnOn" : "turnOff");

            App.audioPlayer.ToggleAudioGroupOn(type);
        }

        private void AudioVolumeChange(AudioGroupType type, float vol)
        {
            // Volume changes are applied directly and never reported.
            App.audioPlayer.SetAudioGroupVolume(type, vol);
        }

        private void OnSwitchVibration(bool isOn)
        {
            SettingReport("vibration", isOn ? "turnOn" : "turnOff");
            MMVibrationManager.ToggleVibrationOn(isOn);
        }

        private void OnSwitchFrameRate(int level)
        {
            // Any level above zero needs a yes/no confirmation before it is applied. A level of
            // zero or below skips the box and is applied and reported as "confirm" immediately.
            if (level > 0)
            {
                ConfirmationBox.ShowMessage(
                    "<size=45>高帧率模式给您带来更流畅的游戏体验，但可能加速手机耗电，发热，性能较低手机可能出现卡顿！</size>",
                    async (yes, _) =>
                    {
                        if (yes)
                        {
                            // For example, confirming level 2 reports
                            // ["settings","setFrameLevel","2","confirm"] and then sets the target
                            // rate.
                            SettingReport("setFrameLevel", level.ToString(), "confirm");
                            AppController.Instance.SetTargetFrameRate(level);
                        }
                        else
                        {
                            SettingReport("setFrameLevel", level.ToString(), "cancel");
                        }

                        // Reshown in both branches, so the panel reads GetFrameRateLevel again and
                        // shows whichever level is actually in effect.
                        await ShowSettingPanel();
                    },
                    ConfirmationBoxButtons.YesNo,
                    "开启",
                    "取消",
                    null,
                    true,
                    ButtonLayoutType.OKButtonOnLeft);

                // Returns early so the direct-apply path below runs only for levels that need no
                // confirmation.
                return;
            }

            SettingReport("setFrameLevel", level.ToString(), "confirm");
            AppController.Instance.SetTargetFrameRate(level);
        }

        private void OnClose()
        {
            SettingReport("close");
            // The hide push is not awaited, so callers continue before the view has finished
            // closing.
            PushToView(new SettingPanelView.Model() {isShow = false});
        }

        private void OnPrivacy()
        {
            OnClose();
            SettingReport("privacy");

            // Decides whether the privacy dialog gets a second button; null is passed as its label
            // when customer service is off.
            var showContactBtn = App.database.gameConfig.App.AppDeliveryConfig.ShowCustomerService;

            // Each of the three callbacks ends by reopening the settings panel. The second one
            // first runs the customer-service flow and hides the privacy view.
            PrivacyPolicyCtrl.HandlePrivacyInGame(
                async () =>
                {
                    await App.viewModelPubsub.Publish(new PrivacyPolicyView.Model() {IsShow = false});
                    await ShowSettingPanel();
                },
                async () =>
                {
                    await TopBar.OnCustomerService();
                    await App.viewModelPubsub.Publish(new PrivacyPolicyView.Model() {IsShow = false});
                    await ShowSettingPanel();
                },
                async () =>
                {
                    await ShowSettingPanel();
                },
                "同意",
                showContactBtn ? "联系客服" : null
            );
        }

        private void OnDiagnose()
        {
            OnClose();

            // This task is always appended to the diagnosis list. When no last queue field is
            // found, it stays a default-constructed DiagnoseTask.
            var lastQueueEnv = new DiagnoseTask();

            // Looks up the last queue field in the Clojure context by its namespaced keyword.
            var lastQueue = ClojureObjectConverter.Get(App.CljSystem.Context, Clj.Keyword("design", "last-queue-field"));
            if (lastQueue != null)
            {
                lastQueueEnv.Target = DataConverter.GetFieldHost(lastQueue);
                // The display name is the field id followed by a fixed suffix.
                lastQueueEnv.Name = DataConverter.GetFieldId(lastQueue) + "游戏服务";
                lastQueueEnv.Type = DiagnoseType.TcpConnect;
                lastQueueEnv.Port = DataConverter.GetFieldPort(lastQueue);
            }

            // Runs in the foreground. Auth is probed with both traceroute and TCP connect, the
            // other services with the default type.
            App.Topics.Publish(new NetworkDiagnoseTopic()
            {
                Background = false,
                Tasks = new DiagnoseTask[]
                {
                    Services.ToDiagnoseTask(Services.User, DiagnoseType.Default),
                    Services.ToDiagnoseTask(Services.Api, DiagnoseType.Default),
                    Services.ToDiagnoseTask(Services.Pay, DiagnoseType.Default),
                    Services.ToDiagnoseTask(Services.GameList, DiagnoseType.Default),
                    Services.ToDiagnoseTask(Services.Prop, DiagnoseType.Default),
                    Services.ToDiagnoseTask(Services.Sse, DiagnoseType.Default),
                    Services.ToDiagnoseTask(Services.NewGame, DiagnoseType.Default),
                    Services.ToDiagnoseTask(Services.NewGameSse, DiagnoseType.Default),
                    Services.ToDiagnoseTask(Services.Auth, DiagnoseType.TraceRoute | DiagnoseType.TcpConnect),
                    lastQueueEnv,
                }
            });

            // Marks the diagnosis as started from the settings entry point.
            GA.Report(GADesigns.DiagnoseStart, "Settings");
        }

        private void OnClickAddress()
        {
            SettingReport("address");
            // The panel is hidden without awaiting, and the address book is pushed without
            // blocking. The address callback ignores its argument, and the view opens in edit-only
            // mode.
            PushToView(new SettingPanelView.Model() {isShow = false});
            PushToViewNoBlocking(new ShippingAddressBookView.Model()
            {
                userName = App.database.CurrentUsername,
                getShippingAddressCallBack = (_) =>
                {
                },
                isOnlyEditMode = true
            });
        }

        /// <summary>
        /// For example, SettingReport("vibration","turnOff") sends
        /// ["settings","vibration","turnOff"].
        /// </summary>
        private void SettingReport(params string[] action)
        {
            var list = action.ToList();
            list.Insert(0, SETTING_ACTION);
            ((UniReport)App.uniReport).Report(list);
        }
    }
}
