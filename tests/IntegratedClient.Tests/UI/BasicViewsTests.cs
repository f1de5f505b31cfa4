using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppIntegrated;
using clojure.lang;
using Nornerio.ClojureTool;
using Nornerio.ResourceManager;
using Nornerio.UI.Unity;
using Nornerio.UI.Unity.BasicViews;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace IntegratedClient.Tests.UI
{
    // The basic views of 037 synced from Clojure data through UIContext's registry, on prefabs built here as a
    // scene would hold them (inactive roots, blank art from the test's resource provider).
    public class BasicViewsTests : IDisposable
    {
        readonly List<object> events = new List<object>();
        readonly List<object> hyperlinks = new List<object>();
        readonly Dictionary<string, TaskCompletionSource<object>> pending = new Dictionary<string, TaskCompletionSource<object>>();
        readonly Transform canvas, entity;

        // Sprites by id; "photo-..." ids are textures, and ids in pending load when the test completes them.
        sealed class Resources : IResourceProvider
        {
            public BasicViewsTests Test;

            public Task<object> Load(object id)
            {
                var name = (string)id;
                if (Test.pending.TryGetValue(name, out var load)) return load.Task;
                var texture = new Texture2D(4, 4) { name = name };
                return Task.FromResult<object>(name.StartsWith("photo-") ? texture : Sprite.Create(texture, new Rect(0, 0, 4, 4), Vector2.zero));
            }
        }

        public BasicViewsTests()
        {
            StandInPlayer.Clear();
            canvas = Ui("UI Root").transform;
            entity = new GameObject("table-card").transform;
            var prefabs = new Dictionary<string, APrefabView>
            {
                ["node"] = Prefab<NodeView>("node"),
                ["list"] = List(),
                ["text"] = Text(),
                ["image"] = Image(),
                ["mask"] = Mask(),
                ["input"] = Input(),
                ["scroll-view"] = Scroll(),
                ["entity-photo"] = Photo(),
            };
            foreach (var p in prefabs.Values) p.gameObject.SetActive(false);
            UIContext.Init(prefabs, new Resources { Test = this }, null, events.Add,
                id => Clj.Equiv(id, Clj.Keyword("card-7")) ? entity : null, null, hyperlinks.Add);
        }

        public void Dispose() => StandInPlayer.Clear();

        static GameObject Ui(string name, Transform parent = null)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go;
        }

        static T Prefab<T>(string name, Transform parent = null) where T : Component => Ui(name, parent).AddComponent<T>();

        static TextView Text(Transform parent = null, string name = "text")
        {
            var view = Prefab<TextView>(name, parent);
            view.text = view.gameObject.AddComponent<TextMeshProUGUI>();
            return view;
        }

        static ImageView Image(Transform parent = null, string name = "image")
        {
            var view = Prefab<ImageView>(name, parent);
            view.image = view.gameObject.AddComponent<Image>();
            return view;
        }

        static MaskView Mask(Transform parent = null)
        {
            var view = Prefab<MaskView>("mask", parent);
            view.mask = view.gameObject.AddComponent<Mask>();
            view.image = view.gameObject.AddComponent<ImageView>();
            view.image.image = view.gameObject.AddComponent<Image>();
            return view;
        }

        static NodeView List()
        {
            var view = Prefab<NodeView>("list");
            var rect = (RectTransform)view.transform;
            rect.pivot = new Vector2(0.5f, 1);
            view.gameObject.AddComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            return view;
        }

        static InputView Input()
        {
            var view = Prefab<InputView>("input");
            view.inputField = view.gameObject.AddComponent<TMP_InputField>();
            view.image = Image(view.transform, "background");
            view.placeholder = Text(view.transform, "placeholder");
            view.text = Text(view.transform, "text");
            view.inputField.textComponent = view.text.text;
            view.inputField.placeholder = view.placeholder.text;
            return view;
        }

        static ScrollView Scroll()
        {
            var view = Prefab<ScrollView>("scroll");
            view.scrollRect = view.gameObject.AddComponent<ScrollRect>();
            view.image = view.gameObject.AddComponent<ImageView>();
            view.image.image = view.gameObject.AddComponent<Image>();
            view.viewPort = Mask(view.transform);
            Ui("content", view.viewPort.transform);
            foreach (var name in new[] {"horizontal", "vertical"})
            {
                var bar = Prefab<ScrollbarView>(name, view.transform);
                bar.image = Image(bar.transform, "background");
                bar.handle = Image(bar.transform, "handle");
                if (name == "vertical") view.verticalScrollbar = bar;
                else view.horizontalScrollbar = bar;
            }
            return view;
        }

        static EntityPhotoView Photo()
        {
            var view = Prefab<EntityPhotoView>("photo");
            view.image = view.gameObject.AddComponent<RawImage>();
            return view;
        }

        APrefabView Sync(string edn, APrefabView view = null) => UIContext.Syncers.Sync(Clj.Read(edn), canvas, view);

        static T Child<T>(APrefabView parent, string id) where T : APrefabView =>
            parent.GetComponentsInChildren<T>(true).Single(v => Clj.Equiv(v.ID, Clj.Keyword(id)));

        const string Screen = "{:type :node :id :root :children [" +
            "{:type :text :id :title :text \"Hello\" :position [10 -20] :size [200 40] :face {:face-image {:image \"gold-face\"}}}" +
            " {:type :image :id :coin :image \"coin\" :color \"#FF000080\"}" +
            " {:type :image :id :banner :visibility false :image \"photo-banner\"}" +
            " {:type :mask :id :avatar :mask {:image \"round\"} :show-mask? true :children [{:type :image :id :face :image \"face-1\"}]}]}";

        [Fact]
        public void A_view_tree_synced_from_a_map_shows_its_texts_images_mask_and_layout()
        {
            var root = Sync(Screen);
            Assert.Same(canvas, root.transform.parent);

            var title = Child<TextView>(root, "title");
            Assert.Equal("Hello", title.text.text);
            Assert.Equal(new Vector2(10, -20), ((RectTransform)title.transform).anchoredPosition);
            Assert.Equal(new Vector2(200, 40), ((RectTransform)title.transform).rect.size);
            Assert.Equal("gold-face", title.text.fontMaterial.GetTexture("_FaceTex").name);

            var coin = Child<ImageView>(root, "coin");
            Assert.Equal("coin", ((Image)coin.image).sprite.texture.name);
            Assert.Equal(new Color(1, 0, 0, 128 / 255f), coin.image.color);
            Assert.False(coin.image.raycastTarget);

            // A texture needs a RawImage: the Image is swapped for one on the same object.
            var banner = Child<ImageView>(root, "banner");
            Assert.False(banner.gameObject.activeSelf);
            Assert.Equal("photo-banner", ((RawImage)banner.image).texture.name);
            Assert.Null(banner.GetComponent<Image>());

            var avatar = Child<MaskView>(root, "avatar");
            Assert.True(avatar.mask.showMaskGraphic);
            Assert.Equal("round", ((Image)avatar.image.image).sprite.texture.name);
            Assert.True(avatar.image.image.raycastTarget);
            Assert.Same(avatar.transform, Child<ImageView>(root, "face").transform.parent);
        }

        [Fact]
        public void A_resync_keeps_views_by_id_applies_defaults_for_missing_fields_and_drops_the_rest()
        {
            var root = Sync(Screen);
            var title = Child<TextView>(root, "title");
            var avatar = Child<MaskView>(root, "avatar");
            var coin = Child<ImageView>(root, "coin");

            Sync("{:type :node :id :root :children [{:type :text :id :title}" +
                 " {:type :mask :id :avatar :mask {:image \"square\"}} {:type :image :id :coin}]}", root);
            Assert.Same(title, Child<TextView>(root, "title"));
            Assert.Equal("", title.text.text);
            Assert.Equal(Color.white, title.text.color);
            Assert.Equal(new Vector2(10, -20), ((RectTransform)title.transform).anchoredPosition);
            Assert.False(avatar.mask.showMaskGraphic);
            Assert.Equal("square", ((Image)avatar.image.image).sprite.texture.name);
            // With no :image, the image keeps what it showed.
            Assert.Equal("coin", ((Image)coin.image).sprite.texture.name);

            StandInPlayer.RunFrame();
            Assert.Empty(root.GetComponentsInChildren<ImageView>(true).Where(v => Clj.Equiv(v.ID, Clj.Keyword("banner"))));
            Assert.Empty(avatar.GetComponentsInChildren<ImageView>(true).Where(v => v.ID != null));
            Assert.Equal(3, root.transform.childCount);
        }

        [Fact]
        public void A_slow_image_load_overtaken_by_a_newer_one_is_dropped()
        {
            pending["slow"] = new TaskCompletionSource<object>();
            var view = (ImageView)Sync("{:type :image :id :i :image \"slow\"}");
            Sync("{:type :image :id :i :image \"fast\"}", view);
            pending["slow"].SetResult(Sprite.Create(new Texture2D(1, 1) { name = "slow" }, new Rect(0, 0, 1, 1), Vector2.zero));
            StandInPlayer.RunFrame();
            Assert.Equal("fast", ((Image)view.image).sprite.texture.name);
        }

        [Fact]
        public void An_edit_reaches_the_callback_and_later_syncs_do_not_overwrite_the_typing()
        {
            const string data = "{:type :input :id :name :input-text {:text \"guest\"} :input-placeholder {:text \"Your name\"}" +
                                " :on-change {:event-id :name-changed}}";
            var view = (InputView)Sync(data);
            Assert.Equal("guest", view.text.text.text);
            Assert.Equal("Your name", view.placeholder.text.text);
            Assert.True(view.inputField.interactable);

            Sync(data, view);
            view.inputField.text = "bob";
            Assert.True(Clj.Equiv(Clj.Read("[{:event-id :name-changed :value \"bob\"}]"), Clj.Vector(events.ToArray())));
            Assert.True(view.HasEdited);

            Sync("{:type :input :id :name :input-text {:text \"server\"} :enable? false}", view);
            Assert.Equal("bob", view.text.text.text);
            Assert.False(view.inputField.interactable);
            view.inputField.text = "bobby";
            Assert.Single(events);

            Sync("{:type :input :id :name :input-text {:text \"server\"} :force-sync-text? true}", view);
            Assert.Equal("server", view.text.text.text);
        }

        [Fact]
        public void A_scroll_list_connects_its_viewport_and_content_after_the_items_are_synced()
        {
            var rows = string.Concat(Enumerable.Range(0, 4).Select(i => $"{{:type :text :text \"row {i}\" :position [0 {-50 - 100 * i}] :size [300 100]}}"));
            var view = (ScrollView)Sync("{:type :scroll-view :id :list :view-port {:id :vp} :content {:id :rows}" +
                " :scroll-position [0 0.5] :scrollbar {:vertical {:enable? true :visibility :by-status :handle {:image \"knob\"}}}" +
                " :children [{:type :mask :id :vp :size [300 200] :children [{:type :list :id :rows :children [" + rows + "]}]}]}");

            var viewport = Child<MaskView>(view, "vp");
            var content = Child<NodeView>(view, "rows");
            Assert.Same(viewport.transform, view.scrollRect.viewport);
            Assert.Same(content.transform, view.scrollRect.content);
            Assert.False(view.viewPort.mask.enabled);
            Assert.Equal(new[] {"row 0", "row 1", "row 2", "row 3"}, content.GetComponentsInChildren<TextView>().Select(t => t.text.text));
            // The fitter sized the content to its 4 rows (400) before the position was set: half of the 200 hidden.
            Assert.Equal(400, ((RectTransform)content.transform).rect.height, 3);
            Assert.Equal(0.5f, view.scrollRect.verticalNormalizedPosition, 3);
            Assert.Equal(ScrollRect.ScrollbarVisibility.Permanent, view.scrollRect.verticalScrollbarVisibility);
            Assert.Equal("knob", ((Image)view.verticalScrollbar.handle.image).sprite.texture.name);
            Assert.False(view.needPostSync);

            // Resyncing holds the position the list was scrolled to.
            view.scrollRect.verticalNormalizedPosition = 0.25f;
            Sync("{:type :scroll-view :id :list :view-port {:id :vp} :content {:id :rows} :scroll-position [0 1]" +
                 " :children [{:type :mask :id :vp :size [300 200] :children [{:type :list :id :rows :children [" + rows + "]}]}]}", view);
            Assert.Equal(0.25f, view.scrollRect.verticalNormalizedPosition, 3);
        }

        [Fact]
        public void Entity_photos_open_one_hyperlink_per_entity_and_close_it_after_the_last()
        {
            const string data = "{:type :entity-photo :color \"#00FF00\" :entity {:entity-type :card :entity-id :card-7}" +
                                " :camera {:position [0 1 -3] :fov 40 :culling-mask #{\"UI\"} :photo-size [64 32]}}";
            var first = (EntityPhotoView)Sync(data);
            var second = (EntityPhotoView)Sync(data);
            Assert.True(Clj.Equiv(Clj.Read("[{:hyperlink/type :hyperlink.type/entity :entity {:entity-type :card :entity-id :card-7}}]"),
                Clj.Vector(hyperlinks.ToArray())));

            var camera = first.Camera;
            Assert.Same(entity, camera.transform.parent);
            Assert.Equal(new Vector3(0, 1, -3), camera.transform.localPosition);
            Assert.Equal(40, camera.fieldOfView);
            Assert.Equal(1 << 5, camera.cullingMask);
            Assert.Equal(Color.clear, camera.backgroundColor);
            Assert.Same(camera.targetTexture, first.image.texture);
            Assert.Equal((64, 32), (first.image.texture.width, first.image.texture.height));
            Assert.Equal(new Color(0, 1, 0), first.image.color);
            Assert.True(first.image.enabled);

            UnityEngine.Object.Destroy(first.gameObject);
            StandInPlayer.RunFrame();
            Assert.Single(hyperlinks);
            Assert.False(camera);
            UnityEngine.Object.Destroy(second.gameObject);
            StandInPlayer.RunFrame();
            Assert.True(Clj.Equiv(Clj.Read("{:hyperlink/type :hyperlink.type/entity-closer :entity-id :card-7}"), hyperlinks.Last()));

            // Photo mode renders once and closes the hyperlink at once; an entity not found leaves the image off.
            var photo = (EntityPhotoView)Sync("{:type :entity-photo :entity {:entity-type :card :entity-id :card-7} :camera {:mode :photo}}");
            Assert.Null(photo.Camera);
            Assert.Equal(4, hyperlinks.Count);
            var missing = (EntityPhotoView)Sync("{:type :entity-photo :entity {:entity-id :nowhere}}");
            Assert.False(missing.image.enabled);
        }

        [Fact]
        public void The_router_finds_active_objects_by_name_only_and_the_session_hub_skips_a_repeated_session()
        {
            Assert.Same(canvas.gameObject, UnityViewRouter.Default(null, Clj.Read("[:name \"UI Root\"]")));
            Assert.Null(UnityViewRouter.Default(null, Clj.Read("[:id \"UI Root\"]")));
            canvas.gameObject.SetActive(false);
            Assert.Null(UnityViewRouter.Default(null, Clj.Read("[:name \"UI Root\"]")));

            var hub = UnityViewSessionHub.CreateDefault();
            var view = Sync("{:type :node}");
            var session = Clj.Read("{:round 1}");
            Assert.True(hub.WithNewSession(view, "sync", session));
            Assert.False(hub.WithNewSession(view, "sync", session));
            Assert.True(hub.WithNewSession(view, "other", session));
            Assert.True(hub.WithNewSession(view, "sync", Clj.Read("{:round 1}")));
            Assert.True(hub.WithNewSession(view, "sync", null));

            var current = Clj.Read("{:round 2}");
            hub.WithNewSession(view, "sync", current);
            UnityEngine.Object.DestroyImmediate(view.gameObject);
            hub.ClearDestroyedView();
            Assert.True(hub.WithNewSession(view, "sync", current));
        }
    }
}
