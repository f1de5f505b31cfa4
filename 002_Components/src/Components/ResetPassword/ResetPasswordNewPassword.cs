/*
 * Shows the new-password step of a reset: the user name, an optional title and two password
 * fields, whose value goes to OnNext once they match and are non-empty. UpdateModel toggles the
 * page, shows the model's error tip and binds the buttons. It then clears both fields silently
 * before reinstalling the listeners that hide the tip on typing. RunTestModel applies the
 * serialized testModel from the editor.
 */
using System;
using Carrot;
using Cheers;
using Components.UI;
using UIKit;
using UnityEngine;
using UnityEngine.UI;


namespace Components.ResetPassword
{
    public class ResetPasswordNewPassword : ModelingViewInTime<ResetPasswordNewPassword.Model>
    {
        // 视图
        [SerializeField] private FlagView txtErrorTip = null;
        [SerializeField] private FlagView txtTitle = null;
        [SerializeField] private FlagView btnNext = null;
        [SerializeField] private FlagView btnClose = null;
        [SerializeField] private FlagView txtUserName = null;
        [SerializeField] private InputField inputNewPassword = null;
        [SerializeField] private InputField inputConfirmPassword = null;
        [Header("== 测试")]
        [SerializeField] private Model testModel = null;
        
        
        [Serializable]
        public class Model
        {
            public bool isShow = false;
            public string ErrorTip = null;
            public Action OnClose = null;
            public Action<string> OnNext = null;
            public string UserName = null;
            public string Title = null;
        }
        
        
        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            gameObject.SetActive(model.isShow);
            if (!model.isShow) return;
            
            ShowErrorTip(model.ErrorTip);
            
            btnNext.SetSingleListener(() =>
            {
                OnConfirm(model);
            });
            btnClose.SetSingleListener(() =>
            {
                model.OnClose();
            });
            txtUserName.Show(model.UserName);
            // txtTitle may be left unassigned in the scene; an empty Title leaves whatever text
            // the title already has.
            if (txtTitle != null && !string.IsNullOrEmpty(model.Title))
            {
                txtTitle.Show(model.Title);
            }
            
            // SetTextWithoutNotify clears the field without firing onValueChanged, so the tip
            // shown above survives the reset.
            inputNewPassword.SetTextWithoutNotify(string.Empty);
            inputConfirmPassword.SetTextWithoutNotify(string.Empty);
            
            // Removing first keeps a single hide-tip handler per field across repeated updates.
            inputNewPassword.onValueChanged.RemoveAllListeners();
            inputNewPassword.onValueChanged.AddListener(_ =>
            {
                ShowErrorTip(null);
            });
            
            inputConfirmPassword.onValueChanged.RemoveAllListeners();
            inputConfirmPassword.onValueChanged.AddListener(_ =>
            {
                ShowErrorTip(null);
            });
        }
        
        private void OnConfirm(Model model)
        {
            // The mismatch is checked first, and two empty fields count as equal and fall through
            // to the empty check. For example, "abc"/"abd" shows the mismatch tip, ""/"" shows the
            // empty tip and "abc"/"abc" calls OnNext("abc").
            if (inputConfirmPassword.text != inputNewPassword.text)
            {
                ShowErrorTip("密码不一致");
                return;
            }
            if (string.IsNullOrEmpty(inputConfirmPassword.text))
            {
                ShowErrorTip("密码不能为空");
                return;
            }
            
            model.OnNext(inputConfirmPassword.text);
        }

        private void ShowErrorTip(string erroTip = null)
        {
            txtErrorTip.Show(!string.IsNullOrEmpty(erroTip)).Show(erroTip);
        }
        
        [ClickMe("运行")]
        private void RunTestModel()
        {
            // The no-op callbacks keep the bound buttons, which call OnNext and OnClose without
            // null checks, from throwing. The test then goes through the base class's
            // single-argument UpdateModel.
            testModel.OnNext = (newPassword) =>
            {
            };
            testModel.OnClose = () =>
            {
            };

            UpdateModel(testModel);
        }
    }
}
