using Nornerio.Bamboo.PubSub;

namespace Components.GlobalScene
{
    /// <summary>
    /// The controller of the GlobalDefault scene (App.GlobalSceneCtrler): the scene's views get its models one
    /// at a time.
    /// </summary>
    public partial class GlobalSceneController : QueuedModelingViewController
    {
        public GlobalSceneController(IPub pub) : base(pub)
        {
        }
    }
}
