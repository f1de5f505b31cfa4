/*
 * Holds the keywords that UI data maps use as keys. Each is created once, when the class is first
 * used, and views share these instances. Keys for flags keep the trailing ? in the keyword text
 * but not in the C# name, so Enable is built from enable?. CameraConfig nests the keys of a camera
 * description together with two keywords that are values rather than keys.
 */
using Nornerio.ClojureTool;
using Keyword = clojure.lang.Keyword;

namespace Nornerio.UI.Unity.Components {
    /// <summary>
    /// The keys of UI data. Flags end in ?; Visibility is a view's shown flag, and a scrollbar's visibility mode.
    /// </summary>
    public static class UIField {
        public static readonly Keyword Type = Clj.Keyword("type");
        public static readonly Keyword ID = Clj.Keyword("id");
        public static readonly Keyword Children = Clj.Keyword("children");
        public static readonly Keyword Visibility = Clj.Keyword("visibility");
        public static readonly Keyword Position = Clj.Keyword("position");
        public static readonly Keyword Size = Clj.Keyword("size");
        public static readonly Keyword Rotation = Clj.Keyword("rotation");
        public static readonly Keyword Color = Clj.Keyword("color");
        /// <summary>
        /// The C# names drop the ?. Enable, RaycastTarget, ShowMask, ForceSyncText and HoldPrevPos
        /// are all built from text ending in ?, so a search of the data for the C# name text will
        /// not find them.
        /// </summary>
        public static readonly Keyword Enable = Clj.Keyword("enable?");
        public static readonly Keyword RaycastTarget = Clj.Keyword("raycast-target?");
        public static readonly Keyword Background = Clj.Keyword("background");
        public static readonly Keyword Face = Clj.Keyword("face");
        public static readonly Keyword FaceImage = Clj.Keyword("face-image");
        public static readonly Keyword Mask = Clj.Keyword("mask");
        public static readonly Keyword ShowMask = Clj.Keyword("show-mask?");
        public static readonly Keyword InputImage = Clj.Keyword("input-image");
        public static readonly Keyword InputPlaceholder = Clj.Keyword("input-placeholder");
        public static readonly Keyword InputText = Clj.Keyword("input-text");
        public static readonly Keyword ForceSyncText = Clj.Keyword("force-sync-text?");
        public static readonly Keyword Scrollbar = Clj.Keyword("scrollbar");
        public static readonly Keyword Handle = Clj.Keyword("handle");
        /// <summary>
        /// ViewPort is built from view-port, with a hyphen where the C# name has a capital.
        /// </summary>
        public static readonly Keyword ViewPort = Clj.Keyword("view-port");
        public static readonly Keyword Content = Clj.Keyword("content");
        public static readonly Keyword HoldPrevPos = Clj.Keyword("hold-prev-pos?");
        public static readonly Keyword ScrollPosition = Clj.Keyword("scroll-position");
        /// <summary>
        /// Entity and Camera sit side by side. The keys found inside the camera's value are the
        /// ones in CameraConfig.
        /// </summary>
        public static readonly Keyword Entity = Clj.Keyword("entity");
        public static readonly Keyword Camera = Clj.Keyword("camera");

        /// <summary>The keys of an entity photo's camera, and the values of its :projection and :mode.</summary>
        public static class CameraConfig {
            public static readonly Keyword Projection = Clj.Keyword("projection");
            /// <summary>
            /// OrthographicProjection is compared against the value under Projection; it is never
            /// used as a key.
            /// </summary>
            public static readonly Keyword OrthographicProjection = Clj.Keyword("orthographic");
            public static readonly Keyword Fov = Clj.Keyword("fov");
            public static readonly Keyword ClipNear = Clj.Keyword("clip-near");
            public static readonly Keyword ClipFar = Clj.Keyword("clip-far");
            public static readonly Keyword BackgroundColor = Clj.Keyword("background-color");
            public static readonly Keyword Depth = Clj.Keyword("depth");
            public static readonly Keyword CullingMask = Clj.Keyword("culling-mask");
            public static readonly Keyword Follow = Clj.Keyword("follow");
            public static readonly Keyword Mode = Clj.Keyword("mode");
            /// <summary>
            /// PhotoMode is a value under Mode, while PhotoSize, right after it, is a key.
            /// </summary>
            public static readonly Keyword PhotoMode = Clj.Keyword("photo");
            public static readonly Keyword PhotoSize = Clj.Keyword("photo-size");
        }
    }
}
