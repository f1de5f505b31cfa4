using System;
using System.Collections.Generic;
using AppIntegrated.EntityBridge;
using AppIntegrated.Index;
using clojure.lang;
using Nornerio.ClojureTool;
using UnityEngine;

namespace AppIntegrated
{
    /// <summary>
    /// Renders the client system's entities into the world. An entity is a map with an :id and its components
    /// (:components, or the entity itself as its one component); each component's :type names the syncer that
    /// sets the entity's object from it, which gives back what undoes it (or nothing). Entities are found by id,
    /// as follows and entity photos find them.
    /// </summary>
    public static class RenderContext
    {
        public delegate Action Syncer(Transform renderer, object data);

        static readonly Keyword KeyId = Clj.Keyword("id");
        static readonly Keyword KeyType = Clj.Keyword("type");
        static readonly Keyword KeyComponents = Clj.Keyword("components");

        sealed class Entity
        {
            public Transform Transform;
            public readonly List<Action> Undo = new List<Action>();
        }

        /// <summary>The syncer of each component type, and the component it sets on the entity's object.</summary>
        static readonly Dictionary<string, (Syncer syncer, Type component)> syncers = new Dictionary<string, (Syncer, Type)>
        {
            ["poker-card"] = (CardSyncer.SyncPokerCard, typeof(Components.Card.CardObject)),
            ["zipai-card"] = (CardSyncer.SyncZiPaiCard, typeof(Components.Card.CardObject)),
            ["mahjong-tile"] = (CardSyncer.SyncMahjongTile, typeof(Mahjong.Tile)),
            ["avatar"] = (AvatarSyncer.Sync, typeof(Components.Avatar.AvatarPlayer)),
            ["prop"] = (PropSyncer.SyncProp, null),
            ["move"] = (SyncMove, null),
            ["prefab"] = (IdCreatePrefabComp.MakeSyncer(Clj.Keyword("prefab")), typeof(IdCreatePrefabComp)),
            ["active"] = (IdToActiveComp.MakeSyncer(Clj.Keyword("active")), typeof(IdToActiveComp)),
        };

        static readonly Dictionary<object, Entity> entities = new Dictionary<object, Entity>();

        /// <summary>Where opened entities go; the world's root without one.</summary>
        public static Transform Root;

        /// <summary>Gives a component type its syncer, and the component the syncer sets, which an entity's object gets when it lacks it.</summary>
        public static void Register(string type, Syncer syncer, Type component = null) => syncers[type] = (syncer, component);

        /// <summary>
        /// Sets the renderer from a component by the syncer of its :type; what undoes it, or null. A type without
        /// a syncer is logged and leaves the renderer as it is.
        /// </summary>
        public static Action Sync(Transform renderer, object component)
        {
            var type = ClojureObjectConverter.CastKeyword(component.Get(KeyType))?.Name;
            if (type != null && syncers.TryGetValue(type, out var entry))
            {
                if (entry.component != null && renderer.GetComponent(entry.component) == null) renderer.gameObject.AddComponent(entry.component);
                return entry.syncer(renderer, component);
            }
            Debug.LogWarning("RenderContext: no syncer of " + type);
            return null;
        }

        /// <summary>A :move component: the transform it gives, reached now or by its move; entities followed by id.</summary>
        static Action SyncMove(Transform renderer, object data)
        {
            MoveSyncer.Sync(renderer, data, false, FindEntity);
            return () => MoveSyncer.ClearAnim(renderer);
        }

        /// <summary>
        /// Shows an entity: its object (made under Root the first time, named by its id) is set from each
        /// component. Opening an open entity again undoes the components it had, then sets the new ones.
        /// </summary>
        public static Transform OpenEntity(object entity)
        {
            var id = entity.Get(KeyId);
            if (!entities.TryGetValue(id ?? entity, out var e) || e.Transform == null)
            {
                var go = new GameObject(id is Keyword k ? k.Name : id?.ToString() ?? "entity");
                if (Root != null) go.transform.SetParent(Root, false);
                entities[id ?? entity] = e = new Entity { Transform = go.transform };
            }
            else
            {
                RunUndo(e);
            }
            var components = entity.Get(KeyComponents) ?? RT.vector(entity);
            foreach (var c in components.CastEnumerable())
            {
                var undo = Sync(e.Transform, c);
                if (undo != null) e.Undo.Add(undo);
            }
            return e.Transform;
        }

        /// <summary>Undoes an entity's components and destroys its object; an id not open is logged.</summary>
        public static void CloseEntity(object id)
        {
            if (id == null || !entities.TryGetValue(id, out var e))
            {
                Debug.LogWarning("RenderContext: no entity " + id + " to close");
                return;
            }
            entities.Remove(id);
            RunUndo(e);
            if (e.Transform != null) UnityEngine.Object.Destroy(e.Transform.gameObject);
        }

        /// <summary>The object of an open entity, else null.</summary>
        public static Transform FindEntity(object id) =>
            id != null && entities.TryGetValue(id, out var e) && e.Transform != null ? e.Transform : null;

        static void RunUndo(Entity e)
        {
            foreach (var undo in e.Undo)
            {
                try { undo(); }
                catch (Exception ex) { ExceptionContext.LogCljException(ex); }
            }
            e.Undo.Clear();
        }
    }
}
