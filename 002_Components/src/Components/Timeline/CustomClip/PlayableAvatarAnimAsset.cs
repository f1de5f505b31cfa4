/*
 * A timeline clip that has an avatar play animName while the clip's progress is below 1, and
 * passes null once progress reaches 1.
 */
using Components.Avatar;
using UnityEngine;
using UnityEngine.Playables;

namespace Components.Timeline.CustomClip
{
    /// <summary>An avatar playing an animation for the clip's time.</summary>
    public class PlayableAvatarAnimAsset : TimelineClipAsset
    {
        public ExposedReference<AvatarPlayer> avatar;
        public string animName = "send";

        public override void ProcessFrame(Object binding, float progress, PlayableDirector director)
        {
            // The exposed reference wins; the track binding is used only when the reference does
            // not resolve.
            var player = avatar.Resolve(director) ?? binding as AvatarPlayer;
            if (player != null) player.PlayAnim(progress < 1 ? animName : null);
        }
    }
}
