// Stand-in for UnityEngine.EventSystems.EventTrigger: the entries a component lists, each an event type and the
// callbacks it calls. Nothing selects or points at the UI here, so no entry is fired by the stand-in.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public enum EventTriggerType
    {
        Select = 9,
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.Select;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; set; } = new List<Entry>();
    }
}
