using System.Threading.Tasks;

namespace Components.HonorLevel
{
    /// <summary>The celebration of the player's honor level going up; its model is told on App.Topics too.</summary>
    public class HonorLevelUpView : ModelingView<HonorLevelUpView.Model>
    {
        public class Model
        {
            public bool isShow;
        }

        public override Task UpdateView(Model model)
        {
            gameObject.SetActive(model.isShow);
            return Task.CompletedTask;
        }
    }
}
