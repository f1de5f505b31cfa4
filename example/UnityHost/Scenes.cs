// Stands in for the app's scenes: each scene creates the view objects it holds, their serialized fields filled
// with blank placeholders (a child object of the field's type, named after the field), as the scene assets would
// give them. Views that show themselves when a model comes start hidden.
using System;
using System.Linq;
using System.Reflection;
using Components;
using Components.BindThirdSetting;
using Components.Table.Scripts;
using Components.TaskList;
using Components.UI;
using Home;
using Home3D;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityHost
{
    public static partial class Scenes
    {
        /// <summary>Gives the build its scenes: GlobalDefault, Home and RoomScene.</summary>
        public static void Define()
        {
            RoomAssets();
            StandInScenes.Define("GlobalDefault", () =>
            {
                // Unity's UI receives pointer and click events only through an EventSystem, so one
                // is made along with the global views.
                new GameObject("EventSystem").AddComponent<EventSystem>();
                var ui = Ui("Global UI");
                var taskList = View<TaskListEntranceView>(ui, "TaskListEntrance", true);
                // View has already run Fill, which gives a null array field an empty array, so
                // showBtns is replaced here by three FlagView placeholders under the view, each
                // filled from depth 1.
                Set(taskList, "showBtns", new[] { "storeBtn", "listBtn", "giftBtn" }.Select(n => Placeholder<FlagView>(taskList.transform, n)).ToArray());
                View<BindThirdView>(ui, "BindThird", false);
                View<DeleteAccountView>(ui, "DeleteAccount", false);
                View<ConfirmationBox>(ui, "ConfirmationBox", false);
                View<MessageBox>(ui, "MessageBox", false);
                RecordGlobalViews(ui);
                GuildGlobalViews(ui);
                AccountsViews(ui);
                HomeGlobalViews(ui);
                UIContextAssets();
            });
            StandInScenes.Define("Home", () =>
            {
                Camera("Main Camera");
                var ui = Ui("Home UI");
                View<ConsortiaBtnView>(ui, "ConsortiaBtn", false);
                View<GameRecordWidget>(ui, "GameRecordWidget", false);
                View<GameHelpButtonView>(ui, "GameHelpButton", false);
                new GameObject("Task3DReturn").AddComponent<Components.Task3D.Flower.Scripts.Task3DReturnView>();
                GuildHomeViews(ui);
                HomeViews(ui);
                RecordHomeViews(ui);
            });
            StandInScenes.Define("RoomScene", () =>
            {
                Camera("Main Camera");
                // The room views hang under a plain object without a RectTransform; View still
                // gives each of them its own.
                var table = new GameObject("Table").transform;
                View<RoomTableView>(table, "RoomTable", true);
                View<TableLifterView>(table, "TableLifter", true);
                RecordRoomObjects();
                HomeRoomObjects(table);
                RoomViews(table);
            });
        }

        static Transform Ui(string name) => new GameObject(name, typeof(RectTransform)).transform;

        static void Camera(string name)
        {
            // Camera.main finds the camera by the MainCamera tag, so the tag is set as the object
            // is made.
            var camera = new GameObject(name) { tag = "MainCamera" }.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 10, -10);
        }

        /// <summary>
        /// The object is inactive when the component is added, so Unity defers its Awake and
        /// OnEnable until activation, and they see the fields Fill gave; with shown false they wait
        /// until something activates the object.
        /// </summary>
        static T View<T>(Transform parent, string name, bool shown) where T : Component
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            go.SetActive(false);
            var view = go.AddComponent<T>();
            Fill(view, 0);
            go.SetActive(shown);
            return view;
        }

        static T Placeholder<T>(Transform parent, string name) where T : Component => (T)Placeholder(typeof(T), parent, name, 1);

        /// <summary>
        /// A GameObject field gets the child itself, and a Transform field its transform, which is
        /// a RectTransform because of the type given at creation; any other component type is added
        /// and filled one level deeper.
        /// </summary>
        static object Placeholder(Type type, Transform parent, string name, int depth)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            if (type == typeof(GameObject)) return go;
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            var component = go.AddComponent(type);
            Fill(component, depth);
            return component;
        }

        /// <summary>Gives each empty serialized field of a component or object type a placeholder, of another
        /// asset type (a scriptable object, texture, material ...) a blank asset, each array an empty array and each
        /// event an event without listeners, as a scene with nothing set in them would.</summary>
        static void Fill(Component component, int depth)
        {
            // Bounds the nesting: from a view at depth 0, placeholders at depths 1 to 3 are
            // filled, while those made at depth 4 stay unfilled, which also ends recursion through
            // types that refer to themselves.
            if (depth > 3) return;
            // Climbs the class chain, stopping at the first class in UnityEngine's own assembly;
            // DeclaredOnly at each level reaches the private fields of base classes, which
            // GetFields on the derived type does not return.
            for (var t = component.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields Unity serializes take part: public ones and those marked
                    // SerializeField.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // A value from a field initializer or from an earlier Set is kept.
                    if (f.GetValue(component) != null) continue;
                    // Tested before the wider UnityEngine.Object branch, as both derive from it;
                    // the child's name drops leading underscores and every m_, so _m_icon gives
                    // icon.
                    if (typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(GameObject))
                        f.SetValue(component, Placeholder(f.FieldType, component.transform, f.Name.TrimStart('_').Replace("m_", ""), depth + 1));
                    else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                        f.SetValue(component, Asset(f.FieldType, f.Name.TrimStart('_').Replace("m_", "")));
                    else if (f.FieldType.IsArray)
                        f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType))
                        f.SetValue(component, Activator.CreateInstance(f.FieldType));
                }
        }

        /// <summary>
        /// A name that is not found, including a private field of a base class, makes GetField
        /// return null and SetValue throw NullReferenceException.
        /// </summary>
        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
