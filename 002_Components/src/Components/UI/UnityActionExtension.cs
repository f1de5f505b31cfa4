using System;
using UnityEngine.Events;

namespace Components.UI
{
    public static class UnityActionExtension
    {
        /// <summary>The action as a UnityAction, for UI events.</summary>
        public static UnityAction ToUnityAction(this Action action) => new UnityAction(action);
    }
}
