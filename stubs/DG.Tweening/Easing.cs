// Stand-in for DOTween (DG.Tweening): the ease types and their equations (Robert Penner's easing equations).
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
        InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom,
    }

    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        const float PiOver2 = (float)(Math.PI / 2), TwoPi = (float)(Math.PI * 2);

        /// <summary>The eased progress (0 to 1, beyond for back and elastic) at time of duration. For the back eases
        /// overshootOrAmplitude is the overshoot; for the elastic ones the amplitude, with period; for the flash ones
        /// the number of flashes (period, their power, is not applied here).</summary>
        public static float Evaluate(Ease easeType, EaseFunction customEase, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0) return 1;
            float t = time / duration, s;
            switch (easeType)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * PiOver2);
                case Ease.OutSine: return (float)Math.Sin(t * PiOver2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -2 * t * t + 4 * t - 1;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 4 * (t - 1) * (t - 1) * (t - 1) + 1;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: t -= 1; return -(t * t * t * t - 1);
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : -8 * (t - 1) * (t - 1) * (t - 1) * (t - 1) + 1;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: t -= 1; return t * t * t * t * t + 1;
                case Ease.InOutQuint: return t < 0.5f ? 16 * t * t * t * t * t : 16 * (t - 1) * (t - 1) * (t - 1) * (t - 1) * (t - 1) + 1;
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0) return 0;
                    if (t >= 1) return 1;
                    return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1 - 0.5f * (float)Math.Pow(2, -20 * t + 10);
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: t -= 1; return (float)Math.Sqrt(1 - t * t);
                case Ease.InOutCirc:
                    return t < 0.5f ? 0.5f * (1 - (float)Math.Sqrt(1 - 4 * t * t)) : 0.5f * ((float)Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1);
                case Ease.InBack: s = overshootOrAmplitude; return t * t * ((s + 1) * t - s);
                case Ease.OutBack: s = overshootOrAmplitude; t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    s = overshootOrAmplitude * 1.525f;
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
                    t -= 2;
                    return 0.5f * (t * t * ((s + 1) * t + s) + 2);
                case Ease.InElastic:
                case Ease.OutElastic:
                case Ease.InOutElastic:
                    if (t <= 0 || t >= 1) return t;
                    var p = period != 0 ? period : easeType == Ease.InOutElastic ? 0.45f : 0.3f;
                    var a = overshootOrAmplitude;
                    if (a < 1)
                    {
                        a = 1;
                        s = p / 4;
                    }
                    else s = p / TwoPi * (float)Math.Asin(1 / a);
                    float Wave(float u, float decay) => a * (float)Math.Pow(2, decay * u) * (float)Math.Sin((u - s) * TwoPi / p);
                    if (easeType == Ease.InElastic) return -Wave(t - 1, 10);
                    if (easeType == Ease.OutElastic) return Wave(t, -10) + 1;
                    var t2 = 2 * t - 1;
                    return t2 < 0 ? -0.5f * Wave(t2, 10) : 0.5f * Wave(t2, -10) + 1;
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5f ? 0.5f * (1 - Bounce(1 - 2 * t)) : 0.5f * Bounce(2 * t - 1) + 0.5f;
                // All four flash eases share one back-and-forth curve in this stub, whereas
                // DOTween gives InFlash, OutFlash and InOutFlash curves of their own.
                case Ease.Flash:
                case Ease.InFlash:
                case Ease.OutFlash:
                case Ease.InOutFlash: return Flash(t, overshootOrAmplitude);
                case Ease.INTERNAL_Zero: return 1;
                case Ease.INTERNAL_Custom: return customEase?.Invoke(time, duration, overshootOrAmplitude, period) ?? t;
                default: return t;
            }
        }

        static float Bounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }

        /// <summary>Goes to the end and back, flashes times: an odd count ends at the end value, an even one at the
        /// start.</summary>
        static float Flash(float t, float flashes)
        {
            var n = Math.Max(1, (int)Math.Round(flashes));
            if (t >= 1) return n % 2 == 1 ? 1 : 0;
            var step = t * n;
            var i = (int)step;
            var f = step - i;
            return i % 2 == 0 ? f : 1 - f;
        }
    }
}
