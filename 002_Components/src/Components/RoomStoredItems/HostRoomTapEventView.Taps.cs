using System;
using System.Threading.Tasks;
using Components.WorldInput;
using UnityEngine;

namespace Components.RoomStoredItems
{
    /// <summary>
    /// The taps on the host room's objects: a click on the world (the Room layer) that hits the object of a
    /// setting's tap animator, or one below it, goes to the model's OnTap with that setting and the object's name.
    /// </summary>
    public partial class HostRoomTapEventView : IClickListener
    {
        public class Model
        {
            public Action<HostTapSetting, string> OnTap;
        }

        private const string TapLayer = "Room";

        private Model _model;

        public override Task UpdateView(Model model)
        {
            _model = model;
            return Task.CompletedTask;
        }

        private void OnEnable() => App.WorldInputManager?.RegisterLayer(TapLayer, this);

        private void OnDisable() => App.WorldInputManager?.UnregisterLayer(TapLayer, this);

        public bool OnClick(bool hit, RaycastHit hitInfo, bool overUI)
        {
            if (!hit || overUI || _model?.OnTap == null || hitInfo.collider == null) return false;
            foreach (var setting in _settings ?? new System.Collections.Generic.List<HostTapSetting>())
            {
                if (setting.tapAnimator == null) continue;
                var tapped = hitInfo.collider.transform;
                if (tapped != setting.tapAnimator.transform && !tapped.IsChildOf(setting.tapAnimator.transform)) continue;
                _model.OnTap(setting, tapped.name);
                return true;
            }
            return false;
        }
    }
}
