/*
 * Chooses, from a set of data items, the item with the latest active time that has stateful
 * hyperlink actions, and returns that item's actions for its highest target. Callers supply four
 * functions: the valid triggers of an item, a target for each trigger, whether that target counts
 * as triggered, and a sortable active time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nornerio.CoreData.Hyperlink;

namespace Components.TopicApp.HyperlinkApp {
  internal class StatefulLinkSelector<TData, TTarget> where TData : class {
    private readonly Func<TData, IEnumerable<HyperlinkTrigger>> _getValidTriggers;
    private readonly Func<TData, HyperlinkTrigger, TTarget> _getTarget;
    private readonly Func<TData, TTarget, bool> _isTriggered;
    private readonly Func<TData, long> _getActiveTimeForSort;

    public StatefulLinkSelector(Func<TData, IEnumerable<HyperlinkTrigger>> getValidTriggers,
      Func<TData, HyperlinkTrigger, TTarget> getTarget,
      Func<TData, TTarget, bool> isTriggered,
      Func<TData, long> getActiveTimeForSort) {
      _getValidTriggers = getValidTriggers;
      _getTarget = getTarget;
      _isTriggered = isTriggered;
      _getActiveTimeForSort = getActiveTimeForSort;
    }

    /// <summary>
    /// Returns (default, 0, null) when data is null or empty, or when no item qualifies. When
    /// active times tie, the earlier item wins, because OrderByDescending keeps the original order
    /// of equal keys.
    /// </summary>
    public (TData, long, IEnumerable<HyperlinkAction>) GetActiveStateful(IEnumerable<TData> data) {
      var dataToHyperlinkActions =
        new List<(TData data, List<(TTarget target, HyperlinkAction[] actions)> contents)>();
      foreach (var item in data ?? Enumerable.Empty<TData>()) {
        var triggers = _getValidTriggers(item);
        var validLinks = new List<(TTarget target, HyperlinkAction[] actions)>();
        foreach (var trigger in triggers) {
          var target = _getTarget(item, trigger);
          if (_isTriggered(item, target)) {
            var actions = HyperlinkTriggerApp.TriggerToHyperlinkActions(trigger)
              .Where(t => t.IsStateful()).ToArray();
            // A triggered target whose trigger has no stateful action is dropped, so it never
            // competes for the highest target.
            if (actions.Length == 0) continue;
            validLinks.Add((target, actions));
          }
        }

        if (validLinks.Count > 0) dataToHyperlinkActions.Add((item, validLinks));
      }

      if (dataToHyperlinkActions.Count == 0) return (default, 0, null);
      var (chosenData, chosenGroups) =
        dataToHyperlinkActions
          .OrderByDescending(i => _getActiveTimeForSort(i.data))
          .First();

      // TTarget must be comparable for Max to work. For example, targets 3, 5 and 5 return the
      // actions of both groups with target 5, joined together.
      var hitProgress = chosenGroups.Select(i => i.target).Max();
      return (chosenData, _getActiveTimeForSort(chosenData),
        chosenGroups.Where(i => i.target.Equals(hitProgress)).SelectMany(i => i.actions));
    }
  }
}
