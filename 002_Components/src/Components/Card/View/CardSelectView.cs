/*
 * Drives the player's card turn from a CardSelectModel. UpdateView stores the model, points
 * CardManager's selectable area at the model's card area, and shows the buttons the model allows.
 * Play checks the selected cards with newValidator, and hint selects whatever newAdvisor returns.
 * Play and pass hand their cards to cardObjSelector through Done, which drops the model so that no
 * later click sends again.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Components.Card
{
    /// <summary>
    /// The player's turn with the cards: the buttons to play the picked cards, to pass and to ask a hint, and the
    /// tip that says why picked cards cannot be played. A play or a pass ends the turn's buttons.
    /// </summary>
    public class CardSelectView : ModelingView<CardSelectModel>
    {
        [SerializeField] private Button playBtn;
        [SerializeField] private Button passBtn;
        [SerializeField] private Button hintBtn;
        [SerializeField] private TMP_Text tipText;

        private CardSelectModel _model;

        void Awake()
        {
            playBtn.onClick.AddListener(OnPlay);
            passBtn.onClick.AddListener(OnPass);
            hintBtn.onClick.AddListener(OnHint);
            // The buttons stay hidden until a model arrives.
            Show(false, false);
        }

        public override Task UpdateView(CardSelectModel model)
        {
            _model = model;
            var manager = CardManager.Instance;
            // banInteract overrides both permissions. The view is shown only when interaction is
            // allowed and the player can either select or pass.
            var interact = !model.banInteract && (model.canSelect || model.canPass);
            if (manager != null)
            {
                // When banInteract is set, no area is fetched, so nothing is selectable and
                // cardAssistant is not applied.
                var area = model.banInteract ? null : manager.GetCardArea(model.cardArea, model.cardAreaIndex);
                manager.SelectableArea = model.canSelect ? area : null;
                if (area != null) model.cardAssistant?.Apply(area.cards);
            }
            tipText.text = "";
            gameObject.SetActive(interact);
            Show(model.canSelect, model.canPass);
            return Task.CompletedTask;
        }

        private void Show(bool canSelect, bool canPass)
        {
            playBtn.gameObject.SetActive(canSelect);
            hintBtn.gameObject.SetActive(canSelect);
            passBtn.gameObject.SetActive(canPass);
        }

        private void OnPlay()
        {
            if (_model?.cardObjSelector == null || !_model.canSelect) return;
            var cards = CardManager.Instance?.SelectedCards() ?? Array.Empty<object>();
            // An empty selection, or a validator that is missing or rejects the cards, keeps the
            // turn open and shows the tip.
            if (cards.Length == 0 || !(_model.newValidator?.Invoke(cards) ?? false))
            {
                tipText.text = "所选的牌不能出";
                return;
            }
            Done(cards);
        }

        private void OnPass()
        {
            if (_model?.cardObjSelector == null || !_model.canPass) return;
            // Passing first clears the card manager's selection, then sends an empty array.
            CardManager.Instance?.Select(Array.Empty<object>());
            Done(Array.Empty<object>());
        }

        private void OnHint()
        {
            var advised = _model?.newAdvisor?.Invoke();
            if (advised == null || advised.Length == 0)
            {
                tipText.text = "没有能大过上家的牌";
                return;
            }
            tipText.text = "";
            CardManager.Instance?.Select(advised);
        }

        /// <summary>Sends the turn's cards and takes the turn's buttons away.</summary>
        private void Done(object[] cards)
        {
            var selector = _model.cardObjSelector;
            // Clearing _model before calling the selector makes later clicks return early, so the
            // turn's cards are sent only once.
            _model = null;
            if (CardManager.Instance != null) CardManager.Instance.SelectableArea = null;
            tipText.text = "";
            gameObject.SetActive(false);
            selector(cards.ToArray());
        }
    }
}
