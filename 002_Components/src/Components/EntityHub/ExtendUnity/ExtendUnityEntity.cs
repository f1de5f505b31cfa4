using UnityEngine;

namespace Components.EntityHub.ExtendUnity
{
    public static class ExtendUnityEntity
    {
        /// <summary>The world's object of an entity the app's hub holds; null for none.</summary>
        public static GameObject GetUnityGameObject(this IEntity entity) => App.database.EntityHub.GameObjectOf(entity);
    }
}
