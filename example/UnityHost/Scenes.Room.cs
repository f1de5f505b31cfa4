// The room's views of RoomScene: the table's cards, avatars and props, and the room's UI (the turn's buttons, the
// seats, the countdown, the game's panels and the balance).
using System;
using System.Linq;
using AppIntegrated;
using Common;
using Common.GameModel.View;
using Components.Avatar;
using Components.Balance;
using Components.Card;
using Components.InteractiveProp.Scripts;
using Components.PerspectiveBalance;
using Components.Table.Scripts;
using Components.Timeline;
using Components.Timeline.CustomClip;
using Components.UI.Help;
using Components.UI.PlayerInfo;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using PokerGames.BT.Script;
using PokerGames.GD;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace UnityHost
{
    public static partial class Scenes
    {
        const int Seats = 4;

        /// <summary>The assets the build loads by key: the resource index (the build indexes no resources of its own).</summary>
        static void RoomAssets() => StandInAssets.Register("resource-index", new TextAsset("{}"));

        /// <summary>A blank asset of the type (a scriptable object, texture, material ...), as an unset field of the scene would hold one.</summary>
        static UnityEngine.Object Asset(Type type, string name)
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }

        static void RoomViews(Transform table)
        {
            new GameObject("UI Camera").AddComponent<Camera>();

            var cards = View<CardManager>(table, "Cards", true);
            cards.gameObject.AddComponent<CardCmdsView>();
            cards.gameObject.AddComponent<OutCardActionView>();
            // The set of each game: its rule's texture on the table.
            var gameSet = View<GameSetView>(table, "GameSet", false);
            Set(gameSet, "showSetInGameTypes", new[] { GameType.GuanDan3D, GameType.BigTwo3D });
            var sets = ScriptableObject.CreateInstance<ServerGameResourceConfig>();
            Set(sets, "res", new[] { (GameType.GuanDan3D, "rule-guandan"), (GameType.BigTwo3D, "rule-big-two") }
                .Select(s => new ServerGameResourceConfig.ResourcesModel { gameType = s.Item1, texture = new Texture2D(512, 512) { name = s.Item2 } }).ToArray());
            Set(gameSet, "config", sets);
            var entities = new GameObject("Entities").transform;
            entities.SetParent(table, false);
            RenderContext.Root = entities;

            var avatars = View<RoomPlayerAvatar>(table, "Avatars", true);
            avatars.Avatars = Enumerable.Range(0, Seats).Select(i => Placeholder<AvatarPlayer>(avatars.transform, "Seat_" + i)).ToArray();

            var send = View<InteractiveSendView>(table, "InteractiveSend", true);
            Set(send, "_cfg", SendTimelines(send.transform));
            EffectShowTypeConfig.Instance = ScriptableObject.CreateInstance<EffectShowTypeConfig>();
            EffectShowTypeConfig.Instance.items = new[] { new EffectShowTypeConfig.Item { type = EffectShowType.Normal, appearancePrefab = Prefab(send.transform, "PropAppearance") } };

            var ui = Ui("Room UI");
            View<CardSelectView>(ui, "CardSelect", false);
            View<ReturnView>(ui, "Return", true);
            View<GameIntroView>(ui, "GameIntro", true);
            View<CountdownView>(ui, "Countdown", true);
            View<DelegatePlayingView>(ui, "DelegatePlaying", false);
            View<MyInfoView>(ui, "MyInfo", true);
            View<QueueActionView>(ui, "QueueAction", true);
            View<GameHelpToolBarView>(ui, "GameHelpToolBar", false);
            var bubbles = View<GameBubbleView>(ui, "Bubbles", true);
            Set(bubbles, "seatTexts", Enumerable.Range(0, Seats).Select(i => Placeholder<TextMeshProUGUI>(bubbles.transform, "Seat_" + i)).Cast<TMP_Text>().ToArray());
            for (var i = 0; i < Seats; i++)
            {
                Set(View<SeatPlayerView>(ui, "Seat_" + i, true), "seat", i);
                Set(View<DesktopScoreFinalView>(ui, "Score_" + i, false), "seat", i);
                Set(View<DesktopRankFinalView>(ui, "Rank_" + i, false), "seat", i);
            }
            View<DeclareLevelView>(ui, "DeclareLevel", false);
            var counts = View<HintCardCountView>(ui, "CardCount", true);
            Set(counts, "angleTexts", Enumerable.Range(0, Seats).Select(i => Placeholder<TextMeshProUGUI>(counts.transform, "Angle_" + i)).Cast<TMP_Text>().ToArray());
            View<Game3DTextResultView>(ui, "TextResult", false);
            View<TaxView>(ui, "Tax", false);
            View<BTBigWinView>(ui, "BigWin", false);
            View<BalanceSecondView>(ui, "Balance", false);
            View<BalanceFirst>(ui, "BalanceFirst", false);
        }

        /// <summary>The send timeline of props: the sender's animation, and the prop flying its Bezier path for a second.</summary>
        static InteractiveTimelineConfig SendTimelines(Transform parent)
        {
            var unit = Prefab(parent, "SendTimeline", true).AddComponent<TimelineUnit>();
            var anim = ScriptableObject.CreateInstance<PlayableAvatarAnimAsset>();
            var motion = ScriptableObject.CreateInstance<PlayableEntityBezierMotionAsset>();
            unit.AddTrack("发送者", anim);
            unit.AddTrack("贝塞尔曲线", motion);
            var config = ScriptableObject.CreateInstance<InteractiveTimelineConfig>();
            config.items = new[] { new InteractiveTimelineConfig.Timelines { type = EffectShowType.Normal, Send = unit } };
            return config;
        }

        /// <summary>An object to be copied, as a prefab asset is; hidden unless it only waits to be played.</summary>
        static GameObject Prefab(Transform parent, string name, bool active = false)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }
    }
}
