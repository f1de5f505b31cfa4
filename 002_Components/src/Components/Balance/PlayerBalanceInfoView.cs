/*
 * Base hook for per-player balance details: Show finishes after one frame and Reset does nothing
 * unless a subclass overrides them.
 */
using System.Collections;
using UnityEngine;

namespace Components.Balance
{
    public class PlayerBalanceInfoView : MonoBehaviour
    {
        public virtual IEnumerator Show(PlayerBalance balanceInfo, Components.PlayerInfo.PlayerInfoModel playerInfo)
        {
            yield return null;
        }

        public virtual void Reset()
        {
        }
    }
}
