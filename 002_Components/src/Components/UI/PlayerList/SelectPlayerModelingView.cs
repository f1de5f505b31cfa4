using UnityEngine;

namespace Components.UI.PlayerList
{
    /// <summary>The panel to pick players from (a prefab, placed where it is instantiated).</summary>
    [RequireComponent(typeof(RectTransform))]
    public class SelectPlayerModelingView : MonoBehaviour
    {
    }
}
