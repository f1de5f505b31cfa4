using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Components.UI
{
    /// <summary>Tells its listeners when the pointer enters and leaves the object's area, as the event system tells it.</summary>
    public class UIHoverCapture : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public UnityEvent EnterEvent = new UnityEvent();
        public UnityEvent LeaveEvent = new UnityEvent();

        public void OnPointerEnter(PointerEventData eventData) => EnterEvent.Invoke();

        public void OnPointerExit(PointerEventData eventData) => LeaveEvent.Invoke();
    }
}
