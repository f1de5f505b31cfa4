using System;
using System.Collections.Generic;
using System.Linq;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using UnityEngine;

namespace Components.EntityHub
{
    /// <summary>The world's objects that stand for entities, by id: registered with what they are and their context.</summary>
    public class UnityEntityHub
    {
        sealed class UnityEntity : IEntity
        {
            public Guid Id { get; } = Guid.NewGuid();
            public object Source { get; set; }
            public object Context;
            public GameObject GameObject;

            public bool ContainsContext(object context) => Equals(Context, context) || clojure.lang.Util.equiv(Context, context);
        }

        private readonly Dictionary<Guid, UnityEntity> _entities = new Dictionary<Guid, UnityEntity>();

        /// <summary>Registers the object as the entity of a prop's effect, in the context.</summary>
        public IEntity RegisterUnityObject(EffectShowHyperlink effectShow, Transform transform, object context)
        {
            var entity = new UnityEntity { Source = effectShow, Context = context, GameObject = transform.gameObject };
            _entities[entity.Id] = entity;
            return entity;
        }

        public void Unregister(Guid id) => _entities.Remove(id);

        /// <summary>Unregisters the entity and destroys its object.</summary>
        public void UnregisterAndDestroyGameObject(Guid id)
        {
            if (!_entities.TryGetValue(id, out var entity)) return;
            _entities.Remove(id);
            if (entity.GameObject != null) UnityEngine.Object.Destroy(entity.GameObject);
        }

        /// <summary>The entities of the prop effects of the hyperlink's kind (and prop, when it names one) whose objects are still there.</summary>
        public IEnumerable<IEntity> FindSafeUnityEntities(EffectShowHyperlink link) =>
            _entities.Values.Where(e => e.GameObject != null && e.Source is EffectShowHyperlink s && s.EffectShowType == link.EffectShowType
                                        && (link.PropId == null || link.PropId == s.PropId)).ToList();

        internal GameObject GameObjectOf(IEntity entity) => _entities.TryGetValue(entity.Id, out var e) ? e.GameObject : null;
    }
}
