using DG.Tweening;
using UnityEngine;

namespace Components.UIAnimation
{
    /// <summary>
    /// Plays its object in (shown, growing from nothing to its size) and out (shrinking to nothing, then hidden)
    /// over duration seconds. A play stops the one under way.
    /// </summary>
    public class UIAnimationInOutPlaylist : MonoBehaviour
    {
        /// <summary>A play under way.</summary>
        public class Playing
        {
            public Tween tween;
        }

        [SerializeField] private float duration = 0.25f;

        public Playing PlayIn()
        {
            DOTween.Kill(this);
            gameObject.SetActive(true);
            transform.localScale = Vector3.zero;
            return new Playing { tween = transform.DOScale(1f, duration).SetId(this) };
        }

        public Playing PlayOut()
        {
            DOTween.Kill(this);
            return new Playing { tween = transform.DOScale(0f, duration).SetId(this).OnComplete(() => gameObject.SetActive(false)) };
        }
    }
}
