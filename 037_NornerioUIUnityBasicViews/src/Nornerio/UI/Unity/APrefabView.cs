using UnityEngine;

namespace Nornerio.UI.Unity {
    /// <summary>
    /// A view made from a prefab for one node of UI data. ID is the node's :id, by which a later sync finds the
    /// view again; views that are part of a prefab, not made from data, have none.
    /// </summary>
    public abstract class APrefabView : MonoBehaviour {
        public object ID { get; set; }

        protected virtual void OnDestroy() { }
    }
}
