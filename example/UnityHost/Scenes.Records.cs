// The game records' objects in the scenes: the record player and its view in GlobalDefault (they stay while a
// replay's RoomScene loads), the replay's room in RoomScene. The view's buttons and toggles call its handlers,
// as the scene asset binds them.
using Components.GameRecord;
using UnityEngine;
using UnityEngine.UI;

namespace UnityHost
{
    public static partial class Scenes
    {
        static void RecordGlobalViews(Transform ui)
        {
            var player = new GameObject("GameRecordPlayer").AddComponent<GameRecordPlayer>();

            var go = new GameObject("GameRecordPlayerView", typeof(RectTransform));
            go.transform.SetParent(ui, false);
            go.SetActive(false);
            var view = go.AddComponent<GameRecordPlayerView>();
            Set(view, "m_player", player);
            Fill(view, 0);
            Get<GameRecordDebugView>(view, "debugView").gameObject.SetActive(false);
            var like = Get<Toggle>(view, "toggleLike");
            like.graphic = Placeholder<Image>(like.transform, "graphic");
            Get<Button>(view, "btnPlay").onClick.AddListener(view.Continue);
            Get<Button>(view, "btnPause").onClick.AddListener(view.Pause);
            Get<Button>(view, "btnExit").onClick.AddListener(view.Exit);
            like.onValueChanged.AddListener(view.OnLikeClick);
            foreach (var (field, speed) in new[] { ("toggleSpeedOne", 1f), ("toggleSpeedTwo", 2f), ("toggleSpeedFour", 4f) })
                Get<Toggle>(view, field).onValueChanged.AddListener(on => { if (on) view.OnSpeedClick(speed); });
        }

        static void RecordRoomObjects()
        {
            new GameObject("GameRecordReplayRoom").AddComponent<GameRecordReplayRoom>();
        }

        static T Get<T>(Component component, string field) =>
            (T)component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(component);
    }
}
