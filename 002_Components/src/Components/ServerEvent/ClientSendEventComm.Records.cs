using System;
using Components.GameRecord;
using Robertluo;

namespace Components.ServerEvent {
    public static partial class ClientSendEventComm {
        /// <summary>Sends an uploaded record to the user: {:type :action/share-record :event/to user :record/id id}.</summary>
        public static IObservable<string> SendRecordEvent(string userName, GameRecordHeader record) =>
            SendEvent(new Tuple<Edn, Edn>(Keyword.Type, Edn.Kw("action", "share-record")),
                new Tuple<Edn, Edn>(Edn.Kw("event", "to"), Edn.NewEString(userName)),
                new Tuple<Edn, Edn>(Edn.Kw("record", "id"), Edn.NewEString(record.ID)));
    }
}
