using System.Collections.Generic;

namespace Components.ServerEvent.Scripts.Handler {
    public static partial class ServerEventHandlerComm {
        /// <summary>Pushes the models an event's handler gave to the global scene's views, in order.</summary>
        public static void PushModels(IEnumerable<object> models) {
            foreach (var model in models) GlobalScene?.PushToView(model);
        }
    }
}
