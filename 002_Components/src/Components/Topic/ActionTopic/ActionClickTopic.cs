/*
 * Wraps one click action as a topic and flattens it into EDN key-value pairs. The pairs come in a
 * fixed order: the click type, the click id as a keyword, every pair from the context, then any
 * pairs from the optional custom data. The pairs are produced lazily, so nothing is built until a
 * caller enumerates them.
 */
using System;
using System.Collections.Generic;
using Components.ActionRecord.ClickLocation;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.CoreData.Extend;
using Robertluo;
using Components.Extend;
using Components.ServerEvent;
using Keyword = Components.ServerEvent.Keyword;

namespace Components.Topic.ActionTopic {
  public class ActionClickTopic : IEdnData {
    public readonly ClickId ClickId;
    public readonly BasicContext Context;
    public readonly IEdnData CustomData;
    
    public Edn ActionType => Keyword.Action.Click;

    public ActionClickTopic(ClickId clickId, BasicContext context, IEdnData customData = null) {
      ClickId = clickId;
      Context = context;
      CustomData = customData;
    }

    /// <summary>
    /// Context is read without a null check. A null CustomData just adds no pairs.
    /// </summary>
    public IEnumerable<Tuple<Edn, Edn>> ToEdnKeyValues() {
      yield return new Tuple<Edn, Edn>(Keyword.Type, ActionType);
      yield return new Tuple<Edn, Edn>(Keyword.Action.Id, ClickId.ToCommFieldKw());
      foreach (var contextKv in Context.ToEdnKeyValues()) {
        yield return contextKv;
      } 
      if (CustomData != null) {
        foreach (var kv in CustomData.ToEdnKeyValues()) {
          yield return kv;
        } 
      }
    }
  }
}
