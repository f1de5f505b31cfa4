using System;
using System.Collections.Generic;
using Nornerio.CoreData.Games;

namespace Components.GameEntrance {
/// <summary>
/// The entrance list: the games and their fields the player can queue for, as the client system's entrance
/// model gives them (CljModel), and what the list shows of them.
/// </summary>
public class GameEntranceListViewModel {
    public object CljModel;
    public bool IsShow;
    /// <summary>The list is hidden because the player is in the global queue.</summary>
    public bool HideByQueueing;
    /// <summary>The fields of a game are shown.</summary>
    public bool IsExpandServer;
    /// <summary>The panel choosing several fields for the global queue is shown.</summary>
    public bool IsExpandMultiPanel;
    public ServerGameType TopGameType;
    /// <summary>The games are ordered with those of the global queue first.</summary>
    public bool ResortMultiGame;
    /// <summary>The field ids chosen for the global queue.</summary>
    public List<string> SelectingMultiServers;
    /// <summary>The field ids being queued for.</summary>
    public List<string> OnGoing;
    public GameTypeData[] Entrances;
    public bool ShowMoreGameEntry;
    public Action<bool> OnSelectMoreGame;
}

/// <summary>Hides the other players' avatars while the entrance list covers them.</summary>
public class TempHideModel {
    public readonly bool IsHide;

    public TempHideModel(bool isHide) {
        IsHide = isHide;
    }
}
}
