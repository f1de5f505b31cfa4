using NaughtyBezierCurves;
using UnityEngine;
using UnityEngine.Playables;

namespace Components.Timeline.CustomClip
{
    /// <summary>
    /// The bound entity flying along a Bezier path for the clip's time: shown at the path's start, at its end when
    /// the clip ends, then destroyed with autoDestroy.
    /// </summary>
    public class PlayableEntityBezierMotionAsset : TimelineClipAsset
    {
        public ExposedReference<BezierCurve3D> path;
        public bool autoDestroy;

        public override void ProcessFrame(Object binding, float progress, PlayableDirector director)
        {
            var curve = path.Resolve(director);
            if (!(binding is Transform entity) || entity == null || curve == null) return;
            if (!entity.gameObject.activeSelf) entity.gameObject.SetActive(true);
            entity.position = curve.GetPoint(progress);
        }

        public override void OnClipEnd(Object binding, PlayableDirector director)
        {
            if (autoDestroy && binding is Transform entity && entity != null) Destroy(entity.gameObject);
        }
    }
}
