using System;
using System.Collections.Generic;
using Nornerio.CoreData.Pattern.Extends;
using Robertluo;
using UnityEngine;

namespace Components.DataCenter
{
    /// <summary>
    /// The device the app runs on (App.database.deviceInfo), as the events the client sends carry it.
    /// </summary>
    public class DeviceInfo
    {
        public string Platform => Application.platform.ToString();
        public string OperatingSystem => Environment.OSVersion.ToString();
        public string DeviceName => Environment.MachineName;

        public IEnumerable<Tuple<Edn, Edn>> ToEdnKeyValues()
        {
            yield return new Tuple<Edn, Edn>(Edn.Kw("device", "platform"), Platform.ToEString());
            yield return new Tuple<Edn, Edn>(Edn.Kw("device", "os"), OperatingSystem.ToEString());
            yield return new Tuple<Edn, Edn>(Edn.Kw("device", "name"), DeviceName.ToEString());
        }
    }
}
