using System;
using System.Collections.Generic;
using AppIntegrated.UIBridge;
using clojure.lang;
using Nornerio.ClojureTool;

namespace AppIntegrated
{
    /// <summary>
    /// Opens hyperlinks through the client system, and opens on the app's side the kinds that show the app's
    /// views: bridge views (the game's panels and the guild, by :bridge-view-id) and entities.
    /// </summary>
    public static class HyperlinkContext
    {
        static readonly Keyword KeyType = Clj.Keyword("hyperlink", "type");
        static readonly Keyword KeyHyperlink = Clj.Keyword("hyperlink");
        static readonly Keyword KeyBridgeViewId = Clj.Keyword("bridge-view-id");

        /// <summary>The panel each bridge view id shows; the guild opens as Home's guild button opens it.</summary>
        static readonly Dictionary<Keyword, Action<object>> BridgeViews = new Dictionary<Keyword, Action<object>>
        {
            [Clj.Keyword("bridge-view-id", "game-intro")] = GameUI.PushGameIntro,
            [Clj.Keyword("bridge-view-id", "game-3d-text-result")] = GameUI.Push3DTextResult,
            [Clj.Keyword("bridge-view-id", "game-balance")] = GameUI.PushBalance,
            [Clj.Keyword("bridge-view-id", "big-two-game-result")] = GameUI.PushCDDGameResult,
            [Clj.Keyword("bridge-view-id", "big-two-game-big-win")] = GameUI.PushCDDBigWin,
            [Clj.Keyword("bridge-view-id", "consortia")] = _ => App.GlobalSceneCtrler.ConsortiaCtrler.OpenConsortiaView(),
        };

        /// <summary>
        /// Opens a hyperlink (a map), or each of a seq of them, in order, as :event-id/open-hyperlink events of
        /// the client system. Nothing for null.
        /// </summary>
        public static void OpenHyperlinks(this object hyperlinks)
        {
            if (hyperlinks == null) return;
            foreach (var h in hyperlinks is IPersistentMap ? new[] { hyperlinks } : hyperlinks.CastEnumerable())
                App.CljSystem.Dispatch(Clj.Map(Clj.Keyword("event-id"), Clj.Keyword("event-id", "open-hyperlink"), KeyHyperlink, h));
        }

        /// <summary>Listens to the client system's hyperlinks for those the app's side opens; dispose to stop.</summary>
        public static IDisposable Listen() =>
            App.CljSystem.ListenEvent(Clj.Keyword("event-id", "open-hyperlink"), (ctx, e) => Open(e.Get(KeyHyperlink)));

        static void Open(object hyperlink)
        {
            try
            {
                switch (ClojureObjectConverter.CastKeyword(hyperlink.Get(KeyType))?.Name)
                {
                    case "bridge-view":
                        var id = ClojureObjectConverter.CastKeyword(hyperlink.Get(KeyBridgeViewId));
                        if (id != null && BridgeViews.TryGetValue(id, out var push)) push(hyperlink);
                        break;
                    case "entity":
                        RenderContext.OpenEntity(hyperlink.Get(Clj.Keyword("entity")));
                        break;
                    case "entity-closer":
                        RenderContext.CloseEntity(hyperlink.Get(Clj.Keyword("entity-id")));
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionContext.LogCljException(ex);
            }
        }
    }
}
