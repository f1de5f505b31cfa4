using Components;
using Components.NetworkDiagnosis;
using Components.ResetPassword;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityHost
{
    public static partial class Scenes
    {
        /// <summary>GlobalDefault's views of the password reset, the network diagnosis and the waiting sign.</summary>
        static void AccountsViews(Transform ui)
        {
            var reset = Ui("ResetPassword");
            reset.SetParent(ui, false);
            WithCodeTrigger(View<ResetPasswordInputUserName>(reset, "InputUserName", false));
            WithCodeTrigger(View<ResetPasswordInputMail>(reset, "InputMail", false));
            View<ResetPasswordInputSMSVerifyCode>(reset, "InputSMSVerifyCode", false);
            View<ResetPasswordNewPassword>(reset, "NewPassword", false);
            View<ResetPasswordOpenMailTip>(reset, "OpenMailTip", false);
            View<ResetPasswordSuccByPhoneWindow>(reset, "SuccByPhoneWindow", false);
            var diagnose = View<NetworkDiagnoseView>(ui, "NetworkDiagnose", false);
            diagnose.transform.Find("taskPrefab").gameObject.SetActive(false);
        }

        /// <summary>The code field of an image code page has the trigger the page hooks its keyboard lift to.</summary>
        static void WithCodeTrigger(Component page) =>
            page.transform.Find("inputFieldVerifyCode").gameObject.AddComponent<EventTrigger>();
    }
}
