// Stand-in for UnityEngine.Canvas: the root of a UI tree. Nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        /// <summary>The top-most canvas among this one and the canvases above it.</summary>
        public Canvas rootCanvas
        {
            get
            {
                var root = this;
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    var canvas = t.GetComponent<Canvas>();
                    if (canvas != null) root = canvas;
                }
                return root;
            }
        }
    }
}
