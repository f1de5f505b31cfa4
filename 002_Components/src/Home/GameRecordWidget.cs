/*
 * Top-bar button that opens the game records. UpdateModel stores the model and shows the object;
 * each click reports an analytics event and then runs the model's callback if it is set. m_Model
 * is read without a null check, so UpdateModel must run before any click.
 */
using System;
using Components;
using Components.BaiduSSO;
using Components.GameRecord;
using Components.QA;
using UniRx;

namespace Home
{
    public class GameRecordWidget : Components.ModelingViewInTime<GameRecordWidget.Model>
    {
        public class Model
        {
            public Action callback;
        }

        private Model m_Model;

        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            m_Model = model;
            gameObject.SetActive(true);
        }

        public void OnClickBtn()
        {
            GA.Report(GADesigns.HomeTopbarGameRecord);

            if (m_Model.callback != null)
            {
                m_Model.callback();
            }
        }
    }
}
