using TMPro;
using UnityEngine;

namespace Components.UI.PlayerInfo
{
    /// <summary>A player's name, shown as its mode says.</summary>
    public class UserAndAliasNameView : MonoBehaviour
    {
        public enum Mode
        {
            /// <summary>The nickname, else the user name.</summary>
            Default,
            /// <summary>The nickname with the user name, to tell two players of one nickname apart.</summary>
            AliasByUsername,
            AlwaysShowUsername,
            AlwaysShowNickname,
            /// <summary>The nickname first, the user name after it.</summary>
            SwitchAliasFirst,
        }

        [SerializeField] private TMP_Text text;

        public void Show(string username, string nickname, Mode mode) => text.text = mode switch
        {
            Mode.AliasByUsername => $"{nickname}({username})",
            Mode.AlwaysShowUsername => username,
            Mode.AlwaysShowNickname => nickname ?? username,
            Mode.SwitchAliasFirst => nickname == null ? username : $"{nickname} {username}",
            _ => nickname ?? username,
        };
    }
}
