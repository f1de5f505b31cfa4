/*
 * Hosts an embedded browser popup that is created on first access to Instance and kept across
 * scene loads. OpenURL sets the title, return text and URL, hooks an optional navigation listener,
 * and turns IME composition on after saving the previous mode. Pressing return destroys the popup,
 * restores the saved IME mode and then runs the close action, which also detaches the navigation
 * listener.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Components.Browser
{
    using ZenFulcrum.EmbeddedBrowser;

    public class InnerBrowser : MonoBehaviour
    {
        [SerializeField] private GameObject browserGo;
        [SerializeField] private Text txtTitle;
        [SerializeField] private Text txtReturn;

        private Action onClose;

        #region Instance
        private static InnerBrowser instance;
        public static InnerBrowser Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = GameBase.PopupConfig.Instance.InstantiatePopup<InnerBrowser>();
                    // Close destroys the object, and Unity's equality check then treats it as
                    // null, so the next access creates a fresh popup.
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }
        #endregion

        public Browser Browser
        {
            get
            {
                // Unity's bool conversion treats a destroyed or unassigned component as missing,
                // so the lookup is repeated in that case.
                if (!browser)
                {
                    return browser = browserGo.GetComponent<Browser>();
                }
                else
                {
                    return browser;
                }
            }
        }

        private Browser browser = null;

        private IMECompositionMode? oldImeMode = null;

        public void OpenURL(string url, string sTitle, string sReturn, Action onClose = null, Action<string> onNavstateChange = null)
        {
            txtTitle.text = sTitle;
            txtReturn.text = sReturn;
            Browser.Url = url;
            Action navStateHandler = () =>
            {
                onNavstateChange?.Invoke(Browser.Url);
            };
            Browser.onNavStateChange += navStateHandler;
            this.onClose = () =>
            {
                Browser.onNavStateChange -= navStateHandler;
                onClose?.Invoke();
            };
            // Saved only when no earlier mode is pending, so opening twice before closing keeps
            // the mode from before the first open.
            if (oldImeMode == null)
            {
                oldImeMode = Input.imeCompositionMode;
            }
            Input.imeCompositionMode = IMECompositionMode.On;
        }

        public void OnClickReturn()
        {
            Close();

            if (onClose != null)
            {
                onClose();
                onClose = null;
            }
        }

        public void Close()
        {
            Destroy(gameObject);
            if (oldImeMode != null)
            {
                Input.imeCompositionMode = oldImeMode.Value;
                oldImeMode = null;
            }
        }
    }

    public class InnerBrowserOpener : INewWindowHandler
    {
        /// <summary>
        /// New windows requested by a page reuse the single popup's browser instead of creating
        /// another one.
        /// </summary>
        public Browser CreateBrowser(Browser parent)
        {
            return InnerBrowser.Instance.Browser;
        }
    }
}
