using UnityEngine;

public static partial class FeatureConfig
{
    /// <summary>Apple's platforms: iOS and macOS.</summary>
    public static bool IsApple => IsIOS || Application.platform == RuntimePlatform.OSXPlayer;
}
