/*
 * Translates Clojure data maps from game logic into view-model objects and publishes each one
 * through the app's view-model pub/sub channel, which is how these methods reach the UI. Each Push
 * method reads keyword fields with ClojureObjectConverter, applies defaults where a field is
 * absent, builds one or more models and hands them to PushToView. Callbacks stored in the models
 * send the player's choices back to game logic by opening the hyperlink data carried under keys
 * such as :on-finish or :on-next-game. MakeEffectAfterGameFinishPerform instead runs one of three
 * caller-supplied actions and returns a transaction that clears the click flags it read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChinesePokerAI;
using Common;
using Common.GameModel;
using Components;
using Components.Audio;
using Components.Cinematics;
using Components.PerspectiveBalance;
using Components.PlayerInfo;
using Components.Prop;
using Components.ResourceDatabase;
using Components.UI.PlayerInfo;
using Components.User;
using GameBase;
using Nornerio.ClojureTool;
using Nornerio.CoreData.Pattern.Clojure;
using PokerGames.BT.Script;
using PokerGames.GD;

namespace AppIntegrated.UIBridge {
  public static class GameUI {
    /// <summary>
    /// Every model built in this class leaves through this one call to App.viewModelPubsub.
    /// </summary>
    private static void PushToView(object viewModel) {
      App.viewModelPubsub.Publish(viewModel);
    }

    public static void PushGameIntro(object data) {
      // If the keyword cast yields null, state is null and the switch below throws.
      var state = ClojureObjectConverter.CastKeyword(ClojureObjectConverter.Get(data, Clj.Keyword("state")))?.Name;
      // Only play, ready, balance and off are accepted; any other name raises
      // ArgumentOutOfRangeException, so no model with an unknown state is published. The highlight
      // flag defaults to false when absent.
      GameIntroModel gameIntroModel = new GameIntroModel {
        state = state switch {
          "play" => GameIntroModel.State.Play,
          "ready" => GameIntroModel.State.Ready,
          "balance" => GameIntroModel.State.Balance,
          "off" => GameIntroModel.State.Off,
          _ => throw new ArgumentOutOfRangeException("gameIntroState", $"Invalid GameIntroModel.State {state}")
        },
        needHighlightServer = ClojureObjectConverter.CastBool(ClojureObjectConverter.Get(data, Clj.Keyword("highlight-server-in-play?")), false)
      };

      PushToView(gameIntroModel);
    }

    public static void Push3DTextResult(object data) {
      // Show defaults to true when :active is missing. ResultName is a fixed label only for the
      // :double-down result type and empty for any other or missing type.
      Game3DTextResultViewModel game3DTextResultViewModel = new Game3DTextResultViewModel {
        Show = ClojureObjectConverter.CastBool(ClojureObjectConverter.Get(data, Clj.Keyword("active")), true),
        ResultName = (ClojureObjectConverter.CastKeyword(ClojureObjectConverter.Get(data, Clj.Keyword("result-type")))?.Name == "double-down") ? "双下" : "",
        AsWinner = ClojureObjectConverter.CastBool(ClojureObjectConverter.Get(data, Clj.Keyword("self-win?")), false)
      };
      PushToView(game3DTextResultViewModel);
    }

    public static void PushGameMoneyChange(object data) {
      // :users-change is a sequence of maps, each read below for :username and :real-delta.
      object[] array = ClojureObjectConverter.CastEnumerable(ClojureObjectConverter.Get(data, Clj.Keyword("users-change"))).ToArray<object>();
      IModelingViewController controller = App.controllerHub.GetSceneController(SceneType.RoomScene);
      RoomControllerAdapterBase controller2;
      // How a username maps to a view seat depends on the room scene's controller: a
      // RoomControllerAdapterBase resolves it from its roomData, a NewGameRoomController calls the
      // :design/f-username->view-idx function held in the Clojure system context (0 if the result
      // can't be cast), and any other controller gives null.
      Func<string, int> nameToViewIdx = (controller2 = controller as RoomControllerAdapterBase) != null
        ? (Func<string, int>)((string username) => (int)controller2.roomData.GetViewSeatIndex(username))
        : ((controller is NewGameRoomController)
          ? ((string username) => ClojureObjectConverter.CastInt(ClojureObjectConverter.CastFn(ClojureObjectConverter.Get(App.CljSystem.Context, Clj.Keyword("design", "f-username->view-idx"))).invoke(username), 0))
          : null);
      // Without a way to map usernames to seats the model is not built and nothing is published.
      if (nameToViewIdx == null) {
        DebugWrapper.LogError($"Unknown ctrler {controller}");
        return;
      }

      MoneyChangeModel viewModel = new MoneyChangeModel {
        changes = (from c in array
                   select new MoneyChangeModel.Change {
                     // Example: {:username "a" :real-delta -200} becomes a Change with index set
                     // to the view seat of "a" and delta -200; a missing delta becomes 0.
                     index = nameToViewIdx(ClojureObjectConverter.CastString(ClojureObjectConverter.Get(c, Clj.Keyword("username")))),
                     delta = ClojureObjectConverter.CastLong(ClojureObjectConverter.Get(c, Clj.Keyword("real-delta")), 0L)
                   }).ToArray<MoneyChangeModel.Change>(),
        onStartFlyHeart = async delegate {
          var clip = await VoiceResourceManager.LoadAudioClipById("audio-fly-wuxing");
          App.audioPlayer.PlayOneShot(clip, AudioSourceType.Effect_1);
        }
      };
      PushToView(viewModel);
    }

    public static void PushCDDGameResult(object data) {
      // Each :score-rank entry is a vector [seat score rank], and for each one a score model and a
      // rank model are published for that seat. Example: [2 15 1] publishes score 15 and rank 1
      // for seat type 2.
      foreach (object obj in ClojureObjectConverter.CastEnumerable(ClojureObjectConverter.Get(data, Clj.Keyword("score-rank")))) {
        clojure.lang.IPersistentVector persistentVector = ClojureObjectConverter.CastVector(obj);
        int num = ClojureObjectConverter.CastInt(persistentVector.nth(0), 0);
        // :active is read from the outer map, not the entry, so every seat gets the same flag; it
        // defaults to true.
        bool flag = ClojureObjectConverter.CastBool(ClojureObjectConverter.Get(data, Clj.Keyword("active")), true);
        PushToView(new DesktopScoreFinalView.Model {
          show = flag,
          SeatType = num,
          Score = ClojureObjectConverter.CastInt(persistentVector.nth(1), 0)
        });
        PushToView(new DesktopRankFinalView.Model {
          Show = flag,
          SeatType = num,
          Rank = ClojureObjectConverter.CastInt(persistentVector.nth(2), 0)
        });
      }
    }

    public static void PushCDDBigWin(object data) {
      // Only the single :winner map is shown; its :seat (default 0) and :cards fill the big-win
      // model.
      object obj = ClojureObjectConverter.Get(data, Clj.Keyword("winner"));
      BTBalanceModel1 viewModel = new BTBalanceModel1 {
        show = true,
        winerBalance = new BTPlayerBalance {
          seat = (GameBase.TSeatType)ClojureObjectConverter.CastInt(ClojureObjectConverter.Get(obj, Clj.Keyword("seat")), 0),
          isBigWin = true
        },
        onFinish = delegate {
          // Closing publishes a model built with false, then hands the :on-finish hyperlinks back
          // to the logic side.
          PushToView(new BTBalanceModel1(false));
          HyperlinkContext.OpenHyperlinks(ClojureObjectConverter.Get(data, Clj.Keyword("on-finish")));
        },
        cards = (from i in ClojureObjectConverter.CastEnumerable(ClojureObjectConverter.Get(obj, Clj.Keyword("cards")))
                 select ExtendPokerCard.ToCardNo(i)).ToList<TCardNo>()
      };
      PushToView(viewModel);
    }

    public static void PushBalance(object data) {
      // Each :view-changes entry is a vector [view-seat player-map]; the map supplies :username,
      // :score, :before-balance and :real-delta, with 0 for any missing number.
      List<PlayerBalanceSecondModel> players = ClojureObjectConverter.CastEnumerable(ClojureObjectConverter.Get(data, Clj.Keyword("view-changes"))).Select(delegate (object o) {
        clojure.lang.IPersistentVector persistentVector = ClojureObjectConverter.CastVector(o);
        int num = ClojureObjectConverter.CastInt(persistentVector.nth(0), 0);
        object obj = persistentVector.nth(1);
        string text = ClojureObjectConverter.CastString(ClojureObjectConverter.Get(obj, Clj.Keyword("username")));
        long num2 = ClojureObjectConverter.CastLong(ClojureObjectConverter.Get(obj, Clj.Keyword("score")), 0L);
        long num3 = ClojureObjectConverter.CastLong(ClojureObjectConverter.Get(obj, Clj.Keyword("before-balance")), 0L);
        long num4 = ClojureObjectConverter.CastLong(ClojureObjectConverter.Get(obj, Clj.Keyword("real-delta")), 0L);
        // A player counts as won only for a strictly positive score, so a zero score is not a win.
        // The player model uses the cached user info when the lookup is non-null, otherwise a new
        // UserData carrying the pre-balance money, and forceWuxing is set to that pre-balance
        // value in both cases.
        PlayerBalanceSecondModel playerBalanceSecondModel = new PlayerBalanceSecondModel {
          seat = (GameBase.TSeatType)num,
          isWon = (num2 > 0L),
          playerModelBeforeBalance = new PlayerModel(num, App.database.UserInfos[text] ?? new UserData(text).SetWuxingLocally(num3), PlayerModel.Status.Joined, UserAndAliasNameView.Mode.Default)
          {
            forceWuxing = new long?(num3)
          },
          playerInfoChangesModel = new PlayerInfoChangesModel
          {
            oldMoney = num3,
            moneyChange = num4
          },
          isHideMoneyAndExp = false
        };
        playerBalanceSecondModel.balanceItems.Add(new BalanceItem("得分", num2));
        if (playerBalanceSecondModel.isBigWin) {
          playerBalanceSecondModel.playerFlagDatas.Add(new PlayerFlagData(PlayerFlag.BigWin));
        }
        return playerBalanceSecondModel;
      }).ToList<PlayerBalanceSecondModel>();
      // This runs as a second pass because a player's name mode depends on every other player's
      // nickname.
      for (int i=0;i<players.Count;i++) {
        string nickname = players[i].playerModelBeforeBalance.info?.PropInfo?.nickName;
        // Any other player with the same non-null nickname switches this player to showing the
        // username; a null nickname never counts as a clash. Example: nicknames [x, x, y] give
        // modes username, username, nickname.
        bool flag2 = nickname != null && (from j in Enumerable.Range(0, players.Count)
                                            where j != i
                                            select j).Any((int j) => nickname == players[j].playerModelBeforeBalance.info?.PropInfo?.nickName);
        players[i].playerModelBeforeBalance.nameMode = (flag2 ? UserAndAliasNameView.Mode.AlwaysShowUsername : UserAndAliasNameView.Mode.AlwaysShowNickname);
      }

      Components.PerspectiveBalance.BalanceSecondModel viewModel = new Components.PerspectiveBalance.BalanceSecondModel {
        isShow = true,
        seatModel = TableUtils.AppSeatModel,
        playerBalanceSecondModels = players,
        tax = ClojureObjectConverter.CastLong(ClojureObjectConverter.Get(ClojureObjectConverter.Get(data, Clj.Keyword("game-money-change")), Clj.Keyword("everyone-tax")), 0L),
        onContinueGame = delegate {
          PushToView(new Components.PerspectiveBalance.BalanceSecondModel {
            isShow = false
          });
          HyperlinkContext.OpenHyperlinks(ClojureObjectConverter.Get(data, Clj.Keyword("on-finish")));
        },
        nextGameModel = RoomCommDataBase.BuildNextGameModel(true, delegate (bool nextGame) {
          PushToView(new Components.PerspectiveBalance.BalanceSecondModel {
            isShow = false
          });
          HyperlinkContext.OpenHyperlinks(ClojureObjectConverter.Get(data, Clj.Keyword(nextGame ? "on-next-game" : "on-finish")));
        }, false, false),
        showReturnBtn = true,
        onReturn = delegate {
          // Unlike the other two actions, returning opens :on-exit-game without first publishing a
          // hidden model.
          HyperlinkContext.OpenHyperlinks(ClojureObjectConverter.Get(data, Clj.Keyword("on-exit-game")));
        },
        onShow = delegate {
          // The victory sound plays only when a seat marked as self exists and won; with no self
          // seat or a loss, the chip-drop sound plays.
          App.AudioManager.PlayOneShot((from p in players
                                        where p.seat.isSelf
                                        select p).FirstOrDefault<PlayerBalanceSecondModel>()?.isWon ?? false ? AudioTag.Effects_Victory_3 : AudioTag.Effects_Null_ChipDrop1, AudioSourceType.Effect_4);
        }
      };
      PushToView(viewModel);
    }

    public static void PushBalanceSimpleModel(this object context) {
      // Walks :design/showing-game, then :game-money-change, then :game-finish, takes the last
      // finish entry, and from its :users-change picks the entry whose username equals the current
      // user.
      object obj = ClojureObjectConverter.CastEnumerable(ClojureObjectConverter.Get(ClojureObjectConverter.CastEnumerable(ClojureObjectConverter.Get(ClojureObjectConverter.Get(ClojureObjectConverter.Get(context, Clj.Keyword("design", "showing-game")), Clj.Keyword("game-money-change")), Clj.Keyword("game-finish"))).LastOrDefault<object>(), Clj.Keyword("users-change"))).FirstOrDefault((object c) => ClojureObjectConverter.CastString(ClojureObjectConverter.Get(c, Clj.Keyword("username"))) == App.database.CurrentUsername);
      // No entry for the current user means nothing is published.
      if (obj == null) return;
      long multiple = ClojureObjectConverter.CastLong(ClojureObjectConverter.Get(obj, Clj.Keyword("score")), 0L);
      long num = ClojureObjectConverter.CastLong(ClojureObjectConverter.Get(obj, Clj.Keyword("real-delta")), 0L);
      // The :score value is shown as the multiple, and the user is a winner only when the real
      // delta is strictly positive.
      BalanceSimpleModel viewModel = new BalanceSimpleModel {
        unitName = "",
        multiple = new long?(multiple),
        moneyChange = new long?(num),
        isWinner = (num > 0L)
      };
      PushToView(viewModel);
    }

    public static object MakeEffectAfterGameFinishPerform(this object context, Action onReturn, Action onNextGame, Action onGameFinish = null) {
      // Both flags default to false when absent from the context.
      bool exitClicked = ClojureObjectConverter.CastBool(ClojureObjectConverter.Get(context, Clj.Keyword("exit-game-clicked")), false);
      bool nextClicked = ClojureObjectConverter.CastBool(ClojureObjectConverter.Get(context, Clj.Keyword("fast-next-game-clicked")), false);
      try {
        // Exit takes priority over next game, and next game over the plain finish action, so at
        // most one action runs; an exception from it is logged, not rethrown.
        if (exitClicked) onReturn?.Invoke();
        else if (nextClicked) onNextGame?.Invoke();
		else onGameFinish?.Invoke();
      } catch (Exception ex) { ExceptionContext.LogCljException(ex); }
      // When a click flag was set, returns an effect map whose :db-tx resets both flags to nil so
      // the same click is not handled again; otherwise returns null.
      return (exitClicked || nextClicked) ? Clj.Read("{:db-tx [[:db/assoc :exit-game-clicked nil][:db/assoc :fast-next-game-clicked nil]]}") : null;
    }
  }
}
