/*
 * Tells the user a reset mail was sent, showing the address and an effect-time text, with buttons
 * that call OnClose and OnGotoMail. Unlike the other pages, isShow defaults to true, so a model
 * built without setting it is shown. RunTestModel previews testModel with no-op callbacks.
 */
using System;
using Carrot;
using Cheers;
using Components.UI;
using UIKit;
using UnityEngine;


namespace Components.ResetPassword
{
    public class ResetPasswordOpenMailTip : ModelingViewInTime<ResetPasswordOpenMailTip.Model>
    {
        // 视图
        [SerializeField] private FlagView txtMailAddr = null;
        [SerializeField] private FlagView txtEffectTime = null;
        [SerializeField] private FlagView btnClose = null;
        [SerializeField] private FlagView btnGotoMail = null;
        [Header("== 测试")]
        [SerializeField] private Model testModel = null;
        
        
        [Serializable]
        public class Model
        {
            public bool isShow = true;
            public string MailAddr = null;
            public string EffectTime = null;
            public Action OnClose = null;
            public Action OnGotoMail = null;
        }
        
        
        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            gameObject.SetActive(model.isShow);
            if (!model.isShow) return;
            
            txtMailAddr.Show(model.MailAddr);
            txtEffectTime.Show(model.EffectTime);
            btnClose.SetSingleListener(() =>
            {
                model.OnClose();
            });
            btnGotoMail.SetSingleListener(() =>
            {
                model.OnGotoMail();
            });
        }
        
        [ClickMe("运行")]
        private void RunTestModel()
        {
            // The empty callbacks stop the buttons, which call them without null checks, from
            // throwing during the preview.
            testModel.OnClose = () =>
            {
            };
            testModel.OnGotoMail = () =>
            {
            };

            UpdateModel(testModel);
        }
    }
}
