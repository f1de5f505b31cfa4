using UnityEngine;

namespace Components.WorldInput
{
    /// <summary>
    /// Takes clicks on the world in the layer it is registered for.
    /// </summary>
    public interface IClickListener
    {
        /// <summary>
        /// hit is false for a click that went elsewhere; true when the listener takes the click, which then
        /// goes no further.
        /// </summary>
        bool OnClick(bool hit, RaycastHit hitInfo, bool overUI);
    }
}
