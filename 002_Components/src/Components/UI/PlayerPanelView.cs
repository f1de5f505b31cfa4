/*
 * Fills the panel's one text with the player's nickname, else its user name, followed by
 * forceWuxing, else the user's wuxing, else 0.
 */
using Common.GameModel;
using Components.UIAnimation;
using TMPro;
using UnityEngine;

namespace Components.UI
{
    /// <summary>A player's panel: the name and balance, played in and out.</summary>
    [RequireComponent(typeof(UIAnimationInOutPlaylist))]
    public class PlayerPanelView : MonoBehaviour
    {
        [SerializeField] private TMP_Text text;

        public void Show(PlayerModel player)
        {
            // A null player or null info leaves the text empty.
            var info = player?.info;
            text.text = info == null ? "" : $"{info.UserInfo?.nickName ?? info.Username} {player.forceWuxing ?? info.UserInfo?.wuxing ?? 0}";
        }
    }
}
