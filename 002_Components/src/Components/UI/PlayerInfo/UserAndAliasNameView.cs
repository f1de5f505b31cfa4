using UnityEngine;
using UnityEngine.UI;

namespace Components.UI.PlayerInfo
{
    /// <summary>A player's alias (nickname) and user name, shown as its mode says.</summary>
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
            /// <summary>The alias first, the user name after it.</summary>
            SwitchAliasFirst,
        }

        [SerializeField] private Text nameText;

        public void Show(string username, string alias, Mode mode) => nameText.text = mode switch
        {
            Mode.AliasByUsername => $"{alias}({username})",
            Mode.AlwaysShowUsername => username,
            Mode.AlwaysShowNickname => alias ?? username,
            Mode.SwitchAliasFirst => !string.IsNullOrEmpty(alias) ? alias + "-" + username : username,
            _ => alias ?? username,
        };
    }
}
