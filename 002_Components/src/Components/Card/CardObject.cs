using UnityEngine;
using UnityEngine.UI;

namespace Components.Card
{
    /// <summary>
    /// A card's object: its face (the card number, see ChinesePokerAI.CardsCommon), the rules engine's card it
    /// shows, its colour and whether it is picked. A click picks it or puts it back, as the table allows.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class CardObject : MonoBehaviour, ICardObject
    {
        public int Value { get; set; }
        public object CardContext { get; set; }
        public CardColor ColorMode { get; set; }
        public bool Selected { get; set; }

        void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => CardManager.Instance?.OnCardClicked(this));
        }
    }
}
