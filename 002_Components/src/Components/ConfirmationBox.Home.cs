using System;
using System.Threading.Tasks;

namespace Components
{
    public partial class ConfirmationBox
    {
        /// <summary>
        /// The question with the buttons' texts, as the settings ask it. The box shows its own yes / no labels and
        /// rich text always; yesText, noText and richText are not used by it.
        /// </summary>
        public static Task ShowMessage(string message, Action<bool, object> callback, ConfirmationBoxButtons buttons,
            string yesText, string noText, object userData, bool richText, ButtonLayoutType layout) =>
            ShowMessage(message, callback, buttons, userData, layout);
    }
}
