/*
 * Drives the SMS verify-code page of a password reset: it shows the target phone number, takes the
 * code the user types and reports it through the Model's callbacks. Every UpdateModel call clears
 * the code field, binds all buttons to the new model, shows its error tip and restarts the resend
 * countdown from CooldownInSecond. The field's end-edit and value-change listeners are also
 * replaced on each call, so only the latest model receives OnCheckPhoneVerifyCode. The countdown
 * is a looping DOTween sequence with txtRefreshCountDown as its id, which lets either a later call
 * or the sequence itself kill it.
 */
using System;
using Carrot;
using Components.UI;
using DG.Tweening;
using UIKit;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Components.ResetPassword
{
    public class ResetPasswordInputSMSVerifyCode : ModelingViewInTime<ResetPasswordInputSMSVerifyCode.Model>
    {
        // 视图
        [SerializeField] private FlagView txtPhoneNum = null;
        [SerializeField] private InputField inputFieldPhoneVerifyCode = null;
        [SerializeField] private FlagView btnRefreshVerifyCode = null;
        [SerializeField] private FlagView txtRefreshCountDown = null;
        [SerializeField] private FlagView btnGoBack = null;
        [SerializeField] private FlagView btnNext = null;
        [SerializeField] private FlagView btnClose = null;
        [SerializeField] private FlagView btnResetByMail = null;
        [SerializeField] private FlagView btnResetByWechat = null;
        [SerializeField] private FlagView btnResetByApple = null;
        [SerializeField] private FlagView btnResetByRegisterPhoneNumber = null;
        [SerializeField] private FlagView txtErrorTip = null;


        [Serializable]
        public class Model
        {
            public bool isShow = false;
            public Action OnClose = null;
            public string PhoneNum = null;
            /// <summary>
            /// Seconds left before a new code may be requested; zero or a negative value leaves the
            /// refresh button usable at once.
            /// </summary>
            public long CooldownInSecond;
            public Action OnRefreshPhoneVerifyCode = null;
            /// <summary>
            /// Fires with the typed code each time editing of the field ends, independently of the
            /// Next button.
            /// </summary>
            public Action<string> OnCheckPhoneVerifyCode = null;
            public string ErrorTipStr = null;
            public Action OnGoBack = null;
            public Action<string> OnNext = null;
            public Action OnResetByMail = null;
            public Action OnResetByWechat = null;
            public Action OnResetByApple = null;
            public Action OnResetByRegisterPhoneNumber = null;
        }


        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            gameObject.SetActive(model.isShow);
            if (!model.isShow) return;
            
            txtPhoneNum.Show(model.PhoneNum);
            // Clearing fires the onValueChanged listener bound by the previous update, which hides
            // the tip, so the model's tip has to be shown after this line, as it is further down.
            inputFieldPhoneVerifyCode.text = string.Empty;
            btnClose.SetSingleListener(() =>
            {
                model.OnClose();
            });
            btnGoBack.SetSingleListener(() => { model.OnGoBack(); });
            // Next only guards against an empty code; OnNext gets the text unchanged.
            btnNext.SetSingleListener(() =>
            {
                if (string.IsNullOrEmpty(inputFieldPhoneVerifyCode.text))
                {
                    ShowErrorTip("验证码不能为空");
                    return;
                }
                
                model.OnNext(inputFieldPhoneVerifyCode.text);
            });
            btnResetByMail.SetSingleListener(() => { model.OnResetByMail(); });
            // Each optional route button is visible only when its callback is set; ?.Invoke makes
            // a click a no-op when it is null.
            btnResetByWechat.gameObject.SetActive(model.OnResetByWechat != null);
            btnResetByWechat.SetSingleListener(() => { model.OnResetByWechat?.Invoke(); });
            btnResetByApple.gameObject.SetActive(model.OnResetByApple != null);
            btnResetByApple.SetSingleListener(() => { model.OnResetByApple?.Invoke(); });
            btnResetByRegisterPhoneNumber.gameObject.SetActive(model.OnResetByRegisterPhoneNumber != null);
            btnResetByRegisterPhoneNumber.SetSingleListener(() => { model.OnResetByRegisterPhoneNumber?.Invoke(); });
            
            ShowErrorTip(model.ErrorTipStr);
            btnRefreshVerifyCode.SetSingleListener(() =>
            {
                model.OnRefreshPhoneVerifyCode();
            });
            // Runs on every update, so a new CooldownInSecond replaces any countdown that is still
            // running.
            StartCountdown(model.CooldownInSecond);
            
            // 消除之前数据流的绑定
            inputFieldPhoneVerifyCode.onEndEdit.RemoveAllListeners();
            // Bound after the removal above, so each end of editing calls OnCheckPhoneVerifyCode
            // exactly once, using the model from the latest update.
            inputFieldPhoneVerifyCode.onEndEdit.AddListener(phoneVerifyCode =>
            {
                model.OnCheckPhoneVerifyCode(phoneVerifyCode);
            });
            // The same replacement applies to value changes: typing hides the current tip through
            // one handler only.
            inputFieldPhoneVerifyCode.onValueChanged.RemoveAllListeners();
            inputFieldPhoneVerifyCode.onValueChanged.AddListener(_ =>
            {
                ShowErrorTip(null);
            });
        }
        
        private void ShowErrorTip(string errorTip = null)
        {
            txtErrorTip.Show(!string.IsNullOrEmpty(errorTip)).Show(errorTip);
        }
        
        // 开始倒计时
        private void StartCountdown(long countDownInSecond)
        {
            // Kills any sequence whose id is txtRefreshCountDown and resets to idle, with the text
            // hidden and the button usable; a non-positive count stops here.
            DOTween.Kill(txtRefreshCountDown);
            txtRefreshCountDown.Show(false);
            btnRefreshVerifyCode.btn.interactable = true;
            
            if (countDownInSecond > 0)
            {
                // 有倒计时，显示
                txtRefreshCountDown.Show(true);
                btnRefreshVerifyCode.btn.interactable = false;
                
                // The sequence is a callback followed by a one-second wait, looped forever by
                // SetLoops(-1); only the Kill inside the callback or the next StartCountdown ends
                // it. Example with 3: the callback shows 3, 2 and 1 a second apart, then on the
                // fourth tick sees 0, re-enables the button, hides the text and kills itself, so
                // the button stays locked for about three seconds.
                var sequence1 = DOTween.Sequence();
                sequence1.SetId(txtRefreshCountDown);
                sequence1.AppendCallback(
                    () =>
                    {
                        if (countDownInSecond > 0)
                        {
                            txtRefreshCountDown.Show(countDownInSecond.ToString());
                        }
                        else
                        {
                            btnRefreshVerifyCode.btn.interactable = true;
                            txtRefreshCountDown.Show(false);
                            DOTween.Kill(txtRefreshCountDown);
                        }

                        // The lambda captures the parameter, so this decrement carries over
                        // between loops and is the countdown's only state.
                        countDownInSecond--;
                });
                sequence1.AppendInterval(1);
                sequence1.SetLoops(-1);
            }
        }
    }
}
