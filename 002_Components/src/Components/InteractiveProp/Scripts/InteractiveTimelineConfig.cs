using System;
using System.Linq;
using Components.Timeline;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using UnityEngine;

namespace Components.InteractiveProp.Scripts
{
    /// <summary>The timelines a prop's send plays, by the kind of its effect.</summary>
    [CreateAssetMenu(fileName = "InteractiveTimelineConfig", menuName = "InteractiveTimelineConfig")]
    public class InteractiveTimelineConfig : ScriptableObject
    {
        [Serializable]
        public class Timelines
        {
            public EffectShowType type;
            public TimelineUnit Send;
        }

        public Timelines[] items = new Timelines[0];

        /// <summary>The timelines of the kind; those of the first kind for a kind without its own.</summary>
        public Timelines GetTimelines(EffectShowType type) => items.FirstOrDefault(i => i.type == type) ?? items.FirstOrDefault();
    }
}
