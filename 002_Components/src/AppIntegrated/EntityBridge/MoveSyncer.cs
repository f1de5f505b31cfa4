/*
 * Moves a Transform toward the target in entity data. The change can be instant, a timed eased
 * move, a looping follow of another entity, or a move that then hands over to a follow. AnimLib
 * keeps one AnimData per Transform, so calling Sync again with equivalent inputs leaves the
 * running tween alone, while any change kills it and builds a new one. Keyword start times resolve
 * through GameTimeLib or RealTimeLib, which store the first time each keyword was seen, so later
 * syncs share that start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nornerio.Bamboo.EDN;
using Nornerio.ClojureTool;
using Nornerio.UI.Unity;
using Nornerio.UI.Unity.Components;
using DG.Tweening;
using DG.Tweening.Core.Easing;
using Nornerio.UI.ClojureTool.Delegates;
using UnityEngine;

namespace AppIntegrated.EntityBridge
{
  /// <summary>
  /// 实体移动同步器
  /// </summary>
  public static class MoveSyncer
  {
    static readonly object KeyMove = Clj.Keyword("move");
    static readonly object KeyStartAtReal = Clj.Keyword("start-at");
    static readonly object KeyStartAtGame = Clj.Keyword("start-at-game");
    static readonly object KeyDuration = Clj.Keyword("duration");
    static readonly object KeyFrom = Clj.Keyword("from");
    static readonly object KeyMoveType = Clj.Keyword("move-type");

    static readonly object KeyOvershot = Clj.Keyword("back-overshot");
    static readonly object KeyAmplitude = Clj.Keyword("elastic-amplitude");
    static readonly object KeyPeriod = Clj.Keyword("elastic-period");
    static readonly object KeyFlashNumber = Clj.Keyword("flash-number");
    static readonly object KeyFlashPower = Clj.Keyword("flash-power");
    
    static readonly object KeyLerpRotation = Clj.Keyword("lerp-rotation");
    
    static readonly object KeyFollow = Clj.Keyword("follow");
    static readonly object KeyFollowId = Clj.Keyword("follow-id");
    static readonly object KeyFollowType= Clj.Keyword("follow-type");
    static readonly object KeyFollowTime = Clj.Keyword("follow-time");

    /// <summary>
    /// Holds the last inputs and the tween for one Transform. Sync compares new data against it to
    /// decide whether to rebuild.
    /// </summary>
    class AnimData
    {
      public TransformValue ToValue;
      public object Follow;
      public object Move;
      public Tween Anim;
    }

    static readonly Dictionary<Transform, AnimData> AnimLib = new Dictionary<Transform, AnimData>();

    /// <summary>
    /// Keyword start times are never removed from these maps.
    /// </summary>
    static readonly Dictionary<clojure.lang.Keyword, long> GameTimeLib = new Dictionary<clojure.lang.Keyword, long>();
    static readonly Dictionary<clojure.lang.Keyword, long> RealTimeLib = new Dictionary<clojure.lang.Keyword, long>();

    /// <summary>
    /// The keyword :debug-time-id/now always returns now. Any other keyword returns the time
    /// recorded when it was first seen, and records now on first sight. A non-keyword is read as a
    /// long, or 0 when absent. Example: :a/x first seen at 1000 still returns 1000 when queried at
    /// 3000.
    /// </summary>
    static long GetTime(this object data, Dictionary<clojure.lang.Keyword, long>timeLib,long now)
    {
      if (data is clojure.lang.Keyword kw)
      {
        if (kw.Namespace == "debug-time-id" && kw.Name == "now")
        {
          return now;
        }

        if (timeLib.TryGetValue(kw, out var t))
        {
          return t;
        }

        timeLib[kw] = now;
        return now;
      }

      return data.CastLong(0);
    }

    public static void Sync(Transform tr, object data, bool parentChanged, Func<object, Transform> entityIndexer)
    {
      /* 样例: 
       {:id :component.move/move
    :type :move
        :move {
                :start-at :debug-time-id/now
                :duration 5000
                :from {:position [0,0,0], :rotation [0,180,0], :scale [1,1,1]
                }
              }
      }
      */

      var follow = data.Get(KeyFollow);
      var needFollow = follow != null;
      var toVal = TransformComponents.ToTransformValue(data);
      var move = data.Get(KeyMove);
      var needMove = false;

      var startAt = 0L;
      var now = 0L;
      var duration = 0L;
      if (move != null)
      {
        // Uses game time when :start-at-game is present and real time otherwise. With neither key,
        // startAt is 0 on the real clock.
        var st = move.Get(KeyStartAtGame);
        if (st != null)
        {
          now = TimerContext.GameTime;
          startAt = st.GetTime(GameTimeLib, now);
        }
        else
        {
          var st2 = move.Get(KeyStartAtReal);
          if (st2 != null)
          {
            now = TimerContext.RealTime;
            startAt = st2.GetTime(RealTimeLib, now);
          }
          else
          {
            startAt = 0;
            now = TimerContext.RealTime;
          }
        }

        // Duration defaults to 500 ms. Example: start 1000, duration 5000 and now 3000 give endAt
        // 6000, so the move still runs.
        duration = move.Get(KeyDuration).CastLong(500);
        var endAt = startAt + duration;
        needMove = now < endAt;
      }


      // When there is no running move and no follow, the Transform snaps to the target and any
      // tween is dropped.
      if (!needMove && !needFollow)
      {
        ClearAnim(tr);
        TransformComponents.SetTransform(toVal, tr);
        return;
      }

      AnimData exists;
      if (AnimLib.TryGetValue(tr, out exists))
      {
        // The rebuild is skipped when the move data is equivalent and, if there is a follow, the
        // follow data matches too. Without a follow, the target must be equal and the parent
        // unchanged.
        if (Clj.Equiv(exists.Move, move) &&
            (follow != null ? Clj.Equiv(exists.Follow, follow) : !parentChanged && toVal.Equals(exists.ToValue)))
        {
          return;
        }

        exists.Anim.Kill();
      }

      Tween animSeq = null;
      Tween animFollow = null;
      
      object followId = null;
      var getTr = TransformComponents.GetTransform;
      var setTr = TransformComponents.SetTransform;
      var followType = "local-transform";
      var isWorld = false;
      
      if (needFollow)
      {
        followId = follow.Get(KeyFollowId);
        // The value is in milliseconds and becomes seconds for SmoothDamp. A value of 0 copies the
        // position without smoothing.
        var followTime = follow.Get(KeyFollowTime).CastLong(0) / 1000f;
        followType = follow.Get(KeyFollowType).CastKeyword()?.Name;
        // A missing type or world-transform uses world getters and setters. Any other type keeps
        // the local ones.
        switch (followType)
        {
          case "world-transform":
          case null:
            isWorld = true;
            getTr = TransformComponents.GetWorldTransform;
            setTr = TransformComponents.SetWorldTransform;
            break;
        }

        var velocity = new TransformValue();
        // A one-second tween that loops forever in LateUpdate and serves as a per-frame callback.
        // Only the position is smoothed; rotation and scale are copied straight from the followed
        // entity.
        animFollow = DOTween.To(_ =>
        {
          var followTr = entityIndexer(followId);
          if (followTr != null && tr != null)
          {
            var followOrig = getTr(followTr);
            if (followTime != 0)
            {
              followOrig.Position = Vector3.SmoothDamp(getTr(tr).Position, followOrig.Position,
                ref velocity.Position, followTime);
            }
            setTr(followOrig, tr);
          }
        }, 0, 1, 1).SetUpdate(UpdateType.Late).SetLoops(-1);
      }

      if (needMove)
      {
        // Milliseconds until a future start, clamped to zero once the start has passed.
        var delay = Mathf.Max(0, (float) (startAt - now));
        var from = TransformComponents.ToTransformValue(move.Get(KeyFrom), tr, (isWorld ? false : true));

        // Only :linear lerps Euler angles. Any other value, or none, slerps quaternions.
        var lerpRotation = move.Get(KeyLerpRotation)?.CastKeyword()?.Name;
        bool linearRotation;
        switch (lerpRotation)
        {
          case "spherical-linear":
            linearRotation = false;
            break;
          case "linear":
            linearRotation = true;
            break;
          default:
            linearRotation = false;
            break;
        }
        
        var toEase = MakeToEasedTime(move);
        // Drives a linear 0..1 value, with duration and delay converted from ms to seconds. toEase
        // is applied inside the callback, so LerpUnclamped can overshoot for back and elastic
        // eases. With a follow, the target is read again each frame, and the frame is skipped
        // while the followed entity is missing.
        animSeq = DOTween.To(linearT =>
        {
          TransformValue toValN;
          if (needFollow)
          {
            var followTr = entityIndexer(followId);
            if (followTr != null)
            {
              toValN = getTr(followTr);
            }
            else
            {
              return;
            }
          }
          else
          {
            toValN = toVal;
          }

          var t = toEase(linearT);
          var target = new TransformValue
          {
            Position = Vector3.LerpUnclamped(from.Position, toValN.Position, t),
            Scale = Vector3.LerpUnclamped(from.Scale, toValN.Scale, t),
            Quaternion = linearRotation ? Quaternion.Euler(Vector3.LerpUnclamped(from.Rotation, toValN.Rotation, t)) : (Quaternion.SlerpUnclamped(from.Quaternion, toValN.Quaternion, t))
          };

          setTr(target, tr);
        }, 0, 1, (float) duration / 1000).SetEase(Ease.Linear).SetDelay(delay / 1000);
      }

      Tween anim;
      if (needMove && needFollow)
      {
        // The follow loop waits until the move completes and then resumes. Killing the sequence
        // kills the follow as well, and with AutoKill off the sequence remains available to Kill
        // after it completes.
        animFollow.Pause();
        var seq = DOTween.Sequence().Append(animSeq).SetAutoKill(false);
        seq.onComplete = () => { animFollow.Play(); };
        seq.onKill = () => { animFollow.Kill(); };

        anim = seq;
      }
      else
      {
        // Exactly one of the two tweens exists here, because at least one of needMove and
        // needFollow is true.
        anim = animSeq ?? animFollow;
      }

      AnimLib[tr] = new AnimData
      {
        ToValue = toVal,
        Follow = follow,
        Move = move,
        Anim = anim
      };
    }

    /// <summary>
    /// Kills the Transform's tween and removes its entry. A Transform with no entry is ignored.
    /// </summary>
    public static void ClearAnim(Transform tr)
    {
      if (AnimLib.TryGetValue(tr, out var exists))
      {
        exists.Anim.Kill();
        AnimLib.Remove(tr);
      }
    }

    /// <summary>
    /// Turns :move-type into a function from linear time to eased time, with OutQuad as the
    /// default. An unrecognised name sets easeType to default(Ease), because TryGetValue writes its
    /// out value even when the lookup fails.
    /// </summary>
    static Func<float, float> MakeToEasedTime(object data)
    {
      var easeKw = data.Get(KeyMoveType).CastKeyword();

      var easeType = Ease.OutQuad;
      if (easeKw != null)
      {
        EaseDict.TryGetValue(easeKw.Name, out easeType);
      }

      float overshootOrAmplitude = 0;
      float period = 0;
      // Back and elastic eases default the first parameter to 1.70158. Flash parameters default to
      // 0.
      switch (easeType)
      {
        case Ease.OutBack:
        case Ease.InOutBack:
        case Ease.InBack:
          overshootOrAmplitude = data.Get(KeyOvershot).CastFloat(1.70158f);
          break;
        case Ease.InOutElastic:
        case Ease.OutElastic:
        case Ease.InElastic:
          overshootOrAmplitude = data.Get(KeyAmplitude).CastFloat(1.70158f);
          period = data.Get(KeyPeriod).CastFloat(0.0f);
          break;
        case Ease.InOutFlash:
        case Ease.OutFlash:
        case Ease.InFlash:
        case Ease.Flash:
          overshootOrAmplitude = data.Get(KeyFlashNumber).CastFloat(0);
          period = data.Get(KeyFlashPower).CastFloat(0);
          break;
      }

      return t =>
      {
        // The duration argument is 1, so t is already normalized time.
        return EaseManager.Evaluate(easeType, null, t, 1, overshootOrAmplitude, period);
      };
    }

    private static Dictionary<string, Ease> BuildEases()
    {
      // Keys each Ease value except Unset and the internal ones as "ease-" plus its EDN-style
      // name. The enum's value__ field is skipped.
      return typeof(Ease).GetFields()
        .Where(fi => fi.Name != "value__")
        .Select(fi => (Ease) Enum.Parse(typeof(Ease), fi.Name))
        .Where(e => e != Ease.Unset && e != Ease.INTERNAL_Zero && e != Ease.INTERNAL_Custom)
        .ToDictionary(e => "ease-" + e.ToString().ToEdnStyleString());
    }
    

    static readonly Dictionary<string, Ease> EaseDict = BuildEases();
  }
}
