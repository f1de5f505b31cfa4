using UnityEngine;

namespace Components.Prop
{
    /// <summary>The object that shows a prop, an appearance or a reward, by the id of what it shows.</summary>
    public class PropAndRewardObject : MonoBehaviour
    {
        public string shownId;
    }
}
