/*
 * Shows the success window after a phone-based reset: it displays the user name and routes the
 * close and login buttons to the model's callbacks. A false isShow hides the window and skips the
 * rest of UpdateModel. RunTestModel fills testModel's callbacks with no-ops before applying it,
 * because the buttons call them without checks.
 */
using System;
using Carrot;
using Cheers;
using Components.UI;
using UIKit;
using UnityEngine;


namespace Components.ResetPassword
{
    public class ResetPasswordSuccByPhoneWindow : ModelingViewInTime<ResetPasswordSuccByPhoneWindow.Model>
    {
        // 视图
        [SerializeField] private FlagView txtUserName = null;
        [SerializeField] private FlagView btnClose = null;
        [SerializeField] private FlagView btnLogin = null;
        [Header("== 测试")]
        [SerializeField] private Model testModel = null;
        

        [Serializable]
        public class Model
        {
            public bool isShow = false;
            public string UserName = null;
            public Action OnClose = null;
            public Action OnLogin = null;
        }
        
        
        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            gameObject.SetActive(model.isShow);
            if (!model.isShow) return;
            
            txtUserName.Show(model.UserName);
            btnClose.SetSingleListener(() =>
            {
                model.OnClose();
            });
            btnLogin.SetSingleListener(() =>
            {
                model.OnLogin();
            });
        }
        
        [ClickMe("运行")]
        private void RunTestModel()
        {
            testModel.OnClose = () =>
            {
            };
            testModel.OnLogin = () =>
            {
            };

            UpdateModel(testModel);
        }
    }
}
