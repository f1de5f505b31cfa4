/*
 * A test harness that enters each eligible legacy server game in turn. In each game it asks the
 * room controller to play by delegate, then waits for the server to send the player back to the
 * home scene, and if that does not happen it requests an exit itself. StartTest builds a lazy
 * sequence of per-game tasks, and Sequence awaits them one by one before printing a pass or fail
 * summary. Each game run waits on start and end topics through TaskCompletionSources, and it calls
 * room scene controller methods by name through reflection.
 */
using Common;
using Components.GameEntrance;
using Components.Topic;
using Cheers;
using Nornerio.ClojureTool;
using Nornerio.CoreData.Games;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using ViewComponents.Async;

namespace Components.Test
{
    public class TestKickAfterBalance : MonoBehaviour
    {
        [SerializeField]
        private LogListView logView = null;

        public void OnWaitingChanged(InputField sender)
        {
            // Clamped to 10 to 1200 seconds and written back, so "5" becomes 10. Text that is not
            // a number makes int.Parse throw.
            waitingSec = Mathf.Clamp(int.Parse(sender.text), 10, 1200);
            sender.text = waitingSec.ToString();
        }

        public void LoadMatchThree()
        {
            App.openerHub.OpenAsync(new GameHyperlink() { gameType = ServerGameType.goblinslockdown3 });
        }

        [ClickMe]
        public void StartTest()
        {
            // The test needs a running game that is logged in and sitting on the home scene.
            if (!Application.isPlaying)
            {
                logView.Log("启动游戏后进行测试！");
                return;
            }
            if (!AppController.HasInstance || SceneLoader.Instance.NowSceneName != SceneType.Home)
            {
                logView.Log("登录到首页后进行测试！");
                return;
            }

            logView.ClearLog();
            results.Clear();

            try
            {
                // Keeps only games that are in validGames and not in ignoreGames, taking the value
                // of the first entry in each game's server map.
                var tasks = Nornerio.ClojureTool.ClojureObjectConverter.CastMap(Components.GameEntrance.GameEntranceCtrler.GameServers)
                .Select(kv => {
                    var gameType = kv.key().CastKeyword().ToServerGameType();
                    if (validGames.Contains(gameType) && !ignoreGames.Contains(gameType))
                        return kv.val().CastMap().FirstOrDefault()?.val();
                    else
                        return null;
                })
                .Where(s => s != null)
                .Select(TestGameServer);

                // Select is lazy, so each TestGameServer call starts only when Sequence enumerates
                // it, making the games run one after another rather than all at once. This call is
                // not awaited; Sequence logs the exceptions inside it itself.
                Sequence(tasks, PrintResult);
            }
            catch (Exception ex)
            {
                logView.Log($"[Error]{ex}");
            }
        }

        /// <summary>
        /// Errors are caught per task, so one failing game does not stop the later ones. The
        /// callback runs after every task, even if enumeration throws.
        /// </summary>
        async Task Sequence(IEnumerable<Task> tasks, Action callback)
        {
            try
            {
                foreach (var task in tasks)
                {
                    try
                    {
                        await task;
                    }
                    catch (Exception ex)
                    {
                        logView.Log($"[Error]{ex}");
                    }
                }
            }
            catch (Exception ex)
            {
                logView.Log($"[Error]{ex}");
            }
            callback?.Invoke();
        }

        private void PrintResult()
        {
            // Kicked and ExitSucc count as passed, and ExitFail and Skip count as failed.
            logView.Log($"[result] {results.Count(r => IsPassed(r.result))} passed, {results.Count(r => !IsPassed(r.result))} failed.");
            foreach (var r in results)
                logView.Log($"[result]{r.sign}:{r.result}");
        }

        private enum TestResult
        {
            Kicked = 0,
            ExitSucc,
            ExitFail,
            Skip,
        }

        ServerGameType[] validGames = GameSigns.LegacyGamesWithGrade
            .Select(Common.ExtendServerGameType.ToServerGameType)
            .ToArray();

        [SerializeField]
        private List<ServerGameType> ignoreGames = new List<ServerGameType>();

        /// <summary>
        /// The default of 360 gives six 60-second waits in GameFinish.
        /// </summary>
        [SerializeField]
        private float waitingSec = 360;

        async Task TestGameServer(object data)
        {
            var gameSign = DataConverter.GetFieldGameType(data).ToServerGameType().ToGameSign();
            logView.Log($"test {gameSign} begin.");
            App.GameLoader.EnterServerGame(data);

            var result = TestResult.Skip;

            // 等待游戏启动或超时
            var startWaiting = new TaskCompletionSource<bool>();
            // When the game starts, the handler waits 6 seconds, turns on delegate play, and then
            // completes startWaiting.
            var startTopic = ExtSubscriber.Subscribe<StartServerGameTopic>(App.Topics, async topic => {
                try
                {
                    await GameStart();
                    startWaiting.SetResult(true);
                }
                catch (Exception ex)
                {
                    startWaiting.SetException(ex);
                }
            });

            // The game has 60 seconds to start; whichever task finishes first decides the branch.
            var delay = Task.Delay(60 * 1000);
            var task = await Task.WhenAny(startWaiting.Task, delay);
            startTopic.Dispose();

            if (task == delay)
            {
                startWaiting.SetCanceled();
                // Calls ReqQueue(false) on the room controller, if one exists, before the game is
                // recorded as Skip.
                InvokeOnRCA(out _, "ReqQueue", new object[] { false });
                logView.Log($"test {gameSign} skip, can not start game.");
                await Task.Delay(1000);
            }
            else
            {
                // 等待游戏结束
                var finishWaiting = new TaskCompletionSource<TestResult>();
                var endTopic = ExtSubscriber.Subscribe<EndServerGameTopic>(App.Topics, async topic => {
                    try
                    {
                        finishWaiting.SetResult(await GameFinish());
                    }
                    catch (Exception ex)
                    {
                        finishWaiting.SetException(ex);
                    }
                });

                // This wait has no timeout of its own; GameFinish bounds it with waitingSec plus
                // the exit check.
                result = await finishWaiting.Task;
                endTopic.Dispose();
                logView.Log($"test {gameSign} finish, result: {result}");
            }

            results.Add((gameSign, result));

            // Returns to home if the game is still in the room, so the next game can start from
            // the home scene.
            if (SceneLoader.Instance.NowSceneName == SceneType.RoomScene)
            {
                InvokeOnRCA(out _, "LoadHomeScene");
                await Task.Delay(2000);
            }
        }

        private async Task GameStart()
        {
            await new WaitForSeconds(6);
            ReqDelegate();
        }

        /// <summary>
        /// Trace for waitingSec 90: it logs 90, waits 60 s and checks, then logs 30, waits again
        /// and checks. After about 120 s without reaching home, it requests an exit.
        /// </summary>
        private async Task<TestResult> GameFinish()
        {
            var waitingInterval = new WaitForSeconds(60);
            var remain = waitingSec;

            while (remain > 0)
            {
                logView.Log($"waiting for kick [{(int)remain} sec.]");
                remain -= 60;

                await waitingInterval;

                if (CheckExitGame())
                    return TestResult.Kicked;
            }

            return await ReqExitGame();
        }

        private void ReqDelegate()
        {
            InvokeOnRCA(out _, "PushToCtrler",
                new object[] {new GameBase.TRequestDelegateMsg() { IsDelegate = true } });
        }

        private bool CheckExitGame() => SceneLoader.Instance.NowSceneName == SceneType.Home;
        /// <summary>
        /// If no room controller exists, the player is already out of the room, so the run counts
        /// as Kicked.
        /// </summary>
        private async Task<TestResult> ReqExitGame()
        {
            // 通过OnClickReturn使游戏向主页请求退出，加入超时检测
            if (!InvokeOnRCA(out _, "OnClickReturn"))
                return TestResult.Kicked;

            logView.Log($"request exit game, check after 5 seconds.");
            await Task.Delay(5000);

            return CheckExitGame() ? TestResult.ExitSucc : TestResult.ExitFail;
        }

        /// <summary>
        /// Looks up a public or non-public instance method by name on the room scene controller. It
        /// returns false only when that controller is absent.
        /// </summary>
        private bool InvokeOnRCA(out object result, string method, object[] parms = null)
        {
            result = null;
            var c = App.controllerHub.GetSceneController(SceneType.RoomScene);
            if (c == null)
                return false;

            result = c.GetType()
                .GetMethod(method,
                    System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Public |
                    System.Reflection.BindingFlags.Instance)
                .Invoke(c, parms);
            return true;
        }

        private static bool IsPassed(TestResult result) => result == TestResult.Kicked || result == TestResult.ExitSucc;
        private List<(string sign, TestResult result)> results = new List<(string, TestResult)>();
    }
}
