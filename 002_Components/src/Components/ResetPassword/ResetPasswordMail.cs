/*
 * A simpler mail-reset form that, unlike the sibling pages, never toggles its own GameObject and
 * has no isShow flag. UpdateModel shows the model's error tip and binds the buttons. Every
 * callback is invoked through ?., so a missing one leaves its button doing nothing. Next passes
 * both field texts unchecked, so either may be empty.
 */
using System;
using Carrot;
using Components.UI;
using UIKit;
using UniRx;
using UnityEngine;
using UnityEngine.UI;


namespace Components.ResetPassword
{
    public class ResetPasswordMail : ModelingViewInTime<ResetPasswordMail.Model>
    {
        // 视图
        [SerializeField] private FlagView txtErrorTip = null;
        [SerializeField] private FlagView btnClose = null;
        [SerializeField] private FlagView btnGoBack = null;
        [SerializeField] private FlagView btnNext = null;
        [SerializeField] private FlagView btnResetByPhone = null;
        [SerializeField] private FlagView btnRefreshVerifyCode = null;
        [SerializeField] private InputField inputFieldUserInfo = null;
        [SerializeField] private InputField inputFieldVerifyCode = null;
        [SerializeField] private RawImage rawImgVerifyCode = null;


        // model类
        [Serializable]
        public class Model 
        {
            public string ErrorTipStr = null;
            public Action OnClose = null;
            public Action OnGoBack = null;
            public Action<string, string> OnNext = null;
            public Action OnResetByPhone = null;
            public IObservable<Texture> OnRefreshVerifyCode = null;
        }


        protected override void UpdateModel(Model model, ref float time)
        {
            txtErrorTip.Show(!string.IsNullOrEmpty(model.ErrorTipStr)).Show(model.ErrorTipStr);
            btnClose.SetSingleListener(() =>
            {
                model.OnClose?.Invoke();
            });
            btnNext.SetSingleListener(() =>
            {
                model.OnNext?.Invoke(inputFieldUserInfo.text, inputFieldVerifyCode.text);
            });
            btnGoBack.SetSingleListener(() =>
            {
                model.OnGoBack?.Invoke();
            });
            btnResetByPhone.SetSingleListener(() =>
            {
                model.OnResetByPhone?.Invoke();
            });
            // Each click adds a new subscription to OnRefreshVerifyCode, and every texture the
            // subscription emits replaces the verify-code image.
            btnRefreshVerifyCode.SetSingleListener(() =>
            {
                model.OnRefreshVerifyCode?.Subscribe(tex =>
                {
                    rawImgVerifyCode.texture = tex;
                });
            });
        }
    }
}
