using System.Threading.Tasks;
using UnityEngine;

namespace Components.Cam
{
    /// <summary>Where the theme camera rotates: at home, in a room, in a friend's home, or in a picture in a picture.</summary>
    public enum ThemeCamRotateContext
    {
        Home,
        Room,
        Friend,
        Pip,
    }

    /// <summary>
    /// The camera rig of one context, turning round the avatar by the angles dragged; a reset turns it back.
    /// </summary>
    public class ThemeCamRotateView : ModelingView<ThemeCamRotateView.Model>
    {
        public class Model
        {
            public ThemeCamRotateContext context;
            public float rotateAngle;
            public bool isReset;
        }

        [SerializeField] private ThemeCamRotateContext context;
        [SerializeField] private Transform rig;

        /// <summary>The angle the rig is turned by, in degrees.</summary>
        public float Angle { get; private set; }

        public override Task UpdateView(Model model)
        {
            if (model.context != context) return Task.CompletedTask;
            Angle = model.isReset ? 0 : Angle + model.rotateAngle;
            rig.localRotation = Quaternion.Euler(0, Angle, 0);
            return Task.CompletedTask;
        }
    }
}
