/*
 * Holds a report command and its content, and serializes them as three EDN pairs: the report type,
 * then cmd and content as strings.
 */
using System;
using System.Collections.Generic;
using Nornerio.CoreData.Extend;
using Nornerio.CoreData.Pattern.Extends;
using Robertluo;
using Components.Extend;
using Components.ServerEvent;
using Keyword = Components.ServerEvent.Keyword;

namespace Components.Topic.ActionTopic {
  public class ActionReportTopic : IEdnData {
    public readonly string Cmd;
    public readonly string Content;

    public Edn ActionType => Keyword.Action.Report;

    public ActionReportTopic(string cmd, string content) {
      Cmd = cmd;
      Content = content;
    }

    public IEnumerable<Tuple<Edn, Edn>> ToEdnKeyValues() {
      yield return new Tuple<Edn, Edn>(Keyword.Type, ActionType);
      // Both keys are parsed from text again on every enumeration.
      yield return new Tuple<Edn, Edn>("cmd".ParseKw(), Cmd.ToEString());
      yield return new Tuple<Edn, Edn>("content".ParseKw(), Content.ToEString());
    }
  }
}
