/*
 * Shows the settings panel from a model and wires every control to that model's handlers.
 * UpdateView writes the version and a state line, then binds each switch, slider and button. The
 * handlers close over the model and edit it in place, so Shown and the handlers see the same
 * flags. Each switch and slider goes through Switch: it flips or stores the model's field, redraws
 * the state line, then calls the handler with the new value.
 */
using System;
using System.Threading.Tasks;
using Components.Audio;
using UnityEngine;
using UnityEngine.UI;

namespace Components.UI.Setting
{
    /// <summary>
    /// The settings panel: switches of music, sound, voice chat, vibration, anti-aliasing and the high frame rate
    /// (each click switches it from what the panel shows), the volumes' sliders, and the buttons of the bind screen,
    /// the address book, the privacy policy, the network diagnosis and closing.
    /// </summary>
    public class SettingPanelView : ModelingView<SettingPanelView.Model>
    {
        public class Model
        {
            public bool isShow;
            public string version;
            public bool isMusicOn;
            public bool isSoundOn;
            public bool isRtcOn;
            public float musicVol;
            public float soundVol;
            public float rtcVol;
            public bool isVibrationOn;
            public int frameRateLevel;
            public bool isShowBindThirdBtn;
            public bool isShowAddress;
            public bool showAntiAliasing;
            public bool isAntiAliasingEnabled;
            public Action<AudioGroupType, bool> onSwitchMute;
            public Action<AudioGroupType, float> onVolumeChange;
            public Action onClickBindThird;
            public Action<bool> onSwitchVibration;
            public Action<int> onSwitchFrameRate;
            public Action onClickAddress;
            public Action onClose;
            public Action onPrivacy;
            public Action onDiagnose;
            public Action<bool> onSwitchAntiAliasing;
        }

        [SerializeField] private Text versionText;
        [SerializeField] private Text stateText;
        [SerializeField] private FlagView musicBtn;
        [SerializeField] private FlagView soundBtn;
        [SerializeField] private FlagView rtcBtn;
        [SerializeField] private Slider musicSlider;
        [SerializeField] private Slider soundSlider;
        [SerializeField] private Slider rtcSlider;
        [SerializeField] private FlagView vibrationBtn;
        [SerializeField] private FlagView frameRateBtn;
        [SerializeField] private FlagView antiAliasingBtn;
        [SerializeField] private FlagView bindThirdBtn;
        [SerializeField] private FlagView addressBtn;
        [SerializeField] private FlagView privacyBtn;
        [SerializeField] private FlagView diagnoseBtn;
        [SerializeField] private FlagView closeBtn;

        /// <summary>
        /// The last model shown; hiding the panel leaves it unchanged.
        /// </summary>
        public Model Shown { get; private set; }

        public override Task UpdateView(Model model)
        {
            gameObject.SetActive(model.isShow);
            // Hiding returns before any binding, so the controls keep the previous model's
            // listeners while the panel is inactive.
            if (!model.isShow) return Task.CompletedTask;
            Shown = model;
            versionText.text = model.version;
            ShowState(model);
            // A switch shows its new state at once, as a toggle does, and tells the handler.
            musicBtn.SetSingleListener(() => Switch(model, () => model.isMusicOn = !model.isMusicOn, () => model.onSwitchMute(AudioGroupType.Music, model.isMusicOn)));
            soundBtn.SetSingleListener(() => Switch(model, () => model.isSoundOn = !model.isSoundOn, () => model.onSwitchMute(AudioGroupType.Sound, model.isSoundOn)));
            rtcBtn.SetSingleListener(() => Switch(model, () => model.isRtcOn = !model.isRtcOn, () => model.onSwitchMute(AudioGroupType.Rtc, model.isRtcOn)));
            // Volume sets each slider before adding its listener, so showing a volume does not
            // call onVolumeChange.
            Volume(musicSlider, model, AudioGroupType.Music, model.musicVol, vol => model.musicVol = vol);
            Volume(soundSlider, model, AudioGroupType.Sound, model.soundVol, vol => model.soundVol = vol);
            Volume(rtcSlider, model, AudioGroupType.Rtc, model.rtcVol, vol => model.rtcVol = vol);
            vibrationBtn.SetSingleListener(() => Switch(model, () => model.isVibrationOn = !model.isVibrationOn, () => model.onSwitchVibration(model.isVibrationOn)));
            // The frame rate does not go through Switch. It asks for level 1 when the level is 0
            // and level 0 otherwise, and leaves frameRateLevel and the state line to a later
            // update.
            frameRateBtn.SetSingleListener(() => model.onSwitchFrameRate(model.frameRateLevel == 0 ? 1 : 0));
            // The button is shown only when showAntiAliasing is set, but its listener is bound
            // either way.
            antiAliasingBtn.Show(model.showAntiAliasing, -1).SetSingleListener(() =>
                Switch(model, () => model.isAntiAliasingEnabled = !model.isAntiAliasingEnabled, () => model.onSwitchAntiAliasing(model.isAntiAliasingEnabled)));
            // These handlers, and those of the switches above, are called without ?., so a shown
            // model needs each of them set.
            bindThirdBtn.Show(model.isShowBindThirdBtn, -1).SetSingleListener(() => model.onClickBindThird());
            addressBtn.Show(model.isShowAddress, -1).SetSingleListener(() => model.onClickAddress());
            privacyBtn.SetSingleListener(() => model.onPrivacy());
            diagnoseBtn.SetSingleListener(() => model.onDiagnose());
            closeBtn.SetSingleListener(() => model.onClose());
            return Task.CompletedTask;
        }

        /// <summary>
        /// The order matters: the model changes first, so both the state line and the handler read
        /// the new value.
        /// </summary>
        private void Switch(Model model, Action flip, Action tell)
        {
            flip();
            ShowState(model);
            tell();
        }

        /// <summary>The slider shows the group's volume; moving it shows the new one and tells the handler.</summary>
        private void Volume(Slider slider, Model model, AudioGroupType type, float vol, Action<float> keep)
        {
            // Clearing first means setting value below does not fire the previous model's handler,
            // and repeated updates do not stack listeners.
            slider.onValueChanged.RemoveAllListeners();
            slider.value = vol;
            // Moving the music slider to 0.5 sets musicVol to 0.5 through keep, redraws the state
            // line, then calls onVolumeChange(Music, 0.5).
            slider.onValueChanged.AddListener(v => Switch(model, () => keep(v), () => model.onVolumeChange(type, v)));
        }

        /// <summary>
        /// A text readout of every setting, redrawn after each switch or slider move.
        /// </summary>
        private void ShowState(Model model) =>
            stateText.text = $"music:{model.isMusicOn} {model.musicVol} sound:{model.isSoundOn} {model.soundVol} rtc:{model.isRtcOn} {model.rtcVol} " +
                             $"vibration:{model.isVibrationOn} frame-rate:{model.frameRateLevel} anti-aliasing:{model.isAntiAliasingEnabled}";
    }
}
