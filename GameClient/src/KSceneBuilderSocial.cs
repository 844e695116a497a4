using UnityEngine;

/// <summary>
/// The main screen's social panels (world chat, friends, mail, leaderboard, lottery), the unread
/// badges, the head icons of the profiles panel, the settings' switches, sliders and popup, and the
/// help pages.
/// </summary>
public static partial class KSceneBuilder
{
    static partial void BuildSocialUI(KGameManager _gameMgr)
    {
        KEntryState entry = _gameMgr.m_entryState;
        Transform ui = entry.m_ui.transform;
        KDBUserInfo dbUserInfo = _gameMgr.GetComponentInChildren<KDBUserInfo>();

        // world chat and friends: tabs of the bottom bar beside the unit tab; opening one clears its badge
        KGuiTab worldChatTab = Tab(entry.m_bottomTabMgr, "WorldChatTab");
        // Clicking the tab calls ResetNewWorldChatNum on the user info, which clears the badge
        // created below.
        Message(worldChatTab.gameObject, dbUserInfo.gameObject, "ResetNewWorldChatNum");
        entry.m_worldChatNumHint = MsgHint(worldChatTab.transform);
        KGuiTab friendTab = Tab(entry.m_bottomTabMgr, "FriendTab");
        // The friend tab clears the personal chat count the same way.
        Message(friendTab.gameObject, dbUserInfo.gameObject, "ResetPersonChatInfo");
        entry.m_personChatNumHint = MsgHint(friendTab.transform);

        KGuiWorldChatPanel worldChat = Widget<KGuiWorldChatPanel>("WorldChat", ui);
        // The world chat has 10 lines, each with an add-friend button.
        worldChat.m_guiChatItemList = ChatItems(worldChat.transform, 10, true);
        worldChat.m_uiInput = Input("Input", worldChat.transform).GetComponent<UIInput>();
        worldChat.m_sendBtn = Button<UIButton>("SendBtn", worldChat.transform, "SendWorldChatContent").gameObject;
        Fill(worldChat, worldChat.transform);
        entry.m_guiWorldChatPanel = worldChat;
        worldChatTab.m_activeGOList = new GameObject[] { worldChat.gameObject };
        worldChat.gameObject.SetActive(false);

        KGuiRelationPanel relation = Widget<KGuiRelationPanel>("Friends", ui);
        Transform friends = relation.transform;
        relation.m_uiRelationPanel = New("List", friends);
        relation.m_parentTrans = New("Persons", relation.m_uiRelationPanel.transform).transform;
        // The rows are stacked 60 apart, going downward.
        relation.m_offsetY = -60f;
        relation.m_onlineDescLabel = Widget<UILabel>("OnlineDesc", relation.m_uiRelationPanel.transform);
        relation.m_delFriendBtn = Message(New("DelFriendBtn", relation.m_uiRelationPanel.transform), relation.gameObject, "RequestRemoveFriend");
        GameObject personPrefab = EngineHost.MakePrefab(New("PersonItemPrefab", friends));
        KGuiPersonItem person = personPrefab.AddComponent<KGuiPersonItem>();
        // a [Serializable] field as the scene held it: a blank person until the list shows one
        person.m_dbPerson = new KDBPerson();
        personPrefab.AddComponent<KGuiPersonItemParam>().m_param1 = person;
        Click(personPrefab.AddComponent<UIButton>(), "OnSelectPersonItem");
        Fill(person, person.transform);
        relation.m_personItemPrefab = personPrefab;
        relation.m_chatPanel = New("Chat", friends);
        // The friend chat has as many lines as the user info keeps chat items. A count of 0 gives
        // no lines.
        relation.m_guiChatList = ChatItems(relation.m_chatPanel.transform, dbUserInfo.m_maxChatItem, false);
        relation.m_friendChatInput = Input("Input", relation.m_chatPanel.transform).GetComponent<UIInput>();
        Button<UIButton>("SendBtn", relation.m_chatPanel.transform, "SendFriendChatContent");
        KGuiAddFriendPanel addFriend = Widget<KGuiAddFriendPanel>("AddFriend", friends);
        addFriend.m_userNameLabel = Input("UserName", addFriend.transform);
        addFriend.m_requestInfoLabel = Input("RequestInfo", addFriend.transform);
        Message(New("SendBtn", addFriend.transform), addFriend.gameObject, "SendAddFriendRequest");
        relation.m_uiAddFriendPanel = addFriend.gameObject;
        KGuiRequestFriendPanel request = Widget<KGuiRequestFriendPanel>("RequestFriend", friends);
        request.m_uiRelationPanel = relation;
        Message(New("AgreeBtn", request.transform), request.gameObject, "AgreeFriend");
        Message(New("RefuseBtn", request.transform), request.gameObject, "RefuseFriend");
        Fill(request, request.transform);
        relation.m_guiRequestFriendPanel = request;
        request.gameObject.SetActive(false);
        // the friend list and the add-friend form take turns
        KGuiTabManager friendTabs = Widget<KGuiTabManager>("Tabs", friends);
        Tab(friendTabs, "ListTab").m_activeGOList = new GameObject[] { relation.m_uiRelationPanel };
        KGuiTab addTab = Tab(friendTabs, "AddTab");
        addTab.m_activeGOList = new GameObject[] { addFriend.gameObject };
        // The add tab hides the list, while the list tab names only what it shows.
        addTab.m_deactiveGOList = new GameObject[] { relation.m_uiRelationPanel };
        Fill(relation, friends);
        entry.m_guiRelationPanel = relation;
        friendTab.m_activeGOList = new GameObject[] { relation.gameObject };
        relation.gameObject.SetActive(false);

        // mail, leaderboard, lottery and help: buttons of the bottom panel
        Transform bottom = entry.m_bottomPanel.transform;
        entry.m_mailNumHint = MsgHint(Button<UIButton>("MailBtn", bottom, "OnOpenMailPanel").transform);
        Button<UIButton>("LeaderboardBtn", bottom, "OnOpenLeaderboardPanel");
        Button<UIButton>("LotteryBtn", bottom, "OnOpenLotteryPanel");
        Button<UIButton>("HelpBtn", bottom, "OnOpenHelpPanel");

        KGuiMailPanel mail = Widget<KGuiMailPanel>("Mail", ui);
        // The mail item count is read from the panel as the component was just added, that is, its
        // default m_maxItemPerPage.
        mail.m_guiMailItemList = new KGuiMailItem[mail.m_maxItemPerPage];
        for (int i = 0; i != mail.m_guiMailItemList.Length; ++i)
        {
            KGuiMailItem item = Widget<KGuiMailItem>("Mail" + i, mail.transform);
            item.m_guiMailPanel = mail;
            item.m_btnGOGrp = new GameObject[] { Message(New("ReadBtn", item.transform), item.gameObject, "OnClickMailItem"),
                Message(New("DelBtn", item.transform), item.gameObject, "OnDelMailItem") };
            Fill(item, item.transform);
            mail.m_guiMailItemList[i] = item;
        }
        mail.m_prePageGO = Message(New("PrePageBtn", mail.transform), mail.gameObject, "OnMoveToPrePage");
        mail.m_nextPageGO = Message(New("NextPageBtn", mail.transform), mail.gameObject, "OnMoveToNextPage");
        mail.m_guiAttachmentList = new KGuiAttachment[3];
        for (int i = 0; i != mail.m_guiAttachmentList.Length; ++i)
        {
            mail.m_guiAttachmentList[i] = Widget<KGuiAttachment>("Attachment" + i, mail.transform);
            Fill(mail.m_guiAttachmentList[i], mail.m_guiAttachmentList[i].transform);
        }
        mail.m_btnExtractAttachment = Button<UIButton>("ExtractBtn", mail.transform, "OnExtractAttachment").gameObject;
        Button<UIButton>("CloseBtn", mail.transform, "OnCloseMailPanel");
        Fill(mail, mail.transform);
        entry.m_guiMailPanel = mail;
        mail.gameObject.SetActive(false);

        KGuiLeaderboardPanel leaderboard = Widget<KGuiLeaderboardPanel>("Leaderboard", ui);
        leaderboard.m_guiItemList = new KGuiLeaderboardItem[10];
        for (int i = 0; i != leaderboard.m_guiItemList.Length; ++i)
        {
            leaderboard.m_guiItemList[i] = Widget<KGuiLeaderboardItem>("Item" + i, leaderboard.transform);
            Fill(leaderboard.m_guiItemList[i], leaderboard.m_guiItemList[i].transform);
        }
        Button<UIButton>("CloseBtn", leaderboard.transform, "OnCloseLeaderboardPanel");
        Fill(leaderboard, leaderboard.transform);
        entry.m_guiLeaderboardPanel = leaderboard;

        KGuiLotteryPanel lottery = Widget<KGuiLotteryPanel>("Lottery", ui);
        lottery.m_resetBtnDescLabel = Widget<UILabel>("Label", New("ResetBtn", lottery.transform).transform);
        Button<UIButton>("CloseBtn", lottery.transform, "OnCloseLotteryPanel");
        Fill(lottery, lottery.transform);
        entry.m_guiLotteryPanel = lottery;
        lottery.gameObject.SetActive(false);

        // one help panel for the main screen, the base and combat: each state opens it while its UI is shown
        KGuiHelp help = Widget<KGuiHelp>("Help", _gameMgr.transform);
        help.m_tabMgr = Widget<KGuiTabManager>("Tabs", help.transform);
        help.m_helpItemList = New("PC", help.transform);
        help.m_helpItemListMobile = New("Mobile", help.transform);
        // Tab names come from the list's name: "PCTab0", "PCTab1" and "MobileTab0". PC has two
        // pages and mobile one, all in the same tab manager.
        help.m_defaultTab = HelpPage(help.m_tabMgr, help.m_helpItemList.transform, 0);
        HelpPage(help.m_tabMgr, help.m_helpItemList.transform, 1);
        help.m_defaultTabMobile = HelpPage(help.m_tabMgr, help.m_helpItemListMobile.transform, 0);
        Button<UIButton>("CloseBtn", help.transform, "OnCloseHelpPanel");
        entry.m_guiHelpPanel = help;
        // The entry, construct and combat states hold the same help panel instance.
        _gameMgr.m_constructState.m_guiHelpPanel = help;
        _gameMgr.m_combatState.m_guiHelpPanel = help;
        help.gameObject.SetActive(false);

        // head icons on the profiles panel
        Transform profiles = entry.m_profilesPanel.transform;
        entry.m_selectHeadIcon = Widget<UISprite>("SelectHeadIcon", profiles);
        entry.m_guiIconItemGrp = new KGuiIconItem[6];
        for (int i = 0; i != entry.m_guiIconItemGrp.Length; ++i)
        {
            KGuiIconItem icon = Widget<KGuiIconItem>("HeadIcon" + (i + 1), profiles);
            // The icons are numbered from 1. The KGuiInt holds i + 1, while the array slot is i,
            // so HeadIcon1 is in slot 0.
            icon.gameObject.AddComponent<KGuiInt>().m_param1 = i + 1;
            Click(icon.gameObject.AddComponent<UIButton>(), "OnSelectHeadIcon");
            icon.m_iconBK = icon.gameObject.AddComponent<UISprite>();
            entry.m_guiIconItemGrp[i] = icon;
        }
        Button<UIButton>("ChangeHeadIconBtn", profiles, "OnChangeHeadIcon");

        // settings: switches emit messages, sliders and the resolution popup call the panel by name
        KGuiPlayerSetting setting = _gameMgr.GetComponentInChildren<KGuiPlayerSetting>();
        Transform settingUI = setting.m_uiGO.transform;
        setting.m_shadowFlagSprite = Widget<UISprite>("Flag", Button<UIButton>("ShadowBtn", settingUI, "OnSwitchShadow").transform);
        setting.m_fullScreenFlagSprite = Widget<UISprite>("Flag", Button<UIButton>("FullScreenBtn", settingUI, "OnSwitchFullScreen").transform);
        setting.m_doubleTouchSprite = Widget<UISprite>("Flag", Button<UIButton>("DoubleTouchBtn", settingUI, "OnSwitchTouchUI").transform);
        setting.m_backGroundMouseSlider = Slider("MusicSlider", settingUI, setting.gameObject, "OnBackGroundMusicChange");
        setting.m_sliderH = Slider("SliderH", settingUI, setting.gameObject, "OnSlideHChange");
        setting.m_sliderV = Slider("SliderV", settingUI, setting.gameObject, "OnSlideVChange");
        // Only the receiver is set on the resolution popup. Its items and selection stay as the
        // component holds them.
        setting.m_uiPopupList = Widget<UIPopupList>("Resolution", settingUI);
        setting.m_uiPopupList.eventReceiver = setting.gameObject;
        setting.m_quitBtnGO = Button<UIButton>("QuitBtn", settingUI, "QuitGame").gameObject;
        setting.m_quitCombatSceneBtnGO = Button<UIButton>("QuitCombatSceneBtn", settingUI, "QuitCombatScene").gameObject;

        // the resolution scales the UI roots (laid out for a screen 800 pixels high); the main screen's
        // top bar stretches across the width
        KStrenchItem roots = new KStrenchItem();
        roots.m_watchName = "UIRoots";
        // These are the UI roots that follow the resolution. A new root panel is scaled only if it
        // is added to this list.
        roots.m_watchTransList = new Transform[] { _gameMgr.m_loginState.m_ui.transform, ui, _gameMgr.m_constructState.m_ui.transform,
            _gameMgr.m_combatState.m_ui.transform, _gameMgr.GetComponentInChildren<KLobbyState>().m_ui.transform, settingUI,
            _gameMgr.transform.Find("Store"), _gameMgr.transform.Find("HintService"), help.transform, entry.m_guiUnitPurchasePanel.transform };
        KGuiStrench strench = Widget<KGuiStrench>("Strench", _gameMgr.transform);
        strench.m_strenchItems = new KStrenchItem[] { roots };
        Fill(strench, strench.transform);
        StrenchSprite(entry.m_topPanel.transform);
    }

    static void StrenchSprite(Transform _bar)
    {
        UISprite bk = Widget<UISprite>("Bk", _bar);
        bk.spriteName = "bar_bk";
        // The bar's background is 1024 by 64 in UI units.
        bk.transform.localScale = new Vector3(1024f, 64f, 1f);
        bk.gameObject.AddComponent<KGuiStrenchSprite>();
    }

    /// <summary>
    /// An NGUI UIButtonMessage: a click on _go calls _function on _target by name.
    /// </summary>
    static GameObject Message(GameObject _go, GameObject _target, string _function)
    {
        // A UIButton is added along with the message, so the object reacts to clicks.
        _go.AddComponent<UIButton>();
        UIButtonMessage msg = _go.AddComponent<UIButtonMessage>();
        msg.target = _target;
        msg.functionName = _function;
        return _go;
    }

    static KGuiMsgHint MsgHint(Transform _parent)
    {
        KGuiMsgHint hint = Widget<KGuiMsgHint>("NumHint", _parent);
        Fill(hint, hint.transform);
        return hint;
    }

    /// <summary>
    /// Chat lines; a world chat line has a button that asks its sender for friendship.
    /// </summary>
    static KGuiChatItem[] ChatItems(Transform _parent, int _count, bool _addFriend)
    {
        KGuiChatItem[] items = new KGuiChatItem[_count];
        for (int i = 0; i != _count; ++i)
        {
            items[i] = Widget<KGuiChatItem>("Chat" + i, _parent);
            if (_addFriend)
            {
                items[i].m_addFriendBtn = New("AddFriendBtn", items[i].transform);
                items[i].m_param = items[i].m_addFriendBtn.AddComponent<KGuiString>();
                Click(items[i].m_addFriendBtn.AddComponent<UIButton>(), "WorldChatRequestFriend");
            }
            Fill(items[i], items[i].transform);
            // Lines start hidden, and a line is shown once there is a message for it.
            items[i].gameObject.SetActive(false);
        }
        return items;
    }

    static KGuiTab HelpPage(KGuiTabManager _tabMgr, Transform _list, int _idx)
    {
        KGuiTab tab = Tab(_tabMgr, _list.name + "Tab" + _idx);
        tab.m_activeGOList = new GameObject[] { New("Page" + _idx, _list) };
        // A page is off until its tab turns it on.
        tab.m_activeGOList[0].SetActive(false);
        return tab;
    }

    static UISlider Slider(string _name, Transform _parent, GameObject _receiver, string _function)
    {
        UISlider slider = Widget<UISlider>(_name, _parent);
        slider.eventReceiver = _receiver;
        slider.functionName = _function;
        return slider;
    }
}
