/*
 * Drives the settings panel of a home-scene app by clicking its scene objects, then checks what
 * the panel shows, what it stores and what it logs. Each test builds a fresh HomeApp and gives
 * itself a user name unique to it, so choices saved by another test never reach the panel's
 * read-back. Tests call Open first, then read the shown model through Panel and advance the app
 * with HomeApp.Frames. Dispose puts vibration and the target frame rate back before disposing the
 * app, because both are held outside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Components;
using Components.Audio;
using Components.UI.Setting;
using MoreMountains.NiceVibrations;
using Nornerio.Bamboo.UniReport;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.Home.HomeClient;

namespace IntegratedClient.Tests.Home
{
    // The settings: the settings button each scene gets opens SettingPanelCtrler's panel of the audio, vibration,
    // frame rate and anti-aliasing choices, each switched from what the panel shows and read back when it opens again;
    // the privacy policy and the bind screen it leads to; its reports go to the analytics through the app's reporter.
    public sealed class SettingsTests : IDisposable
    {
        readonly HomeApp app = new HomeApp(SceneType.Home);

        /// <summary>
        /// A fresh user name per test gives each test its own stored settings, so the defaults
        /// checked at the first Open are never choices an earlier test saved.
        /// </summary>
        public SettingsTests() => App.database.CurrentUsername = "settings-" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            // Vibration and the target frame rate are restored before the app goes; the
            // null-conditional call skips the frame rate when no AppController instance exists.
            MMVibrationManager.ToggleVibrationOn(true);
            AppController.Instance?.SetTargetFrameRate(0);
            app.Dispose();
        }

        /// <summary>
        /// Reads the model SettingPanelView last showed; the switch callbacks the tests invoke,
        /// such as onSwitchFrameRate, come from this same model.
        /// </summary>
        static SettingPanelView.Model Panel => Find("Global UI/SettingPanel").GetComponent<SettingPanelView>().Shown;

        static UnityEngine.UI.Slider Slider(string name) => Find("Global UI/SettingPanel/" + name).GetComponent<UnityEngine.UI.Slider>();

        /// <summary>
        /// One frame is run between the click and the check so the panel's activation has been
        /// processed.
        /// </summary>
        static void Open()
        {
            Click("Global UI/SettingButton/button/btn");
            HomeApp.Frames(1);
            Assert.True(Find("Global UI/SettingPanel").activeSelf);
        }

        [Fact]
        public void A_setting_changed_is_read_back_when_the_panel_opens_again()
        {
            Open();
            Assert.False(Find("Global UI/SettingRedPoint").activeSelf);
            // For a fresh user, music, vibration and anti-aliasing all show on, and the frame rate
            // level is 0, the normal rate.
            Assert.Equal((true, true, true, 0), (Panel.isMusicOn, Panel.isVibrationOn, Panel.showAntiAliasing, Panel.frameRateLevel));
            Assert.Equal("0.0.0", Text("Global UI/SettingPanel/versionText"));

            Click("Global UI/SettingPanel/musicBtn/btn");
            Click("Global UI/SettingPanel/vibrationBtn/btn");
            Click("Global UI/SettingPanel/antiAliasingBtn/btn");
            // Setting the slider's value directly fires its change handling, and the state text
            // reflects sound on at 0.25 without a frame.
            Slider("soundSlider").value = 0.25f;
            Assert.Contains("sound:True 0.25", Text("Global UI/SettingPanel/stateText"));
            Click("Global UI/SettingPanel/closeBtn/btn");
            HomeApp.Frames(1);
            Assert.False(Find("Global UI/SettingPanel").activeSelf);

            Open();
            // On reopening, music and vibration are off from the clicks, sound stays on at 0.25,
            // and anti-aliasing, clicked once, reads as enabled; the audio player itself has the
            // music group off.
            Assert.Equal((false, true, false, 0.25f, true), (Panel.isMusicOn, Panel.isSoundOn, Panel.isVibrationOn, Panel.soundVol, Panel.isAntiAliasingEnabled));
            Assert.False(App.audioPlayer.IsAudioGroupOn(AudioGroupType.Music));
            Assert.Equal(0.25f, Slider("soundSlider").value);
        }

        [Fact]
        public void A_higher_frame_rate_waits_for_the_player_and_an_unknown_level_is_taken_as_the_highest()
        {
            Open();
            // Level 5 is not a known level, so the switch treats it as the highest; that asks for
            // confirmation and leaves the level at 0 until yes is chosen.
            Panel.onSwitchFrameRate(5);
            HomeApp.Frames(1);
            Assert.True(Find("Global UI/ConfirmationBox").activeSelf);
            Assert.Equal(0, AppController.Instance.GetFrameRateLevel());
            // Choosing no dismisses the box and the level stays 0.
            Click("Global UI/ConfirmationBox/noButton");
            HomeApp.Frames(1);
            Assert.Equal(0, AppController.Instance.GetFrameRateLevel());

            Panel.onSwitchFrameRate(5);
            HomeApp.Frames(1);
            Click("Global UI/ConfirmationBox/yesButton");
            HomeApp.Frames(1);
            // After yes the level is 1 and the target rate 60, and the panel's model follows.
            Assert.Equal((1, 60), (AppController.Instance.GetFrameRateLevel(), Application.targetFrameRate));
            Assert.Equal(1, Panel.frameRateLevel);

            // The normal rate applies at once.
            Click("Global UI/SettingPanel/frameRateBtn/btn");
            // From level 1 the button drops back to level 0 at 30 with no confirmation box and no
            // frame run.
            Assert.Equal((0, 30), (AppController.Instance.GetFrameRateLevel(), Application.targetFrameRate));
        }

        [Fact]
        public void The_privacy_policy_and_the_bind_screen_close_the_panel_and_the_policy_comes_back_to_it()
        {
            Open();
            Click("Global UI/SettingPanel/privacyBtn/btn");
            HomeApp.Frames(1);
            Assert.False(Find("Global UI/SettingPanel").activeSelf);
            Assert.True(Find("Global UI/PrivacyPolicy/contactBtn").activeSelf);
            // Agreeing closes the policy and brings the panel back.
            Click("Global UI/PrivacyPolicy/agreeBtn/btn");
            HomeApp.Frames(1);
            Assert.False(Find("Global UI/PrivacyPolicy").activeSelf);
            Assert.True(Find("Global UI/SettingPanel").activeSelf);

            // The bind screen, unlike the policy, stays open with the panel hidden.
            Click("Global UI/SettingPanel/bindThirdBtn/btn");
            HomeApp.Frames(1);
            Assert.False(Find("Global UI/SettingPanel").activeSelf);
            Assert.True(Find("Global UI/BindThird").activeSelf);
        }

        [Fact]
        public void The_panels_reports_and_the_apps_logs_reach_the_log_through_the_reporter_the_start_registers()
        {
            // Every Debug line is captured as level plus text while subscribed; the handler is
            // removed in finally so a failing click doesn't keep feeding this list.
            var log = new List<string>();
            Action<string, string> onLog = (level, text) => log.Add(level + " " + text);
            Debug.LogWritten += onLog;
            try
            {
                Open();
                Click("Global UI/SettingPanel/vibrationBtn/btn");
                // A warning sent straight through the app's uniReport arrives as a Debug line at
                // Warning level.
                App.uniReport.Log("the event stream is down", Severity.Warning);
            }
            finally
            {
                Debug.LogWritten -= onLog;
            }
            // Only the settings analytics lines are compared, in order: the panel's show, then
            // vibration turned off, each counted as 1.
            Assert.Equal(new[] { "Log analytics: settings:show = 1", "Log analytics: settings:vibration:turnOff = 1" },
                log.Where(l => l.StartsWith("Log analytics: settings")));
            Assert.Contains("Warning the event stream is down", log);
        }
    }
}
