using System.Threading.Tasks;

namespace Components.ServerEvent
{
    public partial class ServerEventController
    {
        /// <summary>The work queued for the events received, each done when its task ends.</summary>
        public delegate Task[] GetQueueTasks();
    }
}
