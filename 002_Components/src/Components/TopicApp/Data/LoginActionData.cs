/*
 * Describes a login action as four EDN pairs: the login action type, the username as a string, and
 * the login type and network type as keywords under the login namespace.
 */
using System;
using System.Collections.Generic;
using CoreData.Extend;
using Nornerio.CoreData.Events;
using Nornerio.CoreData.Pattern.Extends;
using Robertluo;
using Components.Extend;
using Components.ServerEvent;
using Keyword = Components.ServerEvent.Keyword;

namespace Components.TopicApp.Data {
  public class LoginActionData {
    public string Username;
    public LoginUserType LoginType;
    public NetworkType NetworkType;

    public Edn ActionType => Keyword.Action.Login;

    /// <summary>
    /// The order is fixed: the type first, then user/name, login/type and login/network.
    /// </summary>
    public IEnumerable<Tuple<Edn, Edn>> ToEdnKeyValues() {
      yield return new Tuple<Edn, Edn>(Keyword.Type, ActionType);
      yield return new Tuple<Edn, Edn>(Edn.Kw("user", "name"), Username.ToEString());
      yield return new Tuple<Edn, Edn>(Edn.Kw("login", "type"), LoginType.ToCommFieldKw());
      yield return new Tuple<Edn, Edn>(Edn.Kw("login", "network"), NetworkType.ToCommFieldKw());
    }
  }
}
