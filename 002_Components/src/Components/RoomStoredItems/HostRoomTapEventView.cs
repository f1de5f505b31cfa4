/*
 * Holds the tap settings for host-room objects, which HostTapHandle reads on each tap. In the
 * editor, Reset runs InitAnimatorParam on every setting, so that each tap animator gets an
 * override controller and default clip and parameter names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Components.RoomStoredItems
{
    public partial class HostRoomTapEventView : ModelingView<HostRoomTapEventView.Model>
    {
        /// <summary>
        /// Settings for one tappable object: the tap animator plays a random clip on each allowed
        /// tap, and the progress animator keeps the tap count.
        /// </summary>
        [Serializable]
        
        public struct HostTapSetting
        {
            public Animator tapAnimator;
            public string tapParamName;
            public string tapClipName;
            public AnimatorOverrideController tapAnimOverriderCntrlr;
            public Animator progressAnimator;
            public string timesParamName;
            public List<TapConditionInfo> tapTimesCondition;
            public List<AnimationClip> clips;
            public List<GameObject> tapEffects;
            public bool tapLock;

            [Serializable]
            public struct TapConditionInfo
            {
                /// <summary>
                /// Compared with the progress animator's current state shortNameHash; value is the
                /// highest tap count that still plays an effect in that state.
                /// </summary>
                public int nameHash;
                public int value;
            }

            public void InitAnimatorParam()
            {
                // Cleared first, so it stays null whenever the method returns early.
                tapAnimOverriderCntrlr = null;

                // Runs only outside play mode and only when the animator has a controller.
                if (Application.isPlaying || !tapAnimator.runtimeAnimatorController)
                    return;

                var clips = tapAnimator.runtimeAnimatorController.animationClips;
                var parameters = tapAnimator.parameters;
                if (clips is not null && clips.Length > 0 && parameters is not null && parameters.Length > 0)
                {
                    // Takes the first clip and first parameter. The controller is then wrapped, so
                    // PlayAnim can swap clips by name at tap time.
                    tapClipName = clips[0].name;
                    tapParamName = parameters[0].name;
                    tapAnimOverriderCntrlr =
                        new AnimatorOverrideController(tapAnimator.runtimeAnimatorController);
                    tapAnimator.runtimeAnimatorController = tapAnimOverriderCntrlr;
                }
            }
        }

        [SerializeField] private List<HostTapSetting> _settings;

        private void Reset()
        {
            // HostTapSetting is a struct, so each entry is copied, initialised and then
            // written back to the list.
            if (_settings != null)
                for (var i = 0; i < _settings.Count; i++)
                {
                    var s = _settings[i];
                    s.InitAnimatorParam();
                    _settings[i] = s;
                }
        }
    }
}
