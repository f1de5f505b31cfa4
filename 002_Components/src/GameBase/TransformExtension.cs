/*
 * Adds an extension method that removes all child objects of a transform.
 */
using UnityEngine;

namespace GameBase
{
    public static class TransformExtension
    {
        /// <summary>Destroys every child of the transform.</summary>
        public static void DestroyChildren(this Transform transform)
        {
            // Object.Destroy takes effect at the end of the frame, so destroying children here
            // does not disturb the loop over them.
            foreach (Transform child in transform)
                Object.Destroy(child.gameObject);
        }
    }
}
