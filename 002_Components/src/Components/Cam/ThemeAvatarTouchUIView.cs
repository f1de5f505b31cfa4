using System;
using System.Threading.Tasks;
using Components.UI;
using UnityEngine;

namespace Components.Cam
{
    /// <summary>
    /// The touch layer over the theme avatar: a touch greets, a double click switches the close-up camera, a drag
    /// rotates the camera round the avatar. Hiding a shown layer tells onHide.
    /// </summary>
    public class ThemeAvatarTouchUIView : ModelingView<ThemeAvatarTouchUIView.Model>
    {
        public class Model
        {
            public bool isShow;
            public Action<string> onTouch;
            public Action onDoubleClick;
            /// <summary>The angle dragged, in degrees.</summary>
            public Action<float> onDragRotate;
            public Action onEndDragRotate;
            public Action onHide;
        }

        /// <summary>The avatar the layer covers.</summary>
        [SerializeField] private string avatarType = "theme";
        [SerializeField] private float dragStep = 30f;
        [SerializeField] private FlagView touchBtn;
        [SerializeField] private FlagView doubleClickBtn;
        [SerializeField] private FlagView rotateLeftBtn;
        [SerializeField] private FlagView rotateRightBtn;

        private Model _shown;

        public override Task UpdateView(Model model)
        {
            var wasShown = _shown?.isShow ?? false;
            _shown = model;
            gameObject.SetActive(model.isShow);
            if (wasShown && !model.isShow) model.onHide?.Invoke();
            touchBtn.SetSingleListener(() => model.onTouch?.Invoke(avatarType));
            doubleClickBtn.SetSingleListener(() => model.onDoubleClick?.Invoke());
            rotateLeftBtn.SetSingleListener(() => Drag(model, -dragStep));
            rotateRightBtn.SetSingleListener(() => Drag(model, dragStep));
            return Task.CompletedTask;
        }

        private static void Drag(Model model, float angle)
        {
            model.onDragRotate?.Invoke(angle);
            model.onEndDragRotate?.Invoke();
        }
    }
}
