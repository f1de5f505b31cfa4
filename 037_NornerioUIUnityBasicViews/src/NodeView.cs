/*
 * A prefab view that adds nothing to APrefabView.
 */
using UnityEngine;

namespace Nornerio.UI.Unity.BasicViews {
    public class NodeView : APrefabView { }
}
