using UnityEngine;

public static partial class FeatureConfig
{
    /// <summary>A build for the players: neither the editor nor a development build.</summary>
    public static bool IsReleaseProduct() => !Application.isEditor && !Debug.isDebugBuild;
}
