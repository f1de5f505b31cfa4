using System;
using System.Linq;
using UnityEngine;

public static partial class FeatureConfig
{
    /// <summary>The platform's name as the servers' data names platforms: windows, mac, linux, android, ios.</summary>
    public static string PlatformName =>
        IsWindows ? "windows" :
        IsAndroid ? "android" :
        IsIOS ? "ios" :
        Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor ? "mac" : "linux";

    /// <summary>Whether the app's platform is one of those named.</summary>
    public static bool IsInPlatformRange(string[] platforms) =>
        platforms.Any(p => string.Equals(p, PlatformName, StringComparison.OrdinalIgnoreCase));

    /// <summary>Whether the device runs the SMAA anti-aliasing: the desktops do.</summary>
    public static bool IsSupportSMAA() => IsPC;
}
