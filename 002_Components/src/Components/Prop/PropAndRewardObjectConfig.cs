using System;
using System.Linq;
using Nornerio.CoreData.Prop;
using UnityEngine;

namespace Components.Prop
{
    /// <summary>
    /// The objects props, appearances and rewards show as, by id (a prop by its seed, a reward by its type). An
    /// id with no object shows as a blank object of that name.
    /// </summary>
    [CreateAssetMenu(fileName = "PropAndRewardObjectConfig", menuName = "PropAndRewardObjectConfig")]
    public class PropAndRewardObjectConfig : ScriptableObject
    {
        [Serializable]
        public class Item
        {
            public string id;
            public PropAndRewardObject prefab;
        }

        [SerializeField] private Item[] items = Array.Empty<Item>();

        public PropAndRewardObject CreateAppearance(PropertyAppearance appearance, Transform parent, bool worldPositionStays) =>
            Create(appearance?.id, parent, worldPositionStays);

        public PropAndRewardObject CreateReward(PropertyReward reward, Transform parent, bool worldPositionStays) =>
            Create(reward?.type.ToString(), parent, worldPositionStays);

        public PropAndRewardObject CreateProp(Property prop, Transform parent, bool worldPositionStays) =>
            Create(prop?.seedId, parent, worldPositionStays);

        private PropAndRewardObject Create(string id, Transform parent, bool worldPositionStays)
        {
            var prefab = items.FirstOrDefault(i => i.id == id)?.prefab;
            PropAndRewardObject obj;
            if (prefab != null)
            {
                obj = Instantiate(prefab, parent, worldPositionStays);
            }
            else
            {
                var go = new GameObject(id ?? "prop");
                go.transform.SetParent(parent, worldPositionStays);
                obj = go.AddComponent<PropAndRewardObject>();
            }
            obj.shownId = id;
            return obj;
        }
    }
}
