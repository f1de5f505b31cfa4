/*
 * Turns game-move and game-flow events from a Clojure-driven game state into view models and card
 * commands, which are pushed to the parent controller. The constructor binds each event keyword to
 * a handler. Each handler reads design functions from the context map, such as position-to-view
 * mapping, hand cards and possible moves, and pushes the results. One NewGameCardAdvisor is kept
 * in _handCardAdvisor and rebuilt at the deal, after the local player plays and when it is the
 * local player's turn; the card views use it for advice, validation and grouping checks. The level
 * declaration stores the level point and, under the "3DGD" sign, a replaceable heart card that
 * later shapes the advisor and the rule context. Finish and expiry events reset view state and
 * per-hand fields.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using ChinesePokerAI;
using ChinesePokerAI.SDH;
using ViewComponents.Data;
using clojure.lang;
using GameBase;
using PokerGames.BT.Script;
using PokerGames.Common.GameAssistant;
using PokerGames.GD;
using PokerGames.GuanDan.Scripts;
using PDK;
using Plugins.Utils;
using Components;
using Components.Card;
using Components.User;
using Components.PlayerInfo;
using Components.GameAction;
using Components.DataCenter;
using Components.UserStoreInfo;
using static Nornerio.ClojureTool.Clj;
using GameAction = Components.GameAction.GameAction;
using Nornerio.ClojureTool;
using Components.Card.Anim;
using Components.Extend;
using Components.Topic.Game;
using UnityEngine;
using DG.Tweening;
using Nornerio.CoreData.User;
using Nornerio.CoreData.StoredItem.Extends.GameAction;

namespace Common
{
    /// <summary>
    /// Keeps per-hand state between events: level point, replaceable card, advisor, advisor logger
    /// and which seats have had a hand-count bubble. CleanStates resets part of this state, and the
    /// next declare or deal event rebuilds the rest.
    /// </summary>
    public class NewGameCardController : NewGameSubCtrler
    {
        // 升级牌的点数
        private TUCardNo? _levelCardPoint;
        // 可置换牌
        private TCardNo? _replaceableCard;

        // 出牌建议日志
        private Nornerio.Bamboo.Debug.ILogger _advisorLogger;

        // 持久Advisor
        private NewGameCardAdvisor _handCardAdvisor;

        // 手牌数量警告
        private readonly HashSet<int> _hintedHandCount = new HashSet<int>();

        /// <summary>
        /// 游戏牌消息处理控制器
        /// </summary>
        /// <param name="parent"></param>
        public NewGameCardController(QueuedModelingViewController parent)
            : base(parent)
        {
            // Every handler receives (ctx, event): ctx is the context map, read with
            // design-namespaced keywords, and the event map carries :move for game-move events or
            // flow data such as :next-positions for game-flow events.
            BindEvent(Keyword("game-move", "declare-level"), OnDeclareLevel);
            BindEvent(Keyword("game-move", "deal"), OnDealCards);
            BindEvent(Keyword("game-move", "play"), OnOutCard);

            BindEvent(Keyword("game-flow", "next-positions"), OnNextPositions);
            BindEvent(Keyword("game-flow", "turn-finish"), OnTurnOver);

            BindEvent(Keyword("game-move", "look-partner-cards"), OnLookCards);
            BindEvent(Keyword("game-move", "show-hand-cards"), OnShowHands);
            BindEvent(Keyword("game-move", "hint-cards-count"), OnHandCount);
            BindEvent(Keyword("game-move", "hint-finish-order"), OnFinishOrder);
            BindEvent(Keyword("game-move", "declare-take-over"), OnTakeOver);

            // Game-show-finish and game-expired share one handler, so both a normal end and an
            // expiry run the same reset.
            BindEvent(Keyword("game-flow", "game-show-finish"), OnGameShowFinish);
            BindEvent(Keyword("game-flow", "game-expired"), OnGameShowFinish);

            // The handler filters on user name, so topic updates for other players do nothing.
            parent.Track(
                App.Topics.Subscribe<UserPropInfoUpdatedTopic>(OnUserInfoUpdated)
            );

        }

        /// <summary>
        /// Compares old and new settings so the hand is resorted, or the drag model re-pushed, only
        /// when a relevant setting really changes. Unrelated profile changes cause no view work.
        /// </summary>
        private void OnUserInfoUpdated(UserPropInfoUpdatedTopic topic)
        {
            // 刷新个人手牌数据
            if (topic.NewUserInfo.userName == App.database.CurrentUsername)
            {
                // 补充做一手手牌刷新
                {
                    // The straight-flush assistant setting affects how the hand is ordered, so a
                    // change triggers a resort of the local hand area.
                    var oldEnum = GameAssistantFactory.GetStraightFlushAssistant(topic.OldUserInfo);
                    var newEnum = GameAssistantFactory.GetStraightFlushAssistant(topic.NewUserInfo);
                    if (newEnum != oldEnum)
                    {
                        var mgr = CardManager.Instance;
                        // The null check skips the resort when no card manager instance exists,
                        // for example before any card area has been built.
                        if (mgr != null)
                        {
                            {
                                // Hand area index 0 is the local player's view seat, the same
                                // index used by the deal and select models.
                                var area = mgr.GetCardArea(CardAreaType.Hand, 0);
                                area.ReSort(false);
                            }
                        }
                    }
                }

                // The drag model is re-pushed only when the card-arranger flag flips between the
                // old and new profile.
                var dragEnable = IsEnableCardDragger(topic.NewUserInfo);
                if (dragEnable != IsEnableCardDragger(topic.OldUserInfo))
                    Push(BuildCardDragModel(dragEnable));
            }
        }

        /// <summary>
        /// 首轮宣级阶段
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="e"></param>
        private void OnDeclareLevel(object ctx, object e)
        {
            // A missing self position falls back to 0 here. The camp loop below compares positions
            // against this value.
            var showingSelfPos = (int)ctx.Get(Keyword("design", "showing-game-self-pos")).CastInt(0);
            var fPos2VIdx = ctx.Get(Keyword("design", "f-pos->view-idx")).CastFn();
            var move = e.Get(Keyword("move"));
            var levelCard = move.Get(Keyword("level-card-num"));
            var currCamp = move.Get(Keyword("curr-camp"));
            var campsLevel = move.Get(Keyword("camps-level")).CastMap();

            var dlVM = new List<DeclareLevelViewModel.Item>();
            // Each map key is a collection of playing positions that form one camp, and its value
            // is that camp's level. For example, a key of [0 2] makes positions 0 and 2 get team
            // flags and adds one level item.
            foreach (IMapEntry item in campsLevel)
            {
                var camp = item.key();
                var campPoses = camp.CastEnumerable()
                        .Select((p) => p.CastInt(-1))
                        .ToArray();
                // A camp counts as the local player's if any of its positions equals the showing
                // self position. Every member of that camp then gets the same flag variant.
                var showingIsSelf = campPoses.Any(p => p == showingSelfPos);
                foreach (var p in campPoses)
                {
                    var vIdx = fPos2VIdx.invoke(p).CastInt(0);
                    // A position that fails to map to a view index falls back to view 0, because
                    // CastInt(0) is used.
                    Push(new Common.GameModel.Flag.TeamFlag((int)vIdx, showingIsSelf ? 2 : 3));
                }

                // IsActive uses Clojure value equality (Util.equiv), so a camp key matches
                // curr-camp when the two collections hold equal values, even if they are different
                // instances.
                dlVM.Add(new DeclareLevelViewModel.Item()
                {
                    Level = item.val(),
                    IsActive = clojure.lang.Util.equiv(camp, currCamp),
                    IsSelf = showingIsSelf
                });
            }

            Push(new DeclareLevelViewModel()
            {
                Show = true,
                CurrentLevel = levelCard,
                LevelItems = dlVM.ToArray()
            });

            // The point is kept for IsLevelCard in the rule context. That lambda reads the field
            // at call time, so a later declaration also changes its answers.
            var ucardLevel = levelCard.ToUCardNo();
            // 保存升级牌点数，后面判断级牌时要用
            this._levelCardPoint = ucardLevel;
            // Only the "3DGD" sign sets a replaceable card, which is the heart of the level point.
            // For other signs the field keeps its value, which is null once CleanStates has run.
            if (AppController.GameSign == "3DGD")
            {
                // 掼蛋主花色下普通逢人配要当成万能牌
                this._replaceableCard = CardsCommon.NewCard(TCardColor.ccHeart, ucardLevel);
            }
        }

        /// <summary>
        /// Reuses the current advisor through WithHandAndPossibleMoves when one exists; otherwise
        /// it constructs a new one. Note that the constructor takes moves first and hand second.
        /// The logger and assistant configuration are applied on every switch.
        /// </summary>
        private NewGameCardAdvisor SwitchAdvisorContext(object handCards, object possibleMoves, Nornerio.Bamboo.Debug.ILogger logger)
        {
            // On the first call after start-up _handCardAdvisor is null, so the constructor path
            // runs. Every later call derives from the previous advisor.
            var newAdvisor = _handCardAdvisor?.WithHandAndPossibleMoves(handCards, possibleMoves) ?? new NewGameCardAdvisor(possibleMoves, handCards);
            return 
                WithAssistantConfig(newAdvisor
                .WithLogger(logger));
        }

        /// <summary>
        /// Attaches the pick-card assistant from the current user info. Under "3DGD" it also adds
        /// the wildcard condition and the leading flag. Other signs get only the pick-card
        /// configuration.
        /// </summary>
        private NewGameCardAdvisor WithAssistantConfig(NewGameCardAdvisor advisor)
        {
            // 配牌助手
            advisor
                .WithAssistantConfig(GameAssistantFactory.GetPickCardAssistant(App.database.UserInfo));
            if (AppController.GameSign == "3DGD")
            {
                // The rare-card condition uses the replaceable card's point and suit, so the
                // advisor can treat that heart card as a substitute. Without a declared level the
                // condition is not added.
                if (_replaceableCard != null)
                    advisor = advisor
                        .WithRareCardCond(new CardCondition() { Num = _replaceableCard.Value.ToPoint(), Suit = _replaceableCard.Value.ToColor().ColorToSuit() });
                // When the advisor cannot pass, the player must open a new round, so leading is
                // set to the inverse of CanPass.
                advisor.IsLeadingCard = !advisor.CanPass;
            }

            return advisor;
        }

        /// <summary>
        /// Builds the advisor from the showing player's hand and every move f-moves-from can derive
        /// from that hand. This differs from OnNextPositions, which uses only the turn's possible
        /// moves.
        /// </summary>
        private NewGameCardAdvisor HandPossiblesAdvisor(object context, object state, Nornerio.Bamboo.Debug.ILogger logger)
        {
            var fPMoves = context.Get(Keyword("design", "f-moves-from")).CastFn();
            var fHndCards = context.Get(Keyword("design", "f-hand-cards")).CastFn();
            // The self position defaults to 0 when missing, so hand lookup falls back to position
            // 0.
            var showing = (int)context.Get(Keyword("design", "showing-game-self-pos")).CastInt(0);

            var handCards = fHndCards.invoke(state, showing);
            var possibleMoves = fPMoves.invoke(state, handCards);
            var newAdvisor = SwitchAdvisorContext(handCards, possibleMoves, logger);

            return newAdvisor;
        }

        /// <summary>
        /// Used for the sorting phase after a deal and after the local player's own play. Selection
        /// and passing are both off, so the model offers advice and validation without letting the
        /// player submit a move.
        /// </summary>
        private CardSelectModel HandPossiblesModel(object context, object state)
        {
            // The new advisor is stored in the field before the model is built, so CanBeGrouped
            // and the next SwitchAdvisorContext both see the updated hand.
            _handCardAdvisor = HandPossiblesAdvisor(context, state, _advisorLogger.WithPrefix("[理牌阶段]"));
            return new CardSelectModel()
            {
                cardArea = CardAreaType.Hand,
                cardAreaIndex = 0,
                action = CardAction.Out,
                canSelect = false,
                canPass = false,
                newAdvisor = _handCardAdvisor.GetAdvise,
                newValidator = _handCardAdvisor.IsValidToOut,
                cardAssistant = GameAssistantFactory.ResetCardStatusAssistant,
            };
        }

        /// <summary>
        /// 发牌
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="evt"></param>
        private void OnDealCards(object ctx, object evt)
        {
            // 重设牌区状态
            Push(new CardCmds { reset = true });
            // Outside release builds, each deal opens a fresh log file named from the game sign
            // and the current timestamp. CleanStates disposes it at the end of the hand.
            if (!FeatureConfig.IsReleaseProduct())
            {
                _advisorLogger = new Plugins.Utils.FileLogger(GameBase.CacheHelper.GetFullPath($"{AppController.GameSign}_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}_advisor.log", "logs"))
                {
                    WithTime = true,
                    AutoFlush = true,
                };
            }

            // The state in the deal event is the one every lookup below uses, including the
            // combination function captured by CardsToCombs.
            var state = evt.Get(Keyword("state"));
            // In history replay, the flag is passed to the dealer animation and the card commands
            // so they can treat replayed deals differently.
            var inGameHistory = InGameHistory(evt);

            var fHandCards = ctx.Get(Keyword("design", "f-hand-cards")).CastFn();
            // Each entry is a [view-idx playing-pos] vector that links a screen seat to a game
            // position.
            var viewIdxs = ctx.Get(Keyword("design", "game-player-view-indexes"))
                .CastEnumerable()
                .Cast<IPersistentVector>()
                .ToArray();
            // 构造摆牌指令信息
            var cmdMoves = new CardMove[viewIdxs.Count()];
            // i sums the card counts over all seats; the total is handed to the dealer animation.
            // For example, four seats of 27 cards give 108.
            var i = 0;
            // cmdMoves is filled by view index, so the view indexes must be distinct and within
            // 0..count-1. A repeated index would overwrite a slot and leave another one null.
            foreach (var item in viewIdxs)
            {
                // (view-idx, playing-pos)
                var vIndex = item.nth(0).CastInt(-1);
                var pIndex = item.nth(1).CastInt(-1);
                // Hand cards are fetched per playing position, while the move is placed at the
                // matching view index.
                var cards = fHandCards.invoke(state, pIndex).CastEnumerable().ToArray();

                // 非自己的手牌乱序显示
                if (vIndex != 0)
                    cards.shuffleOnce(new System.Random());

                // Card numbers are taken after the shuffle, so cardNos and cards stay in the same
                // order when passed together to CardMove.
                var cardNos = cards
                    .Select(p => GetCardNo(p))
                    .ToArray();

                // Each seat's cards move from the Init area into that seat's Hand area with a Deal
                // action.
                cmdMoves[vIndex] = new CardMove(CardAreaType.Init, 0, cardNos, CardAction.Deal, CardAreaType.Hand, vIndex, 0, cards);
                i += cardNos.Count();
            }

            // 发牌动画
            Push(new CardDealerModel(i, inGameHistory));
            // 卡牌推荐模型
            Push(new GuandanRuleContextModel()
            {
                CardsToComb = CardsToCombs(ctx, state),
                CombiValidCards = GetCombiValidCards,
                IsReplaceableCard = (c) => _replaceableCard == c,
                IsLevelCard = (c) => c.ToPoint() == _levelCardPoint,
                GetStraightFlushAssistant = () => GameAssistantFactory.GetStraightFlushAssistant(App.database.UserInfo),
            });
            // 摆牌
            Push(new CardCmds(cmdMoves, inGameHistory)); // 手牌mdls到位
            // The select model and drag model are pushed after the placement commands, so they
            // apply to a hand that is already laid out.
            Push(HandPossiblesModel(ctx, state));
            Push(BuildCardDragModel(IsEnableCardDragger(App.database.UserInfo)));
        }

        /// <summary>
        /// 摆牌辅助影响理牌
        /// </summary>
        /// <returns></returns>
        bool IsEnableCardDragger(UserPropInfo userPropInfo)
        {
            // True only when the arranger value equals the CardArranger feature exactly. An unset
            // value becomes the enum's default before the comparison.
            return GameAssistantFactory.GetCardArrangerAssistant(userPropInfo)
                       .GetValueOrDefault(Nornerio.CoreData.StoredItem.Extends.GameAssistant.GameAssistantFeatures.CardArranger) ==
                Nornerio.CoreData.StoredItem.Extends.GameAssistant.GameAssistantFeatures.CardArranger;
        }

        /// <summary>
        /// 摆牌重放配置
        /// </summary>
        /// <param name="enableCardArranger">是否开启摆牌功能</param>
        /// <returns></returns>
        CardDragModel BuildCardDragModel(bool enableCardArranger)
        {
            // Drag is enabled or disabled only for the local hand area (index 0). Grouping checks
            // are handed to CanBeGrouped.
            return new CardDragModel
            {
                canDrag = enableCardArranger,
                cardArea = CardAreaType.Hand,
                cardAreaIndex = 0,
                groupLimit = 8,
                CanBeGroupedDelegate = CanBeGrouped,
            };
        }

        /// <summary>
        /// Converts the dragged card objects to their Clojure card contexts and asks the advisor
        /// whether they form part of a known move. With no advisor yet, any grouping is allowed.
        /// </summary>
        bool CanBeGrouped(IEnumerable<ICardObject> cards)
        {
            // The null-coalescing fallback to true covers the gap between controller creation and
            // the first deal.
            return _handCardAdvisor?.HasSubMatch(cards.Select(c => c.CardContext).ToArray()) ?? true;
        }

        /// <summary>
        /// 获取当前牌型的所有可选情况
        /// </summary>
        /// <param name="handCards">
        /// 手牌
        /// </param>
        /// <param name="combiType">
        /// 牌型
        /// </param>
        /// <returns></returns>
        List<object> GetCombiValidCards(IEnumerable<object> handCards, Keyword combiType)
        {
            // Reads the global context rather than a handler's ctx, because the view calls this
            // later. The state used is whatever showed-game-state holds at call time.
            var ctx = App.CljSystem.Context;
            var state = ctx.Get(Keyword("design", "showed-game-state"));

            var fCards2Moves = ctx.Get(Keyword("design", "f-moves-from")).CastFn();
            // Every move from the hand is computed, then kept only if its nested combi-type
            // matches. A move's :combi-type is itself a map whose :combi-type holds the keyword,
            // hence the double Get.
            var moves = fCards2Moves.invoke(state, handCards)
                .CastEnumerable()
                .Where(m => combiType.Equals(m.Get(KeyCombiType).Get(KeyCombiType)));

            return moves.FilterCardsByCombiType(combiType, handCards.CastEnumerable().ToArray());
        }

        /// <summary>
        /// 卡牌映射到牌型
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        Func<IEnumerable<ICardObject>, IEnumerable<object>> CardsToCombs(object ctx, object state)
        {
            // The returned function captures the state passed in at deal time. Combination lookups
            // made later through the rule context keep using that state.
            var combTypeFn = ctx.Get(Keyword("design", "f-card-combi-types")).CastFn();
            return cards =>
            {
                // Card objects are mapped to their Clojure card contexts, because the design
                // function works on game card values.
                var clojureCards = cards.Select(c => c.CardContext).ToArray();
                return combTypeFn.invoke(state, clojureCards).CastEnumerable();
            };
        }

        /// <summary>
        /// A card set is judged playable unless its combination list contains :unplayable. An empty
        /// combination list therefore counts as valid.
        /// </summary>
        Func<IEnumerable<ICardObject>, bool> IsValidCardComb(object ctx, object state)
        {
            var fCard2Combs = CardsToCombs(ctx, state);
            return cards => !fCard2Combs(cards).Contains(Keyword("unplayable"));
        }

        /// <summary>
        /// 出牌
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="e"></param>
        void OnOutCard(object ctx, object e)
        {
            // The history flag is checked several times below: it suppresses audio, the action
            // model and the pass bubble during replay.
            var isInGameHistroy = InGameHistory(e);

            var fPos2VIdx = ctx.Get(Keyword("design", "f-pos->view-idx")).CastFn();
            var state = e.Get(Keyword("state"));
            var move = e.Get(Keyword("move"));
            // A missing position becomes -1 and is passed through the view-index function as is.
            var pos = move.Get(Keyword("pos")).CastInt(-1);
            var viewSeat = fPos2VIdx.invoke(pos).CastInt(-1);
            var cards = move.Get(Keyword("cards")).CastEnumerable().ToArray();
            // The optional replace map, when present, drives the CardReplaceModel pushed after the
            // play effect.
            var replaces = move.Get(Keyword("replace")).CastMap();
            var cardNos = cards
                .Select(p => GetCardNo(p))
                .ToArray();

            // Uses the combination carried by the move. If the move has none, it falls back to the
            // first combination f-card-combis reports for the played cards.
            var cardCombMap = move.Get(KeyCombiType); // 组合牌的类型和牌数量
            if (cardCombMap == null)
            {
                var fCardsToCombis = ctx.Get(Keyword("design", "f-card-combis")).CastFn();
                cardCombMap = fCardsToCombis.invoke(state, cards).CastEnumerable().FirstOrDefault();
            }

            // The name of the combination keyword, such as "bomb" or "straight-flush", selects the
            // outline, the effect scene and the audio tag below.
            var cardComb = cardCombMap.Get(KeyCombiType).CastKeyword().Name; // 牌型结果
            // The player list is indexed by playing position to find the user whose profile and
            // voice are used.
            var username = ctx.Get(Keyword("design", "showing-game-players"))
                .CastEnumerable().ElementAt(pos).CastString();

            // 理牌
            if (viewSeat == 0)
            {
                // After the local seat plays, the sorting-phase advisor is rebuilt from the
                // remaining hand, and the out-card topic is published.
                Push(HandPossiblesModel(ctx, state)); // 重计算可出牌
                App.Topics.Publish(new OutCardTopic(OutCardContext(e), AppIntegrated.TimerContext.RealTime));
            }

            // 发送出牌指令
            Push(new CardCmds(CardAreaType.Out, viewSeat, null, CardAction.DisCard, CardAreaType.Discard, 0, isInGameHistroy));
            // Audio is deferred: the effect model calls it on start, or the pass bubble calls it,
            // and it does nothing during history replay.
            void PlayAudio()
            {
                if (isInGameHistroy)
                    return;
                // The audio task is not awaited; the handler carries on without waiting for the
                // clip to load.
                PlayCardAudio(username, GetCardAudioTag(cardNos, cardCombMap)).Ignore("OnOutCard");
            }
            // 发送出牌动画指令
            if (cards.Length > 0)
            {
                // The hex string is parsed into a Unity Color that is stored on card maps as
                // outline-suit.
                var outlineSuit = default(Color);
                ColorString.Hex2Color("#FFDF7A", ref outlineSuit);
                // Straight-flush cards get the outline-suit entry added; every other combination
                // has it removed, so a card map reused from an earlier play carries no stale
                // outline.
                cards = Array.ConvertAll(cards, c => cardComb == "straight-flush" ? c.CastMap().assoc("outline-suit", outlineSuit) : c.CastMap().without("outline-suit"));
                // 特效
                var mActType = CardCombToActionType(cardNos, cardComb);
                // The null-conditional chain yields null when the user or prop info is absent. The
                // action then falls back to default below.
                var vmActType = App.database.UserInfos[username]
                    ?.PropInfo
                    ?.GetValidGameAction(App.database, mActType);
                var fxmdl = new OutCardEffectModel
                {
                    viewSeat = (TSeatType)viewSeat,
                    cardNos = cardNos,
                    cardCtxs = cards,
                    isInGameHistroy = isInGameHistroy,
                    onStartAction = PlayAudio,
                    gameActionScene = mActType,
                };
                // 判断是否播放出牌播放语音
                if (mActType != StoredGameActionScene.Invalid && !isInGameHistroy)
                {
                    Push(new GameActionModel<OutCardEffectModel>
                    {
                        Scene = mActType,
                        Action = vmActType ?? default,
                        Data = fxmdl,
                    });
                }
                else
                {
                    // Replay and ordinary plays skip the action model, so no per-user action is
                    // applied to them.
                    Push(fxmdl.GetCardCmds());
                }
                // 替换牌处理
                if (replaces != null)
                    Push(new CardReplaceModel
                    {
                        areaType = CardAreaType.Out,
                        areaIndex = viewSeat,
                        replaces = replaces,
                        inGameHistory = isInGameHistroy,
                        changeValue = false,
                        playFx = false,
                    });
            }
            else
            {
                // An empty card list means a pass, shown as a bubble only in live play, with the
                // deferred pass audio.
                if (!isInGameHistroy) // 跳过历史的过牌
                    Push(new GameBubbleModel(viewSeat, "不要", PlayAudio));
            }
        }

        /// <summary>
        /// Maps a combination name to an action scene. The card numbers are accepted but not read.
        /// </summary>
        StoredGameActionScene CardCombToActionType(TCardNo[] cardNos, string cardComb)
        {
            return cardComb switch
            {
                // 炸弹
                "bomb" => StoredGameActionScene.Bomb,
                // 同花顺: 桃花顺（左右游动）
                "straight-flush" => StoredGameActionScene.StraightFlush,
                // 天王炸 - 黑白天王
                "king-bomb" => StoredGameActionScene.BlackWhiteKingBomb,
                _ => StoredGameActionScene.Invalid
            };
        }

        /// <summary>
        /// 轮流出牌
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="e"></param>
        void OnNextPositions(object ctx, object evt)
        {
            // 设置对自己的提示
            var nextPoses = evt.Get(Keyword("next-positions"));
            // Returns early unless Clojure contains? finds the self position in next-positions.
            // Only the local player's turns build a select model.
            var selfPos = ctx.Get(Keyword("design", "showing-game-self-pos"));
            if (!Var("clojure.core", "contains?").invoke(nextPoses, selfPos).CastBool(false))
                return;
            var state = evt.Get(Keyword("state"));
            // Keeps only interactive play moves. Non-interact moves and other acts are dropped,
            // and if none remain nothing is pushed.
            var possibleMoves = ctx.Get(Keyword("design", "f-possible-moves"))
                .CastFn()
                .invoke(state, selfPos)
                .CastEnumerable()
                .Where(m => !Keyword("non-interact").Equals(m.Get(Keyword("act-type"))) &&
                            Keyword("play").Equals(m.Get(Keyword("act"))))
                .ToArray();
            if (possibleMoves.Length == 0)
                return;

            // The hand is read from the same state as the possible moves, so the advisor's hand
            // and moves agree.
            var fHndCards = ctx.Get(Keyword("design", "f-hand-cards"));
            var handCards = fHndCards.CastFn().invoke(state, selfPos);

            // The advisor goes into both a local and the field. The lambdas below capture the
            // local, so this turn's selection keeps using it even if the field is replaced later.
            NewGameCardAdvisor advisor = _handCardAdvisor = SwitchAdvisorContext(handCards, possibleMoves, _advisorLogger.WithPrefix("[出牌阶段]"));
            // Game id and next-sn are captured now and sent with the move, which ties the request
            // to this turn.
            var gameId = ctx.Get(Keyword("design", "showing-game-id"));
            var nextSn = evt.Get(Keyword("next-sn"));
            Push(new CardSelectModel()
            {
                cardArea = CardAreaType.Hand,
                cardAreaIndex = 0,
                action = CardAction.Out,
                canSelect = advisor.CanSelect,
                canPass = advisor.CanPass,
                newAdvisor = advisor.GetAdvise,
                newValidator = advisor.IsValidToOut,
                cardObjSelector = cards =>
                {
                    // The reordered card sequence is used for both matching and instantiation, so
                    // the two steps see the same order.
                    cards = cards.OrderByObjHash();
                    var moves = advisor.GetSelectedMoves(cards);

                    // f-instantiate-moves turns the matched abstract moves plus the chosen cards
                    // into concrete moves, and the first one is sent.
                    var nextMove = ctx.Get(Keyword("design", "f-instantiate-moves"))
                                      .CastFn()
                                      .invoke(state, moves, cards)
                                      ?.CastEnumerable()
                                      .First();
                    // The request topic is published before dispatch, at the current real time
                    // from the timer context.
                    App.Topics.Publish(new UserReqOutCardTopic(OutCardContext(evt), AppIntegrated.TimerContext.RealTime));
                    // The move goes to the Clojure system as an advance-game event rather than to
                    // the view; both connection timeouts are set on the event itself.
                    App.CljSystem.Dispatch(Map(
                        Keyword("event-id"), Keyword("event-id", "advance-game"),
                        Keyword("game-id"), gameId,
                        Keyword("pos"), selfPos,
                        Keyword("sn"), nextSn,
                        Keyword("move"), nextMove,
                        Keyword("connection-timeout"), 3000,
                        Keyword("connection-request-timeout"), 3000
                    ));
                },
                cardAssistant = GameAssistantFactory.BuildCardAssistant(App.database.UserData, App.database, assistant =>
                {
                    // Only the invalid-card assistant gets extra data: the cards the advisor
                    // reports as unplayable this turn. Other assistants are returned unchanged.
                    if (assistant is InvalidCardAssistant invalidAssistant)
                        invalidAssistant.InvalidCards = advisor.GetCannotOutCards();

                    return assistant;
                }),
            });

            // The select topic is published after the select model is pushed.
            App.Topics.Publish(new OutCardSelectTopic(OutCardContext(evt), AppIntegrated.TimerContext.RealTime));

            var inGameHistroy = InGameHistory(evt);
            // 清除玩家过牌状态
            Push(new CardCmds(CardAreaType.Out, 0, null, CardAction.DisCard, CardAreaType.Discard, 0, inGameHistroy));
        }

        /// <summary>
        /// 获取出牌结束后的空出牌信息
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="evt"></param>
        void OnTurnOver(object ctx, object evt)
        {
            // Clears the out area of every seat; the seat count comes from the showing player
            // list.
            var inGameHistroy = InGameHistory(evt);
            var pCount = ctx.Get(Keyword("design", "showing-game-players")).CastEnumerable().Count();
            Push(CardCmdsExt.BuildDiscardOutCards(pCount, inGameHistroy));
        }

        // 玩家看牌（队友的牌）
        void OnLookCards(object ctx, object evt)
        {
            // Acts only when the looking player is the local one. The defaults differ (-1 and -2),
            // so if both positions are missing, -1 ≠ -2 and the handler returns.
            var move = evt.Get(Keyword("move"));
            var pos = (int)move.Get(Keyword("pos")).CastInt(-1);
            var myPos = (int)ctx.Get(Keyword("design", "showing-game-self-pos")).CastInt(-2);
            if (pos != myPos)
                return;
            var partnerPos = (int)move.Get(Keyword("partner-pos")).CastInt(-1);
            // The partner's position is mapped to a view index, so the revealed cards land in the
            // partner's hand area.
            var viewIdx = (int)ctx.Get(Keyword("design", "f-pos->view-idx")).CastFn().invoke(partnerPos).CastInt(0);
            var cards = move.Get(Keyword("cards")).CastEnumerable().ToArray();
            var cardNos = cards
                .Select(p => GetCardNo(p))
                .ToArray();
            var inGameHistroy = InGameHistory(evt);

            Push(new Components.Card.Updater.SwitchRight(CardAreaType.Hand, viewIdx, false, true, true, true));
            // 手牌区显示牌区
            Push(new CardCmds(
                CardCmdsExt.BuildShowHandMove(cardNos, viewIdx, CardAreaType.Hand, cards),
                inGameHistroy,
                (targets, _) =>
                {
                    // Revealed partner cards are lowlighted, which keeps them visually distinct
                    // from the local hand.
                    targets.ForEach(c =>
                    {
                        c.ColorMode = CardColor.Lowlight;
                    });
                }
            ));

            // The partner-hand indicator is switched on here; OnShowHands and CleanStates switch
            // it off.
            Push(new SimpleIdViewModel { ViewId = "队友手牌", IsActive = true });
        }

        // 展示手牌
        void OnShowHands(object ctx, object evt)
        {
            var move = evt.Get(Keyword("move"));

            // Cards and their numbers stay in the same order, as BuildShowHandMove takes both.
            var cards = move.Get(Keyword("cards")).CastEnumerable().ToArray();
            var cardNos = cards
                .Select(p => GetCardNo(p))
                .ToArray();

            var inGameHistroy = InGameHistory(evt);

            // A missing position defaults to 0 before the view mapping.
            var pos = move.Get(Keyword("pos")).CastInt(0);
            var viewSeat = ctx.Get(Keyword("design", "f-pos->view-idx")).CastFn().invoke(pos).CastInt(0);

            // 关闭队友手牌提示
            Push(new SimpleIdViewModel { ViewId = "队友手牌", IsActive = false });
            // 清空出牌区
            Push(new CardCmds(
                new CardMove(CardAreaType.Out, (int)viewSeat, null, CardAction.DisCard, CardAreaType.Discard, 0, 0, null),
                inGameHistroy,
                null));
            // 将手牌摆出来
            Push(new CardCmds(
                CardCmdsExt.BuildShowHandMove(cardNos, (int)viewSeat, CardAreaType.HandShow, cards),
                inGameHistroy,
                null));
        }

        // 剩余牌数
        void OnHandCount(object ctx, object evt)
        {
            var fPos2VIdx = ctx.Get(Keyword("design", "f-pos->view-idx")).CastFn();
            var move = evt.Get(Keyword("move"));
            // A missing position or count falls back to 0.
            var pos = move.Get(Keyword("pos")).CastInt(0);
            var cardCount = move.Get(Keyword("cards-count")).CastInt(0);
            var viewSeat = (int)fPos2VIdx.invoke(pos).CastInt(0);

            // The remaining-count bubble appears once per seat per hand; CleanStates clears the
            // set. The count view below is updated on every event.
            if (!_hintedHandCount.Contains(viewSeat))
            {
                _hintedHandCount.Add(viewSeat);
                Push(new GameBubbleModel(viewSeat, $"剩{cardCount}张"));
            }
            // View seat is converted to an angle index in the app's seat model, which is the index
            // the table views use.
            var viewIdx = TableUtils.ViewSeatToAngleIdx(TableUtils.AppSeatModel, viewSeat);
            Push(new PokerGames.GD.HintCardCountViewModel
            {
                Show = true,
                ForAngleIdx = viewIdx,
                Count = cardCount,
                Unit = "张"
            });
        }

        // 头游 二游 三游 末游
        void OnFinishOrder(object ctx, object e)
        {
            var fPos2VIdx = ctx.Get(Keyword("design", "f-pos->view-idx")).CastFn();
            var move = e.Get(Keyword("move"));
            // A missing target position becomes -1 before it is mapped to a view seat.
            var pos = (int)move.Get(Keyword("target-pos")).CastInt(-1);
            var viewSeat = fPos2VIdx.invoke(pos).CastInt(0);
            var viewIndex = TableUtils.ViewSeatToAngleIdx(TableUtils.AppSeatModel, (int)viewSeat);
            // finish-order is zero-based: 0 is first, 3 is last, and any other value shows "?".
            var finishOrder = (int)move.Get(Keyword("finish-order")).CastInt(-1);

            // 自己头游或二游时延迟展示
            var delay = viewSeat == 0 && finishOrder <= 1;

            // For example, if the local seat (0) finishes with order 1, the view shows "二" after a
            // 0.8 s delay and no effect. The effect is active only for order 0, whichever seat it
            // is.
            Push(new PokerGames.GD.HintPlayerOrderViewModel
            {
                Show = true,
                ForAngleIdx = viewIndex,
                Order = finishOrder,
                Delay = delay ? 0.8f : 0,
                IsEffectActive = finishOrder == 0,
                MainText = finishOrder switch { 0 => "头", 1 => "二", 2 => "三", 3 => "末", _ => "?"},
                SubText = "游",
            });
        }

        // 接风 或 首游自由选择出牌顺序文字提示
        void OnTakeOver(object ctx, object e)
        {
            var fPos2VIdx = ctx.Get(Keyword("design", "f-pos->view-idx")).CastFn();
            var move = e.Get(Keyword("move"));
            // turn-pos is the seat that takes over; its direction is shown with the text.
            var turnPos = (int)move.Get(Keyword("turn-pos")).CastInt(-1);
            var viewSeat = fPos2VIdx.invoke(turnPos).CastInt(0);

            {
                var viewIdx = TableUtils.ViewSeatToAngleIdx(TableUtils.AppSeatModel, (int)viewSeat);
                // Only the "3DGD" sign has a take-over text; other signs show "?".
                Push(new PokerGames.GD.GameInfoWithDirectionViewModel
                {
                    Show = true,
                    InfoText = AppController.GameSign switch
                    {
                        "3DGD" => "接风",
                        _ => "?"
                    },
                    DirectionAngleIdx = viewIdx
                });
            }
        }

        /// <summary>
        /// 整副牌结束（处理器）
        /// </summary>
        /// <param name="context"></param>
        /// <param name="e"></param>
        void OnGameShowFinish(object context, object e)
        {
            // Game end and expiry both reset through the same path.
            CleanStates();
        }

        /// <summary>
        /// 清理状态
        /// </summary>
        void CleanStates()
        {
            // 清理牌区
            Push(new CardCmds { reset = true });
            // The right-switch reset undoes the reveal of partner cards from OnLookCards.
            Push(new Components.Card.Updater.SwitchRight() { Reset = true });
            Push(new SimpleIdViewModel { ViewId = "队友手牌", IsActive = false });
            Push(new PokerGames.GD.DeclareLevelViewModel { Show = false });
            Push(new PokerGames.GD.HintCardCountViewModel { Show = false, ForAll = true });
            Push(new PokerGames.GD.HintPlayerOrderViewModel { Show = false, ForAll = true });
            // 关闭理牌
            Push(new CardDragModel { canDrag = false, cardArea = CardAreaType.Hand, cardAreaIndex = 0 });
            // 关闭选牌
            Push(new CardSelectModel { canSelect = false, canPass = false, banInteract = true });

            // The 3D result view is hidden as part of the same reset.
            Push(new PokerGames.GD.Game3DTextResultViewModel { Show = false });

            // Per-hand fields are reset. _levelCardPoint and _handCardAdvisor are left alone until
            // the next declaration or deal replaces them.
            _hintedHandCount.Clear();
            _replaceableCard = null;
            // The advisor logger is disposed when it supports IDisposable; outside release builds
            // the next deal creates a new one.
            if (_advisorLogger is IDisposable disposable)
                disposable.Dispose();
        }

        /// <summary>
        /// 是否在补发录像历史
        /// </summary>
        /// <param name="evt"></param>
        /// <returns></returns>
        bool InGameHistory(object evt)
        {
            // A missing flag counts as live play.
            return evt.Get(Keyword("in-game-history?")).CastBool(false);
        }

        /// <summary>The joined game and its field as the out-card topics tell them, for the event.</summary>
        GameContext OutCardContext(object evt) =>
            new GameContext(AppController.GameSign.ToServerGameType(), App.database.NowUserScene.ServerGameName, InGameHistory(evt), AppController.Instance.IsReplay);

        /// <summary>
        /// One keyword serves both the move's combi-type key and the nested key inside it.
        /// </summary>
        static readonly clojure.lang.Keyword KeyCombiType= Keyword("combi-type");

        static TCardNo GetCardNo(object card) => card.ToCardNo();

        async Task PlayCardAudio(string username, string audioTag)
        {
            // regionId is fixed for two game signs; other signs use the user's region.
            var userProp = App.database.UserInfos[username]?.UserInfo;
            var sexTag = AppIntegrated.VoiceResourceManager.ToSexTag(userProp.GetSex());
            string regionId = AppController.GameSign switch
            {
                "3DCDD" => "0000",
                "3DGD" => "0000",
                _ => userProp?.region?.ToRegion().regionID
            };
            // Audio ids are looked up by tag, region and sex; one is picked at random, loaded
            // asynchronously, then played once on the auxiliary source.
            var audio = AppIntegrated.VoiceResourceManager.GetAudioIds(new[] { audioTag, regionId, sexTag }, FeatureConfig.IsInEditor);
            var audioId = AppIntegrated.VoiceResourceManager.ChooseRandom(audio);
            var clip = await AppIntegrated.VoiceResourceManager.LoadAudioClipById(audioId);

            App.audioPlayer.PlayOneShot(clip, Components.Audio.AudioSourceType.Auxiliary);
        }

        string GetCardAudioTag(TCardNo[] cardNos, object cardsComb)
        {
            // The null-conditional leaves combName null when no keyword is present, which falls to
            // the null default.
            var combName = cardsComb.Get(KeyCombiType).CastKeyword()?.Name;
            // The card count matters only for connected pairs: 6 cards (three pairs) give "三连对",
            // and any other count gives "连对".
            var count = (int)cardsComb.Get(Keyword("cards-count")).CastInt(-1);
            // Single and pair audio is described from the first card number through the dialect
            // manager. Unknown combination names return null.
            return combName switch
            {
                "pass" => "不要",
                "single" => DialectManager.CardTypeToDescription(TCardCombination.cbSingle, cardNos[0]),
                "pair" => DialectManager.CardTypeToDescription(TCardCombination.cbPair, cardNos[0]),
                "triple" => "三张",
                "straight" => "顺子",
                "flush" => "同花",
                "full-house" => "三带二",
                "connected-pairs" => count == 6 ? "三连对" : "连对",
                "connected-triples" => "钢板",
                "four-of-a-kind" => "四条",
                "straight-flush" => "同花顺",
                "bomb" => "炸弹",
                "king-bomb" => AppController.GameSign == "3DGD" ? "天王炸" : "王炸",
                _ => null,
            };
        }
    }
}
