/*
 * Holds client build and distribution details and flattens them into four EDN pairs under the
 * client namespace. The pairs are version, app type, delivery channel and game channel, in that
 * order.
 */
using System;
using System.Collections.Generic;
using Components.Extend;
using Components.Kit;
using Components.Session;
using Components.Update;
using Common;
using Nornerio.CoreData.Pattern.Extends;
using Robertluo;
using MyUnityEngine;
using UniRx;
using UniRx.Async;
using UnityEngine;
using DeviceCheckResult = Components.Session.DeviceCheckResult;

namespace Components.TopicApp.Data {
  public class ClientData {
    public string Version;
    public AppType AppType;
    public AppDeliveryChannel AppDeliveryChannel;
    public string GameChannel;

    /// <summary>
    /// The two enums become keywords through ToCommFieldKw, while the version and game channel are
    /// sent as EDN strings.
    /// </summary>
    public IEnumerable<Tuple<Edn,Edn>> ToEdnKeyValues() {
      yield return new Tuple<Edn, Edn>(Edn.Kw("client", "version"), Version.ToEString());
      yield return new Tuple<Edn, Edn>(Edn.Kw("client", "app-type"), AppType.ToCommFieldKw());
      yield return new Tuple<Edn, Edn>(Edn.Kw("client", "delivery-channel"), AppDeliveryChannel.ToCommFieldKw());
      yield return new Tuple<Edn, Edn>(Edn.Kw("client", "game-channel"), GameChannel.ToEString());
    }
  }
}
