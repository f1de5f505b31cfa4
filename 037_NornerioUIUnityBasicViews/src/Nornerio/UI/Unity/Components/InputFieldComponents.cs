using System;
using System.Runtime.CompilerServices;
using Nornerio.ClojureTool;
using TMPro;
using Keyword = clojure.lang.Keyword;

namespace Nornerio.UI.Unity.Components {
    public static class InputFieldComponents {
        private static readonly Keyword KeyOnChange = Clj.Keyword("on-change");
        private static readonly Keyword KeyOnEndEdit = Clj.Keyword("on-end-edit");
        private static readonly Keyword KeyValue = Clj.Keyword("value");

        private static readonly ConditionalWeakTable<TMP_InputField, Binding> Bindings = new();

        /// <summary>The data and event sink that a field's listeners read; the latest sync replaces them.</summary>
        private sealed class Binding {
            public object Data;
            public Action<object> OnEvent;
        }

        /// <summary>
        /// Sets whether the field takes input (:enable?; with def a missing one means yes, without the field keeps
        /// its state) and binds its edits to the data's events: each change sends the :on-change event map, the
        /// end of an edit the :on-end-edit one, to onEvent with the text under :value. The field's listeners are
        /// added once; a later sync changes only the data they read.
        /// </summary>
        public static void UpdateInputField(TMP_InputField inputField, object data, Action<object> onEvent, bool def) {
            var enable = data.Get(UIField.Enable);
            if (enable != null || def) {
                inputField.interactable = enable.CastBool(true);
            }

            if (!Bindings.TryGetValue(inputField, out var binding)) {
                binding = new Binding();
                Bindings.Add(inputField, binding);
                inputField.onValueChanged.AddListener(text => Send(binding, KeyOnChange, text));
                inputField.onEndEdit.AddListener(text => Send(binding, KeyOnEndEdit, text));
            }

            binding.Data = data;
            binding.OnEvent = onEvent;
        }

        private static void Send(Binding binding, Keyword key, string text) {
            var e = binding.Data.Get(key);
            if (e != null) {
                binding.OnEvent?.Invoke(e.CastMap().assoc(KeyValue, text));
            }
        }
    }
}
