/*
 * Extension that requires a preset's camera through the hub: if CameraIdHub has an entry for the
 * preset, its camera is required with that preset, otherwise nothing happens.
 */
using Components.Cam.Obsolete;
// ReSharper disable once CheckNamespace
namespace Components.Cam.Obsolete
{
    public static class CameraManagerObsolete
    {
        [System.Obsolete("兼容旧逻辑，不应该再使用")]
        public static void RequireGlobalCamera(this CameraManager cm, CameraPreset camPreset)
        {
            if (cm.CameraIdHub.TryGetValue(camPreset, out var cid))
            {
                cm.Require(new CameraWithId(camPreset, cid.camera));
            }
        }
    }
}
