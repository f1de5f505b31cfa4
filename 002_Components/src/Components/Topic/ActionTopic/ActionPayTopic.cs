/*
 * Captures a payment action from a PayTrade when it is constructed and serializes it into EDN
 * pairs. The pairs are the action type, the pay action id, the trade channel and the trade id,
 * plus the seed id and the IAP product id only when each is non-null.
 */
using System;
using System.Collections.Generic;
using Components.Extend;
using Components.Pay;
using Nornerio.CoreData;
using Nornerio.CoreData.Extend;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.CoreData.StoredItem.Extends.Controllers;
using Nornerio.CoreData.Pay;
using Nornerio.CoreData.StoredItem.Extends;
using Robertluo;
using Components.ServerEvent;
using Keyword = Components.ServerEvent.Keyword;

namespace Components.Topic.ActionTopic {
  public class ActionPayTopic : IEdnData {
    public readonly PayActionId ActionId;
    public readonly PayChannel Channel;
    public readonly string TradeId;
    public readonly string SeedId;
    public readonly string IapProductId;

    public Edn ActionType => Keyword.Action.Pay;

    /// <summary>
    /// Copies values out of payTrade at this moment, so later reassignments on the trade do not
    /// show up here. A trade with no seed leaves SeedId null.
    /// </summary>
    public ActionPayTopic(PayActionId actionId, PayTrade payTrade) {
      ActionId = actionId;
      Channel = payTrade.payChannel;
      TradeId = payTrade.tradeId;
      SeedId = payTrade.seed?.seedId;
      IapProductId = payTrade.iapProductId;
    }

    public IEnumerable<Tuple<Edn, Edn>> ToEdnKeyValues() {
      yield return new Tuple<Edn, Edn>(Keyword.Type, ActionType);
      yield return new Tuple<Edn, Edn>(Keyword.Action.Id, ActionId.ToCommFieldKw());
      yield return new Tuple<Edn, Edn>("trade/channel".ParseKw(), Channel.ToCommFieldKw());
      yield return new Tuple<Edn, Edn>("trade/id".ParseKw(), TradeId.ToEString());
      // Optional keys are left out rather than sent as empty values, so a receiver sees either a
      // string or no key at all.
      if (SeedId != null) {
        yield return new Tuple<Edn, Edn>("seed/id".ParseKw(), SeedId.ToEString());
      }
      if (IapProductId != null) {
        yield return new Tuple<Edn, Edn>("seed/iap-product-id".ParseKw(), IapProductId.ToEString());
      }
    }
  }
}
