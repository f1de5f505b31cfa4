/*
 * Holds the parts an InputSyncer fills; HasEdited becomes true on the first edit, and nothing here
 * resets it.
 */
using TMPro;
using UnityEngine.UI;

namespace Nornerio.UI.Unity.BasicViews {
    public class InputView : APrefabView {
        public TMP_InputField inputField;
        public bool HasEdited { get; set; }
        public ImageView image;
        public TextView placeholder;
        public TextView text;
    }
}
