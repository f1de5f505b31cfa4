/*
 * Shows a live or one-shot camera view of a scene entity in a UI RawImage. Sync first undoes the
 * previous result, then may register the entity through a reference-counted hyperlink. It polls
 * the indexer for the entity's Transform for up to one second, then parents a new camera to the
 * entity or to a sub-part chosen by the follow key. The camera is configured from the camera map
 * and renders into a temporary RenderTexture shown by the view. The view's EntityDisposeAction,
 * EntityIndexTask and Camera hold what a later sync or destroy must undo.
 */
using Nornerio.ClojureTool;
using Nornerio.UI.Unity.Components;
using UnityEngine;
using Debug = UnityEngine.Debug;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

namespace Nornerio.UI.Unity.BasicViews {
    public class EntityPhotoSyncer : AUISyncer<EntityPhotoView> {
        /// <summary>
        /// Returns null while the entity is not found, which GetEntityAsync treats as a reason to
        /// poll again.
        /// </summary>
        private readonly Func<object, Transform> _entityIndexer;
        /// <summary>
        /// Chooses the camera's parent from the follow value and the entity; when this is absent or
        /// returns null, the entity itself is used.
        /// </summary>
        private readonly Func<object, Transform, Transform> _entitySubIndexer;
        private readonly EntityHyperlinkWrapper _entityHyperlinkWrapper;

        public override string SupportType => "entity-photo";

        public EntityPhotoSyncer(
        Func<object, Transform> entityIndexer,
        Func<object, Transform, Transform> entitySubIndexer,
        Action<object> hyperlinkOpener) {
            _entityIndexer = entityIndexer;
            _entitySubIndexer = entitySubIndexer;
            _entityHyperlinkWrapper = new EntityHyperlinkWrapper(hyperlinkOpener);
        }

        public override async void Sync(object data, EntityPhotoView ui) {
            // Undoes the previous sync first: it closes that sync's hyperlink reference, cancels a
            // pending lookup, destroys its camera and releases its texture, so a re-sync leaves no
            // old camera or texture behind.
            ui.DisposeRes();
            if (!ui.gameObject.activeInHierarchy) {
                return;
            }

            // The image stays hidden until SyncGraphic runs, so a timed-out or failed lookup shows
            // nothing.
            ResetGraphic(ui);
            var photoData = data.Get(UIField.Entity);

            var isNameSpaceKeyword = photoData.Get(Clj.Keyword("entity-type")) != null;
            var entityId = photoData.Get(KwEntityId);

            if (isNameSpaceKeyword) {
                // add tmp entity id
                if (entityId == null) {
                    // Guid-based id so each photo of an unnamed entity gets its own hyperlink and
                    // its own reference count.
                    entityId = Clj.Keyword("tmp-entity-id", $"entity-photo-{Guid.NewGuid():N}");
                    photoData = photoData.CastMap().assoc(KwEntityId, entityId);
                }

                // Opens after any temporary id is added, so Open and the Close below use the same
                // key.
                _entityHyperlinkWrapper.Open(photoData);
                // Captures the possibly generated id; DisposeRes or photo mode calls this to drop
                // the reference.
                ui.EntityDisposeAction = () => _entityHyperlinkWrapper.Close(entityId);
            }

            // Gives the lookup one second; DisposeRes also cancels it through EntityIndexTask when
            // the view is re-synced or destroyed.
            var cts = new CancellationTokenSource(1000);
            ui.EntityIndexTask = cts;
            var entity = await GetEntityAsync(entityId, cts.Token);
            // True both on timeout and when a newer sync or a destroy cancelled this one, so a
            // stale continuation never creates a camera.
            if (cts.IsCancellationRequested) {
                return;
            }

            try {
                // A null entity makes Track destroy the camera object created here and return
                // early.
                Track(entity, CreateCamera(), data.Get(UIField.Camera), ui);
                SyncGraphic(ui, data);
            } catch (Exception e) {
                ui.DisposeRes();
                Debug.LogError($"Failed to track entity {entityId} with data {data}: {e}");
            }
        }

        /// <summary>
        /// Polls every 10 ms; returns null for a null id, once the token is cancelled, or when the
        /// application is not playing.
        /// </summary>
        private async Task<Transform> GetEntityAsync(object entity, CancellationToken cancellationToken) {
            if (entity == null) {
                return null;
            }

            while (!cancellationToken.IsCancellationRequested && Application.isPlaying) {
                var trans = _entityIndexer(entity);
                if (trans != null) {
                    return trans;
                }

                await Task.Delay(10);
            }

            return null;
        }

        private void Track(Transform entity, Camera camera, object cameraConfig, EntityPhotoView ui) {
            if (entity == null) {
                UnityEngine.Object.Destroy(camera.gameObject);
                return;
            }

            ui.Camera = camera;
            var follow = cameraConfig.Get(UIField.CameraConfig.Follow);
            var targetTransform = _entitySubIndexer?.Invoke(follow, entity) ?? entity;
            // Parenting happens before SetupCamera because its local position and forward
            // direction are relative to this parent; worldPositionStays false makes config
            // positions offsets from the target.
            camera.transform.SetParent(targetTransform, false);
            // setup config
            SetupCamera(camera, cameraConfig);
            TakePhoto(camera, ui, cameraConfig);
        }

        private Camera CreateCamera() {
            var go = new GameObject("photo-camera");
            return go.AddComponent<Camera>();
        }

        /// <summary>
        /// Missing keys fall back to orthographic size 5, field of view 60, clip planes 0.1 to 100
        /// and a transparent background. Any projection value other than the orthographic one gives
        /// a perspective camera.
        /// </summary>
        private void SetupCamera(Camera camera, object config) {
            var orthographic = UIField.CameraConfig.OrthographicProjection.Equals(config.Get(UIField.CameraConfig.Projection));
            camera.orthographic = orthographic;
            if (orthographic) {
                camera.orthographicSize = config.Get(UIField.Size).CastFloat(5f);
            } else {
                camera.fieldOfView = config.Get(UIField.CameraConfig.Fov).CastFloat(60f);
            }

            camera.nearClipPlane = config.Get(UIField.CameraConfig.ClipNear).CastFloat(0.1f);
            camera.farClipPlane = config.Get(UIField.CameraConfig.ClipFar).CastFloat(100f);

            camera.clearFlags = CameraClearFlags.SolidColor;
            camera.backgroundColor = config.Get(UIField.CameraConfig.BackgroundColor).CastString().ToColor(Color.clear);

            var depth = config.Get(UIField.CameraConfig.Depth);
            if (depth != null) {
                camera.depth = depth.CastInt();
            }

            var cullingMask = config.Get(UIField.CameraConfig.CullingMask)?.CastHashSet(o => o.CastString());
            if (cullingMask != null) {
                camera.cullingMask = LayerMask.GetMask(cullingMask.ToArray());
            }

            var transform = camera.transform;
            var pos = config.Get(UIField.Position);
            if (pos != null) {
                transform.localPosition = pos.CastVector3();
            }

            var rot = config.Get(UIField.Rotation);
            if (rot != null) {
                transform.localEulerAngles = rot.CastVector3();
            } else {
                var forward = config.Get(Clj.Keyword("forward"));
                if (forward != null) {
                    // Aims from the camera toward its parent's origin, and forward is an Euler
                    // offset applied to that line of sight. For example, forward [0 0 0] looks
                    // straight at the parent, and [0 30 0] turns 30 degrees about the y axis from
                    // it.
                    Vector3 direction = transform.parent.position - transform.position;
                    if (config.Get(Clj.Keyword("forward-horizontal?")).CastBool()) {
                        direction.y = 0;
                    }

                    var rotated = (Quaternion.Euler(forward.CastVector3()) * direction.normalized);
                    transform.forward = rotated;
                }
            }
        }

        private void SyncGraphic(EntityPhotoView view, object data) {
            view.image.color = data.Get(UIField.Color).CastString().ToColor(Color.white);
            view.image.raycastTarget = data.Get(UIField.RaycastTarget).CastBool();
            view.image.enabled = true;
        }

        private void ResetGraphic(EntityPhotoView view) {
            view.image.enabled = false;
        }

        /// <summary>
        /// Texture size comes from photo-size or, if that is absent, from the image's current rect,
        /// truncated to whole pixels. For example, a 200.7 by 150.2 rect gives a 200 by 150
        /// texture.
        /// </summary>
        private void TakePhoto(Camera camera, EntityPhotoView view, object config) {
            var size = config.Get(UIField.CameraConfig.PhotoSize)?.CastVector2() ?? view.image.rectTransform.rect.size;
            var texture = RenderTexture.GetTemporary((int)size.x, (int)size.y, depth: 16, format: RenderTextureFormat.ARGB32);
            // Outside photo mode the camera keeps rendering into this texture, giving a live view.
            camera.targetTexture = texture;
            view.image.texture = texture;
            var isPhotoMode = UIField.CameraConfig.PhotoMode.Equals(config.Get(UIField.CameraConfig.Mode));
            // Photo mode renders one frame, then drops the camera and the hyperlink reference at
            // once; the texture stays on the image until DisposeRes releases it.
            if (isPhotoMode) {
                camera.Render();
                camera.targetTexture = null;
                view.Camera = null;
                UnityEngine.Object.Destroy(camera.gameObject);
                view.EntityDisposeAction?.Invoke();
                view.EntityDisposeAction = null;
            }
        }

        private static readonly object KwEntityId = Clj.Keyword("entity-id");
        private static readonly object KwHyperlinkType = Clj.Keyword("hyperlink", "type");

        /// <summary>
        /// Counts open references per entity id. The first Open sends an entity hyperlink, and the
        /// Close that brings the count to zero sends an entity-closer hyperlink. For example, Open,
        /// Open, Close sends only the open, and a second Close sends the closer.
        /// </summary>
        private class EntityHyperlinkWrapper {
            private Action<object> _opener;
            private Dictionary<object, int> _refCount = new();

            public EntityHyperlinkWrapper(Action<object> hyperlinkOpener) {
                _opener = hyperlinkOpener;
            }

            public void Open(object entity) {
                var entityId = entity.Get(KwEntityId);
                if (_refCount.TryGetValue(entityId, out var v)) {
                    _refCount[entityId] = v + 1;
                    return;
                }

                _refCount[entityId] = 1;
                _opener.Invoke(WrapEntityHyperlink(entity));
            }

            public void Close(object entityId) {
                if (_refCount.TryGetValue(entityId, out var v)) {
                    if (v > 1) {
                        _refCount[entityId] = v - 1;
                        return;
                    }

                    _refCount.Remove(entityId);
                    _opener.Invoke(WrapEntityCloserHyperlink(entityId));
                    return;
                }

                Debug.LogWarning($"Attempted to close entity {entityId} that was not opened.");
            }

            private object WrapEntityHyperlink(object entity) {
                return Clj.Map(
                KwHyperlinkType, Clj.Keyword("hyperlink.type", "entity"),
                UIField.Entity, entity);
            }

            private object WrapEntityCloserHyperlink(object entityId) {
                return Clj.Map(
                KwHyperlinkType, Clj.Keyword("hyperlink.type", "entity-closer"),
                KwEntityId, entityId);
            }
        }
    }
}
