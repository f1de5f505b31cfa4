/*
 * Walks the player through one reset at a time, and keeps what each page learns in fields that the
 * next page reads: the user name, the phone the account server reports, the key of the last image
 * code, and the sign-in token the SMS code earns. Buttons start the async steps without awaiting
 * them (`_ = ...`), so each step catches its own failures and shows them on its page. Every server
 * call is wrapped in a Waiting overlay, and each path clears the overlay before another page is
 * shown. ShowPage pushes a page model and hides the other pages, and Close hides every page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Components.BindThirdSetting;
using Components.ExceptionTrack;
using Components.Network;
using Nornerio.CoreData.Authorization;
using Nornerio.Protocol.API.Auth;
using Nornerio.Protocol.API.OAuth;
using Nornerio.Protocol.RestfulAPI;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Components.ResetPassword
{
    /// <summary>
    /// Resets a forgotten password through the account server, one page at a time: the user name and an image
    /// code, then the SMS code sent to the account's phone (resent after its countdown), then the new password
    /// and the notice that it is set. The mail route takes the mail address and an image code and tells the
    /// player to open the mail it sends. A code the server refuses brings its page back with the server's words.
    /// </summary>
    public class ResetPasswordCtrler : SubCtrler
    {
        /// <summary>
        /// Recorded in milliseconds after each SMS is sent, so 60 becomes 60000.
        /// </summary>
        private const int SmsCooldownSeconds = 60;
        private const string MailEffectTime = "24小时";

        /// <summary>
        /// Outlives the SMS page, so going back and forward reuses the running countdown instead of
        /// sending another code.
        /// </summary>
        private readonly UserGetPhoneVerifyCodeRecord _smsRecord = new UserGetPhoneVerifyCodeRecord();
        /// <summary>
        /// Replaced by every FetchImageCode call, and read by AccountQuery and the mail request, so
        /// the typed code is checked against the image fetched last.
        /// </summary>
        private string _imageKey;
        private string _userName;
        private string _phone;
        /// <summary>
        /// Earned by CheckSmsCode and spent by SetPassword.
        /// </summary>
        private string _token;

        /// <summary>Starts at the user name page, with the name given or the signed-in user's.</summary>
        public void Show(string userName = null)
        {
            // Kept in the field so the user name page and the pages after it show this name.
            _userName = userName ?? App.database.CurrentUsername;
            ShowUserNamePage(null, false);
        }

        /// <summary>
        /// isRefresh is false only on the first show from Show and from the mail page's phone
        /// button; every return after an error or Back passes true.
        /// </summary>
        private void ShowUserNamePage(string errorTip, bool isRefresh) => ShowPage(new ResetPasswordInputUserName.Model
        {
            isShow = true,
            isRefresh = isRefresh,
            ErrorTipStr = errorTip,
            UserName = _userName,
            OnClose = Close,
            OnGoBack = Close,
            OnNext = (userName, code) => _ = CheckUserName(userName, code),
            OnResetByMail = () => ShowMailPage(null, false),
            OnRefreshVerifyCode = image => _ = RefreshImageCode(image),
        });

        private async Task CheckUserName(string userName, string imageCode)
        {
            // Stored before the query, so a refused name is still in the field when the page comes
            // back.
            _userName = userName;
            try
            {
                Waiting.CreateInstance("正在查询账号...");
                var account = await ThirdServiceComm.Executor.Execute(
                    new IsBindAccountRequest(ThirdServiceComm.RootUrl, new AccountQuery(userName, _imageKey, imageCode)));
                Waiting.ClearInstance();
                // A refusal shows the server's ErrorMessage on the same page.
                if (!account.IsBound)
                {
                    ShowUserNamePage(account.ErrorMessage, true);
                    return;
                }
                // An account without a phone object yields null here and falls into the tip below.
                _phone = account.PhoneNumber?.Number;
                if (string.IsNullOrEmpty(_phone))
                {
                    ShowUserNamePage("该账号未绑定手机，请通过邮箱找回", true);
                    return;
                }
                await SendSmsCode();
            }
            catch (Exception e)
            {
                Waiting.ClearInstance();
                ShowUserNamePage(ExceptionFormatter.ToUserFriendlyString(e), true);
            }
        }

        /// <summary>Sends a new SMS code unless the last one's countdown still runs, then shows the SMS page.</summary>
        private async Task SendSmsCode()
        {
            // Example: sent at 100 s and now 130.2 s gives 60 - 30.2 = 29.8, rounded up to 30, so
            // no new SMS is sent. At 161 s the result is -1, and a new one is sent.
            var cooldown = SmsCooldown();
            if (cooldown <= 0)
            {
                try
                {
                    // On failure the countdown is not recorded, and the page shows 0, so the
                    // player can ask again at once.
                    await ThirdServiceComm.Executor.Execute(new SendSmsVerifyCodeRequest(ThirdServiceComm.RootUrl, _phone));
                }
                catch (Exception e)
                {
                    ShowSmsPage(ExceptionFormatter.ToUserFriendlyString(e), 0);
                    return;
                }
                _smsRecord.receiveInSecond = Time.realtimeSinceStartup;
                _smsRecord.cooldownInMS = SmsCooldownSeconds * 1000L;
                // Set directly rather than recomputed, since the record was written this frame.
                cooldown = SmsCooldownSeconds;
            }
            ShowSmsPage(null, cooldown);
        }

        /// <summary>Whole seconds until another SMS code may be asked for.</summary>
        private long SmsCooldown() =>
            (long) Math.Ceiling(_smsRecord.cooldownInMS / 1000f - (Time.realtimeSinceStartup - _smsRecord.receiveInSecond));

        /// <summary>
        /// The phone is always non-empty here, because CheckUserName stops before sending when it
        /// is empty.
        /// </summary>
        private void ShowSmsPage(string errorTip, long cooldown) => ShowPage(new ResetPasswordInputSMSVerifyCode.Model
        {
            isShow = true,
            PhoneNum = MaskPhone(_phone),
            CooldownInSecond = cooldown,
            ErrorTipStr = errorTip,
            OnClose = Close,
            OnGoBack = () => ShowUserNamePage(null, true),
            OnRefreshPhoneVerifyCode = () => _ = SendSmsCode(),
            // The code is checked when the player goes on (OnNext); leaving the field checks nothing.
            OnCheckPhoneVerifyCode = _ => { },
            OnNext = code => _ = CheckSmsCode(code),
            OnResetByMail = () => ShowMailPage(null, false),
        });

        /// <summary>"13812345678" shows as "138****5678".</summary>
        private static string MaskPhone(string phone) =>
            phone.Length > 7 ? phone.Substring(0, 3) + "****" + phone.Substring(phone.Length - 4) : phone;

        /// <summary>The SMS code signs the account in; its token then sets the new password.</summary>
        private async Task CheckSmsCode(string code)
        {
            try
            {
                Waiting.CreateInstance("正在验证...");
                // The SMS code goes in a phone-token sign-in (PhoneCodeToken), and the token it
                // returns authorizes the password change.
                _token = await ThirdServiceComm.Executor.Execute(new TokenRequest(ThirdServiceComm.RootUrl, new PhoneCodeToken(_phone, code)));
                Waiting.ClearInstance();
                ShowNewPasswordPage(null);
            }
            catch (Exception e)
            {
                Waiting.ClearInstance();
                // A refused code shows the server's own message unformatted, and SmsCooldown()
                // keeps the remaining countdown instead of resetting it.
                ShowSmsPage(e is AuthFailedException ? e.Message : ExceptionFormatter.ToUserFriendlyString(e), SmsCooldown());
            }
        }

        private void ShowNewPasswordPage(string errorTip) => ShowPage(new ResetPasswordNewPassword.Model
        {
            isShow = true,
            ErrorTip = errorTip,
            UserName = _userName,
            Title = "设置新密码",
            OnClose = Close,
            OnNext = password => _ = SetPassword(password),
        });

        private async Task SetPassword(string password)
        {
            try
            {
                Waiting.CreateInstance("正在设置密码...");
                // Sent with the token from the SMS step.
                await ThirdServiceComm.Executor.Execute(new ResetPasswordRequest(ThirdServiceComm.RootUrl, password, _token));
                Waiting.ClearInstance();
                // Both buttons of the success page only close the flow.
                ShowPage(new ResetPasswordSuccByPhoneWindow.Model
                {
                    isShow = true,
                    UserName = _userName,
                    OnClose = Close,
                    OnLogin = Close,
                });
            }
            catch (Exception e)
            {
                Waiting.ClearInstance();
                ShowNewPasswordPage(ExceptionFormatter.ToUserFriendlyString(e));
            }
        }

        /// <summary>The mail page, and the older mail page of builds that have it in place of the new one.</summary>
        private void ShowMailPage(string errorTip, bool isRefresh)
        {
            ShowPage(new ResetPasswordInputMail.Model
            {
                isShow = true,
                isRefresh = isRefresh,
                ErrorTipStr = errorTip,
                OnClose = Close,
                OnGoBack = () => ShowUserNamePage(null, true),
                OnNext = (mail, code) => _ = SendMail(mail, code),
                OnResetByPhone = () => ShowUserNamePage(null, false),
                OnRefreshVerifyCode = image => _ = RefreshImageCode(image),
            });
            // Pushed outside ShowPage, with no isShow field; its image refresh is a deferred
            // observable, so each subscription fetches a new image under a new key.
            PushToViewNoBlocking(new ResetPasswordMail.Model
            {
                ErrorTipStr = errorTip,
                OnClose = Close,
                OnGoBack = () => ShowUserNamePage(null, true),
                OnNext = (mail, code) => _ = SendMail(mail, code),
                OnResetByPhone = () => ShowUserNamePage(null, false),
                OnRefreshVerifyCode = Observable.Defer(() => FetchImageCode().ToObservable()),
            });
        }

        private async Task SendMail(string mail, string imageCode)
        {
            // Checked here, before any request, so an empty field costs no server call.
            if (string.IsNullOrEmpty(mail) || string.IsNullOrEmpty(imageCode))
            {
                ShowMailPage("邮箱和验证码不能为空", true);
                return;
            }
            try
            {
                Waiting.CreateInstance("正在发送邮件...");
                var sent = await ThirdServiceComm.Executor.Execute(
                    new SendResetPasswordMailRequest(ThirdServiceComm.RootUrl, mail, _imageKey, imageCode));
                Waiting.ClearInstance();
                // IsBound is false when the server refuses; its ErrorMessage goes back on the mail
                // page.
                if (!sent.IsBound)
                {
                    ShowMailPage(sent.ErrorMessage, true);
                    return;
                }
                ShowPage(new ResetPasswordOpenMailTip.Model
                {
                    isShow = true,
                    MailAddr = mail,
                    EffectTime = MailEffectTime,
                    OnClose = Close,
                    OnGotoMail = () =>
                    {
                        // Opens the device's mail handler for the address typed, then ends the
                        // flow.
                        Application.OpenURL("mailto:" + mail);
                        Close();
                    },
                });
            }
            catch (Exception e)
            {
                Waiting.ClearInstance();
                ShowMailPage(ExceptionFormatter.ToUserFriendlyString(e), true);
            }
        }

        private async Task RefreshImageCode(RawImage image)
        {
            try
            {
                // A failed fetch is only logged, and the image keeps its old texture.
                image.texture = await FetchImageCode();
            }
            catch (Exception e)
            {
                DebugWrapper.LogExceptionWithExtraMessage(e, "image code");
            }
        }

        /// <summary>A new image code under a new key, which the next check sends with the code typed.</summary>
        private async Task<Texture> FetchImageCode()
        {
            // A new 32-hex-digit key (format "N" has no hyphens) is stored before the request goes
            // out.
            var key = _imageKey = Guid.NewGuid().ToString("N");
            var request = new GetImageVerifyCodeRequest(ThirdServiceComm.RootUrl, key);
            var response = await BestHttpProxy.RequestDelegate(request.ToHttpRequest());
            // Validate returns the server's error as an exception, or null; throwing it lets the
            // caller's catch handle it.
            var error = request.Validate(response);
            if (error != null) throw error;
            // The 2×2 size is a placeholder, since LoadImage resizes the texture to the decoded
            // image.
            var texture = new Texture2D(2, 2);
            if (!texture.LoadImage(response.GetContent())) throw new InvalidOperationException("the image code is no image");
            return texture;
        }

        /// <summary>Shows the page of the model; the other pages hide.</summary>
        private void ShowPage(object page)
        {
            // Hides are pushed first and the shown page last, and the model of the page's own type
            // is skipped so the page is not hidden right before it shows.
            foreach (var hidden in HiddenPages())
                if (hidden.GetType() != page.GetType()) PushToViewNoBlocking(hidden);
            PushToViewNoBlocking(page);
        }

        private void Close()
        {
            // Pushes only hides, so no page stays up.
            foreach (var hidden in HiddenPages()) PushToViewNoBlocking(hidden);
        }

        /// <summary>
        /// Built anew on each call, so each push gets fresh models.
        /// </summary>
        private static IEnumerable<object> HiddenPages() => new object[]
        {
            new ResetPasswordInputUserName.Model(),
            new ResetPasswordInputMail.Model(),
            new ResetPasswordInputSMSVerifyCode.Model(),
            new ResetPasswordNewPassword.Model(),
            new ResetPasswordOpenMailTip.Model { isShow = false },
            new ResetPasswordSuccByPhoneWindow.Model(),
        };

        /// <summary>The account asked for by user name, with the image code that guards the query.</summary>
        private sealed class AccountQuery : IBindRequest
        {
            /// <summary>
            /// Returned as the form fields of the bind-account query.
            /// </summary>
            private readonly Dictionary<string, string> _info;

            public AccountQuery(string userName, string imageKey, string imageCode)
            {
                _info = new Dictionary<string, string>
                {
                    {"username", userName},
                    {"image-key", imageKey ?? ""},
                    {"image-code", imageCode},
                };
            }

            public IDictionary<string, string> BindRequestInfo() => _info;

            /// <summary>
            /// This query binds nothing, so it has no unbind data.
            /// </summary>
            public object UnbindRequestInfo() => null;
        }

        /// <summary>A sign-in by a phone number and the SMS code sent to it.</summary>
        private sealed class PhoneCodeToken : ITokenRequest
        {
            private readonly string _phone;
            private readonly string _code;

            public PhoneCodeToken(string phone, string code)
            {
                _phone = phone;
                _code = code;
            }

            public TokenRequestType Type() => TokenRequestType.PhoneToken;

            /// <summary>
            /// Both values are percent-escaped: "+86 138" is sent as "%2B86%20138".
            /// </summary>
            public string BuildPostStr() => $"phone-number={Uri.EscapeDataString(_phone)}&code={Uri.EscapeDataString(_code)}";
        }
    }
}
