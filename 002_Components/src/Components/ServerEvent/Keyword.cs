/*
 * Holds the Edn keywords that name the fields and values of client events, so the code that builds
 * events and the code that reads them share one set of keys. Type has no namespace. Each action
 * lives under the action namespace, and the account-deletion fields live under delete-account.
 */
using Robertluo;

namespace Components.ServerEvent {
    /// <summary>
    /// The keywords of the events the client sends (ClientSendEventComm): :type names the action, as
    /// :action/click; :action/id the action's own id.
    /// </summary>
    public static class Keyword {
        public static readonly Edn Type = Edn.Kw(null, "type");

        public static class Action {
            public static readonly Edn Id = Edn.Kw("action", "id");
            public static readonly Edn Click = Edn.Kw("action", "click");
            public static readonly Edn Pay = Edn.Kw("action", "pay");
            public static readonly Edn Report = Edn.Kw("action", "report");
            public static readonly Edn LongPress = Edn.Kw("action", "long-press");
            /// <summary>
            /// Multi-word actions use hyphens in the keyword, as :action/launch-app-task, while the
            /// C# field uses Pascal case.
            /// </summary>
            public static readonly Edn LaunchAppTask = Edn.Kw("action", "launch-app-task");
            public static readonly Edn OutCard = Edn.Kw("action", "out-card");
            public static readonly Edn Login = Edn.Kw("action", "login");
            public static readonly Edn InteractiveRequest = Edn.Kw("action", "interactive-request");
            public static readonly Edn InteractiveRespond = Edn.Kw("action", "interactive-respond");
            public static readonly Edn DeleteAccount = Edn.Kw("action", "delete-account");
        }

        public static class DeleteAccount {
            /// <summary>
            /// These keywords use the delete-account namespace, not action, even though
            /// DeleteAccount is also an action value.
            /// </summary>
            public static readonly Edn Contact = Edn.Kw("delete-account", "contact");
            public static readonly Edn Reason = Edn.Kw("delete-account", "reason");
        }
    }
}
