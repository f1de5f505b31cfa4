// Stand-in for UnityEngine: a component attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject attachedTo;
        internal bool awoken, started, onEnabled;

        public GameObject gameObject => attachedTo;

        public Transform transform => attachedTo?.transform;

        public override string name { get => attachedTo?.name; set { if (attachedTo != null) attachedTo.name = value; } }

        public T GetComponent<T>() => attachedTo.GetComponent<T>();

        public Component GetComponent(Type type) => attachedTo.GetComponent(type);

        public T[] GetComponents<T>() => attachedTo.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => attachedTo.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => attachedTo.GetComponentsInChildren<T>(includeInactive);

        public bool TryGetComponent<T>(out T component) => attachedTo.TryGetComponent(out component);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                StandInPlayer.Refresh(this);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && gameObject != null && gameObject.activeInHierarchy;
    }
}
