/*
 * Shows the entry button once a model arrives and, on click, reports an analytics event and then
 * runs the model's optional click callback.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Components;

namespace Home
{
    public class ConsortiaBtnView : ModelingViewInTime<ConsortiaBtnView.Model>
    {
        /// <summary>
        /// Set by UpdateModel; OnClickBtn reads it, so a click before the first model would
        /// dereference null.
        /// </summary>
        private Model m_Model;

        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            m_Model = model;
            this.gameObject.SetActive(true);
        }

        public void OnClickBtn()
        {
            GA.Report(GADesigns.HomeConsortia_Entrance);
            m_Model.clickCall?.Invoke();
        }
        public class Model
        {
            public Action clickCall;
        }

    }
}
