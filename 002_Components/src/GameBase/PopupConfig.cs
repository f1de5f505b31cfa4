using System;
using UnityEngine;

namespace GameBase
{
    /// <summary>The app's popup prefabs (the scene's one instance): a popup is made from the prefab of its type.</summary>
    public class PopupConfig : SingletonSceneMonoBehaviour<PopupConfig>
    {
        [SerializeField] MonoBehaviour[] popups = new MonoBehaviour[0];

        public static PopupConfig Instance => FindInstance;

        /// <summary>A new instance of the popup prefab of type T; throws when the config has none.</summary>
        public T InstantiatePopup<T>() where T : MonoBehaviour
        {
            var prefab = Array.Find(popups, p => p is T) as T;
            if (prefab == null)
                throw new InvalidOperationException("no popup prefab of type " + typeof(T).Name);
            return Instantiate(prefab);
        }
    }
}
