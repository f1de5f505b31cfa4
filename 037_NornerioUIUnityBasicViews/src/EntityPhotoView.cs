/*
 * Holds the RawImage a camera photo is shown in, plus the handles a sync leaves behind. DisposeRes
 * undoes them in order: it runs the dispose action, cancels a pending entity lookup, destroys the
 * camera and returns the temporary RenderTexture, nulling each so a second call does nothing.
 * OnDestroy calls it too.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Nornerio.UI.Unity.BasicViews {
    public class EntityPhotoView : APrefabView {
        public RawImage image;
        public Action EntityDisposeAction { get; set; }
        public CancellationTokenSource EntityIndexTask { get; set; }
        public Camera Camera { get; set; }

        protected override void OnDestroy() {
            base.OnDestroy();
            DisposeRes();
        }

        public void DisposeRes() {
            if (EntityDisposeAction != null) {
                EntityDisposeAction();
                EntityDisposeAction = null;
            }

            if (EntityIndexTask != null) {
                EntityIndexTask.Cancel();
                EntityIndexTask = null;
            }

            if (Camera != null) {
                UnityEngine.Object.Destroy(Camera.gameObject);
                Camera = null;
            }

            if (image.texture is RenderTexture renderTexture) {
                RenderTexture.ReleaseTemporary(renderTexture);
                image.texture = null;
            }
        }
    }
}
