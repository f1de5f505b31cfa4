/*
 * Drives the reset-by-user-name page, which collects a user name and an image verify code and
 * passes both to the caller through the Model's callbacks. Awake sets up listeners once: editing
 * either field hides the error tip, and on mobile, selecting the verify-code field moves it up
 * while ending the edit moves it back down. UpdateModel shows or hides the page and binds every
 * button to the current model. Unless isRefresh is set, it also clears both fields and requests a
 * new verify-code image. It then fills the user-name field from the model and shows the model's
 * error tip last.
 */
using System;
using Carrot;
using Components.UI;
using Components.UIAnimation;
using UIKit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Components.UserInputFieldAdjustmentHelper;


namespace Components.ResetPassword
{
    public class ResetPasswordInputUserName : ModelingViewInTime<ResetPasswordInputUserName.Model>
    {
        // view部分
        [SerializeField] private FlagView txtErrorTip = null;
        [SerializeField] private FlagView btnClose = null;
        [SerializeField] private FlagView btnGoBack = null;
        [SerializeField] private FlagView btnNext = null;
        [SerializeField] private FlagView btnResetByMail = null;
        [SerializeField] private FlagView btnResetByWechat = null;
        [SerializeField] private FlagView btnResetByApple = null;
        [SerializeField] private FlagView btnResetByRegisterPhoneNumber = null;
        [SerializeField] private FlagView btnRefreshVerifyCode = null;
        [SerializeField] private InputField inputFieldUserInfo = null;
        [SerializeField] private InputField inputFieldVerifyCode = null;
        [SerializeField] private RawImage rawImgVerifyCode = null;
        // 验证码输入框动画，防止移动端虚拟键盘遮挡
        [SerializeField] private UIAnimationInOutPlaylist inputVerifyCodeUIAnim = null;


        // model类
        [Serializable]
        public class Model 
        {
            public bool isShow = false;
            public bool isRefresh = false; // 用于判断是否需要刷新页面，如果下一页输入错误的文字需要跳回，此时不应当刷新输入框
            public string ErrorTipStr = null;
            public Action OnClose = null;
            public Action OnGoBack = null;
            public Action<string,string> OnNext = null;
            public Action OnResetByMail = null;
            public Action OnResetByWechat = null;
            public Action OnResetByApple = null;
            public Action OnResetByRegisterPhoneNumber = null;
            public Action<RawImage> OnRefreshVerifyCode = null;
            /// <summary>
            /// Written into the user-name field on every shown update, whether or not isRefresh
            /// keeps the other input, so it replaces whatever name the user had typed.
            /// </summary>
            public String UserName;
        }


        /// <summary>
        /// Runs once per component instead of per update, so model changes never add duplicate
        /// handlers to the fields.
        /// </summary>
        private void Awake()
        {
            inputFieldUserInfo.onValueChanged.AddListener(_ =>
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
            
            // The verify-code field needs an EventTrigger component, because GetComponent's result
            // is used directly; the added Select entry starts BoardMoveUpAnim.
            var inputFieldVerifyCodeTrigger = inputFieldVerifyCode.GetComponent<EventTrigger>();
            var OnSelectEntry = new EventTrigger.Entry{eventID = EventTriggerType.Select};
            OnSelectEntry.callback.AddListener(_ =>
            {
                BoardMoveUpAnim();
            });
            inputFieldVerifyCodeTrigger.triggers.Add(OnSelectEntry);
        }

        /// <summary>
        /// Where FeatureConfig.IsMobile is false, both animation helpers do nothing.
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
            
            btnClose.SetSingleListener(() =>
            {
                model.OnClose();
            });
            // The name is checked before the code, so with both fields empty only the name tip
            // appears; the texts reach OnNext unchanged.
            btnNext.SetSingleListener(() =>
            {
                if (string.IsNullOrEmpty(inputFieldUserInfo.text))
                {
                    ShowErrorTip("用户名不能为空");
                    return;    
                }
                if (string.IsNullOrEmpty(inputFieldVerifyCode.text))
                {
                    ShowErrorTip("验证码不能为空");
                    return;
                }
                
                model.OnNext(inputFieldUserInfo.text, inputFieldVerifyCode.text);
            });
            btnGoBack.SetSingleListener(() =>
            {
                model.OnGoBack();
            });
            btnResetByMail.SetSingleListener(() =>
            {
                model.OnResetByMail();
            });
            // Each optional route button is shown only when its callback is set, and ?.Invoke
            // makes a click a no-op when it is null.
            btnResetByWechat.gameObject.SetActive(model.OnResetByWechat != null);
            btnResetByWechat.SetSingleListener(() => { model.OnResetByWechat?.Invoke(); });
            btnResetByApple.gameObject.SetActive(model.OnResetByApple != null);
            btnResetByApple.SetSingleListener(() => { model.OnResetByApple?.Invoke(); });
            btnResetByRegisterPhoneNumber.gameObject.SetActive(model.OnResetByRegisterPhoneNumber != null);
            btnResetByRegisterPhoneNumber.SetSingleListener(() => { model.OnResetByRegisterPhoneNumber?.Invoke(); });
            // Unlike the mail page's refresh button, a refresh here also hides the current error
            // tip.
            btnRefreshVerifyCode.SetSingleListener(() =>
            {
                model.OnRefreshVerifyCode(rawImgVerifyCode);
                ShowErrorTip(null);
            });
            
            // 用于判断是否需要刷新页面，如果下一页输入错误的文字，从下一页跳回需要状态保存需要刷新
            if (!model.isRefresh)
            {
                // With isRefresh false both fields start empty and a new image is requested. With
                // true, the text kept from returning after wrong input survives, except the name,
                // which the model's UserName replaces below.
                inputFieldUserInfo.text = string.Empty;
                inputFieldVerifyCode.text = string.Empty;
                
                model.OnRefreshVerifyCode(rawImgVerifyCode);
            }
            
            // Runs after the optional clear, so the model's UserName wins over both a cleared name
            // and a kept one.
            inputFieldUserInfo.text = model.UserName;
            // Set after the field writes, which fire onValueChanged and would hide this tip.
            ShowErrorTip(model.ErrorTipStr);
        }
        
        /// <summary>
        /// A null or empty string hides the tip; any other text shows it.
        /// </summary>
        private void ShowErrorTip(string errorTip = null)
        {
            txtErrorTip.Show(!string.IsNullOrEmpty(errorTip)).Show(errorTip);
        }
    }
}
