// Stand-in for UnityEngine.EventSystems: the scene's event system. Nothing is drawn, so no pointer is over any
// UI object.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() => current = this;

        void OnDisable()
        {
            if (current == this) current = null;
        }

        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
