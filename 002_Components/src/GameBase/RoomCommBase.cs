/*
 * Converts room-server protocol lines into typed client messages, and sends client requests back
 * for a room session built on CommBase. Incoming lines reach handlers registered on m_Dispatcher
 * in registerMsgProcs, or through RegisterResponseProc for attribute-tagged response types. Each
 * handler reads fields by position from the string list and pushes a message onto m_receiverQueue,
 * which the upper layer reads. On each update call the dispatcher is drained, the heartbeat is
 * reset and the delay counter is fed for every dispatched message. sendData records each outgoing
 * header in that same counter. initCommData must run first so that listeners get their data and,
 * when m_IsNeedNet is set, the heartbeat and delay counter exist.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using static Components.Chat.Responses;
using Components.GameLib.GameEngine.Network;
using NetCommon;
using UniRx;
using DebugLog.Extensions;
using GameData.Protocols;
using nornerio.game;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace GameBase
{
	/// <summary>
	/// 棋牌/麻将/保险柜 网络通讯基础类
	/// </summary>
	public partial class RoomCommBase : CommBase
	{
		/// <summary>
		/// Filled by addListener. Each listener gets registerMsgProcs and setCommData calls, so a
		/// listener added after those calls misses them.
		/// </summary>
		protected List<IRoomComListener> m_Listeners = new List<IRoomComListener>();
		/// <summary>
		/// 被动接受的msg消息队列(来自服务器)
		/// </summary>
		protected IWritableEventQueue m_receiverQueue;

		/// <summary>
		/// Null until initCommData or restart runs with m_IsNeedNet set. Errors and game balance
		/// set isSleep, restart clears it, and closeComm disposes the heartbeat and sets this field
		/// back to null.
		/// </summary>
		protected HeartBeat m_heartBeat;

		//记录服务器响应请求
		private Dictionary<string,Type> _msgProcTypeMap = new Dictionary<string, Type>();
		//介面RoomCommBase实作
		public virtual void setCommEventReceiver(IWritableEventQueue receiver)
		{
			// A null receiver is allowed; every later push is then dropped and PushMsg returns
			// false.
			m_receiverQueue = receiver;
		}

		/// <summary>
		/// The queue this object reads client requests from; setClientEventSource keeps its
		/// registration in step with this field.
		/// </summary>
		protected IReadableEventQueue m_clientRequestQueue;
		//介面RoomCommBase实作
		public virtual void setClientEventSource(IReadableEventQueue eventQueue)
		{
			if (m_clientRequestQueue != null) 
			{
				// Unregister from the previous source first, so this object stays registered with
				// at most the current queue.
				m_clientRequestQueue.Unregister(this);
			}
			
			m_clientRequestQueue = eventQueue;

			if (m_clientRequestQueue != null) 
			{
				// Passing null clears the source and leaves this object unregistered.
				m_clientRequestQueue.Register(this);
			}
		}

		protected bool PushMsg(object msg)
		{
			// Returns false when there is no receiver; otherwise it returns whatever the queue's
			// own PushMsg returns.
			return m_receiverQueue!=null && m_receiverQueue.PushMsg(msg);
		}

		/// <summary>
		/// 处理错误和通讯超时，无须检测主协议信息（如游戏ID，房间名称）;
		/// 收到“错误信息”、“通讯超时”处理相同
		/// </summary>
		/// <param name="err">错误信息</param>
		/// <param name="canReconnect">是否可以重连房间</param>
		/// <param name="netState">当前网络状态</param>
		protected void processErr(string err,bool canReconnect = false,TNetState? netState = null)
		{
			if (m_receiverQueue != null) 
			{
				// Server errors, timeouts and network-state failures all arrive here. They differ
				// only in the reconnect flag and the optional net state.
				m_receiverQueue.PushMsg(new TRoomErrorMsg(){ NetState = netState, Error = err, IsReconnectable = canReconnect});
			}

			if (m_heartBeat != null)
			{
				// Puts the heartbeat to sleep after an error; restart is what sets isSleep back to
				// false.
				m_heartBeat.isSleep = true;
			}
		}

		/// <summary>
		/// 处理更新个人信息指令
		/// </summary>
		/// <param name="baseChr"></param>
		protected void updatePlayerInfo(GameUserInfoMsg baseChr)
		{
			if (m_receiverQueue != null) 
			{
				m_receiverQueue.PushMsg(new TUpdatePlayerBaseInfoMsg(){ Character = baseChr});
            }
		}

		protected void didReceiveNotEnoughMoney(List<string> strList,long receivedTimeTicks)
		{
			var tip = new TGuideMessage();
			tip.reset();
			tip.type = TGuideMessageType.gmRechargeGuide;
			// The guide text is at index 1; a list shorter than two entries throws here.
			tip.message = strList[1];
			PushMsg(tip);
		}

		protected void didReceiveGameID(List<string> strList,long receivedTimeTicks)
		{
			// Fields are positional; the game id is at index 2.
			var msg = new TGameIdMsg{gameId =strList[2]};
			PushMsg(msg);
		}

		protected void didReceiveChangeRoom(List<string> strList,long receivedTimeTicks)
		{
			// int.Parse throws on a non-numeric seat, and the message is then never pushed.
			var msg = new TChangeRoomMsg{RoomName = strList[2], SeatIndex =int.Parse(strList[3])};
			PushMsg(msg);
		}

		protected void didReceivePlayerMoney(List<string> strList,long receivedTimeTicks)
		{
			var msg = new TPlayerMoneyChangeMsg{userName = strList[2], newValue = long.Parse(strList[3])};
			PushMsg(msg);
		}

		protected virtual void didReceivePlayerJoinedRoom(List<string> strList,long receivedTimeTicks)
		{
			// Fields 1 to 4 are room name, user name, seat and ready flag, in that order.
			var msg = new TPlayerJoinRoomMsg
			{
				roomName = strList[1],
				userName = strList[2],
				seatIndex = int.Parse(strList[3]),
				isReady = strList[4].strToBool()
			};
			PushMsg(msg);
		}

		protected void didReceivePlayerExitRoom(List<string> strList,long receivedTimeTicks)
		{
			// The seat of the leaving player is at index 2.
			int seat = int.Parse(strList[2]);

			var msg = new TPlayerExitRoomMsg{SeatIndex = seat};
			PushMsg(msg);
		}

		protected void didReceivePlayerChat(List<string> strList,long receivedTimeTicks)
		{
			// Field mapping for ChatInRoom is done by CommHelper.Parse rather than by index here.
			var msg = CommHelper.Parse<ChatInRoom>(strList, receivedTimeTicks);
			PushMsg(msg);
		}

		protected void didReceiveWaitingToStartGame(List<string> strList,long receivedTimeTicks)
		{
			if (m_receiverQueue != null)
			{
				var force = strList[2].strToBool();
				var waitTime = int.Parse(strList[3]);
				
				// 倒计时剩余时间 = 原倒计时时间 - 已经过时间
				var realWaitingTime = waitTime;
				// receivedTimeTicks is compared with DateTime.Now ticks, so it must come from the
				// same clock.
				var now = DateTime.Now;
				// Subtracts the time spent in the queue from the countdown. With waitTime 10000 ms
				// and a message received 300 ms ago, the gap is 3,000,000 ticks, which gives 300
				// ms and a countdown of 9700. If the elapsed time is greater than waitTime, the
				// result is clamped to 0 below.
				realWaitingTime = waitTime - (int)(now.Ticks - receivedTimeTicks).ticksRoundToMilliseconds();
				if (realWaitingTime < 0)
				{
					realWaitingTime = 0;
				}
				
				
				
				var msg = new TWaitingGameStartMsg
				{
					MustCountdown = force,
					CountdownTimeMs = realWaitingTime
				};
				PushMsg(msg);
			}
		}

		protected void didReceivePlayerReady(List<string> strList,long receivedTimeTicks)
		{
			int seatIndex = int.Parse(strList[2]);
			// The ready player's seat is at index 2.
			var msg = new TPlayerReadyMsg{SeatIndex = seatIndex};
			PushMsg(msg);
		}

		protected void didReceiveGuideMessage(List<string> strList,long receivedTimeTicks)
		{
			// Parsing is shared with CommBase; the result is pushed only when a receiver exists.
			var msg = CommBase.parseGuideMessage(strList);
			if (m_receiverQueue != null) 
			{
				m_receiverQueue.PushMsg(msg);
			}
        }

		protected void didReceivePlayerChangeSeat(List<string> strList,long receivedTimeTicks)
		{
			// The old seat is at index 2 and the new seat at index 3.
			int oldSeat = int.Parse(strList[2]);
			int newSeat = int.Parse(strList[3]);

			var msg = new TChangeSeatMsg{oldSeatIndex =  oldSeat, newSeatIndex = newSeat};
			PushMsg(msg);
		}

		protected virtual void didReceivePlayerUpgrade(List<string> strList,long receivedTimeTicks) 
		{
			// TGrade is filled field by field without new, which compiles only because it is a
			// value type. Experience values are at indexes 3 and 4, and the grade is at index 5.
			TGrade grade;
			grade.curExp = ulong.Parse(strList[3]);
			grade.upgradeExp = ulong.Parse(strList[4]);
			grade.grade = int.Parse(strList[5]);
			var msg = new TPlayerUpgradeMsg{newGrade = grade, userName = strList[2]};
			PushMsg(msg);
		}

		protected void didReceiveGameHistory(List<string> strList,long receivedTimeTicks)
		{
			// A case-insensitive "Start" at index 1 means history is on; any other value turns it
			// off.
			bool isInHistory = SysImport.strIsEqualIgnoreCase(strList[1], "Start");
			if (m_receiverQueue != null)
			{
				m_receiverQueue.PushMsg(new TGameHistoryMsg{IsInHistory = isInHistory});
			}
        }
        
		protected void didReceiveActivePlayer(List<string> strList,long receivedTimeTicks)
		{
			if (m_receiverQueue != null)
			{
				m_receiverQueue.PushMsg(new TUpdateActivePlayerMsg{SeatIndex = int.Parse(strList[2])});
			}
        }

		protected void didReceivePlayerRunaway(List<string> strList,long receivedTimeTicks)
		{
			int seatIndex = int.Parse(strList[2]);
			// The state arrives as an integer and is cast straight to the enum.
			num4game.TUserState state = (num4game.TUserState)int.Parse(strList[3]);

			if (m_receiverQueue != null)
				m_receiverQueue.PushMsg(new TPlayerRunawayMsg { SeatIndex = seatIndex, State =  state});
		}

		protected void didReceivePlayerComeback(List<string> strList,long receivedTimeTicks)
		{
			if (m_receiverQueue != null)
			{
				// The user name is at index 2 and the seat at index 3, the reverse of the order
				// the message lists them in.
				m_receiverQueue.PushMsg(new TPlayerComebackMsg{SeatIndex =  int.Parse(strList[3]), UserName =  strList[2]});
			}
		}

		//游戏开始
		protected virtual void didReceiveGameStarted(List<string> strList,long receivedTimeTicks)
		{
			if (m_receiverQueue != null) 
			{
				// Fields 2 to 5 are the maker seat and three millisecond time limits.
				var msg = new TGameStartMsg {
					MakerSeatIdx = int.Parse(strList[2]), 
					MsMaxBetTime = int.Parse(strList[3]), 
					MsMaxPlayingCardTime = int.Parse(strList[4]),
					MsOverTime = int.Parse(strList[5])
				};
				
				// 处理好友对战的相关内容
				if (strList.Count > 6)
				{
					// The optional seventh field holds friend-game data as key=value pairs joined
					// by '&'. For example, "round=2&max-round=8&is-friend-game=true" sets Round to
					// 2, MaxRound to 8 and IsFriendGame to true.
					var extentInfoListStr = strList[6];
					var strs = extentInfoListStr.Split('&');
					foreach (var str in strs)
					{
						var kv = str.Split('=');
						// Pairs without '=' are skipped, and keys not listed below are ignored.
						if (kv.Length < 2)
						{
							continue;
						}

						switch (kv[0])
						{
							case "round":
								msg.Round = int.Parse(kv[1]);
								break;
							case "max-round":
								msg.MaxRound = int.Parse(kv[1]);
								break;
							case "is-friend-game":
								// bool.Parse accepts only "true" or "false" in any case; any other
								// value throws and aborts the whole message.
								msg.IsFriendGame = bool.Parse(kv[1]);
								break;
						}
					}
				}
				
				m_receiverQueue.PushMsg(msg);
			}
		}

		/// <summary>
		/// 当前牌局，玩家赢取的金币
		/// 玩家赢取的金币（全部玩家）
		/// </summary>
		protected virtual void didReceiveWinMoneyInfos(List<string> strList,long receivedTimeTicks)
		{
			// Every field from index 2 on is one amount. With five fields [h, x, 100, -50, 0], the
			// array is [100, -50, 0].
			var money = new long[(strList.Count - 2)];
			for(int i = 2 ; i < strList.Count ; i ++)
			{
				money[i - 2] = long.Parse(strList[i]);
			}

			PushMsg(new TGameWinMoneyInfoMsg {moneyInfos = money});
		}

		protected void didReceiveGameBalance(List<string> strList,long receivedTimeTicks)
		{
			retainSuperBlockCount();
			// A finished round puts the heartbeat to sleep until restart.
			if (m_heartBeat != null)
			{
				m_heartBeat.isSleep=true;
			}
			if (m_receiverQueue != null)
			{
				m_receiverQueue.PushMsg(new TGameBalanceMsg());
			}
            
			// 这条消息带过来可能会有解析错误的情况
			try
			{
				// Runs after the balance message is already queued, so a failing reset is only
				// logged and does not affect that message.
				m_DelayCounter?.Reset();
			}
			catch (Exception e)
			{
				DebugWrapper.LogException(e);
			}
		}

		protected virtual void didReceiveCountdown(List<string> strList,long receivedTimeTicks)
		{
			var listLen = strList.Count;
			// At least the header, field 1 and the player count are required.
			if(listLen < 3)
			{
				LogInvalidMsg(strList);
				return;
			}

			// Each player takes three fields after the count. A count of 2 needs at least 9
			// fields: the players sit at indexes 3 to 5 and 6 to 8.
			int needUpdatedPlayersNum = int.Parse(strList[2]);
			// 每个玩家需要用3个参数描述，所以参数数量必须能覆盖这些参数
			if (listLen < 3 + 3 * needUpdatedPlayersNum)
			{
				LogInvalidMsg(strList);
				return;
			}

			TUpdatePlayerCountdownMsg[] updateInfo = new TUpdatePlayerCountdownMsg[needUpdatedPlayersNum];

			for (int i = 0; i < needUpdatedPlayersNum; i++)
			{
				// For player i, the seat, countdown and time-bank flag are at 3+3i, 4+3i and 5+3i.
				int baseIndex = i * 3;
				updateInfo[i] = new TUpdatePlayerCountdownMsg
				{
					SeatIndex = int.Parse(strList[3 + baseIndex]),
					CountdownTimeMs = int.Parse(strList[4 + baseIndex]),
					UsedBank = strList[5 + baseIndex].strToBool()
				};

			}

			// All players' countdowns are pushed together as one message.
			PushMsg(new TUpdateAllPlayerCountdownMsg{Countdowns = updateInfo});
		}

		protected void LogInvalidMsg(List<string> strList)
		{
			// Logs the raw fields together with the current game sign, to help trace which game
			// sent a malformed message.
			Debug.LogErrorFormat("Invalid msg [{0}] in {1}", strList.printArray(","), TOnlineGameInfos.instance().gameSign);
		}

		// 当代领的状态发生改变
		protected void didReceiveDelegate(List<string> strList,long receivedTimeTicks)
		{
			int seat = int.Parse(strList[2]);
			// Field 3 holds the new delegate state for the seat at index 2.
			bool isDelegate = strList[3].strToBool();
			if (m_receiverQueue != null) {
				m_receiverQueue.PushMsg (new TPlayerDelegateMsg{ SeatIndex = seat, IsDelegate = isDelegate });
			}
		}

		/// <summary>
		/// 接收到绑定宝箱信息
		/// </summary>
		/// <param name="strList">消息体小数据，具体为 绑定宝箱可以获得的金币数 + 服务端消息体 </param>
		protected void didReceiveBindingReturnGoldInfo(List<string> strList,long receivedTimeTicks)
		{
			if (m_receiverQueue != null)
			{
				var info = new TBindingReturnGoldInfo();
				// Clear resets the struct; TryParse then leaves currentReturnGold at 0 if index 2
				// is not a number.
				info.Clear();
				long.TryParse(strList[2], out info.currentReturnGold);
				info.message = strList[3];
				m_receiverQueue.PushMsg(info);
			}
		}

		/// <summary>
		/// 最新的延时
		/// </summary>
		/// <param name="strList"></param>
		/// <param name="receivedTimeTicks"></param>
		protected void didReceiveApplyDelay(List<string> strList,long receivedTimeTicks)
		{
		}

		protected virtual void didReceiveRefreshUserBaseInfo(List<string> strList,long receivedTimeTicks)
		{
			var newUser = new GameUserInfoMsg();
			// Fills a fresh GameUserInfoMsg from the fields, then forwards it through
			// updatePlayerInfo.
			analyzePlayerBaseInfo(ref newUser, strList);
			updatePlayerInfo(newUser);
		}

		protected void didReceiveConsortiaInfo(List<string> strList,long receiveTimeTicks)
		{
			if (m_receiverQueue != null)
			{
				// The user name is at index 1 here, while most other handlers read it from index
				// 2.
				m_receiverQueue.PushMsg(new TUpdatePlayerConsortiaMsg{userName = strList[1],
                    ConsortiaInfo = new TConsortiaInfo{Name = strList[2], Level = int.Parse(strList[3]), Prestige =  int.Parse(strList[4])}});
			}
		}

		protected void didReceiveErrorFromServer(List<string> strList, long receivedTimeTicks)
		{
			// Uses the text that strListToString builds from index 1 onward as the error; the
			// error is not reconnectable.
			processErr(strList.strListToString(1,""));
		}

		protected void didReceiveTotalOperationTime(List<string> strList, long receivedTimeTicks)
		{
			var msg = new TUpdateTotalOperationTimeMsg{TotalOperationTime = int.Parse(strList[1])};
			PushMsg(msg);
		}

		protected void didReceiveRemainOperationTime(List<string> strList, long receivedTimeTicks)
		{
			var now = DateTime.Now;
			// Uses the same compensation as the start countdown. A remaining time of 5000 ms with
			// 200 ms spent in the queue gives 4800, and the result is clamped at 0.
			int remainingMs = int.Parse(strList[2]) - (int)(now.Ticks - receivedTimeTicks).ticksRoundToMilliseconds();
			if (remainingMs < 0)
			{
				remainingMs = 0;
			}
			
			if (m_receiverQueue != null)
			{
				var needEffect = strList[3].strToBool();
				var msg = new TUpdateRemainOperationTimeMsg{SeatIndex = int.Parse(strList[1]),
					RemainTimeMs = remainingMs, NeedEffect = needEffect};
				m_receiverQueue.PushMsg(msg);
			}
		}

		protected void didRefreshMyQueueInfo(List<string> strList, long receivedTimeTicks)
		{
			if (m_receiverQueue != null)
			{
				// RoomLevel falls back to 0 when field 2 is absent.
				var msg = new TUpdateSelfQueueMsg
				{
					IsQueue = strList[1].strToBool(),
					RoomLevel = (uint) (strList.Count >= 3 ? uint.Parse(strList[2]) : 0)
				};
				m_receiverQueue.PushMsg(msg);
			}
		}
		
		protected void didReceiveGameTax(List<string> strList, long receivedTimeTicks)
		{
			// The tax is at index 1; int.Parse throws on non-numeric input.
			PushMsg(new TGameTaxMsg
			{
				Tax = int.Parse(strList[1])
			});
		}
		
		private void didReceiveHyperlink(List<string> strList, long receiveTimeTicks)
		{
			// All field handling is done inside GameMsgWithHyperlink.Parse.
			PushMsg(GameMsgWithHyperlink.Parse(strList));
		}
        /// <summary>
        /// 消息超时的回调
        /// </summary>
        /// <param name="msgId">发送超时消费的id标识</param>
        protected void didReceiveTimeOut(string msgId)
		{
			// A request timeout is reported as a reconnectable error with no net state.
			processErr(GameMsgBase.csTimeOut, true);
		}

		public override void didReceiveNetState(TNetStateInfo netStateInfo)
		{
			TextLog.writeLine (TLogType.ltWarning, "RoomCommBase.didReceiveNetState:" 
				+ netStateInfo.state.ToString ());
			// None and Connected are ignored; every other state becomes a reconnectable error that
			// carries the state.
			switch (netStateInfo.state) 
			{
			case TNetState.nsNone:
				break;
			case TNetState.nsConnected:
				break;
			default:
				processErr (netStateInfo.info,true,netStateInfo.state);
				break;
			}
        }
        protected override void registerMsgProcs()
		{
			// Nothing is registered when there is no dispatcher.
			if (m_Dispatcher != null)
			{
				// Three handlers below use this ch1 local; the rest use chDefault.
				TChannel channelDefault = TChannel.ch1;
				// Listener handlers are registered before the base handlers.
				foreach (var listener in m_Listeners)
				{
					listener.registerMsgProcs(m_Dispatcher);
				}
				
				m_Dispatcher.registerMsgProc("<sh_Guide_Msg>", new TMessageProc(didReceiveGuideMessage), TChannel.chDefault);
				m_Dispatcher.registerMsgProc("<sh_Consortia_Info>", new TMessageProc(didReceiveConsortiaInfo), TChannel.chDefault);
				m_Dispatcher.registerMsgProc("<sh_NotEnough_Money>", new TMessageProc(didReceiveNotEnoughMoney), TChannel.chDefault);
				m_Dispatcher.registerMsgProc("<sh_UI>", new TMessageProc(didReceiveRefreshUserBaseInfo), TChannel.chDefault);
				m_Dispatcher.registerMsgProc("<s_Delay>", new TMessageProc(didReceiveApplyDelay), channelDefault);
				//received <sg_TimeBank_Total rooid, userCount, $roomInfo> set total operation time
				m_Dispatcher.registerMsgProc("<sg_TimeBank_Total>", new TMessageProc(didReceiveTotalOperationTime), TChannel.chDefault);
				//received <sg_TimeBank_Cur rooid, userCount $roomInfo> set remain operation Time
				m_Dispatcher.registerMsgProc("<sg_TimeBank_Cur>", new TMessageProc(didReceiveRemainOperationTime), TChannel.chDefault);
				//错误信息
				m_Dispatcher.registerMsgProc("<s_Error>", new TMessageProc(didReceiveErrorFromServer), TChannel.chDefault);
				//接收游戏ID
				m_Dispatcher.registerMsgProc("<sg_QiJu_ID>", new TMessageProc(didReceiveGameID), TChannel.chDefault);
				//received dest room
				m_Dispatcher.registerMsgProc("<sg_Swap_Room>", new TMessageProc(didReceiveChangeRoom), TChannel.chDefault);
				//接收到游戏币变化信息
				m_Dispatcher.registerMsgProc("<sg_Player_Money>", new TMessageProc(didReceivePlayerMoney), TChannel.chDefault);
				//接收进入房间消息
				m_Dispatcher.registerMsgProc("<sg_Qiju_Join>", new TMessageProc(didReceivePlayerJoinedRoom), TChannel.chDefault);
				//接收退出房间消息
				m_Dispatcher.registerMsgProc("<sg_Qiju_PlayerOut>", new TMessageProc(didReceivePlayerExitRoom), TChannel.chDefault);
				//聊天
				m_Dispatcher.registerMsgProc("<sg_Chat>", new TMessageProc(didReceivePlayerChat), channelDefault);
				//接收到 sg_Qiju_WaitStart
				m_Dispatcher.registerMsgProc("<sg_Qiju_WaitStart>", new TMessageProc(didReceiveWaitingToStartGame), TChannel.chDefault);
				//接收开始状态
				m_Dispatcher.registerMsgProc("<sg_Qiju_Start>", new TMessageProc(didReceivePlayerReady), TChannel.chDefault);

				//接收位置变换消息
				m_Dispatcher.registerMsgProc("<sg_Exch_Seat>", new TMessageProc(didReceivePlayerChangeSeat), TChannel.chDefault);
				//玩家账号的等级发生改变
				m_Dispatcher.registerMsgProc("<sg_GradeChange>", new TMessageProc(didReceivePlayerUpgrade), TChannel.chDefault);
				//received game history
				m_Dispatcher.registerMsgProc("<sg_Pai_Pu>", new TMessageProc(didReceiveGameHistory), TChannel.chDefault);
				//当前行动的玩家
				m_Dispatcher.registerMsgProc("<sg_Hit_ActivePlayer>", new TMessageProc(didReceiveActivePlayer), TChannel.chDefault);
				//is runaway
				m_Dispatcher.registerMsgProc("<sg_Runaway>", new TMessageProc(didReceivePlayerRunaway), TChannel.chDefault);
				//is comeback
				m_Dispatcher.registerMsgProc("<sg_Return>", new TMessageProc(didReceivePlayerComeback), TChannel.chDefault);
				//received game start
				m_Dispatcher.registerMsgProc("<sg_Begin_Play>", new TMessageProc(didReceiveGameStarted), TChannel.chDefault);
				//当前牌局，玩家赢取的金币
				m_Dispatcher.registerMsgProc("<sg_Win_MoneyChange>", new TMessageProc(didReceiveWinMoneyInfos), TChannel.chDefault);
				//set game balance
				m_Dispatcher.registerMsgProc("<sg_Win_Balance>", new TMessageProc(didReceiveGameBalance), TChannel.chDefault);
				//玩家倒计时，可包含多个玩家的数据
				m_Dispatcher.registerMsgProc("<sg_CountDown>", new TMessageProc(didReceiveCountdown), TChannel.chDefault);
				//代领状态发生改变
				m_Dispatcher.registerMsgProc("<sg_Svr_Replace>", new TMessageProc(didReceiveDelegate), channelDefault);
				//绑定宝箱信息
				m_Dispatcher.registerMsgProc("<sg_Chest_Info>", new TMessageProc(didReceiveBindingReturnGoldInfo), TChannel.chDefault);
				//个人排队信息
				m_Dispatcher.registerMsgProc("<sh_Queue_Self>", new TMessageProc(didRefreshMyQueueInfo), TChannel.chDefault);
				//牌局服务费
				m_Dispatcher.registerMsgProc("<sh_PaiJu_SvMoney>", new TMessageProc(didReceiveGameTax), TChannel.chDefault);
				//超链接
				m_Dispatcher.registerMsgProc("<s_Hyperlink>", new TMessageProc(didReceiveHyperlink), TChannel.chDefault);
			}
		}

        /// <summary>
        /// Must run before networking: it passes data to every listener, and in network mode it
        /// builds the heartbeat and delay counter.
        /// </summary>
        public void initCommData(RoomCommDataBase data)
        {
            foreach (var listener in m_Listeners)
            {
                listener.setCommData(data);
            }

            if (m_IsNeedNet)
            {
                m_serverInfo = data.serverInfo;
                // sendHeart sends each beat, and heartResponseTimeout receives the status changes.
                m_heartBeat = new HeartBeat(sendHeart, heartResponseTimeout, "Room", 5000L, 3000L);
                m_DelayCounter = new RequestDelayCounter();
                // Protocols are added before HandleDelayCounter subscribes to the result stream.
                AddDelayCounterProtocols(m_DelayCounter);
                HandleDelayCounter(m_DelayCounter);
            }
        }

        /// <summary>
        /// Subclasses override this to track their own request and response pairs; the base tracks
        /// only the exit-room pair.
        /// </summary>
        protected virtual void AddDelayCounterProtocols(RequestDelayCounter delayCounter)
        {
            // reserve for subclass..
            delayCounter.Count("<cg_Qiju_PlayerOut>", "<sg_Qiju_PlayerOut>", 5000, true);
        }

        /// <summary>
        /// Null unless initCommData ran with m_IsNeedNet set, so every use goes through ?. to stay
        /// null-safe.
        /// </summary>
        private RequestDelayCounter m_DelayCounter;
        /// <summary>
        /// Its safeId tags every delay and timeout report.
        /// </summary>
        private TGameServerBase m_serverInfo;

        private void HandleDelayCounter(RequestDelayCounter delayCounter)
        {
            try
            {
                // The result stream is split by the Timeout flag: timed-out pairs go to
                // RequestTimeout and the rest to RequestDelay. Stream errors go to
                // DelayCounterError.
                delayCounter.RespStream.Where(r => r.Timeout).Subscribe(resp =>
                {
                    GAImportRoom.RequestTimeout(m_serverInfo.safeId, resp.ReqHead, resp.DelayMs);
                }, GAImportRoom.DelayCounterError);
                delayCounter.RespStream.Where(r => !r.Timeout).Subscribe(data =>
                {
                    GAImportRoom.RequestDelay(m_serverInfo.safeId, data.ReqHead, data.DelayMs);
                }, GAImportRoom.DelayCounterError);
            }
            catch (Exception e)
            {
                GAImportRoom.DelayCounterError(e);
            }
        }

        public void restart() //恢复网络连接，在房间断开后显示的处理
        {
            // Rebuilds the heartbeat if closeComm disposed it, then wakes it.
            if (m_heartBeat == null && m_IsNeedNet)
			{
				m_heartBeat = new HeartBeat(sendHeart, heartResponseTimeout, "Room", 5000L, 3000L);
			}
			if (m_heartBeat != null)
			{
				m_heartBeat.isSleep=false;
			}
		}

		/// <summary>
		/// Called repeatedly with the elapsed milliseconds.
		/// </summary>
		public override void update(long msElapsed)
		{

			//处理主服务器和辅助服务器的事件
			if(m_IsNeedNet)
			{
				if (m_heartBeat!=null) {
					m_heartBeat.Update (msElapsed);
				}
				List<string> dataLst;
				// Drains every queued message while a client exists. Each dispatched message
				// resets the heartbeat, and its header at index 0 is passed to the counter to
				// match a pending request.
				while(m_Dispatcher!=null && m_Client!=null && m_Dispatcher.dispatchMessage(true, out dataLst))
                {
                    if (m_heartBeat != null)
                    {
                        m_heartBeat.Reset();
                    }
                    
                    // 统计协议响应延迟
                    try
                    {
                        if (dataLst.Count > 0)
                        {
                            m_DelayCounter?.Response(dataLst[0]);
                        }
                    }
                    catch (Exception e)
                    {
                        DebugWrapper.LogException(e);
                    }
                }
            }else{
				List<string> dataLst;
				// Offline mode drains without needing a client, and it skips the heartbeat and
				// delay statistics.
				while(m_Dispatcher!=null && m_Dispatcher.dispatchMessage(false, out dataLst)){}
			}
            
		}

        /// <summary>
        /// Every request goes through here, so its header is recorded before it is sent.
        /// </summary>
        public override bool sendData(List<string> strList)
        {
            // 记录请求发送，用于统计延迟
            try
            {
                if (strList.Count > 0)
                {
                    m_DelayCounter?.Request(strList[0]);
                }
            }
            catch (Exception e)
            {
                // Counter failures are only logged and never stop the send.
                DebugWrapper.LogException(e);
            }
            
            return base.sendData(strList);
        }

        public override void closeComm()
		{
			// The base connection closes first; the heartbeat is then disposed and set to null so
			// that restart can rebuild it.
			base.closeComm();
			if (m_heartBeat!=null) 
			{
				m_heartBeat.Dispose ();
				m_heartBeat = null;
			}
		}

		public bool addListener(IRoomComListener listener)
		{
			// Null and duplicate listeners are rejected; the method returns true only when the
			// listener is added.
			if (listener!=null
				&& m_Listeners.IndexOf(listener)<0)
			{
				m_Listeners.Add (listener);
				return true;
			}
			return false;
		}

        public void pushDataList(List<string> dataLst, long timeTicks)
        {
            if (m_Dispatcher != null)
            {
                // Injects lines as if they had been received, with timeTicks used as the receive
                // time by the time-compensating handlers.
                m_Dispatcher.pushMessage(dataLst, timeTicks);
            }
        }

        protected void testConnectionAlive(string msgId, out bool mustRemove)
		{
			// Always sets mustRemove to false before sending the connection test.
			mustRemove = false;
			List<string> data = HallClientMsgFormat.formatTestConnectionAlive();
			sendData (data);
		}
			
		protected void heartResponseTimeout(HeartBeat.Status status)
		{
			// Passes heartbeat status changes to the receiver as a THeartBeatMsg.
			PushMsg(new THeartBeatMsg{Status = status});
		}

		/// <summary>
		/// The heartbeat calls this on each beat; it sends a delay test through sendData.
		/// </summary>
		protected void sendHeart()
		{
			// delay request
			List<string> data = HallClientMsgFormat.formatTestDelay();
			sendData(data);
		}

        public void requireReconnect(TRequestReconnectRoomMsg msg, long receiveTimeTicks)
        {
            // Connects with the ip and port carried in the message.
            m_Client.connect(msg.ip,msg.port);
        }

        public void requireChat(TRequestChatMsg msg, long receiveTimeTicks)
        {
            // Nothing is sent when there is no client.
            if (m_Client != null)
            {
                List<string> dataList = RoomClientMsgFormat.formatRequireChat(msg.RoomName, msg.DestUserName, msg.Content);
                sendData(dataList);
            }
        }

		/// <summary>
		/// Returns true whenever a client exists, whatever sendData returns.
		/// </summary>
		public bool requestToStart(TRequestStartGameMsg msg, long receiveTimeTicks)
		{
			if (m_Client != null) 
			{
				List<string> dataList = RoomClientMsgFormat.formatRequestToStart(msg.RoomName, msg.SeatIndex);
				sendData(dataList);
				return true;
			} 
			return false;
		}

		public void requireQueueJoinRoom(TRequestQueueMsg msg,long receiveTimeTicks)
		{
			if (m_Client != null) 
			{
				// The same message both joins and leaves the queue, depending on IsQueue.
				List<string> dataList = HallClientMsgFormat.formatRequireQueueJoinRoom(msg.IsQueue);
				sendData(dataList);
			}
		}

		public void requireQijuCreate(TQijuCreateMsg msg, long receiveTimeTicks)
		{
			if (m_Client != null) 
			{
				// Sends the room number, user name, password and table info in one request.
				List<string> dataList = HallClientMsgFormat.formatQijuCreate(msg.RoomNo, msg.Username, msg.Password, msg.TableInfo);
				sendData(dataList);
			}
		}
        /// <summary>
        /// 开始/停止委托信息发送到服务器
        /// </summary>
        /// <param name="msg">委托请求（房间名称、座位下标、是否委托）</param>
        /// <param name="receiveTimeTicks">接收时间</param>
        /// <returns>是否已经向服务器端发送消息</returns>
        public bool cancelDelegate(TRequestDelegateMsg msg,long receiveTimeTicks)
		{
			if (m_Client != null) 
			{
				List<string> dataList = RoomClientMsgFormat.formatRequireDelegate (msg.RoomName, msg.SeatIndex, msg.IsDelegate);
				sendData (dataList);
				return true;
			} 
			return false;
		}

		/// <summary>
		/// 发送退出房间的消息
		/// </summary>
		public virtual bool requireExitRoom(TRequestLogoutRoomMsg msg, long receiveTimeTicks)
		{
			// Returns false only when there is no client.
			if (m_Client != null) 
			{
                List<string> dataList = RoomClientMsgFormat.formatRequireExitRoom(msg.RoomName, msg.UserName);
				sendData (dataList);
				return true;
			} 
			return false;
		}
		
		protected void RegisterResponseProc<T>() where T:IResponse
		{
			// A generic form of the Type overload.
			RegisterResponseProc(typeof(T));
		}

		/// <summary>
		/// 注册特定的响应类型，将其与服务器回复匹配起来，并且以PushMsg的形式发送给接收者
		/// </summary>
		/// <param name="type">服务器回复的内容的类型</param>
		protected void RegisterResponseProc(Type type)
		{
			// Types that fail CheckRespType are skipped without a log message.
			if (!CommHelper.CheckRespType(type))
			{
				return;
			}

			// Responses can only be registered once a dispatcher exists.
			if (m_Dispatcher == null)
			{
				return;
			}

			// The header comes from the type's CommHeader attribute.
			var header = CommHelper.FetchHeader(type);
			if (header == null)
			{
				DebugWrapper.LogErrorFormat("Response '{0}' doesn't have a CommHeader attribute", type.FullName);
				return;
			}

			// A later type with the same header replaces the earlier mapping.
			_msgProcTypeMap[header] = type;
			// Every registered response shares ParseAndDispatch, which looks the type up by
			// header.
			m_Dispatcher.registerMsgProc(header, new TMessageProc(ParseAndDispatch), TChannel.chDefault);
		}

		protected void ParseAndDispatch(List<string> strList, long ticks)
		{
			// The header is always the first field, matching the key used in RegisterResponseProc.
			var header = strList[0];
			
			// 获取类型
			Type type;
			if (!_msgProcTypeMap.TryGetValue(header, out type))
			{
				PrettyLog.Error("Header '{0}' doesn't have a mapped message type. Check if it implements the IResponse or is registered by RegisterResponseProc()",header);
			}

			// Builds an instance of the mapped type from the fields and the receive ticks.
			var msg = CommHelper.Parse(type, strList, ticks);

			if (msg == null)
			{
				PrettyLog.Error("Failed to parse message '{0}'({1}).\nData: {2}",
					header, type.FullName, strList.printArray(" "));
				return;
			}
			
			// 有上层的接收者负责处理其余的消息
			PushMsg(msg);
		}
		
		protected void RegisterAllResponsesInType<T>()
		{
			// Only public types nested directly in T are scanned; types nested inside those are
			// not.
			var nestedTypes = typeof(T).GetNestedTypes(BindingFlags.Public);
			foreach (var type in nestedTypes)
			{
				// Interfaces are skipped because they cannot be instantiated as responses.
				if (type.IsInterface)
				{
					continue;
				}

				if (typeof(IResponse).IsAssignableFrom(type))
				{
					RegisterResponseProc(type);
				}
			}
		}
		
		protected void AssembleAndSend(IRequest req, long ticks)
		{
			// Sends through sendData so that the request is also recorded by the delay counter.
			sendData(req.Assemble(ticks));
		}
	}
}
