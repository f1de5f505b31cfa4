using UnityEngine;

namespace GameBase
{
    /// <summary>A component of which a scene holds one: the one that woke last, until it is destroyed.</summary>
    public class SingletonSceneMonoBehaviour<T> : MonoBehaviour where T : SingletonSceneMonoBehaviour<T>
    {
        static T s_instance;

        /// <summary>The scene's instance; a scene without one gets one on a new object.</summary>
        public static T FindInstance
        {
            get
            {
                if (s_instance == null)
                    new GameObject(typeof(T).Name).AddComponent<T>();
                return s_instance;
            }
        }

        protected virtual void Awake()
        {
            s_instance = (T)this;
        }

        protected virtual void OnDestroy()
        {
            if (s_instance == this)
                s_instance = null;
        }
    }
}
