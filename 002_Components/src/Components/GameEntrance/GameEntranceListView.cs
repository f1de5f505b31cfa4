using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppIntegrated;
using Common;
using Components.UI;
using Home;
using Nornerio.ClojureTool;
using UnityEngine;

namespace Components.GameEntrance {
/// <summary>
/// The entrance list: a button for each field of each game, named after the field's id and showing the game's and the
/// field's names. A click opens the field's :on-click hyperlink, unless the player lacks the wuxing the field asks,
/// when the recharge guide shows instead.
/// </summary>
public class GameEntranceListView : ModelingView<GameEntranceListViewModel> {
    [SerializeField] private FlagView itemPrefab;
    [SerializeField] private Transform root;

    private readonly List<FlagView> _items = new List<FlagView>();

    public override Task UpdateView(GameEntranceListViewModel model) {
        gameObject.SetActive(model.IsShow);
        if (!model.IsShow) return Task.CompletedTask;
        var servers = model.Entrances.SelectMany(e => e.Servers).ToArray();
        for (var i = 0; i < servers.Length; i++) {
            var server = servers[i];
            if (i == _items.Count) _items.Add(Instantiate(itemPrefab, root));
            var item = _items[i];
            item.name = server.FieldId ?? server.EntranceType;
            item.Show(true, -1)
                .Show(server.GameType.ToFriendlyName() + " " + DataConverter.GetFieldEntranceName(server.ServerData))
                .SetSingleListener(() => OnClick(server));
        }
        for (var i = servers.Length; i < _items.Count; i++) _items[i].Show(false, -1);
        return Task.CompletedTask;
    }

    private static void OnClick(GameServerData server) {
        GAImportHome.ClickEntranceServer(App.database.isInHome, server.GameType, DataConverter.GetFieldBetCount(server.ServerData));
        if (server.IsWuxingNotEnough != null && GameEntranceCtrler.ShowRecharge(server.ServerData)) return;
        HyperlinkContext.OpenHyperlinks(server.ModelData.Get(Clj.Keyword("on-click")));
    }
}
}
