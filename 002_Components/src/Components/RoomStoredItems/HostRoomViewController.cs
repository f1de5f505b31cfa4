using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using Components.Avatar;
using Components.Cam;
using Components.Common;
using Components.DataCenter;
using Components.DataCenter.Hub;
using Components.Extend;
using Components.GameModel;
using Components.Honor;
using Components.Prop;
using Components.UserStoreInfo;
using Components.RoomStoredItems;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using Nornerio.CoreData.StoredItem;
using Nornerio.CoreData.User;
using UniRx;
using UnityEngine;

namespace Components.RoomStoredItems
{
    /// <summary>
    /// 只做胸饰、桌饰、主场
    /// </summary>
    public static partial class HostRoomViewController
    {
        /// <summary>
        /// One shared handler serves every host room, so it must keep no per-room state; all state
        /// it touches comes in through the tap setting.
        /// </summary>
        private static HostTapHandle _hostTapHandle = new HostTapHandle();

        /// <summary>
        /// Per-type weight each valid item adds to its owner's draw weight. Honor counts 0, and a
        /// type not listed counts 1. For example, one interactive host room plus two frames gives 5
        /// + 3 + 3 = 11.
        /// </summary>
        private static readonly Dictionary<StoredItemType, int> _hostItemWeightMap =
            new Dictionary<StoredItemType, int>()
            {
                {StoredItemType.InteractableHostRoom, 5},
                {StoredItemType.RoomDecoration, 4},
                {StoredItemType.InteractableRoomDecoration, 5},
                {StoredItemType.TileBg, 2},
                {StoredItemType.Frame, 3},
                {StoredItemType.Honor, 0},
                {StoredItemType.Audio, 2},
                {StoredItemType.AvatarEffect, 2},
            };


        /// <summary>
        /// Replays never show a host view.
        /// </summary>
        public static bool CanShowHostView()
        {
            return !AppController.Instance.IsReplay;
        }

        public static void SetHostView(
            UserPropInfo[] userInfos, 
            Action<object> PushToView,
            Func<string, GameBase.TSeatType> userNameToSeatType,
            TimeSpan interval,
            string gameId,
            bool isInHistory,
            bool hideHonor)
        {
            // The draw is seeded from the game id's hash, so each time the same game id hashes the
            // same, the same host is picked. string.GetHashCode can differ between processes, so
            // clients are not proven to agree.
            var (hostUserName, hostInfo, items) = GetHostUser(userInfos, App.database,gameId.GetHashCode());

            // No player has a valid item, so nothing is pushed and the current host name is left
            // as it was.
            if (hostUserName == null)
            {
                return;
            }

            App.database.CurrentHostUserName = hostUserName;

            GameBase.TSeatType hostSeatType = userNameToSeatType(hostUserName);

            // The honor intro and greeting play only outside history. The room itself is still
            // shown in history.
            if (!isInHistory)
            {
               if (hideHonor)
               {
                   ShowHostPortrait((int) hostSeatType, PushToView).Ignore("SetHostView");
               }
               else
               {
                   // The greeting portrait plays only after the honor view calls back, so the two
                   // never overlap.
                   PushToView(new HonorViewModel
                   {
                       ViewSeatTypeIndex = ((int)hostSeatType),
                       RawInfo = hostInfo,
                       Honors = hostInfo.GetValidHonorItemsShowingOnAvatar(App.database).ToArray(),
                       Delay = interval,
                       OnCameraStatusChanged = App.Topics.ToObservable<CameraStatus>().ObserveOnMainThread(),
                       OnFinishCallback = () => ShowHostPortrait((int) hostSeatType, PushToView).Ignore("SetHostView")
                   });
               }
            }
           

            PushToView(new HostRoomViewModel(items.ToArray(), hostSeatType.isSelf));
            PushToView(new HostRoomTapEventView.Model()
            {
                OnTap = _hostTapHandle.OnTap
            });
            // Only when someone else's table is shown is it also reported whether the local user
            // owns a host room of their own.
            GAImportProp.ShowHostTable();

            if (hostUserName != App.database.CurrentUsername)
            {
                GAImportProp.ChangeHostTable(
                    App.database.UserInfo.GetValidHostRoomItems(App.database).Any());
            }
        }

        /// <summary>
        /// Polls every 100 ms until the main room camera preset is active, with no timeout. If that
        /// preset never comes, the portrait never shows. The extra 500 ms lets the camera settle
        /// before the greeting.
        /// </summary>
        private static async Task ShowHostPortrait(int seatType, Action<object> PushToView,float duration = 2f)
        {
            var cam = CameraManager.FindInstance;
            while (cam.CurrentCameraPreset != CameraPresetHelper.RoomMainCamera)
            {
                await Task.Delay(100);
            }
            await Task.Delay(500);
            var act = new PortraitsModel.Act
            {
                animMix = AvatarAnimMix.Make(AvatarGesture.HostHey, null, null, "HostHey", null, null),
                seat = (GameBase.TSeatType)seatType,
                playTime = duration,
                text = "我的主场"
            };
            var portraitsModel = new PortraitsModel(true, new[] { act })
            {
                effectMode = PortraitEffectMode.storyboard
            };
            PushToView(portraitsModel);
        }

        private static int GetWeightByType(StoredItemType type)
        {
            if(_hostItemWeightMap.TryGetValue(type,out var weight))
            {
                return weight;
            }

            return 1;
        }

        /// <summary>
        /// Returns default, a null name with null info and items, when the list is null or empty or
        /// no one has a valid item. Callers must check the name for null.
        /// </summary>
        public static (string,UserPropInfo,IEnumerable<UserItem>) GetHostUser(UserPropInfo[] userInfos, DataCenter.GlobalDataCenter db,int randomSeed)
        {
            if (userInfos.IsNullOrEmpty())
            {
                return default;
            }

            // Keeps each player's original index so the winner maps back into userInfos after
            // empty players are filtered out.
            var itemsEachUser = userInfos.Select((u, i) => (
                    idx: i,
                    items: u.GetValidHostRoomItems(db)
                        .Concat(u.GetValidHonorItems(db))
                        .Concat(u.GetValidHaloItems(db)).ToArray()
                ))
                .Where(i => i.items.Length != 0)
                .ToArray();
                
            if (itemsEachUser.Length == 0)
            {
                return default;
            }

            var firstHostItems = itemsEachUser[0];

            // A single candidate is taken directly without consuming a random draw.
            if (itemsEachUser.Length > 1)
            {
                var chosenIdx = RandomByWeight(itemsEachUser.Select(i => i.items.Sum(item => GetWeightByType(item.Seed.Type))).ToArray(),new System.Random(randomSeed));

                firstHostItems = itemsEachUser[chosenIdx];
            }

            return (userInfos[firstHostItems.idx].userName, userInfos[firstHostItems.idx],
                firstHostItems.items.AsEnumerable());
        }

        /// <summary>
        /// Returns index i with probability weights[i] / sum. For weights {5, 3}, draws 0 to 4 give
        /// 0 and draws 5 to 7 give 1. The weights must be non-negative, since a negative sum makes
        /// Next throw. If every weight is 0, Next(0) returns 0, so index 0 is chosen.
        /// </summary>
        private static int RandomByWeight(int[] weights,System.Random random)
        {
            var sumWeight = weights.Sum();
            var randomNum = random.Next(sumWeight);

            for (int i = 0; i < weights.Length; i++)
            {
                if (randomNum < weights[i])
                    return i;
                randomNum -= weights[i];
            }

            // Not reached when all weights are non-negative; this line only keeps the compiler
            // satisfied.
            return weights.Length - 1;
        }

        public static void SetRoomView(string userName, Action<object> pushToView)
        {
            if (string.IsNullOrEmpty(userName))
                return;
            var item = App.dataUpdater.GetOrSyncUserInfo(userName);
            // The model is pushed even when the list is empty, so a previously shown room gets
            // cleared.
            item.Subscribe(user => {
                var valids = user.GetValidHostRoomItems(App.database).ToArray();
                if (valids.Any())
                {
                    GAImportProp.ShowMyHostTable();
                }
                pushToView(new HostRoomViewModel(valids, userName.Equals(App.database.CurrentUsername)));
            }, (err) => {
                        MessageBox.SilentBadNetwork(err);
                        DebugWrapper.LogExceptionWithExtraMessage(err, "获取用户直存属性失败");
                    });
        }


        /// <summary>
        /// Records the local user as host before loading, so later checks see self as host.
        /// </summary>
        public static void SetMyRoomView(Action<object> PushToView)
        {
            // 如果自己不显示主场，就不显示主场了
            if (!App.database.IsShowingSelf)
            {
                return;
            }

            App.database.CurrentHostUserName = App.database.CurrentUsername;
            
            SetRoomView(App.database.CurrentUsername, PushToView);
        }
        
        
    }

    public class HostTapHandle
    {
        private const string HOST_ROOM_TAP = "hostRoomTap";
        private const string TAP_WHEN_LOCK = "invalidTap";
        private const string TAP_WHEN_FREE = "effectiveTap";
        
        public void OnTap(HostRoomTapEventView.HostTapSetting setting, string objectName)
        {
            if (setting.tapLock)
            {
                // A locked setting is still reported, as an invalid tap, but gets no count and no
                // effect.
                App.uniReport.Report(new[] {HOST_ROOM_TAP, objectName, TAP_WHEN_LOCK});
                return;
            }
            
            App.uniReport.Report(new [] {HOST_ROOM_TAP ,objectName, TAP_WHEN_FREE});
            // The count is raised before the validity check, so the tap that goes over the limit
            // is still counted.
            IncreaseTapCount(setting);
            RandomPlay(setting);
        }

        private void IncreaseTapCount(HostRoomTapEventView.HostTapSetting setting)
        {
            var animator = setting.progressAnimator;

            // A missing controller skips counting, yet IsTapEffectValid still reads this same
            // animator and must tolerate it.
            if (!animator || animator.runtimeAnimatorController == null)
                return;

            animator.SetInteger(setting.timesParamName, animator.GetInteger(setting.timesParamName) + 1);
        }

        private void RandomPlay(HostRoomTapEventView.HostTapSetting setting)
        {
            if (!IsTapEffectValid(setting))
                return;

            PlayAnim(setting);
            PlayEffect(setting);
        }

        private bool IsTapEffectValid(HostRoomTapEventView.HostTapSetting setting)
        {
            AnimatorStateInfo curStateInfo = setting.progressAnimator.GetCurrentAnimatorStateInfo(0);
            int times = setting.progressAnimator.GetInteger(setting.timesParamName);
            // A state with no matching condition gets a limit of 0, so only a count of 0 or less
            // passes.
            int maxTimes = setting.tapTimesCondition.FirstOrDefault(c => c.nameHash == curStateInfo.shortNameHash).value;
            var isValid = times <= maxTimes;
            // Disables the tap animator once the limit is passed, which stops any playing tap
            // clip.
            setting.tapAnimator.enabled = isValid;

            return isValid;
        }

        private void PlayAnim(HostRoomTapEventView.HostTapSetting setting)
        {
            if (!setting.tapAnimOverriderCntrlr)
                return;

            // Swaps a random clip into the single overridden slot, then fires the trigger that
            // plays it. The clips list must not be empty.
            setting.tapAnimOverriderCntrlr[setting.tapClipName] =
                setting.clips[UnityEngine.Random.Range(0, setting.clips.Count)];

            setting.tapAnimator.SetTrigger(setting.tapParamName);
        }

        private void PlayEffect(HostRoomTapEventView.HostTapSetting setting)
        {
            if (!setting.tapEffects.Any())
                return;

            // Turns all effects off first so that only one is active at a time.
            setting.tapEffects.ForEach(e => e.SetActive(false));

            var randomIndex = UnityEngine.Random.Range(0, setting.tapEffects.Count);
            setting.tapEffects[randomIndex].SetActive(true);

            var audioSource = setting.tapEffects[randomIndex].GetComponentInChildren<UnityEngine.AudioSource>();

            // The sound plays through the app's audio player, not from the effect's own source.
            if (audioSource != null)
                App.audioPlayer.PlayOneShot(audioSource.clip, Audio.AudioSourceType.Effect);
        }
        
    }
}
