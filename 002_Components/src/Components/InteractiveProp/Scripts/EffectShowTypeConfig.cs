using System;
using System.Linq;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using UnityEngine;

namespace Components.InteractiveProp.Scripts
{
    /// <summary>How each kind of prop effect looks: the object a prop of the kind appears as.</summary>
    [CreateAssetMenu(fileName = "EffectShowTypeConfig", menuName = "EffectShowTypeConfig")]
    public class EffectShowTypeConfig : ScriptableObject
    {
        [Serializable]
        public class Item
        {
            public EffectShowType type;
            public GameObject appearancePrefab;
        }

        /// <summary>The app's config (set where the app's assets are loaded).</summary>
        public static EffectShowTypeConfig Instance { get; set; }

        public Item[] items = new Item[0];

        /// <summary>The item of the kind; with orDefault, the first item for a kind without its own.</summary>
        public Item GetItem(EffectShowType type, bool orDefault) =>
            items.FirstOrDefault(i => i.type == type) ?? (orDefault ? items.FirstOrDefault() : null);
    }
}
