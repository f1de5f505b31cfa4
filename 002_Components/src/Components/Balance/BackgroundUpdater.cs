/*
 * Switches a result backdrop between its win and lose objects. UpdateBackground turns exactly one
 * of the two backgrounds on and toggles the optional win effect to match, while Reset only turns
 * that effect off.
 */
using Components.Attributes;
using UnityEngine;

namespace Components.Balance
{
    public class BackgroundUpdater : MonoBehaviour
    {
        [SerializeField] private GameObject WinBG;
        [SerializeField] private GameObject LoseBG;
        [SerializeField] [AllowNone] private GameObject winFX;

        public void UpdateBackground(bool isWiner)
        {
            WinBG.SetActive(isWiner);
            LoseBG.SetActive(!isWiner);

            if (winFX != null)
            {
                winFX.SetActive(isWiner);
            }
        }

        public void Reset()
        {
            if (winFX != null)
            {
                winFX.SetActive(false);
            }
        }
    }
}
