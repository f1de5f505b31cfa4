/*
 * Drives the reset-by-mail entry page, which collects a mail address and an image verify code and
 * hands both to the caller through the Model's callbacks. Awake wires the field listeners once:
 * any edit hides the error tip, and on mobile, selecting the verify-code field plays an
 * in-animation that ending the edit reverses. Each UpdateModel call shows or hides the page, shows
 * the model's error tip and binds every button to the current model. Unless isRefresh is set, it
 * also clears both fields and asks for a fresh verify-code image. The optional reset-route buttons
 * appear only when their callback is supplied.
 */
using System;
using Carrot;
using Components.UI;
using Components.UIAnimation;
using UIKit;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Components.UserInputFieldAdjustmentHelper;


namespace Components.ResetPassword
{
    public class ResetPasswordInputMail : ModelingViewInTime<ResetPasswordInputMail.Model>
    {
        /// view
        [SerializeField] private FlagView txtErrorTip = null;
        [SerializeField] private FlagView btnClose = null;
        [SerializeField] private FlagView btnGoBack = null;
        [SerializeField] private FlagView btnNext = null;
        [SerializeField] private FlagView btnResetByPhone = null;
        [SerializeField] private FlagView btnResetByWechat = null;
        [SerializeField] private FlagView btnResetByApple = null;
        [SerializeField] private FlagView btnResetByRegisterPhoneNumber = null;
        [SerializeField] private FlagView btnRefreshVerifyCode = null;
        [SerializeField] private InputField inputFieldMailAddr = null;
        [SerializeField] private InputField inputFieldVerifyCode = null;
        [SerializeField] private RawImage rawImgVerifyCode = null;
        [SerializeField] private UIAnimationInOutPlaylist inputVerifyCodeUIAnim = null;


        // model类
        [Serializable]
        public class Model 
        {
            /// <summary>
            /// When false, UpdateModel hides the whole GameObject and returns before touching
            /// anything else.
            /// </summary>
            public bool isShow = false;
            public bool isRefresh = false; // 用于判断是否需要刷新页面，如果下一页输入错误的文字需要跳回，此时不应当刷新输入框
            public string ErrorTipStr = null;
            public Action OnClose = null;
            public Action OnGoBack = null;
            public Action<string, string> OnNext = null;
            public Func<string, IObservable<bool>> OnCheckVerifyCode = null;
            public Action OnResetByPhone = null;
            public Action OnResetByWechat = null;
            public Action OnResetByApple = null;
            public Action OnResetByRegisterPhoneNumber = null;
            /// <summary>
            /// Receives rawImgVerifyCode so the caller can put the new verify-code picture into it;
            /// it is called from the refresh button and on every shown update where isRefresh is
            /// false.
            /// </summary>
            public Action<RawImage> OnRefreshVerifyCode = null;
        }


        /// <summary>
        /// Listeners are added here rather than in UpdateModel, so repeated model updates do not
        /// stack duplicate handlers.
        /// </summary>
        private void Awake()
        {
            inputFieldMailAddr.onValueChanged.AddListener(_ =>
            {
                ShowErrorTip(null);
            });
            
            inputFieldVerifyCode.onValueChanged.AddListener(_ =>
            {
                ShowErrorTip(null);
            });
            
            inputFieldVerifyCode.onEndEdit.AddListener(_ =>
            {
                BoardMoveDownAnim();
            });
            
            // The verify-code field's GameObject needs an EventTrigger component, because
            // GetComponent's result is used directly; the Select entry added to it is what starts
            // the move-up animation.
            var inputFieldVerifyCodeTrigger = inputFieldVerifyCode.GetComponent<EventTrigger>();
            var OnSelectEntry = new EventTrigger.Entry{eventID = EventTriggerType.Select};
            OnSelectEntry.callback.AddListener(_ =>
            {
                BoardMoveUpAnim();
            });
            inputFieldVerifyCodeTrigger.triggers.Add(OnSelectEntry);
        }

        /// <summary>
        /// Plays only where FeatureConfig.IsMobile holds; elsewhere both animation helpers do
        /// nothing and the layout stays put.
        /// </summary>
        private void BoardMoveUpAnim()
        {
            if (FeatureConfig.IsMobile)
            {
                inputVerifyCodeUIAnim.PlayIn();
            }
        }
        
        private void BoardMoveDownAnim()
        {
            if (FeatureConfig.IsMobile)
            {
                inputVerifyCodeUIAnim.PlayOut();
            }
        }
        
        protected override void UpdateModel(Model model, ref float time)
        {
            gameObject.SetActive(model.isShow);
            if (!model.isShow) return;
            
            ShowErrorTip(model.ErrorTipStr);
            btnClose.SetSingleListener(() =>
            {
                model.OnClose();
            });
            // The address is checked before the code, so with both fields empty only the address
            // tip shows; OnNext gets the raw texts, with no format check on the address.
            btnNext.SetSingleListener(() =>
            {
                if (string.IsNullOrEmpty(inputFieldMailAddr.text))
                {
                    ShowErrorTip("邮箱不能为空");
                    return;
                }
                if (string.IsNullOrEmpty(inputFieldVerifyCode.text))
                {
                    ShowErrorTip("验证码不能为空");
                    return;
                }
                
                model.OnNext(inputFieldMailAddr.text, inputFieldVerifyCode.text);
            });
            btnGoBack.SetSingleListener(() =>
            {
                model.OnGoBack();
            });
            btnResetByPhone.SetSingleListener(() =>
            {
                model.OnResetByPhone();
            });
            // Each optional route button is shown only when its callback is non-null, and ?.Invoke
            // keeps a click harmless when it is null; the two buttons below follow the same
            // pattern.
            btnResetByWechat.gameObject.SetActive(model.OnResetByWechat != null);
            btnResetByWechat.SetSingleListener(() => { model.OnResetByWechat?.Invoke(); });
            btnResetByApple.gameObject.SetActive(model.OnResetByApple != null);
            btnResetByApple.SetSingleListener(() => { model.OnResetByApple?.Invoke(); });
            btnResetByRegisterPhoneNumber.gameObject.SetActive(model.OnResetByRegisterPhoneNumber != null);
            btnResetByRegisterPhoneNumber.SetSingleListener(() => { model.OnResetByRegisterPhoneNumber?.Invoke(); });
            btnRefreshVerifyCode.SetSingleListener(() =>
            {
                model.OnRefreshVerifyCode(rawImgVerifyCode);
            });
            
            // 用于判断是否需要刷新页面，如果下一页输入错误的文字，从下一页跳回需要状态保存需要刷新
            if (!model.isRefresh)
            {
                // With isRefresh false the page starts blank and a new image is requested; with
                // true, the address and code typed before leaving for the next page are kept.
                inputFieldMailAddr.text = string.Empty;
                inputFieldVerifyCode.text = string.Empty;
                
                model.OnRefreshVerifyCode(rawImgVerifyCode);
            }
        }
        
        /// <summary>
        /// A null or empty string hides the tip; any other text shows it with that text.
        /// </summary>
        private void ShowErrorTip(string errorTip = null)
        {
            txtErrorTip.Show(!string.IsNullOrEmpty(errorTip)).Show(errorTip);
        }
    }
}
