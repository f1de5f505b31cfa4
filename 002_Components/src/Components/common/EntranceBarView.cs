/*
 * Shows the home entrance bar from session data read through Clj. Refresh fetches the
 * home-entrance value of the user session through the db-kv function and publishes it as a Model.
 * UpdateView filters the entrances by platform, sorts them, reuses or instantiates one item view
 * per entry according to its style, wires each click to the entry's hyperlinks, and hides leftover
 * views.
 */
using AppIntegrated;
using Nornerio.ClojureTool;
using Nornerio.UI.Unity.BasicViews;
using Nornerio.UI.Unity.Components;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static App;

namespace Components.common
{
    public class EntranceBarView : ModelingView<EntranceBarView.Model>
    {
        public class Model
        {
            public bool IsShow;
            public object Data;
        }

        public EntranceBarItemView[] prefabs;
        public UnityEngine.Transform root;

        /// <summary>
        /// Pooled item views, matched to entries by position; views past the current list are
        /// hidden, never destroyed.
        /// </summary>
        private readonly List<EntranceBarItemView> _views = new();

        /// <summary>
        /// Default entries used when the session holds no entrance list; the nornerio-2d entry is
        /// limited to windows.
        /// </summary>
        private static readonly object DefaultData = Clj.Read(@"
[{:type           :entrance
  :entrance-style :entrance-style/record
  :name           ""牌局回放""
  :sort-index     1
  :on-click       {:hyperlink/type :hyperlink.type/record-manager}}
 {:type           :entrance
  :entrance-style :entrance-style/consortia
  :name           ""公会""
  :sort-index     2
  :on-click       {:hyperlink/type :hyperlink.type/bridge-view
                   :bridge-view-id :bridge-view-id/consortia}}
 {:type           :entrance
  :entrance-style :entrance-style/nornerio-2d
  :name           ""黄金岛经典版""
  :sort-index     99
  :platforms      [""windows""]
  :on-click       {:hyperlink/type :hyperlink.type/nornerio-2d}}]");

        public static void Refresh()
        {
            var data = CljSystem.Context
                .Get(Clj.Keyword("db-kv"))
                .CastFn()
                .invoke(Clj.Keyword("user-session"), Clj.Keyword("home-entrance"));

            App.viewModelPubsub.Publish(new Model
            {
                IsShow = true,
                Data = data,
            });
        }

        public override Task UpdateView(Model model)
        {
            var isShow = model.IsShow;

            // Hiding deactivates the whole bar but keeps the pooled views for the next show.
            gameObject.SetActive(isShow);
            if (!isShow)
                return Task.CompletedTask;

            // Entries without a platforms list always show; the rest need
            // FeatureConfig.IsInPlatformRange to accept their list. Sorting negates sort-index, so
            // larger values come first (99, 2, 1 for the defaults) and a missing index counts as
            // 0.
            var list = (model.Data.Get(Clj.Keyword("entrances")) ?? DefaultData).CastEnumerable()
                .Where(e =>
                {
                    var platforms = e.Get(Clj.Keyword("platforms"));
                    return platforms == null || FeatureConfig.IsInPlatformRange(platforms.CastEnumerable().Cast<string>().ToArray());
                })
                .OrderBy(e => -e.Get(Clj.Keyword("sort-index")).CastLong(0L))
                .ToArray();

            for (var i = 0; i < list.Length; i++)
            {
                var item = list[i];
                string style = item.Get(Clj.Keyword("entrance-style"))?.CastKeyword()?.Name;

                EntranceBarItemView itemView = null;
                // A pooled view is reused only when it was built for the same style; otherwise a
                // fresh one is inserted at this position and the mismatched view moves one slot
                // later.
                if (i < _views.Count)
                {
                    itemView = _views[i];
                    if (itemView.Style != style)
                        itemView = null;
                }

                if (itemView == null)
                {
                    // The prefab whose name equals the style is used, falling back to the first
                    // prefab when none matches or the style is null.
                    itemView = UnityEngine.Object.Instantiate(prefabs.FirstOrDefault(p => p.name == style) ?? prefabs[0], root);
                    _views.Insert(i, itemView);
                }

                // Moving each view to the end in turn makes sibling order follow the sorted list.
                itemView.transform.SetAsLastSibling();
                itemView.gameObject.SetActive(true);

                itemView.icon.Show(item.Get(Clj.Keyword("name")).CastString())
                    .SetSingleListener(() =>
                    {
                        HyperlinkContext.OpenHyperlinks(item.Get(Clj.Keyword("on-click")));
                    });

                itemView.Style = style;

                // Only the icon style loads an image, and only when the view has an image slot.
                if (style == "icon" && itemView.imageIcon != null)
                {
                    var icon = item.Get(Clj.Keyword("icon"));
                    itemView.imageIcon.image.rectTransform.UpdateRectTransform(icon);
                    UIContext.SyncerImage.Sync(icon, itemView.imageIcon);
                }
            }

            for (int i = list.Length; i < _views.Count; i++)
                _views[i].gameObject.SetActive(false);

            return Task.CompletedTask;
        }
    }
}
