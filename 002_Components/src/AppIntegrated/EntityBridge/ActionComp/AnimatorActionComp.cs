/*
 * Pulses an Animator bool. SetBoolInDuration sets it true, then false after duration seconds,
 * through a DOTween sequence whose id is this component.
 */
using DG.Tweening;
using UnityEngine;

namespace AppIntegrated.EntityBridge.ActionComp
{
  public class AnimatorActionComp : MonoBehaviour
  {
    [SerializeField] private Animator animator;
    [SerializeField] private float    duration = 1.0f;

    public void SetBoolInDuration(string boolName)
    {
      // Killing by id cancels any pulse still running, and its OnKill sets that earlier bool back
      // to false before the new pulse starts.
      DOTween.Kill(this);
      DOTween.Sequence().SetId(this)
             .AppendCallback(() => { animator.SetBool(boolName, true); })
             .AppendInterval(duration)
             .AppendCallback(() => { animator.SetBool(boolName, false); })
             .OnKill(() => { animator.SetBool(boolName, false); });
    }
  }
}
