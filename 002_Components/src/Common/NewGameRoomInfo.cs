/*
 * Runs the room scene of a server game from events raised by the Clojure system. The constructor
 * subscribes handlers to game-flow and game-updated events, and Init pushes the waiting-room view
 * models. OnGameJoined records the join data and scene, sets the status to PlayingGame, pushes the
 * table views and starts an async seating task that waits for the intro animation.
 * OnGameShowFinish resets the status to Idle and empties the seats. Most view models go straight
 * to the global pubsub, but game-end and balance handling go through the queue delegate given to
 * the constructor, and Dispose sets Idle before dropping every subscription.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using clojure.lang;
using Components;
using Components.Avatar;
using Components.Cinematics;
using Components.DataCenter;
using Components.GamePropsStore.Scripts.Ctrler;
using Components.GameEntrance;
using Components.GlobalScene;
using Components.RoomStoredItems;
using Components.Topic;
using ActionTopic = Components.Topic.ActionTopic;
using Components.UI;
using Components.UI.Help;
using Components.UI.PlayerInfo;
using Components.User;
using Common.GameModel;
using GameBase;
using Nornerio.ClojureTool;
using Nornerio.CoreData.User;
using Home2;
using PokerGames.SDH.Room.View.SwitchByGameType;
using UnityEngine;
using UniRx;
using ViewComponents.Async;
using AppIntegrated;
using AppIntegrated.UIBridge;
using GameSetModel = Components.Table.Scripts.GameSetView.Model;

namespace Common
{
	public class NewGameRoomInfo : IDisposable
	{
		/// <summary>
		/// Queue delegate supplied by the owner; only OnGameEnd and OnGameFinishBalance route
		/// through it, wrapping their work in a QueueActionModel.
		/// </summary>
		private readonly Func<object, Task> _pushToViewQueue;
		/// <summary>
		/// Holds the event subscriptions and, after each join, one disposer for that join's seating
		/// task; all are released together in Dispose.
		/// </summary>
		private readonly CompositeDisposable _dispose;
		/// <summary>
		/// Field id of the previous joined game, starting as null; OnGameJoined compares it with
		/// Clj.Equiv to decide whether the intro treats the game as a field change.
		/// </summary>
		private object _lastFieldId;
		/// <summary>
		/// Number of players in the last joined game; OnGameShowFinish clears seats 1 up to this
		/// count minus one.
		/// </summary>
		private int _lastPlayerCount;

		/// <summary>
		/// Looked up again on each access; the as-cast yields null if the registered controller is
		/// of another type.
		/// </summary>
		private static GlobalSceneController GlobalScene => App.controllerHub.GetSceneController(SceneType.GlobalDefault) as GlobalSceneController;

		private static Task PushView(object viewModel)
		{
			return App.viewModelPubsub.Publish(viewModel);
		}

		private Task PushQueue(object viewModel)
		{
			return _pushToViewQueue(viewModel);
		}

		/// <summary>
		/// Three flow events (joined-but-no-start, expired, show-finish) share OnGameShowFinish.
		/// Init runs only after all listeners are registered.
		/// </summary>
		public NewGameRoomInfo(Func<object, Task> pushToViewQueue)
		{
			_pushToViewQueue = pushToViewQueue;
			_dispose = new CompositeDisposable
			{
				App.CljSystem.ListenEvent(Clj.Keyword("event-id", "game-updated"), OnCSDataUpdated),
				App.CljSystem.ListenEvent(Clj.Keyword("game-flow", "game-joined-and-scene-ready"), OnGameJoined),
				App.CljSystem.ListenEvent(Clj.Keyword("game-flow", "game-joined-but-no-start"), OnGameShowFinish),
				App.CljSystem.ListenEvent(Clj.Keyword("game-flow", "game-expired"), OnGameShowFinish),
				App.CljSystem.ListenEvent(Clj.Keyword("game-flow", "game-ready"), OnGameReady),
				App.CljSystem.ListenEvent(Clj.Keyword("game-flow", "sub-game-end"), OnSubGameEnd),
				App.CljSystem.ListenEvent(Clj.Keyword("game-flow", "game-end"), OnGameEnd),
				App.CljSystem.ListenEvent(Clj.Keyword("game-flow", "game-finish-balance"), OnGameFinishBalance),
				App.CljSystem.ListenEvent(Clj.Keyword("game-flow", "game-show-finish"), OnGameShowFinish),
			};
			Init();
		}

		/// <summary>
		/// Handles only the two money update types; a single delta is wrapped in a one-element
		/// array so both share one loop. Changes are applied in ascending timestamp order, so the
		/// newest accepted balance is written last.
		/// </summary>
		private void OnCSDataUpdated(object ctx, object e)
		{
			object[] changes;
			var updateType = ClojureObjectConverter.CastKeyword(e.Get(Clj.Keyword("update-type")))?.Name;
			switch (updateType)
			{
				case "game-money-change":
					changes = new[] { e.Get(Clj.Keyword("delta")) };
					break;
				case "game-money-changes":
					changes = e.Get(Clj.Keyword("delta")).CastEnumerable().ToArray();
					break;
				default:
					return;
			}

			var selfName = App.database.CurrentUsername;
			foreach (var (change, timestamp) in changes
				         .Select(moneyChange =>
				         {
					         var timestamp = ClojureObjectConverter.CastLong(moneyChange.Get(Clj.Keyword("timestamp")));
					         return (moneyChange, timestamp);
				         })
				         .OrderBy(t => t.Item2))
			{
				var scoreType = ClojureObjectConverter.CastKeyword(change.Get(Clj.Keyword("score-type")))?.Name;

				var selfChange = change.Get(Clj.Keyword("users-change"))
					.CastEnumerable().FirstOrDefault(uc => ClojureObjectConverter.CastString(uc.Get(Clj.Keyword("username"))) == selfName);

				var beforeBalance = ClojureObjectConverter.CastLong(selfChange.Get(Clj.Keyword("before-balance")));
				var realDelta = ClojureObjectConverter.CastLong(selfChange.Get(Clj.Keyword("real-delta")));
				var afterBalance = ClojureObjectConverter.CastLong(selfChange.Get(Clj.Keyword("after-balance")));
				var data = App.database.UserData;

				// A change older than the stored user info version must not overwrite the balance.
				// Example: timestamp 1000, version 1500 gives useOld true, so the balance is left
				// alone.
				var useOld = data.UserInfoVersion is { } && timestamp < data.UserInfoVersion;

				if (!useOld)
				{
					data.SetWuxingLocally(afterBalance);
				}

				// Game-finish score changes update the balance locally but skip the user info
				// refresh.
				if (!useOld && scoreType != "game-finish")
				{
					GlobalScene.userCtrler.RefreshUserInfo();
				}

				// Effects allow a 2000 grace margin beyond useOld. With version 1500, 1000 + 2000
				// = 3000 is not below it, so effects still play; with version 3500 they are
				// skipped.
				var useLate = data.UserInfoVersion is { } && timestamp + 2000 < data.UserInfoVersion;
				if (!useLate)
				{
					// An on-changed hyperlink payload takes precedence; the tax toast is shown
					// only when it is absent and the score type is common-tax.
					var onChanged = change.Get(Clj.Keyword("on-changed"));
					if (onChanged != null)
					{
						onChanged.OpenHyperlinks();
					}
					else if (scoreType == "common-tax")
					{
						PushView(new PokerGames.GD.TaxView.Model
						{
							show = true,
							text = string.Format("牌局消耗: {0}", realDelta),
							autoHide = 2.0f,
						});
					}
				}
			}
		}

		/// <summary>
		/// Status goes to Idle before disposal so a running seating task returns at its Idle check.
		/// </summary>
		public void Dispose()
		{
			App.database.CurrentGameStatus = GameStatus.Idle;
			_dispose.Dispose();
		}

		/// <summary>
		/// Chooses the field as the showing one, else the queued one only when exactly one is
		/// queued. With none, only the return button and BGM are set up.
		/// </summary>
		private void Init()
		{
			PushView(new ReturnModel(ReturnHome));
			App.AudioManager.PlayBGM();

			var ctx = App.CljSystem.Context;
			var showingFieldId = ctx.Get(Clj.Keyword("design", "showing-game-field-id"));
			var fieldId =
				showingFieldId
				?? (ctx.Get(Clj.Keyword("design", "queue-on-going")).CastEnumerable().ToArray() is { Length: 1 } data ? data[0] : null);
			if (fieldId == null)
			{
				return;
			}

			var field = ctx.Get(Clj.Keyword("design", "game-field-map")).Get(fieldId);
			var gameType = ClojureObjectConverter.CastKeyword(ctx.Get(Clj.Keyword("design", "showing-game-type")));
			var gameName = DataConverter.GetFieldName(field);
			var serverGameType = gameType.ToServerGameType();
			var gameTypeVal = serverGameType.ToGameType();
			var gameSign = serverGameType.ToGameSign();

			AppController.Instance.SetJoinGameData(gameSign, TGameServerBase.Convert(field), RoomType.NORMAL, false);
			
			App.dataUpdater.UpdateNowSceneData(new UserScene
			{
				SceneType = SceneType.RoomScene,
				GameType = gameTypeVal,
				ServerGameName = gameName
			});

			PushView(TableUtils.AppSeatModel);
			PushView(new GameIntroModel(GameIntroModel.State.Ready, false));
			PushView(RoomTrashTalk.BuildViewModel(false, Array.Empty<string>));

			var selfInfo = new PlayerModel(App.database.UserData) { status = PlayerModel.Status.Joined };
			PushView(selfInfo);
			PushView(new MyInfoView.Model { playerModel = selfInfo });
			App.GlobalSceneCtrler.userCtrler.InitExchangeCoinsView();
			App.GlobalSceneCtrler.userCtrler.InitRechargeViewInGame();
			PushView(HomePlayerEnterRoomView.Model.EnteredRoom);
			HostRoomViewController.SetMyRoomView(o => PushView(o));
			PushView(new RandomAnimPlayerModel
			{
				Category = RdAnimCategory.IdleInGame,
				ApplySeats = RandomAnimPlayerModel.Self
			});

			// 页面刚加载出来
			if (showingFieldId == null && DataConverter.GetFieldIsAutoQueue(field))
			{
				// Auto-queue starts only when no field was showing, that is, when the room was
				// entered from a single queued field marked auto-queue.
				GameEntranceCtrler.ContinueQueue("Auto");
			}
		}

		/// <summary>
		/// Returns null after a normal join; when no game id is showing it falls back to
		/// OnGameShowFinish and returns that result.
		/// </summary>
		private object OnGameJoined(object context, object e)
		{
			var gameId = context.Get(Clj.Keyword("design", "showing-game-id"));
			if (gameId == null) return OnGameShowFinish(context, e);

			var fieldId = context.Get(Clj.Keyword("design", "showing-game-field-id"));
			var field = context.Get(Clj.Keyword("design", "game-field-map")).Get(fieldId);
			var gameType = ClojureObjectConverter.CastKeyword(context.Get(Clj.Keyword("design", "showing-game-type")));
			var gameName = DataConverter.GetFieldName(field);
			var baseBet = DataConverter.GetFieldBetCount(field);
			var serverGameType = gameType.ToServerGameType();
			var gameTypeVal = serverGameType.ToGameType();
			var gameSign = serverGameType.ToGameSign();
			var players = context.Get(Clj.Keyword("design", "showing-game-players")).CastEnumerable().Cast<string>().ToArray();

			AppController.Instance.SetJoinGameData(gameSign, TGameServerBase.Convert(field), RoomType.NORMAL, false);

			App.dataUpdater.UpdateNowSceneData(new UserScene
			{
				SceneType = SceneType.RoomScene,
				GameType = gameTypeVal,
				ServerGameName = gameName
			});
			App.database.CurrentGameStatus = GameStatus.PlayingGame;
			App.Topics.Publish(new StartServerGameTopic());
			PushView(new GameSetModel { GameType = gameTypeVal });
			// The table label uses the field's name-on-table, or otherwise the field name and base
			// bet, such as "name 100".
			PushView(new RoomInfoViewModel(field?.Get(Clj.Keyword("field", "name-on-table")).CastString()
			                               ?? string.Format("{0} {1}", gameName, baseBet),
				RoomInfoPosition.TABLE));
			PushView(GameHelpToolBarView.ModelFromField(field));
			PushView(new SwitchByGameTypeModel { GameType = gameTypeVal });
			PushView(TableUtils.AppSeatModel);
			// changeField is true on the first join and whenever the field id differs from the
			// last one; it is passed to the intro and as hideHonor to the seating task.
			var changeField = !Clj.Equiv(fieldId, _lastFieldId); 
			_lastFieldId = fieldId;
			// The seating task awaits this intro task, so players are seated only after the intro
			// push completes.
			var gameIntroTask = PushView(GameIntroModel.Play(changeField));
			PushView(HomePlayerEnterRoomView.Model.EnteredRoom);

			// 待玩家入场
			PushView(new PlayerModel(0, App.database.UserData, PlayerModel.Status.Joined, UserAndAliasNameView.Mode.Default)
			{
				hideJoinedEffect = true,
			});
			PushView(new AvatarCloseupModel { canSeeCloseup = true});
			GlobalScene.userCtrler.InitRechargeViewInGame();
			PushView(new MyInfoView.Model { reset = true });
			PushView(new RandomAnimPlayerModel { Reset = true });
			App.audioPlayer.SetAudioSourceVolume(Components.Audio.AudioSourceType.Bgm, 0.7f);
			App.AudioManager.PlayBGM();
			PushView(RoomTrashTalk.BuildViewModel(true, () => players));
			PushView(new ReturnModel(ReturnHome, false));
			// Stored so a later show-finish knows how many opponent seats to clear.
			_lastPlayerCount = players.Length;
			// Seating runs asynchronously; disposing this controller sets the status to Idle,
			// which stops it at its status check. The task itself is only disposed once finished.
			var syncPlayersAndHostRoom = SyncPlayersAndHostRoom(players, gameIntroTask, gameTypeVal, gameId.ToString(), changeField);
			_dispose.Add(Disposable.Create(() =>
			{
				if (syncPlayersAndHostRoom.IsCompleted) syncPlayersAndHostRoom.Dispose();
			}));
			GameEntranceCtrler.HideFieldViews();

			return null;
		}

		/// <summary>
		/// Syncs stored user info, logging and continuing on failure, and measures only that sync
		/// time as pastTime for the host view. After the intro, it seats each player, sets halos
		/// and host view, then preloads voices.
		/// </summary>
		private static async Task SyncPlayersAndHostRoom(string[] players, Task gameIntroTask, GameType gameType, string gameId, bool hideHonor)
		{
			var startTime = DateTime.Now;
			try
			{
				await App.dataUpdater.SyncUsersStoredInfoAsync(players);
			}
			catch (Exception e)
			{
				DebugWrapper.LogError(e);
			}

			var pastTime = DateTime.Now - startTime;
			await gameIntroTask;

			if (App.database.CurrentGameStatus == GameStatus.Idle)
			{
				return;
			}

			// Players missing from UserInfos get a placeholder UserData with a local balance of 0
			// so seating still proceeds.
			var currentGamePlayers = players.Select(u => App.database.UserInfos[u] ?? new UserData(u).SetWuxingLocally(0)).ToArray();
			var currentUsersInfo = currentGamePlayers.Select(u => u.UserInfo).ToArray();
			// The Clojure function maps players and the current user to vectors whose element 0 is
			// the view index, element 1 the index into players, and element 2 the username.
			var playerViewIdxes = App.CljSystem.Context
				.Get(Clj.Keyword("design", "f-game-player-view-indexes"))
				.CastFn()
				.invoke(players, App.database.CurrentUsername)
				.CastEnumerable().Cast<IPersistentVector>().ToArray();
			foreach (var idx in playerViewIdxes)
			{
				var viewIdx = ClojureObjectConverter.CastInt(idx.nth(0));
				var playerIdx = ClojureObjectConverter.CastInt(idx.nth(1));
				var info = currentGamePlayers[playerIdx];
				var name = info.UserInfo.nickName;
				// Alias-by-username mode is chosen when another seated player has the same
				// non-null nickname.
				var mode = name != null && currentGamePlayers.Where((u, j) => playerIdx != j && u?.UserInfo?.nickName == name).Any()
					? UserAndAliasNameView.Mode.AliasByUsername
					: UserAndAliasNameView.Mode.Default;
				// Each push is awaited, so seats fill one at a time in the order the Clojure
				// function returned.
				await PushView(new PlayerModel(viewIdx, info, PlayerModel.Status.Joined, mode)
				{
					gameType = gameType
				});
			}

			RandomAnimPlayerModel.RecordPlayersJoinBeforeClever(players);
			RandomAnimPlayerModel.RecordPlayersJoinBeforeGame(players);

			HaloController.RefreshHalosAfterGameStart(currentUsersInfo, o => PushView(o));
			// The seat type for a username is the view index of the vector whose element 2 matches
			// that name.
			HostRoomViewController.SetHostView(currentUsersInfo, o => PushView(o),
				name => (TSeatType)ClojureObjectConverter.CastInt(playerViewIdxes.First(o => ClojureObjectConverter.CastString(o.nth(2)) == name).nth(0)),
				pastTime,
				gameId,
				false,
				hideHonor
			);

			// 使用vocieResource标识符去重加载语音资源
			var voiceIdentifiers = currentGamePlayers.Select(u =>
			{
				// Voices are keyed by sex tag and region id; Distinct loads each pair once even
				// when several players share it.
				var voiceInfo = new TGameRoomCharacter { m_Name = u.Username }.VoiceInfo;
				return (VoiceResourceManager.ToSexTag(voiceInfo.sex), voiceInfo.region.regionID);
			}).Distinct();
			// 每个语音资源加载之间隔开0.1s，防止过分卡一帧
			foreach (var (sexTag, regionId) in voiceIdentifiers)
			{
				await new WaitForSeconds(0.1f);
				VoiceResourceManager.PreloadVoiceResource(sexTag, regionId);
			}
		}

		private void OnGameReady(object context, object e)
		{
		}
		private void OnSubGameEnd(object context, object e)
		{
		}
		/// <summary>
		/// Post sets ShowBalance, hides closeups and trash talk, and re-dispatches game-end as a
		/// view event; it runs when the queue reaches it.
		/// </summary>
		private void OnGameEnd(object context, object e)
		{
			void Post()
			{
				App.database.CurrentGameStatus = GameStatus.ShowBalance;
				PushView(new AvatarCloseupModel { canSeeCloseup = false });
				PushView(RoomTrashTalk.BuildViewModel(false, null));
				App.CljSystem.Dispatch(Clj.Map(Clj.Keyword("event-id"), Clj.Keyword("view-event", "game-end")));
			}
			PushQueue(new QueueActionModel(0, Post));
		}
		/// <summary>
		/// Re-dispatches the balance event as a view event through the same queue.
		/// </summary>
		private void OnGameFinishBalance(object context, object e)
		{
			void Post()
			{
				App.CljSystem.Dispatch(Clj.Map(Clj.Keyword("event-id"), Clj.Keyword("view-event", "game-finish-balance")));
			}

			PushQueue(new QueueActionModel(0, Post));
		}
		/// <summary>
		/// Returns the effect built by MakeEffectAfterGameFinishPerform, given ReturnHome and a
		/// quick-next-game action that publishes a click topic, resumes queueing and pushes a
		/// simple balance model.
		/// </summary>
		private object OnGameShowFinish(object context, object e)
		{
			App.database.CurrentGameStatus = GameStatus.Idle;
			App.Topics.Publish(new EndServerGameTopic());
			PushView(new GameIntroModel(GameIntroModel.State.Ready, false));

			// 待玩家入场
			PushView(new MyInfoView.Model
			{
				playerModel = new PlayerModel(0, App.database.UserData, PlayerModel.Status.Joined, UserAndAliasNameView.Mode.Default)
			});
			// Seat 0 is the current user, already reset above, so clearing starts at 1.
			for (var i = 1; i < _lastPlayerCount; i++)
			{
				PushView(new PlayerModel(i, UserData.UnknownUser, PlayerModel.Status.Quitted, UserAndAliasNameView.Mode.Default));
			}

			PushView(new RandomAnimPlayerModel
			{
				Category = RdAnimCategory.IdleInGame,
				ApplySeats = RandomAnimPlayerModel.Self
			});
			HostRoomViewController.SetMyRoomView(o => PushView(o));
			PushView(new ReturnModel(ReturnHome));
			return context.MakeEffectAfterGameFinishPerform(ReturnHome,
				() =>
				{
					App.Topics.Publish(
						ExtendGlobalDataCenter.BuildActionClickTopic(App.database, ActionTopic.ClickId.ClickQuickNextGame, null));
					GameEntranceCtrler.ContinueQueue("QuickNextGame");
					context.PushBalanceSimpleModel();
				});
		}

		/// <summary>
		/// Shared return action for every ReturnModel pushed here and for the finish effect.
		/// </summary>
		private static void ReturnHome()
		{
			AppController.Instance.LoadServerScene();
		}
	}
}
