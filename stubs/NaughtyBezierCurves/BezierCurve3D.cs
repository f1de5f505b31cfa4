// Stand-in for the NaughtyBezierCurves package: a 3D Bezier curve through key points, each with a handle on either
// side; the curve is evaluated segment by segment, a cubic between two key points.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NaughtyBezierCurves
{
    [Serializable]
    public class BezierPoint3D
    {
        /// <summary>The point, in the curve's object's space.</summary>
        public Vector3 LocalPosition;
        /// <summary>The handles, relative to the point.</summary>
        public Vector3 LeftHandleLocalPosition;
        public Vector3 RightHandleLocalPosition;
    }

    public class BezierCurve3D : MonoBehaviour
    {
        [SerializeField] private List<BezierPoint3D> keyPoints = new List<BezierPoint3D>();

        public List<BezierPoint3D> KeyPoints => keyPoints;

        public int KeyPointsCount => keyPoints.Count;

        /// <summary>Adds a key point at the end, its handles at the point.</summary>
        public BezierPoint3D AddKeyPoint(Vector3 localPosition)
        {
            var p = new BezierPoint3D { LocalPosition = localPosition };
            keyPoints.Add(p);
            return p;
        }

        /// <summary>The world point at t (0 the first key point, 1 the last), each segment taking an equal share of t.</summary>
        public Vector3 GetPoint(float t)
        {
            if (keyPoints.Count == 0) return transform.position;
            if (keyPoints.Count == 1) return transform.TransformPoint(keyPoints[0].LocalPosition);
            var segments = keyPoints.Count - 1;
            var scaled = Mathf.Clamp01(t) * segments;
            var i = Math.Min((int)scaled, segments - 1);
            var u = scaled - i;
            var a = keyPoints[i];
            var b = keyPoints[i + 1];
            var p0 = a.LocalPosition;
            var p1 = a.LocalPosition + a.RightHandleLocalPosition;
            var p2 = b.LocalPosition + b.LeftHandleLocalPosition;
            var p3 = b.LocalPosition;
            var v = 1 - u;
            var local = p0 * (v * v * v) + p1 * (3 * v * v * u) + p2 * (3 * v * u * u) + p3 * (u * u * u);
            return transform.TransformPoint(local);
        }
    }
}
