using UnityEngine;

/// <summary>
/// What the platform the app runs on offers, from Application.platform.
/// </summary>
public static partial class FeatureConfig
{
    public static bool IsInEditor => Application.isEditor;

    public static bool IsAndroid => Application.platform == RuntimePlatform.Android;

    public static bool IsIOS => Application.platform == RuntimePlatform.IPhonePlayer;

    /// <summary>Phones and tablets: Android and iOS.</summary>
    public static bool IsMobile => IsAndroid || IsIOS;

    /// <summary>Desktops and the editor.</summary>
    public static bool IsPC => !IsMobile;
}
