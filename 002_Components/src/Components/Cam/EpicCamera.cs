using System.Collections;
using GameBase;
using UnityEngine;

namespace Components.Cam
{
    /// <summary>The camera shot of a big win: the camera turns to the winner's seat for shotTime seconds.</summary>
    public class EpicCamera : MonoBehaviour
    {
        [SerializeField] private float shotTime = 1f;

        /// <summary>The seat the shot looks at now; -1 for none.</summary>
        public int ShotSeat { get; private set; } = -1;

        public IEnumerator PlayEpicShot(TSeatType seat)
        {
            ShotSeat = seat.index;
            transform.localRotation = Quaternion.Euler(0, -90 * seat.index, 0);
            yield return new WaitForSeconds(shotTime);
        }

        public void ResetShot()
        {
            ShotSeat = -1;
            transform.localRotation = Quaternion.identity;
        }
    }
}
