/*
 * Turns on one serialized table by seat count: five players show index 1 and any other count shows
 * index 0, with all other tables turned off.
 */
using Components.PlayerInfo;
using UnityEngine;

namespace Components.RoomStoredItems
{
    public class TableSwitchView : ModelingViewInTime<PlayerSeatModel>
    {
        [Header("0=方桌；1=圆桌")]
        [SerializeField]
        private GameObject[] tables;

        protected override void UpdateModel(PlayerSeatModel model, ref float timeTaken)
        {
            var activeIdx = model.playerCount == 5 ? 1 : 0;
            tables.ForEach((g, idx) => g.SetActive(idx == activeIdx));
        }
    }
}
