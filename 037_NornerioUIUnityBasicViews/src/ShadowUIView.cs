/*
 * A prefab view with no members of its own beyond APrefabView.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Nornerio.ClojureTool;
using Nornerio.UI.Unity.Components;

namespace Nornerio.UI.Unity.BasicViews {
    public class ShadowUIView : APrefabView { }
}
