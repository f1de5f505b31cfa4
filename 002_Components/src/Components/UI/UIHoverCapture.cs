using UnityEngine;
using UnityEngine.Events;

namespace Components.UI
{
    /// <summary>Tells its listeners when the pointer enters and leaves the object's area.</summary>
    public class UIHoverCapture : MonoBehaviour
    {
        public UnityEvent EnterEvent = new UnityEvent();
        public UnityEvent LeaveEvent = new UnityEvent();
    }
}
