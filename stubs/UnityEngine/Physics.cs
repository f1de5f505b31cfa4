// Stand-in for UnityEngine: physics queries. A collider is a box, one unit on each side around its object's
// position, turned and scaled with the object; rays hit the colliders of active objects in the layers asked for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        internal bool enabledFlag = true;

        public bool enabled { get => enabledFlag; set => enabledFlag = value; }

        /// <summary>Where the ray enters the box, within maxDistance.</summary>
        internal bool Raycast(Ray ray, float maxDistance, out float distance)
        {
            distance = 0;
            var t = transform;
            var inverse = Quaternion.Inverse(t.rotation);
            var scale = t.lossyScale;
            Vector3 Local(Vector3 v) => new Vector3(scale.x == 0 ? 0 : v.x / scale.x, scale.y == 0 ? 0 : v.y / scale.y, scale.z == 0 ? 0 : v.z / scale.z);
            var o = Local(inverse * (ray.origin - t.position));
            var d = Local(inverse * ray.direction);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            foreach (var (oi, di) in new[] { (o.x, d.x), (o.y, d.y), (o.z, d.z) })
            {
                if (Math.Abs(di) < 1e-9f)
                {
                    if (oi < -0.5f || oi > 0.5f) return false;
                    continue;
                }
                float t1 = (-0.5f - oi) / di, t2 = (0.5f - oi) / di;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || far < 0) return false;
            // A ray that starts inside the box hits it here at distance 0; Unity's Physics.Raycast
            // does not report colliders that contain the ray's origin.
            distance = Math.Max(near, 0);
            return distance <= maxDistance;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>Every hit along the ray, in no particular order.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in StandInPlayer.Roots.Where(r => r.activeInHierarchy).SelectMany(r => r.GetComponentsInChildren<Collider>()))
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, maxDistance, out var distance))
                    hits.Add(new RaycastHit { collider = c, distance = distance, point = ray.GetPoint(distance) });
            return hits.ToArray();
        }

        /// <summary>The nearest hit along the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }
    }
}
