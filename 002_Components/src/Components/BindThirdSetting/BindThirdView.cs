/*
 * Renders the binding menu from a Model: when isShow is false it deactivates itself, otherwise it
 * turns off all three pages and turns on the one selected by pageType. Button visibility flags are
 * applied on every update, but the channel and delete handlers are rebound only on the channel
 * page, and the unbind and confirm buttons only on their own pages. Handlers invoke the model's
 * callbacks through null checks, so a model may leave any callback unset.
 */
using System;
using Components.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Threading.Tasks;

namespace Components.BindThirdSetting
{
    public class BindThirdView : ModelingView<BindThirdView.Model>
    {
        [Serializable]
        public class Model
        {
            public bool isShow;
            public bool isShowPhone;
            public bool isShowWeChat;
            public bool isShowApple;
            public bool isShowDelete;
            public PageType pageType;
            public Action onClickBindPhone;
            public Action onClickBindWeChat;
            public Action onClickBindApple;
            public Action onClickDeleteAccount;
            public Action onUnbind;
        }
        
        [SerializeField] private GameObject chooseBindChannelPage;
        [SerializeField] private GameObject unbindPage;
        [SerializeField] private GameObject bindSuccessPage;
        [SerializeField] private FlagView bindPhoneBtn;
        [SerializeField] private FlagView bindWeChatBtn;
        [SerializeField] private FlagView bindAppleBtn;
        [SerializeField] private FlagView deleteAccountBtn;
        [SerializeField] private FlagView closeBtn;
        [SerializeField] private FlagView confirmCloseBtn;
        [SerializeField] private FlagView unbindBtn;
        
        public override Task UpdateView(Model model)
        {
            if (!model.isShow)
            {
                gameObject.SetActive(false);
                return Task.CompletedTask;
            }

            gameObject.SetActive(true);
            // All pages are turned off first so that a change of pageType on a later update never
            // leaves two pages visible.
            chooseBindChannelPage.SetActive(false);
            unbindPage.SetActive(false);
            bindSuccessPage.SetActive(false);
            
            // These flags default to false, so models built for the Unbind or BindSuccess pages
            // hide every channel button.
            bindPhoneBtn.Show(model.isShowPhone);
            bindWeChatBtn.Show(model.isShowWeChat);
            bindAppleBtn.Show(model.isShowApple);
            deleteAccountBtn.Show(model.isShowDelete);

            // Close only deactivates the object; it pushes no model and does not notify the
            // controller.
            closeBtn.SetSingleListener(() =>
            {
                gameObject.SetActive(false);
            });
            
            // A value outside the three cases leaves every page hidden while the view stays
            // active.
            switch (model.pageType)
            {
                case PageType.ChooseBindChannel:
                    chooseBindChannelPage.SetActive(true);
                    bindPhoneBtn.SetSingleListener(() =>
                    {
                        model.onClickBindPhone?.Invoke();
                    });
                    bindWeChatBtn.SetSingleListener(() =>
                    {
                        model.onClickBindWeChat?.Invoke();
                    });
                    bindAppleBtn.SetSingleListener(() =>
                    {
                        model.onClickBindApple?.Invoke();
                    });
                    deleteAccountBtn.SetSingleListener(() =>
                    {
                        model.onClickDeleteAccount?.Invoke();
                    });
                    break;
                case PageType.Unbind:
                    unbindBtn.SetSingleListener(() =>
                    {
                        model.onUnbind?.Invoke();
                    });
                    unbindPage.SetActive(true);
                    break;
                case PageType.BindSuccess:
                    bindSuccessPage.SetActive(true);
                    confirmCloseBtn.SetSingleListener(() =>
                    {
                        gameObject.SetActive(false);
                    });
                    break;
            }

            return Task.CompletedTask;
        }

        public enum PageType
        {
            ChooseBindChannel,
            Unbind,
            BindSuccess,
        }
    }
}
