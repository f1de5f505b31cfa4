/*
 * Describes an app-launch task as five EDN pairs: the launch-app-task action type, then task-type,
 * scene, model and cmd under keywords with no namespace, each value as an EDN string. Unlike the
 * other action topics, it does not implement IEdnData and keeps mutable public fields.
 */
using System;
using System.Collections.Generic;
using Nornerio.CoreData.Extend;
using Robertluo;
using Components.Extend;
using Components.Http;
using Components.ServerEvent;
using Keyword = Components.ServerEvent.Keyword;

namespace Components.Topic.ActionTopic {
  public class ActionLaunchAppTaskTopic {
    public enum Type {
      Clipboard,
      UrlScheme,
    }
    
    /// <summary>
    /// Sent by its enum name, so Clipboard becomes the string "Clipboard", and renaming a member
    /// changes the value sent.
    /// </summary>
    public Type taskType;
    public String scene;
    public String model;
    public String cmd;

    public ActionLaunchAppTaskTopic(Type type, String scene, String model, String cmd) {
      this.taskType = type;
      this.scene = scene;
      this.model = model;
      this.cmd = cmd;
    }
    
    public IEnumerable<Tuple<Edn, Edn>> ToEdnKeyValues() {
      yield return new Tuple<Edn, Edn>(Keyword.Type, Keyword.Action.LaunchAppTask);
      yield return new Tuple<Edn, Edn>(Edn.Kw(null, "task-type"), Edn.NewEString(taskType.ToString()));
      yield return new Tuple<Edn, Edn>(Edn.Kw(null, "scene"), Edn.NewEString(scene));
      yield return new Tuple<Edn, Edn>(Edn.Kw(null, "model"), Edn.NewEString(model));
      yield return new Tuple<Edn, Edn>(Edn.Kw(null, "cmd"), Edn.NewEString(cmd));
    }
  }
}
