// Stand-in for DOTween (DG.Tweening): the settings, control and shortcut extensions the program calls.
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween
        {
            t.updateType = updateType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) => s.Append(t);
        public static Sequence Join(this Sequence s, Tween t) => s.Join(t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Insert(atPosition, t);
        public static Sequence Prepend(this Sequence s, Tween t) => s.Prepend(t);
        public static Sequence AppendInterval(this Sequence s, float interval) => s.AppendInterval(interval);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.InsertCallback(s.Duration, callback);
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            t.isPlaying = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        public static void Kill(this Tween t, bool complete = false) => t.Kill(complete);

        /// <summary>Completes when the tween completes or is killed.</summary>
        public static Task AsyncWaitForCompletion(this Tween t) => t.Done;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Start(new Tweener(duration, () =>
            {
                var from = target.localScale;
                return e => target.localScale = Vector3.LerpUnclamped(from, endValue, e);
            }), target);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Start(new Tweener(duration, () =>
            {
                var from = target.localPosition.y;
                return e =>
                {
                    var p = target.localPosition;
                    p.y = from + (endValue - from) * e;
                    target.localPosition = p;
                };
            }), target);

        /// <summary>Turns by the shortest way to the end rotation.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Start(new Tweener(duration, () =>
            {
                var from = target.localRotation;
                var to = Quaternion.Euler(endValue);
                if (from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w < 0) to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
                return e =>
                {
                    var q = new Quaternion(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e, from.w + (to.w - from.w) * e);
                    var n = (float)System.Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
                    target.localRotation = e >= 1 ? Quaternion.Euler(endValue) : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
                };
            }), target);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.Start(new Tweener(duration, () =>
            {
                var from = target.anchoredPosition;
                return e =>
                {
                    var p = from + (endValue - from) * e;
                    target.anchoredPosition = snapping ? new Vector2((float)System.Math.Round(p.x), (float)System.Math.Round(p.y)) : p;
                };
            }), target);

        /// <summary>Moves to the end position while hopping numJumps times, each up to jumpPower above the line.</summary>
        public static Tweener DOJumpAnchorPos(this RectTransform target, Vector2 endValue, float jumpPower, int numJumps, float duration) =>
            DOTween.Start(new Tweener(duration, () =>
            {
                // DOTween's DOJumpAnchorPos returns a Sequence and takes an optional snapping
                // flag, while this stub returns a single Tweener with a fixed linear ease. Each
                // hop is drawn here as a parabola, 4·jumpPower·h·(1−h), with no separate up and
                // down tweens. For example, with two jumps at e = 0.25, h is 0.5, so the lift is
                // the full jumpPower.
                var from = target.anchoredPosition;
                var jumps = System.Math.Max(numJumps, 1);
                return e =>
                {
                    var hop = e * jumps % 1f;
                    var lift = e >= 1 ? 0 : jumpPower * 4f * hop * (1f - hop);
                    target.anchoredPosition = from + (endValue - from) * e + new Vector2(0, lift);
                };
            }).SetEase(Ease.Linear), target);

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            DOTween.Start(new Tweener(duration, () =>
            {
                var from = target.color.a;
                return e =>
                {
                    var c = target.color;
                    c.a = from + (endValue - from) * e;
                    target.color = c;
                };
            }), target);
    }
}
