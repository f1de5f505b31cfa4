/*
 * A Unity debug panel for record playback. Init binds it to a GameRecordPlayer, shows the record
 * ID, clears the log and appends each user and server message the player raises; Terminate unbinds
 * it. The speed slider writes the player's Speed, and the slider reads the speed back when the
 * panel is enabled or the main view reopens.
 */
using Nornerio.Bamboo;
using UnityEngine;
using UnityEngine.UI;

namespace Components.GameRecord
{
    public class GameRecordDebugView : MonoBehaviour
    {
        [SerializeField] private Slider sliderSpeed;
        [SerializeField] private Text txtSpeed;
        [SerializeField] private Text recordCode;
        [SerializeField] private Image imgCover;
        [SerializeField] private GameObject mainView;
        [SerializeField] private SimpleTextLogView logView;

        private GameRecordPlayer _player;

        /// <summary>
        /// This reads _player, so Init has to run before the component is enabled.
        /// </summary>
        private void OnEnable()
        {
            sliderSpeed.value = _player.Speed;
        }

        public void Init(GameRecord recordData, GameRecordPlayer player)
        {

            // Unsubscribing from the previous player stops its messages from landing in this log
            // alongside the new player's.
            if (_player != null)
            {
                UnregisterMessageEvents();
            }
            recordCode.text = recordData.Header.ID;
            _player = player;
            logView.ClearContent();
            _player.OnUserMessage += LogMessage;
            _player.OnServerMessage += LogMessage;
        }

        public void Terminate()
        {
            if (_player != null)
            {
                UnregisterMessageEvents();
            }
        }

        private void UnregisterMessageEvents()
        {
            _player.OnUserMessage -= LogMessage;
            _player.OnServerMessage -= LogMessage;
        }

        private void LogMessage(Message msg)
        {
            // The tick time is shown in brackets as a two-digit year, month and day plus 24-hour
            // time, ahead of the joined data.
            var prefix = "[" + new System.DateTime(msg.TimeTicks).ToString("yy-MM-dd HH:mm:ss") + "]";
            logView.Append(prefix + Formatter.Format(msg.Data, ", "));
        }

        public void OnToggleCover()
        {
            imgCover.enabled = !imgCover.enabled;
        }

        public void OnToggleMainView()
        {
            mainView.gameObject.SetActive(!mainView.gameObject.activeSelf);
            if (mainView.gameObject.activeSelf)
            {
                sliderSpeed.value = _player.Speed;
            }
        }

        public void OnChangeSpeed(float speed)
        {
            _player.Speed = speed;
            // Shows the speed the player actually stored, to one decimal place.
            txtSpeed.text = _player.Speed.ToString("F1");
        }
    }
}
