/*
 * A toolbar button that shows a background while hovered and can play a tips animation. Clicks on
 * the wrapped Button are relayed to OnButtonClickEvent. While the tips animation plays,
 * m_PlayingTipsAni makes both hover handlers ignore pointer events, so the background stays shown.
 */
using Components;
using Components.BaiduSSO;
using Components.GameRecord;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Home.ToolBar
{
    [RequireComponent(typeof(Animator))]
    public class ToolBarButtonEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] private GameObject m_Background;
        [SerializeField] private Button m_Button;

        public UnityEvent OnButtonClickEvent = new UnityEvent();

        private Animator m_TipsAni;

        private bool m_PlayingTipsAni = false;

        void Start()
        {
            m_TipsAni = GetComponent<Animator>();
            // The listener is added in Start, so OnButtonClickEvent does not fire for clicks
            // before Start has run.
            m_Button.onClick.AddListener(delegate { OnButtonClickEvent.Invoke(); });
        }

        public void PlayTipsAni()
        {
            // m_TipsAni is assigned in Start, so calls made before Start do nothing.
            if (m_TipsAni == null)
                return;

            // Runs before the flag is set, because OnPointerEnter returns early while the flag is
            // true. Once the flag is set, pointer exits no longer hide the background.
            OnPointerEnter(null);

            m_PlayingTipsAni = true;
            m_TipsAni.SetTrigger("PointerEnter");
        }

        /// <summary>
        /// Clears the flag first, so the background can be hidden. Hover handling then resumes.
        /// </summary>
        public void StopTipsAni()
        {
            if (m_TipsAni == null)
                return;

            m_PlayingTipsAni = false;

            OnPointerExit(null);
            m_TipsAni.SetTrigger("PointerExit");
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (m_PlayingTipsAni)
                return;

            // The null check lets the button work without a background object.
            if (m_Background != null && !m_Background.activeSelf)
                m_Background.SetActive(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (m_PlayingTipsAni)
                return;

            if (m_Background != null && m_Background.activeSelf)
                m_Background.SetActive(false);
        }
    }
}
