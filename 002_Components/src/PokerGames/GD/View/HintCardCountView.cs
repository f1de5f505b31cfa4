/*
 * Sets the remaining-card count text either on every angle of the table or on just the one at
 * ForAngleIdx.
 */
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace PokerGames.GD
{
    /// <summary>The cards left in each hand, one text per angle of the table.</summary>
    public class HintCardCountView : Components.ModelingView<HintCardCountViewModel>
    {
        [SerializeField] private TMP_Text[] angleTexts = new TMP_Text[0];

        public override Task UpdateView(HintCardCountViewModel model)
        {
            for (var i = 0; i < angleTexts.Length; i++)
            {
                // When ForAll is false, only the text at ForAngleIdx changes; the others keep
                // their last state, and an index outside the array touches none.
                if (!model.ForAll && i != model.ForAngleIdx) continue;
                angleTexts[i].gameObject.SetActive(model.Show);
                angleTexts[i].text = model.Show ? model.Count + model.Unit : "";
            }
            return Task.CompletedTask;
        }
    }
}
