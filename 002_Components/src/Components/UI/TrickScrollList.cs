using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Components.UI
{
    /// <summary>
    /// A list in a scroll view that shows any number of models with a few views: Init makes cacheCount views in
    /// the scroll view's content, and as the list scrolls each is placed in the cell of a row in sight and given
    /// that row's model. Rows run down from the content's top, columns models to a row.
    /// </summary>
    public class TrickScrollList<TView, TModel> where TView : Component
    {
        private readonly List<TView> _views = new List<TView>();
        private List<TModel> _models = new List<TModel>();
        private ScrollRect _scroll;
        private Action<TView, TModel> _update;
        private Vector2 _cellSize;
        private int _columns;

        public void Init(ScrollRect scroll, Func<TView> create, Action<TView, TModel> update, Vector2 cellSize, int cacheCount, int columns = 1)
        {
            _scroll = scroll;
            _update = update;
            _cellSize = cellSize;
            _columns = Math.Max(1, columns);
            for (var i = 0; i < cacheCount; i++)
            {
                var view = create();
                var rect = (RectTransform) view.transform;
                rect.SetParent(scroll.content, false);
                rect.anchorMin = rect.anchorMax = rect.pivot = new Vector2(0, 1);
                _views.Add(view);
            }
            scroll.onValueChanged.AddListener(_ => Layout());
        }

        /// <summary>Shows the models (none for null); resetTop scrolls back to the first row.</summary>
        public void RefreshData(List<TModel> models, bool resetTop)
        {
            _models = models ?? new List<TModel>();
            var content = _scroll.content;
            var rows = (_models.Count + _columns - 1) / _columns;
            content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rows * _cellSize.y);
            if (resetTop) content.anchoredPosition = new Vector2(content.anchoredPosition.x, 0);
            Layout();
        }

        private void Layout()
        {
            var scrolled = Math.Max(0f, _scroll.content.anchoredPosition.y);
            var firstRow = _cellSize.y > 0 ? (int) (scrolled / _cellSize.y) : 0;
            for (var i = 0; i < _views.Count; i++)
            {
                var index = firstRow * _columns + i;
                var view = _views[i];
                var shown = index < _models.Count;
                view.gameObject.SetActive(shown);
                if (!shown) continue;
                ((RectTransform) view.transform).anchoredPosition = new Vector2(index % _columns * _cellSize.x, -(index / _columns) * _cellSize.y);
                _update(view, _models[index]);
            }
        }
    }
}
