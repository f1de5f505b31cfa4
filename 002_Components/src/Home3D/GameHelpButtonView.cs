/*
 * Each update shows or hides the help button from Model.isShow and sets the button's single
 * listener to Model.onClick.
 */
using System;
using Components;
using Components.UI;
using UnityEngine;

namespace Home3D
{
    public class GameHelpButtonView : ModelingViewInTime<GameHelpButtonView.Model>
    {
        public class Model
        {
            public Action onClick;
            public bool isShow;
        }

        [SerializeField] FlagView btn;

        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            gameObject.SetActive(model.isShow);

            // The listener captures this model, so each update replaces the previous click target.
            btn.SetSingleListener(() => { model.onClick(); });
        }
    }
}
