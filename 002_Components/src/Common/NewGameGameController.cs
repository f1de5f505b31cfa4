/*
 * Turns game-flow events from the bound pub/sub stream into view models for the parent room
 * controller. Countdown events become per-seat expiry times, and managed events become a
 * delegate-playing model with a cancel action. Sub-game end and game expiry both clear those two
 * models. Each handler reads its inputs from the event map and from design functions in the
 * context, such as position to view index.
 */
using System;
using System.Linq;
using AppIntegrated;
using Components;
using Nornerio.Bamboo.PubSub;
using Nornerio.ClojureTool;
using Parsers;

namespace Common {
    public class NewGameGameController : NewGameSubCtrler {
        public NewGameGameController(QueuedModelingViewController parent) : base(parent) {
            BindEvent(Clj.Keyword("game-flow","countdown"), OnCountdown);
            BindEvent(Clj.Keyword("game-flow","managed"), OnManaged);
            // Declare-end gets an empty handler, so it produces no model.
            BindEvent(Clj.Keyword("game-move","declare-end"), (_, _) => { });
            BindEvent(
                Clj.Keyword("game-flow","sub-game-end"),
                OnSubGameEnd);
            // Game expiry reuses the sub-game-end handler, so both reset the view in the same way.
            BindEvent(Clj.Keyword("game-flow","game-expired"), this.OnSubGameEnd);
        }

        /// <summary>
        /// Pushes a non-managed delegate model and a countdown with no expiry times, which clears
        /// both indicators.
        /// </summary>
        private void OnSubGameEnd(object ctx, object evt) {
            this.Push(new DelegatePlayingModel(false, 0, null));
            this.Push(new CountdownModel {
                clearWhenNotActiveSeat = true,
                expireTimeList = Array.Empty<float>()
            });
        }

        private void OnCountdown(
            object ctx,
            object evt
        ) {
            // 会有两次倒计时事件,一次是进入游戏时针对群友的倒计时,另一次是action-bar时触发,是针对自己的
            var cd = evt.Get(Clj.Keyword("countdown"));
            var curTime = cd.Get(Clj.Keyword("timestamp")).CastLong();
            var startTime = cd.Get(Clj.Keyword("start-at")).CastLong();
            var initDuration = cd.Get(Clj.Keyword("countdown-ms")).CastInt();
            // The remaining time is countdown-ms minus the time already elapsed; for example 15000
            // - (1000500 - 1000000) = 14500 ms, which becomes 14.5 s below.
            var deltaTime = curTime;
            deltaTime -= startTime;
            var remainTime = initDuration - deltaTime;
            var poss = cd.Get(Clj.Keyword("poss"));
            // When the event names no positions, the next positions are computed from the game
            // state currently shown.
            if (poss == null) {
                var gs = ctx.Get(Clj.Keyword("design","showed-game-state"));
                poss = ctx.Get(Clj.Keyword("design","f-next-positions")).CastFn()
                    .invoke(gs);
            }

            var possArray = poss.CastEnumerable().ToArray();
            var seatCount = ctx.Get(Clj.Keyword("design","showing-game-players")).CastEnumerable().Count();
            var model = new CountdownModel {
                expireTimeList = new float[seatCount],
                SeatModel = TableUtils.AppSeatModel
            };
            // With exactly one active position, only that seat's view index gets an absolute
            // expiry on Unity's unscaled clock; other seats stay 0.
            if (possArray.Length == 1) {
                var pos = possArray[0].CastInt(-1);
                var viewIdx = ctx.Get(Clj.Keyword("design","f-pos->view-idx")).CastFn().invoke(pos)
                    .CastInt(-1);
                // A view index of -1 or one beyond the shown players is dropped instead of
                // indexing out of range.
                if (viewIdx >= 0 && viewIdx < seatCount) {
                    model.expireTimeList[viewIdx] = UnityEngine.Time.unscaledTime + (remainTime / 1000f);
                }
            }
            else {
                // With several or no positions, no single seat gets an expiry, and the remaining
                // seconds are passed on for non-active seats.
                model.clearWhenNotActiveSeat = false;
                model.remainTimeWhenNotActiveSeat = remainTime / 1000f;
            }

            this.Push(model);
        }

        private void OnManaged(object ctx, object evt) {
            var managedPlayers = evt.Get(Clj.Keyword("managed")).CastMap();
            var selfPos = ctx.Get(Clj.Keyword("design","showing-game-self-pos")).CastInt();
            // If the event has no managed map, the player counts as not managed.
            var managed = managedPlayers?.Get(selfPos).Get(Clj.Keyword("managed?")).CastBool() ?? false;
            var actionNo = ctx.Get(Clj.Keyword("design","f-pos->view-idx")).CastFn().invoke(selfPos).CastInt();
            Dispatch(new DelegatePlayingModel(managed,
                actionNo,
                () => {
                    // Cancelling opens the event's on-cancel hyperlinks.
                    HyperlinkContext.OpenHyperlinks(evt.Get(Clj.Keyword("on-cancel")));
                }));
        }
    }
}
