/*
 * Configures a ScrollRect from data in two steps. Sync sets both scrollbars, the background,
 * viewport masking and the position to restore, then flags the view. PostSync finds the viewport
 * and content transforms, wires them into the ScrollRect and applies the saved position.
 * needPostSync and scrollPosition on the view carry state between the two steps, and PostSync does
 * nothing unless Sync has run since its last pass.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Nornerio.ClojureTool;
using Nornerio.UI.Unity.Components;

namespace Nornerio.UI.Unity.BasicViews {
    public class ScrollViewSyncer : AUISyncer<ScrollView> {
        private static readonly clojure.lang.Keyword Horizon = Clj.Keyword("horizon");
        private static readonly clojure.lang.Keyword Vertical = Clj.Keyword("vertical");

        private ImageSyncer _imageSyncer;

        public override string SupportType => "scroll-view";

        public ScrollViewSyncer(ImageSyncer imageSyncer) {
            _imageSyncer = imageSyncer;
        }

        public override void Sync(object data, ScrollView ui) {
            var scrollbarData = data.Get(UIField.Scrollbar);
            SyncScrollbar(scrollbarData.Get(Horizon), ui.HorizontalScrollbarDelegate);
            SyncScrollbar(scrollbarData.Get(Vertical), ui.VerticalScrollbarDelegate);

            _imageSyncer.SyncInner(data.Get(UIField.Background), ui.image, true);
            // A custom viewport entry turns off the built-in viewport's mask.
            ui.viewPort.mask.enabled = data.Get(UIField.ViewPort) == null;
            ui.needPostSync = true;

            // Holding defaults to true but needs content already connected; on a first sync there
            // is none, so the data's scroll-position is used. For example, a later sync with
            // content at (0, 0.4) and no hold-prev-pos keeps (0, 0.4); a null result skips
            // restoring.
            var holdPrevPos = data.Get(UIField.HoldPrevPos).CastBool(def: true)
                              && ui.scrollRect.content != null;
            ui.scrollPosition = holdPrevPos
                ? ui.scrollRect.normalizedPosition
                : data.Get(UIField.ScrollPosition)?.CastVector2();
        }

        protected override void PostSync(object data, ScrollView ui) {
            if (!ui.needPostSync) {
                return;
            }

            ConnectViewport(data.Get(UIField.ViewPort), ui);
            ConnectContent(data.Get(UIField.Content), ui);

            ui.needPostSync = false;
        }

        /// <summary>
        /// With an ID, the viewport is the child MaskView whose ID is Clj-equivalent, or null if
        /// none matches; without an ID, it is the built-in viewport.
        /// </summary>
        private void ConnectViewport(object data, ScrollView ui) {
            var id = data.Get(UIField.ID);
            var viewport = id != null
                ? ui.GetComponentsInChildren<MaskView>()
                    .FirstOrDefault(v => Clj.Equiv(id, v.ID))?.transform
                : ui.viewPort.transform;
            if (ui.scrollRect.viewport != viewport) {
                ui.scrollRect.viewport = viewport as RectTransform;
            }
        }

        private void ConnectContent(object data, ScrollView ui) {
            var id = data.Get(UIField.ID);
            // Content is null when there is no viewport. Otherwise it is the APrefabView under the
            // viewport with a matching ID, or the viewport's first child when no ID is given.
            var content = (ui.scrollRect.viewport == null ? null : id != null
                ? ui.scrollRect.viewport.GetComponentsInChildren<APrefabView>()
                .FirstOrDefault(v => Clj.Equiv(id, v.ID))?.transform
                : ui.scrollRect.viewport.transform.GetChild(0)
                ) as RectTransform;

            if (ui.scrollRect.content != content) {
                ui.scrollRect.content = content;
            }

            if (content != null && ui.scrollPosition is { } pos) {
                // Rebuilding first makes fitted content report its current size, so the normalized
                // position maps to the right offset.
                if (content.gameObject.activeInHierarchy && content.TryGetComponent<ContentSizeFitter>(out _)) {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(content);
                }

                ui.scrollRect.normalizedPosition = pos;
            }
        }

        private void SyncScrollbar(object data, ScrollView.ScrollbarDelegate bar) {
            if (data == null) {
                return;
            }

            var enable = data.Get(UIField.Enable).CastBool();
            bar.SetEnabled(enable);
            // A missing or unknown visibility means AutoHide; by-status keeps the bar shown, and
            // by-content auto-hides it and expands the viewport.
            bar.SetVisibility(data.Get(UIField.Visibility)?.CastKeyword().Name switch {
                "by-status" => ScrollRect.ScrollbarVisibility.Permanent,
                "by-content" => ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport,
                _ => ScrollRect.ScrollbarVisibility.AutoHide,
            });

            // A disabled scrollbar keeps its previous images and rect.
            if (!enable) {
                return;
            }

            _imageSyncer.SyncInner(data.Get(UIField.Background), bar.View.image, false);
            _imageSyncer.SyncInner(data.Get(UIField.Handle), bar.View.handle, true);

            if (bar.View.transform is RectTransform rectTransform) {
                TransformComponents.UpdateRectTransform(rectTransform, data, def: false);
            }
        }
    }
}
