/*
 * Drives the flow for sending a game record to customer service: an ask dialog, a confirm step and
 * an icon animation that ends by showing a tip. UpdateModel either opens the dialog and stores the
 * model, or jumps straight to the result handling when the model carries an outcome. On confirm,
 * the model's confirmAction receives the record together with OnConfirm as its completion
 * callback, so the caller reports success or failure back into this view. A success plays a
 * chained DOTween sequence that moves the icon from a source parent to a target parent. A failure
 * shows a message box instead.
 */
using System;
using Components;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Components.GameRecord;
using Components.AssetPreload;

namespace Home
{
    public class ContactCustomerServiceView : ModelingViewInTime<ContactCustomerServiceView.Model>
    {
        [SerializeField]
        private float m_IconFlyTime = 0.2f;
        [SerializeField]
        private RectTransform m_IconTrans;
        [SerializeField]
        private Image m_IconImage;

        // 跳转到客服按钮特效
        [SerializeField]
        private RectTransform m_LogoSourceParentTrans;
        [SerializeField]
        private RectTransform m_LogoTargetParentTrans;

        [SerializeField]
        private GameObject m_TipsObj;
        [SerializeField]
        private GameObject m_AskDlgObj;
        private Model m_Model;
        /// <summary>
        /// Length of the first grow-and-fade-in stage of LogoFly; m_IconFlyTime covers the later
        /// move to the target parent.
        /// </summary>
        private float m_ShowIconTime = 0.5f;

        /// <summary>
        /// Only the ask-dialog branch stores the model, so OnClickConfirm acts on the model from
        /// the last such call.
        /// </summary>
        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            if (model.isShowAskDlg)
            {
                m_Model = model;
                Reset();
                m_AskDlgObj.SetActive(true);
            }
            else
            {
                // Takes the upload result straight from the model and skips the dialog.
                OnConfirm(model.isSendDataSuccess);
            }
        }

        /// <summary>
        /// Returns the icon to its start parent at full scale and at the origin, hidden, so each
        /// animation begins from the same place.
        /// </summary>
        private void Reset()
        {
            m_IconTrans.SetParent(m_LogoSourceParentTrans);
            m_IconTrans.localScale = Vector3.one;
            m_IconTrans.anchoredPosition = Vector2.zero;
            m_IconTrans.gameObject.SetActive(false);
        }

        public void Close()
        {
            Reset();
            m_TipsObj.SetActive(false);
        }

        public void OnClickCancel()
        {
            m_AskDlgObj.SetActive(false);
        }

        /// <summary>
        /// Passes OnConfirm as the callback, so the success or failure path runs whenever the
        /// handler reports the result.
        /// </summary>
        public void OnClickConfirm()
        {
            m_Model.confirmAction?.Invoke(m_Model.record, OnConfirm);
        }

        private void OnConfirm(bool isSuccess)
        {
            m_AskDlgObj.SetActive(false);
            if (isSuccess)
            {
                m_IconTrans.gameObject.SetActive(true);
                LogoFly();
            }
            else
            {
                MessageBox.ShowMessage("上传牌局数据失败，有问题请联系客服！");
            }
        }

        /// <summary>
        /// Stages, traced: scale 0.1 and alpha 0 grow to scale 1 and full alpha over 0.5 s; a 0.2 s
        /// tween to the same scale then acts as a pause; the icon then moves to the target parent
        /// while shrinking to 0.7 over m_IconFlyTime, and the tip appears at the end.
        /// </summary>
        private void LogoFly()
        {
            m_IconTrans.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            Color color = m_IconImage.color;
            m_IconImage.color = new Color(color.r, color.g, color.b, 0f);
            Vector3 showScale = Vector3.one;
            m_IconTrans.DOScale(showScale, m_ShowIconTime)
                    .OnComplete(() =>
                    {
                        m_IconTrans.DOScale(showScale, 0.2f)
                        .OnComplete(() =>
                        {
                            // SetParent keeps the world position, so the anchored-position tween
                            // that follows animates from the current spot to the target parent's
                            // origin.
                            m_IconTrans.SetParent(m_LogoTargetParentTrans);
                            m_IconTrans.localScale = Vector3.one;
                            m_IconTrans.DOAnchorPos(Vector2.zero, m_IconFlyTime, true);
                            var targetScale = new Vector3(0.7f, 0.7f, 0);
                            m_IconTrans.DOScale(targetScale, m_IconFlyTime)
                                .OnComplete(() =>
                                {
                                    // The tip appears only after the flight ends; the icon is
                                    // hidden and its scale restored for the next run.
                                    m_TipsObj.SetActive(true);
                                    m_IconTrans.gameObject.SetActive(false);
                                    m_IconTrans.localScale = Vector3.one;
                                }).SetAutoKill();
                        }).SetAutoKill();
                    }).SetAutoKill();
            m_IconImage.DOFade(1f, m_ShowIconTime).SetAutoKill();
        }

        public class Model
        {
            public GameRecordHeader record;
            public bool isShowAskDlg;
            public Action<GameRecordHeader, Action<bool>> confirmAction;
            public Action confirmCallback;
            public Action<bool> flyCallback;
            public bool isSendDataSuccess = false;
        }
    }
}
