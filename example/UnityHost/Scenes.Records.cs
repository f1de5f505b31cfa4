// The game records' objects in the scenes: the record player and its view, and the cancellable busy notice, in
// GlobalDefault (they stay while a replay's RoomScene loads); the record manager with its rows, its search box, its
// delete dialog and its send-to-support dialog, and the toolbar's record button, in Home; the replay's room in
// RoomScene. The views' buttons and toggles call their handlers, as the scene asset binds them.
using System.Linq;
using Components;
using Components.GameRecord;
using Components.UI;
using Home;
using UnityEngine;
using UnityEngine.U2D;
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

            var waiting = View<CancellableWaiting>(ui, "CancellableWaiting", false);
            Wire(Get<GameObject>(waiting, "cancelButton").AddComponent<Button>(), waiting, "OnClickCancel");
        }

        static void RecordHomeViews(Transform ui)
        {
            var widget = ui.Find("GameRecordWidget");
            Wire(widget.gameObject.AddComponent<Button>(), widget.GetComponent<GameRecordWidget>(), "OnClickBtn");

            var manager = View<GameRecordManageView>(ui, "GameRecordManage", false);
            Buttons(manager, "OnClickNotCollectedTab", "OnClickCollectedTab", "OnClickPlayerShareTab", "OnClickReturn",
                "OnClickClearAllNotCollect");
            Wire(Button(Get<GameObject>(manager, "m_customerServiceEntry").transform, "OnClickContactCustomerService"), manager, "OnClickContactCustomerService");
            // The share code's box and its search button, which the player share tab shows.
            var search = Get<InputField>(manager, "m_SearchInput");
            search.textComponent = Placeholder<Text>(search.transform, "Text");
            search.transform.SetParent(Get<GameObject>(manager, "m_RecordCodeInputObj").transform, false);
            Wire(Get<Button>(manager, "m_SearchAndPlayBtn"), manager, "OnClickSearch").transform.SetParent(search.transform.parent, false);
            // The tabs in the order of GameRecordType, each text with its shadow.
            Set(manager, "m_TabBtnImages", new[] { "NotCollected", "Collected", "PlayerShare" }.Select(n => Placeholder<Image>(manager.transform, n + "Tab")).ToArray());
            Set(manager, "m_TabBtnTexts", ((Image[])Get(manager, "m_TabBtnImages")).Select(tab =>
            {
                var text = Placeholder<TextVerticalGradientColor>(tab.transform, "Text");
                text.gameObject.AddComponent<Shadow>();
                return text;
            }).ToArray());
            Set(manager, "m_TabBtnSprites", new[] { new Sprite { name = "tab-selected" }, new Sprite { name = "tab" } });
            Set(manager, "m_TabBtnColors", new[] { new Color(1f, 0.9f, 0.2f), Color.red, Color.white, new Color(0.5f, 0.5f, 0.5f) });
            // The player, browse and like headers each sit in a column of their own, which the tabs show or hide.
            foreach (var header in new[] { "m_PlayerNameText", "m_BrowseText", "m_PraiseText" })
                Column(Get<Text>(manager, header), manager.transform);
            Get<GameObject>(manager, "m_DeleteAskDlgObj").SetActive(false);
            foreach (var field in new[] { "m_DeleteAskDlgCancelBtn", "m_DeleteAskDlgConfirmBtn", "m_DeleteAskDlgTipsText" })
                Get<Component>(manager, field).transform.SetParent(Get<GameObject>(manager, "m_DeleteAskDlgObj").transform, false);

            var service = Get<ContactCustomerServiceView>(manager, "m_ServiceView");
            var ask = Get<GameObject>(service, "m_AskDlgObj");
            Wire(Button(ask.transform, "OnClickConfirm"), service, "OnClickConfirm");
            Wire(Button(ask.transform, "OnClickCancel"), service, "OnClickCancel");
            ask.SetActive(false);
            Get<GameObject>(service, "m_TipsObj").SetActive(false);

            // The rows: a recycling list in the scroll view, the row prefab a GameRecordItemView.
            var scroll = Get<ScrollRect>(manager, "m_SrollRect");
            var cell = new Vector2(900, 90);
            ((RectTransform)scroll.transform).sizeDelta = new Vector2(cell.x, cell.y * 6);
            Replace(manager, "m_GridRectTrans", Content(scroll, "Grid"));
            Set(manager, "m_CellSize", cell);
            var row = Get<GameObject>(manager, "m_ItemPrefab").AddComponent<GameRecordItemView>();
            Fill(row, 1);
            Buttons(row, "OnClickCollect", "OnClickDelete", "OnClickPraise", "OnClickShare");
            Wire(Get<Button>(row, "m_PlayBtn"), row, "OnClickPlay");
            foreach (var text in new[] { "m_PlayerNameText", "m_BrowseCountText", "m_PraiseCountText" })
                Column(Get<Text>(row, text), row.transform);
            Set(row, "m_LogoAtlas", new SpriteAtlas(new[] { "3DGD", "3DCDD" }.Select(sign => new Sprite { name = sign }).ToArray()));
            Set(row, "m_WinValueColors", new[] { new Color(1f, 0.9f, 0.2f), Color.red, new Color(0f, 1f, 0f) });
            Set(row, "m_WinValueSizes", new[] { 48, 36 });
            Set(row, "m_PraiseSprites", new[] { new Sprite { name = "like" }, new Sprite { name = "liked" } });
            Set(row, "m_BgColors", new[] { Color.white, new Color(0.9f, 0.9f, 0.9f) });
            var star = Get<Image>(row, "m_StarImage");
            Replace(row, "m_StarTrans", star.transform);
            star.gameObject.SetActive(false);
            Get<GameObject>(row, "m_TopMask").SetActive(false);
        }

        /// <summary>Puts the text in a column object of its own under the parent.</summary>
        static void Column(Text text, Transform parent)
        {
            var column = new GameObject(text.name + "Column", typeof(RectTransform));
            column.transform.SetParent(parent, false);
            text.transform.SetParent(column.transform, false);
        }

        static void RecordRoomObjects()
        {
            new GameObject("GameRecordReplayRoom").AddComponent<GameRecordReplayRoom>();
        }

        static T Get<T>(Component component, string field) =>
            (T)component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(component);
    }
}
