// Stand-in for UnityEngine.EventSystems: the pointer events the event system sends to UI objects; the host sends
// them through ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 position { get; set; }
        public GameObject pointerEnter { get; set; }
    }

    public static class ExecuteEvents
    {
        /// <summary>Sends the pointer's entering or leaving to each handler on the object.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, System.Action<T, BaseEventData> functor) where T : IEventSystemHandler
        {
            var handlers = target.GetComponents<T>();
            foreach (var h in handlers) functor(h, eventData);
            return handlers.Length > 0;
        }

        public static readonly System.Action<IPointerEnterHandler, BaseEventData> pointerEnterHandler = (h, e) => h.OnPointerEnter(e as PointerEventData);
        public static readonly System.Action<IPointerExitHandler, BaseEventData> pointerExitHandler = (h, e) => h.OnPointerExit(e as PointerEventData);
    }
}
