/// <summary>
/// The analytics designs the app reports (GA.Report): each is its own name; a design about a place takes it
/// as its last part.
/// </summary>
public static class GADesigns
{
    /// <summary>
    /// Each value is its own identifier through nameof, so renaming a constant also changes the
    /// string that is reported.
    /// </summary>
    public const string DiagnoseStart = nameof(DiagnoseStart);
    /// <summary>
    /// The GameRecord_ designs share one prefix and an underscore; the whole identifier, prefix
    /// included, is the reported string.
    /// </summary>
    public const string GameRecord_ClickClearNotCollectBtn = nameof(GameRecord_ClickClearNotCollectBtn);
    public const string GameRecord_ClickCollectBtn = nameof(GameRecord_ClickCollectBtn);
    public const string GameRecord_ClickDeleteCollectBtn = nameof(GameRecord_ClickDeleteCollectBtn);
    public const string GameRecord_ClickLike = nameof(GameRecord_ClickLike);
    public const string GameRecord_ClickScreen = nameof(GameRecord_ClickScreen);
    public const string GameRecord_ClickSearch = nameof(GameRecord_ClickSearch);
    public const string GameRecord_ClickUnLike = nameof(GameRecord_ClickUnLike);
    public const string GameRecord_ConfirmClearNotCollect = nameof(GameRecord_ConfirmClearNotCollect);
    public const string GameRecord_ConfirmDeleteCollect = nameof(GameRecord_ConfirmDeleteCollect);
    public const string GameRecord_ContactCustomerService = nameof(GameRecord_ContactCustomerService);
    public const string GameRecord_ContinueReplay = nameof(GameRecord_ContinueReplay);
    public const string GameRecord_ExitReplay = nameof(GameRecord_ExitReplay);
    public const string GameRecord_OpenDebugMode = nameof(GameRecord_OpenDebugMode);
    public const string GameRecord_PauseReplay = nameof(GameRecord_PauseReplay);
    public const string GameRecord_Play = nameof(GameRecord_Play);
    public const string GameRecord_PlayAgain = nameof(GameRecord_PlayAgain);
    public const string GameRecord_Praise = nameof(GameRecord_Praise);
    public const string GameRecord_SearchThenPlay = nameof(GameRecord_SearchThenPlay);
    public const string GameRecord_SetReplaySpeed = nameof(GameRecord_SetReplaySpeed);
    public const string GameRecord_Share = nameof(GameRecord_Share);
    public const string GameRecord_ShareGameinFriend = nameof(GameRecord_ShareGameinFriend);
    /// <summary>
    /// The Home and Room entrance designs use the same four suffixes, so the two places report
    /// parallel names that differ only in their first word.
    /// </summary>
    public const string HomeClickEntranceGame = nameof(HomeClickEntranceGame);
    public const string HomeClickEntranceMoreGame = nameof(HomeClickEntranceMoreGame);
    public const string HomeClickEntranceMoreServer = nameof(HomeClickEntranceMoreServer);
    public const string HomeClickEntranceServer = nameof(HomeClickEntranceServer);
    /// <summary>
    /// Several actions here come in pairs, such as Kick and ConfirmKick or Quit and ConfirmQuit,
    /// and each member of a pair is reported under its own name.
    /// </summary>
    public const string HomeConsortia_AgreeApply = nameof(HomeConsortia_AgreeApply);
    public const string HomeConsortia_Apply = nameof(HomeConsortia_Apply);
    public const string HomeConsortia_CloseCreate = nameof(HomeConsortia_CloseCreate);
    public const string HomeConsortia_ConfirmApply = nameof(HomeConsortia_ConfirmApply);
    public const string HomeConsortia_ConfirmCreate = nameof(HomeConsortia_ConfirmCreate);
    public const string HomeConsortia_ConfirmKick = nameof(HomeConsortia_ConfirmKick);
    public const string HomeConsortia_ConfirmModifyInNotice = nameof(HomeConsortia_ConfirmModifyInNotice);
    public const string HomeConsortia_ConfirmModifyOutNotice = nameof(HomeConsortia_ConfirmModifyOutNotice);
    public const string HomeConsortia_ConfirmQuit = nameof(HomeConsortia_ConfirmQuit);
    public const string HomeConsortia_Create = nameof(HomeConsortia_Create);
    public const string HomeConsortia_Entrance = nameof(HomeConsortia_Entrance);
    public const string HomeConsortia_Help = nameof(HomeConsortia_Help);
    public const string HomeConsortia_Kick = nameof(HomeConsortia_Kick);
    public const string HomeConsortia_MembersList = nameof(HomeConsortia_MembersList);
    public const string HomeConsortia_ModifyInNotice = nameof(HomeConsortia_ModifyInNotice);
    public const string HomeConsortia_ModifyOutNotice = nameof(HomeConsortia_ModifyOutNotice);
    public const string HomeConsortia_NoneHelp = nameof(HomeConsortia_NoneHelp);
    public const string HomeConsortia_OpenLog = nameof(HomeConsortia_OpenLog);
    public const string HomeConsortia_Quit = nameof(HomeConsortia_Quit);
    public const string HomeConsortia_RefuseApply = nameof(HomeConsortia_RefuseApply);
    public const string HomeConsortia_ReviewApply = nameof(HomeConsortia_ReviewApply);
    public const string HomeConsortia_Search = nameof(HomeConsortia_Search);
    public const string HomeIgnoreJumpEntranceFromGuide = nameof(HomeIgnoreJumpEntranceFromGuide);
    public const string HomeReactEntrancePropGuide = nameof(HomeReactEntrancePropGuide);
    public const string HomeShowEntrancePropGuide = nameof(HomeShowEntrancePropGuide);
    public const string HomeTopbarGameRecord = nameof(HomeTopbarGameRecord);
    /// <summary>
    /// The Room counterparts of the four Home entrance designs above.
    /// </summary>
    public const string RoomClickEntranceGame = nameof(RoomClickEntranceGame);
    public const string RoomClickEntranceMoreGame = nameof(RoomClickEntranceMoreGame);
    public const string RoomClickEntranceMoreServer = nameof(RoomClickEntranceMoreServer);
    public const string RoomClickEntranceServer = nameof(RoomClickEntranceServer);
    public const string ServerEventSubcribe = nameof(ServerEventSubcribe);
    /// <summary>
    /// The lower-case start carries into the reported string, because nameof copies the identifier
    /// exactly.
    /// </summary>
    public const string voucher_Change = nameof(voucher_Change);

    /// <summary>
    /// Builds the design name at call time as the method's name, a colon, then where. For example,
    /// ThemeAvatarCamOnDoubleClick("home") gives "ThemeAvatarCamOnDoubleClick:home", and a null
    /// where leaves nothing after the colon.
    /// </summary>
    public static string ThemeAvatarCamOnDoubleClick(string where) => nameof(ThemeAvatarCamOnDoubleClick) + ":" + where;
    /// <summary>
    /// Same shape as above with its own name; because the prefix comes from nameof, it follows a
    /// rename of the method.
    /// </summary>
    public static string ThemeAvatarCamOnDragRotate(string where) => nameof(ThemeAvatarCamOnDragRotate) + ":" + where;
    public static string ThemeAvatarCamOnTouch(string where) => nameof(ThemeAvatarCamOnTouch) + ":" + where;
}
