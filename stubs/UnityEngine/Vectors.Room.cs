// Stand-in for UnityEngine: the interpolations of vectors and rotations the room's moves use.
using System;

namespace UnityEngine
{
    public partial struct Vector3
    {
        /// <summary>
        /// Moves current toward target like a critically damped spring that takes about smoothTime seconds, over
        /// this frame's deltaTime; currentVelocity carries the speed from frame to frame.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            smoothTime = Mathf.Max(0.0001f, smoothTime);
            var omega = 2f / smoothTime;
            var x = omega * Time.deltaTime;
            var exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            var change = current - target;
            var temp = (currentVelocity + change * omega) * Time.deltaTime;
            currentVelocity = (currentVelocity - temp * omega) * exp;
            var output = target + (change + temp) * exp;
            // Never past the target.
            if (Dot(target - current, output - target) > 0)
            {
                output = target;
                currentVelocity = (output - target) / Mathf.Max(Time.deltaTime, 0.0001f);
            }
            return output;
        }
    }

    public partial struct Quaternion
    {
        /// <summary>The spherical interpolation from a to b at t, which may be outside [0, 1].</summary>
        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            // The shorter way round.
            if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
            float wa, wb;
            if (dot > 0.9995f)
            {
                wa = 1 - t;
                wb = t;
            }
            else
            {
                var theta = (float)Math.Acos(dot);
                var sin = (float)Math.Sin(theta);
                wa = (float)Math.Sin((1 - t) * theta) / sin;
                wb = (float)Math.Sin(t * theta) / sin;
            }
            var q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
            var n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n > 1e-6f ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : identity;
        }
    }
}
