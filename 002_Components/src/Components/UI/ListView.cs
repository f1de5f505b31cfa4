using System;
using System.Collections.Generic;
using UnityEngine;

namespace Components.UI
{
    /// <summary>The item views of a list, made as the list grows and kept when it shrinks (hidden).</summary>
    public class ListView<T> where T : Component
    {
        private readonly List<T> _views = new List<T>();

        /// <summary>Shows count views, making those missing with create, and lets update fill each with its index.</summary>
        public void Update(Action<T, int> update, int count, Func<T> create)
        {
            while (_views.Count < count) _views.Add(create());
            for (var i = 0; i < _views.Count; i++)
            {
                _views[i].gameObject.SetActive(i < count);
                if (i < count) update(_views[i], i);
            }
        }
    }
}
