using System;
using Nornerio.ClojureTool;
using Nornerio.UI.Unity.Components;
using UnityEngine.Events;

namespace Nornerio.UI.Unity.BasicViews {
    public class InputSyncer : AUISyncer<InputView> {
        private readonly TextSyncer _textSyncer;
        private readonly ImageSyncer _imageSyncer;
        private readonly Action<object> _onEvent;

        public InputSyncer(TextSyncer textSyncer, ImageSyncer imageSyncer, Action<object> onEvent) {
            _textSyncer = textSyncer;
            _imageSyncer = imageSyncer;
            _onEvent = onEvent;
        }

        public override string SupportType => "input";

        /// <summary>
        /// Listeners are added on every Sync and never removed, so they pile up over repeated
        /// syncs.
        /// </summary>
        public override void Sync(object data, InputView ui) {
            InputFieldComponents.UpdateInputField(ui.inputField, data, _onEvent, true);
            _imageSyncer.SyncInner(data.Get(UIField.InputImage), ui.image, true);
            _textSyncer.Sync(data.Get(UIField.InputPlaceholder), ui.placeholder);
            // Once the user has edited, incoming text is ignored unless ForceSyncText is set, so
            // typing is not overwritten.
            if (data.Get(UIField.ForceSyncText).CastBool() || !ui.HasEdited) {
                _textSyncer.Sync(data.Get(UIField.InputText), ui.text);
            }

            ui.inputField.onValueChanged.AddListener(_ => {
                ui.HasEdited = true;
            });
            ui.inputField.onEndEdit.AddListener(_ => {
                ui.HasEdited = true;
            });
        }
    }
}
