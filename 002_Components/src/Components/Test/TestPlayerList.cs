using Common;
using Components.UI.PlayerList;
using Nornerio.ClojureTool;
using UnityEngine;

namespace Components.Test
{
    /// <summary>
    /// Spawns the player list prefab under the root canvas, pinned at the top-left corner.
    /// </summary>
    public class TestPlayerList : MonoBehaviour
    {
        [SerializeField] private SelectPlayerModelingView prefab;

        public void OnClickTest()
        {
            var rectTransform = Instantiate(prefab, transform.GetRootCanvas().transform, false).GetComponent<RectTransform>();
            // Vector2.up is (0,1), so the anchors and pivot sit at the top-left. The position
            // below then places it 150 units right and 100 units down from that corner.
            rectTransform.anchorMin = Vector2.up;
            rectTransform.anchorMax = Vector2.up;
            rectTransform.pivot = Vector2.up;
            rectTransform.anchoredPosition = new Vector2(150, -100);
        }
    }
}
