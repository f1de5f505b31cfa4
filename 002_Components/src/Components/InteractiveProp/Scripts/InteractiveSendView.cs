/*
 * Plays a configured send timeline in which an avatar animation runs while an effect entity
 * travels along a Bezier path, or, when the model asks to clear, destroys the entities tied to a
 * context. UpdateView first gets the entity through GetEntity. GetEntity spawns and registers a
 * new appearance prefab when the model has no usable entity, and otherwise reparents the existing
 * one. UpdateView then hides the entity and has TimelineInit build the timeline. TimelineInit
 * instantiates the timeline for the effect show type, fills the avatar and path defaults and binds
 * the motion track to the entity. When the director stops, onSendEnd runs and the handler detaches
 * itself. Clear walks every EffectShowType, writing each into the shared link before querying the
 * entity hub.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Cheers;
using Components.EntityHub;
using Components.EntityHub.ExtendUnity;
using Components.Timeline;
using Components.Timeline.CustomClip;
using Nornerio.CoreData;
using Nornerio.CoreData.Hyperlink.Extends;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using NaughtyBezierCurves;
using UnityEngine;
using UnityEngine.Playables;

namespace Components.InteractiveProp.Scripts
{
    public class InteractiveSendView : ModelingView<InteractiveSendView.Model>
    {
        [Serializable]
        public class Model
        {
            /// <summary>
            /// When true, UpdateView only clears and returns, so no timeline plays and onSendEnd is
            /// not called.
            /// </summary>
            public bool clear;
            public BezierCurve3D path;
            public Avatar.AvatarPlayer avatar;
            /// <summary>
            /// Called from the director's stopped event without a null check, so it has to be set
            /// whenever clear is false.
            /// </summary>
            public Action onSendEnd;
            /// <summary>
            /// A null entity, or one whose Id is Guid.Empty, makes GetEntity spawn a fresh
            /// appearance prefab instead.
            /// </summary>
            public IEntity entity;
            /// <summary>
            /// Passed to the motion clip; for an existing entity it also unregisters that entity
            /// from the hub before playback.
            /// </summary>
            public bool autoDestroy;
            public EffectShowHyperlink effectShow;
            /// <summary>
            /// Used both as the registration context for spawned entities and as the filter Clear
            /// matches against.
            /// </summary>
            public object entityContext;
        }
        
        private EffectShowTypeConfig effectShowTypeConfig => EffectShowTypeConfig.Instance;

        /// <summary>
        /// Must match a track name in the send timeline asset, because GetClip looks the clip up by
        /// this string.
        /// </summary>
        [ReadOnly][Header("发送者角色轨道名")][SerializeField]
        private string _avatarAnimTrackName = "发送者";
        /// <summary>
        /// Used both to find the Bezier motion clip and as the key SetBinding uses to attach the
        /// entity transform.
        /// </summary>
        [ReadOnly][Header("曲线路径轨道名")][SerializeField]
        private string _entityMotionTrackName = "贝塞尔曲线";

        [SerializeField]
        private InteractiveTimelineConfig _cfg;
        [SerializeField]
        private Transform _entitiesParent = null;

        /// <summary>
        /// Model fed to UpdateView by the RunTestModel button.
        /// </summary>
        [SerializeField] private Model _testModel = null;

        public override Task UpdateView(Model model)
        {
            if (model.clear)
            {
                Clear(model.entityContext, model.effectShow);
                return Task.CompletedTask;
            }
            var entityTrans = GetEntity(model);
            // The entity is deactivated before the timeline is built and played.
            entityTrans.gameObject.SetActive(false);
            TimelineUnit tlHelper = TimelineInit(model, entityTrans);
            tlHelper.Play();
            // OnStopped unsubscribes itself on the first stop, so onSendEnd fires once for each
            // UpdateView call.
            tlHelper.director.stopped += OnStopped;
            return Task.CompletedTask;

            void OnStopped(PlayableDirector director)
            {
                model.onSendEnd();
                tlHelper.director.stopped -= OnStopped;
            }
        }

        private TimelineUnit TimelineInit(Model model, Transform entityTrans)
        {
            // Every call creates a new timeline instance parented under this view, taken from the
            // Send entry configured for the effect show type.
            TimelineUnit tlHelper = Instantiate(_cfg.GetTimelines(model.effectShow.EffectShowType).Send, transform).Init();
            var avatarAnimClip = tlHelper.GetClip<PlayableAvatarAnimAsset>(_avatarAnimTrackName, nameof(PlayableAvatarAnimAsset));
            avatarAnimClip.avatar.defaultValue = model.avatar;
            var entityMotionClip = tlHelper.GetClip<PlayableEntityBezierMotionAsset>(_entityMotionTrackName, nameof(PlayableEntityBezierMotionAsset)); 
            entityMotionClip.path.defaultValue = model.path;
            entityMotionClip.autoDestroy = model.autoDestroy;
            // Binding the motion track to the entity transform is what lets the clip move that
            // object along model.path.
            tlHelper.SetBinding(_entityMotionTrackName, entityTrans);
            return tlHelper;
        }

        private Transform GetEntity(Model model)
        {
            Transform entityTrans;
            if (model.entity == null || model.entity.Id == Guid.Empty)
            {
                var prefab = effectShowTypeConfig
                    .GetItem(model.effectShow.EffectShowType, true)
                    .appearancePrefab;
                entityTrans = Instantiate(prefab, _entitiesParent).transform;
                // Registers the new object under the effect show link and context, which is what
                // lets Clear find it later.
                App.database.EntityHub.RegisterUnityObject(model.effectShow, entityTrans, model.entityContext);
            }
            else
            {
                entityTrans = model.entity.GetUnityGameObject().transform;
                entityTrans.SetParent(_entitiesParent);
                // Snaps the existing object to the parent's world position and rotation before the
                // motion starts.
                entityTrans.SetPositionAndRotation(_entitiesParent.position, _entitiesParent.rotation);
                if (model.autoDestroy)
                {
                    // Once unregistered, the entity is no longer returned by hub lookups, so Clear
                    // will not find it.
                    App.database.EntityHub.Unregister(model.entity.Id);
                }
            }
            return entityTrans;
        }

        private void Clear(object context, EffectShowHyperlink link)
        {
            foreach (EffectShowType showType in Enum.GetValues(typeof(EffectShowType)))
            {
                // Writes into the caller's link object, so after the loop its EffectShowType holds
                // the last enum value.
                link.EffectShowType = showType;
                var entities = App.database.EntityHub
                    .FindSafeUnityEntities(link)
                    .Where(e => e.ContainsContext(context))
                    .ToList();
                while (entities.Any())
                {
                    App.database.EntityHub.UnregisterAndDestroyGameObject(entities.First().Id);
                    entities.RemoveAt(0);
                }
            }
        }

        [ClickMe]
        private void RunTestModel()
        {
            UpdateView(_testModel);
        }
    }
    
 
}
