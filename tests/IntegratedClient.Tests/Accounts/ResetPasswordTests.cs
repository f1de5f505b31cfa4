/*
 * Each test resets the password of "forgetful", set up in the constructor with a password, phone
 * and mail, while a different user, "someone", is the logged-in client; Dispose removes both.
 * Codes are never read from the UI. ImageCode clears Server.ImageCodes, triggers one fetch and
 * returns the single code it produced, and SMS codes are read from Server.SmsCodes by phone
 * number. The tests walk the pages in order and check both the text shown and the password the
 * server holds.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static IntegratedClient.Tests.Accounts.AccountsClient;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.Accounts
{
    // A forgotten password reset through the ResetPassword pages (ResetPasswordCtrler) against the account
    // server stand-in, which writes the codes it sends to its console and keeps them.
    public sealed class ResetPasswordTests : IDisposable
    {
        const string Pages = "Global UI/ResetPassword";
        readonly AccountsClient client;

        public ResetPasswordTests()
        {
            Server.Accounts["forgetful"] = new Account { Password = "old", Phone = "13912345678", Mail = "forgetful@mail.example" };
            client = new AccountsClient("someone");
            StandInPlayer.RunFrame();
        }

        public void Dispose()
        {
            client.Dispose();
            Server.Accounts.Remove("forgetful");
            Server.Accounts.Remove("someone");
        }

        /// <summary>The code of the image the page fetches when shown or refreshed.</summary>
        static string ImageCode(Action fetch)
        {
            // Clearing first means the count reaches 1 only through this fetch; Single then
            // returns that code, and would throw if two had arrived.
            Server.ImageCodes.Clear();
            fetch();
            RunUntil(() => Server.ImageCodes.Count == 1);
            return Server.ImageCodes.Values.Single();
        }

        static void ShowReset() => App.GlobalSceneCtrler.ResetPasswordCtrler.Show("forgetful");

        [Fact]
        public void A_password_is_reset_by_the_SMS_code_sent_to_the_accounts_phone()
        {
            var code = ImageCode(ShowReset);
            var page = Pages + "/InputUserName";
            Assert.Equal("forgetful", Find(page + "/inputFieldUserInfo").GetComponent<InputField>().text);
            RunUntil(() => Find(page + "/rawImgVerifyCode").GetComponent<RawImage>().texture != null);
            // The shown texture is 64 by 28 pixels.
            Assert.Equal((64, 28), (Find(page + "/rawImgVerifyCode").GetComponent<RawImage>().texture.width,
                Find(page + "/rawImgVerifyCode").GetComponent<RawImage>().texture.height));
            Type(page + "/inputFieldVerifyCode", code);
            Click(page + "/btnNext/btn");

            page = Pages + "/InputSMSVerifyCode";
            RunUntil(() => Find(page) != null);
            Assert.Null(Find(Pages + "/InputUserName"));
            // The phone is masked to its first three and last four digits: 13912345678 shows as
            // 139****5678.
            Assert.Equal("139****5678", Shown(page + "/txtPhoneNum"));
            // One more frame is needed before the countdown reads 60, and the resend button stays
            // disabled while it runs.
            StandInPlayer.RunFrame();
            Assert.Equal("60", Shown(page + "/txtRefreshCountDown"));
            Assert.False(Find(page + "/btnRefreshVerifyCode/btn").GetComponent<Button>().interactable);
            Type(page + "/inputFieldPhoneVerifyCode", Server.SmsCodes["13912345678"]);
            Click(page + "/btnNext/btn");

            page = Pages + "/NewPassword";
            RunUntil(() => Find(page) != null);
            Assert.Equal("forgetful", Shown(page + "/txtUserName"));
            Type(page + "/inputNewPassword", "s3cret");
            Type(page + "/inputConfirmPassword", "s3cret");
            Click(page + "/btnNext/btn");

            page = Pages + "/SuccByPhoneWindow";
            RunUntil(() => Find(page) != null);
            Assert.Equal("forgetful", Shown(page + "/txtUserName"));
            Assert.Equal("s3cret", Server.Accounts["forgetful"].Password);
            Click(page + "/btnLogin/btn");
            // After login, every child page under ResetPassword is inactive.
            Assert.All(Enumerable.Range(0, Find(Pages).transform.childCount), i => Assert.False(Find(Pages).transform.GetChild(i).gameObject.activeSelf));
        }

        [Fact]
        public void A_wrong_or_empty_code_is_refused_where_it_was_typed()
        {
            var code = ImageCode(ShowReset);
            var page = Pages + "/InputUserName";
            Click(page + "/btnNext/btn");
            Assert.Equal("验证码不能为空", Shown(page + "/txtErrorTip"));
            // Typing whichever of "0000" and "1111" differs from the real code makes sure the code
            // is wrong.
            Type(page + "/inputFieldVerifyCode", code == "0000" ? "1111" : "0000");
            Click(page + "/btnNext/btn");
            RunUntil(() => Shown(page + "/txtErrorTip") == "图片验证码错误");
            // The page keeps what was typed, and the code still holds.
            Assert.Equal("forgetful", Find(page + "/inputFieldUserInfo").GetComponent<InputField>().text);
            Type(page + "/inputFieldVerifyCode", code);
            Click(page + "/btnNext/btn");

            page = Pages + "/InputSMSVerifyCode";
            RunUntil(() => Find(page) != null);
            var sms = Server.SmsCodes["13912345678"];
            Click(page + "/btnNext/btn");
            Assert.Equal("验证码不能为空", Shown(page + "/txtErrorTip"));
            Type(page + "/inputFieldPhoneVerifyCode", sms == "000000" ? "111111" : "000000");
            Click(page + "/btnNext/btn");
            RunUntil(() => Shown(page + "/txtErrorTip") == "验证码错误");
            // A wrong SMS code clears the field and leaves the password as it was.
            Assert.Equal("", Find(page + "/inputFieldPhoneVerifyCode").GetComponent<InputField>().text);
            Assert.Equal("old", Server.Accounts["forgetful"].Password);

            // Back on the first page, an unknown account is refused; the SMS code is not sent again within its countdown.
            Click(page + "/btnGoBack/btn");
            page = Pages + "/InputUserName";
            Type(page + "/inputFieldUserInfo", "nobody");
            // Refreshing fetches a new image, and ImageCode returns that image's code for this
            // attempt.
            code = ImageCode(() => Click(page + "/btnRefreshVerifyCode/btn"));
            Type(page + "/inputFieldVerifyCode", code);
            Click(page + "/btnNext/btn");
            RunUntil(() => Shown(page + "/txtErrorTip") == "账号不存在");
            Assert.Equal(sms, Server.SmsCodes["13912345678"]);
        }

        [Fact]
        public void The_mail_route_sends_the_reset_mail_and_says_where_it_went()
        {
            // This first call only opens the pages and waits for their image; its code is dropped
            // because the mail page fetches its own.
            ImageCode(ShowReset);
            var page = Pages + "/InputMail";
            var code = ImageCode(() => Click(Pages + "/InputUserName/btnResetByMail/btn"));
            Type(page + "/inputFieldMailAddr", "forgetful@mail.example");
            Type(page + "/inputFieldVerifyCode", code);
            Click(page + "/btnNext/btn");

            page = Pages + "/OpenMailTip";
            RunUntil(() => Find(page) != null);
            Assert.Equal("forgetful@mail.example", Shown(page + "/txtMailAddr"));
            Assert.Equal("24小时", Shown(page + "/txtEffectTime"));
        }
    }
}
