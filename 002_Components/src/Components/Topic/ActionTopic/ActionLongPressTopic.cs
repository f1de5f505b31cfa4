/*
 * Wraps one long-press action as a topic and turns it lazily into EDN pairs. It yields the
 * long-press type and id first, then all context pairs, then the custom-data pairs if there are
 * any. The ordering and the null handling match the click topic, so both actions serialize in the
 * same shape.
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

  public class ActionLongPressTopic : IEdnData {
    public readonly LongPressId LongPressId;
    public readonly BasicContext Context;
    public readonly IEdnData CustomData;
    
    public Edn ActionType => Keyword.Action.LongPress;

    public ActionLongPressTopic(LongPressId longPressId, BasicContext context, IEdnData customData = null) {
      LongPressId = longPressId;
      Context = context;
      CustomData = customData;
    }

    /// <summary>
    /// Context is read with no null check, so it must be set before the caller enumerates. A null
    /// CustomData adds nothing.
    /// </summary>
    public IEnumerable<Tuple<Edn, Edn>> ToEdnKeyValues() {
      yield return new Tuple<Edn, Edn>(Keyword.Type, ActionType);
      yield return new Tuple<Edn, Edn>(Keyword.Action.Id, LongPressId.ToCommFieldKw());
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
