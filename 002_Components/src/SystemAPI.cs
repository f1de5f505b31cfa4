using System;
using UnityEngine;

/// <summary>What the app tells servers about the device it runs on.</summary>
public static class SystemAPI
{
    /// <summary>The platform, the system's version and the app's version, comma-separated.</summary>
    public static string getDeviceInfos()
    {
        return string.Join(",", Application.platform, Environment.OSVersion.VersionString, Application.version);
    }
}
