/*
 * Syncs a TMP input field and its image, placeholder and text children from one data map,
 * delegating the children to the image and text syncers. A per-view edit listener marks the view
 * as edited. After that, data overwrites the typed text only when force-sync-text is set.
 */
using System;
using System.Runtime.CompilerServices;
using Nornerio.ClojureTool;
using Nornerio.UI.Unity.Components;
using UnityEngine.Events;

namespace Nornerio.UI.Unity.BasicViews {
    public class InputSyncer : AUISyncer<InputView> {
        private readonly TextSyncer _textSyncer;
        private readonly ImageSyncer _imageSyncer;
        private readonly Action<object> _onEvent;
        /// <summary>
        /// Weak keys let a destroyed view's entry be collected without explicit removal.
        /// </summary>
        private readonly ConditionalWeakTable<InputView, UnityAction<string>> _editListeners =
            new ConditionalWeakTable<InputView, UnityAction<string>>();

        public InputSyncer(TextSyncer textSyncer, ImageSyncer imageSyncer, Action<object> onEvent) {
            _textSyncer = textSyncer;
            _imageSyncer = imageSyncer;
            _onEvent = onEvent;
        }

        public override string SupportType => "input";

        /// <summary>
        /// Edit listeners are added once per view, so they do not pile up over repeated
        /// syncs.
        /// </summary>
        public override void Sync(object data, InputView ui) {
            InputFieldComponents.UpdateInputField(ui.inputField, data, _onEvent, true);
            _imageSyncer.SyncInner(data.Get(UIField.InputImage), ui.image, true);
            _textSyncer.Sync(data.Get(UIField.InputPlaceholder), ui.placeholder);
            // Keeps the user's typing: once the view is edited, incoming text applies only when
            // forced.
            if (data.Get(UIField.ForceSyncText).CastBool() || !ui.HasEdited) {
                _textSyncer.Sync(data.Get(UIField.InputText), ui.text);
            }

            if (!_editListeners.TryGetValue(ui, out _)) {
                UnityAction<string> onEdit = _ => {
                    ui.HasEdited = true;
                };
                _editListeners.Add(ui, onEdit);
                ui.inputField.onValueChanged.AddListener(onEdit);
                // Both events mark the view, so an edit that ends without a value change still
                // counts.
                ui.inputField.onEndEdit.AddListener(onEdit);
            }
        }
    }
}
