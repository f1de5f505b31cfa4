/*
 * Carries the TMP text that TextSyncer updates.
 */
using TMPro;
using UnityEngine;

namespace Nornerio.UI.Unity.BasicViews {
    public class TextView : RuntimeResourceView {
        public TMP_Text text;
    }
}
