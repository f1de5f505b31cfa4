/*
 * Downloads the home configuration JSON, which holds local notification settings, and parses it
 * into HomeConfig.
 */
using System;
using Components;
using Components.Config;
using Components.Constant;
using Components.Parsers.Json;
using Components.Server.API;
using Components.Server.Utils;
using Components.Utils;
using GameBase.Http;
using Nornerio.Protocol.HTTP;
using UniRx;
using Application = UnityEngine.Application;
using WebUtility = Components.Server.Utils.WebUtility;

namespace Home
{
    [Serializable]
    public class HomeConfig
    {
        public Notification.JsonConfig[] localnotification;
    }

    public class HomeConfigComm
    {
        public static IObservable<HomeConfig> Pull()
        {
            // The current tick count is appended to the query, so each request has a distinct URL
            // and no cached copy is served. CatchIgnore turns any download or parse error into a
            // sequence that completes without a value.
            return ObservableHttp.GetJson(
                    "http://vol.example/androidApk/HomeConfig.json?time==" + DateTime.Now.Ticks,
                    true)
                .Select(JsonSmartParser.Parse<HomeConfig>)
                .CatchIgnore();
        }
    }
}
