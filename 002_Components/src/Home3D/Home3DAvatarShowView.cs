/*
 * Sets the home avatar's show by firing an animator trigger and remembers which show is playing.
 */
using System.Threading.Tasks;
using Components;
using UnityEngine;

namespace Home3D
{
    /// <summary>The theme avatar at home, playing a show when the player touches it.</summary>
    public class Home3DAvatarShowView : ModelingView<Home3DAvatarShowView.Model>
    {
        public enum ShowType
        {
            idle,
            greeting,
        }

        public class Model
        {
            public string avatarType;
            public ShowType showType;
        }

        [SerializeField] private Animator animator;

        public ShowType Showing { get; private set; }

        public override Task UpdateView(Model model)
        {
            Showing = model.showType;
            // The trigger is the enum member's name, so the animator needs triggers called exactly
            // idle and greeting, and renaming a member breaks the match.
            animator.SetTrigger(model.showType.ToString());
            return Task.CompletedTask;
        }
    }
}
