/*
 * Pins a RectTransform to one point of a normalized rectangle by setting anchorMin and anchorMax
 * to the same point, chosen by the configured position. When scalable is on, it also scales the
 * transform by the rectangle's size. Callers pass the rectangle to AdaptTransformAnchors each time
 * it changes, since nothing here recomputes it.
 */
using System;
using Components.EditorExtension;
using UnityEngine;

namespace Components.Cam
{
    [RequireComponent(typeof(RectTransform))]
    public class TransformAnchorsAdapter : MonoBehaviour 
    {
        [SerializeField, ShowAs("对齐的方位")]
        private TransformAnchorPosition position;
        
        [SerializeField, ShowAs("是否随比例缩放")]
        private bool scalable;
        
        private RectTransform _rectTransform;

        private void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
        }

        public void AdaptTransformAnchors(Rect rect)
        {
            // AdaptTransformAnchors can be called before Awake has run, so the component lookup is
            // repeated here.
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            // Anchors are in normalized parent coordinates with y up; e.g. rect (0.5, 0, 0.5, 1)
            // with Up gives the point (0.75, 1), the top middle of the right half.
            switch (position)
            {
                case TransformAnchorPosition.Middle:
                    _rectTransform.anchorMin =  new Vector2(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f);
                    _rectTransform.anchorMax =  new Vector2(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f);
                    break;
                case TransformAnchorPosition.Up:
                    _rectTransform.anchorMin =  new Vector2(rect.x + rect.width * 0.5f,rect.y + rect.height);
                    _rectTransform.anchorMax =  new Vector2(rect.x + rect.width * 0.5f,rect.y + rect.height);
                    break;
                case TransformAnchorPosition.Left:
                    _rectTransform.anchorMin =  new Vector2(rect.x, rect.y + rect.height * 0.5f);
                    _rectTransform.anchorMax =  new Vector2(rect.x, rect.y + rect.height * 0.5f);
                    break;
                case TransformAnchorPosition.Down:
                    _rectTransform.anchorMin =  new Vector2(rect.x + rect.width * 0.5f, rect.y);
                    _rectTransform.anchorMax =  new Vector2(rect.x + rect.width * 0.5f, rect.y);
                    break;
                case TransformAnchorPosition.Right:
                    _rectTransform.anchorMin =  new Vector2(rect.x + rect.width, rect.y + rect.height * 0.5f);
                    _rectTransform.anchorMax =  new Vector2(rect.x + rect.width, rect.y + rect.height * 0.5f);
                    break;
                case TransformAnchorPosition.UpLeft:
                    _rectTransform.anchorMin =  new Vector2(rect.x, rect.y + rect.height);
                    _rectTransform.anchorMax =  new Vector2(rect.x, rect.y + rect.height);
                    break;
                case TransformAnchorPosition.UpRight:
                    _rectTransform.anchorMin =  new Vector2(rect.x + rect.width,rect.y + rect.height);
                    _rectTransform.anchorMax =  new Vector2(rect.x + rect.width,rect.y + rect.height);
                    break;
                case TransformAnchorPosition.DownLeft:
                    _rectTransform.anchorMin =  new Vector2(rect.x, rect.y);
                    _rectTransform.anchorMax =  new Vector2(rect.x, rect.y);
                    break;
                case TransformAnchorPosition.DownRight:
                    _rectTransform.anchorMin =  new Vector2(rect.x + rect.width,rect.y);
                    _rectTransform.anchorMax =  new Vector2(rect.x + rect.width,rect.y);
                    break;
                default:
                    // Reached only for a value outside the nine enum members, such as a cast
                    // integer.
                    throw new ArgumentOutOfRangeException();
            }

            if (scalable)
            {
                // Scale follows the rectangle's share of the parent: a half-width, full-height
                // rect gives scale (0.5, 1, 0), with z set to 0.
                _rectTransform.localScale = new Vector3(rect.width, rect.height);
            }
        }
    }
}
