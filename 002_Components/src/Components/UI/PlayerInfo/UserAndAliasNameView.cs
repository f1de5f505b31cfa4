using UnityEngine;
using UnityEngine.UI;

namespace Components.UI.PlayerInfo
{
    /// <summary>A player's alias and user name, in the order its mode gives.</summary>
    public partial class UserAndAliasNameView : MonoBehaviour
    {
        public enum Mode
        {
            Default,
            /// <summary>The alias first, the user name after it.</summary>
            SwitchAliasFirst,
        }

        [SerializeField] private Text nameText;

        public void Show(string username, string alias, Mode mode) =>
            nameText.text = mode == Mode.SwitchAliasFirst && !string.IsNullOrEmpty(alias) ? alias + "-" + username : username;
    }
}
