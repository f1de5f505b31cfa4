using System.Threading.Tasks;

namespace Components.UI.Setting
{
    /// <summary>The red point on the settings button: something new in the settings.</summary>
    public class SettingRedPointView : ModelingView<SettingRedPointView.Model>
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
