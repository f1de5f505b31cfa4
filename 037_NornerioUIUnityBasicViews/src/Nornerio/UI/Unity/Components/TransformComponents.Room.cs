using Nornerio.ClojureTool;
using UnityEngine;

namespace Nornerio.UI.Unity.Components {
    public static partial class TransformComponents {
        /// <summary>
        /// The transform an entity's data gives (:position, :rotation in degrees, :scale, each [x y z]). A key
        /// missing takes tr's own value (local, or in the world), or without tr the origin, no rotation, scale 1.
        /// </summary>
        public static TransformValue ToTransformValue(object data, Transform tr = null, bool local = true) {
            var own = tr == null
                ? new TransformValue { Position = Vector3.zero, Rotation = Vector3.zero, Scale = Vector3.one }
                : local ? GetTransform(tr) : GetWorldTransform(tr);
            return new TransformValue {
                Position = data.Get(UIField.Position).CastVector3(own.Position),
                Rotation = data.Get(UIField.Rotation).CastVector3(own.Rotation),
                Scale = data.Get(Scale).CastVector3(own.Scale),
            };
        }

        static readonly clojure.lang.Keyword Scale = Clj.Keyword("scale");

        public static TransformValue GetTransform(Transform tr) =>
            new TransformValue { Position = tr.localPosition, Quaternion = tr.localRotation, Scale = tr.localScale };

        public static void SetTransform(TransformValue value, Transform tr) {
            tr.localPosition = value.Position;
            tr.localRotation = value.Quaternion;
            tr.localScale = value.Scale;
        }

        /// <summary>The world's position and rotation, and the scale in the world.</summary>
        public static TransformValue GetWorldTransform(Transform tr) =>
            new TransformValue { Position = tr.position, Quaternion = tr.rotation, Scale = tr.lossyScale };

        /// <summary>Places tr in the world; the scale is set so that its scale in the world is the value's.</summary>
        public static void SetWorldTransform(TransformValue value, Transform tr) {
            tr.position = value.Position;
            tr.rotation = value.Quaternion;
            var parent = tr.parent == null ? Vector3.one : tr.parent.lossyScale;
            tr.localScale = new Vector3(Div(value.Scale.x, parent.x), Div(value.Scale.y, parent.y), Div(value.Scale.z, parent.z));
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;
    }
}
