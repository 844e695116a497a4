using UnityEngine;

/// <summary>
/// The rooms of the main screen: the quick multiplayer room (KGuiMultiPlayerPanel), the friend room
/// lobby and room (KGuiFriendCombatPanel) and the small room bar (KGuiMiniRoomInfo), with the buttons
/// of the combat mode panel that open them.
/// </summary>
public static partial class KSceneBuilder
{
    static partial void BuildRoomsUI(KGameManager _gameMgr)
    {
        KEntryState entry = _gameMgr.m_entryState;
        KCombatState combat = _gameMgr.m_combatState;
        Transform ui = entry.m_ui.transform;
        Button<UIButton>("MultiPlayerBtn", entry.m_combatModePanel.transform, "OnOpenMultiPlayerPanel");
        Button<UIButton>("FriendCombatBtn", entry.m_combatModePanel.transform, "OnOpenFriendCombatPanel");
        // The scene's network views have their own ids, apart from the blocks Network hands out (1001 on).
        combat.GetComponent<GameClient.NetworkView>().tid = 1;

        // quick multiplayer room
        GameObject go = New("MultiPlayer", ui);
        go.AddComponent<GameClient.NetworkView>().tid = 2;
        KGuiMultiPlayerPanel mp = go.AddComponent<KGuiMultiPlayerPanel>();
        mp.m_friendList = RoomSlots("Friend", go.transform);
        mp.m_enemyList = RoomSlots("Enemy", go.transform);
        mp.m_switchFacBtn = Message(New("SwitchFacBtn", go.transform), combat.gameObject, "OnSwitchFaction");
        mp.m_closeRoomBtn = New("CloseBtn", go.transform);
        mp.m_closeRoomBtn.AddComponent<KGuiInt>().m_param1 = 1;
        Click(mp.m_closeRoomBtn.AddComponent<UIButton>(), "OnCloseMultiPlayerPanel");
        mp.m_chatLabelList = ChatLabels(go.transform);
        mp.m_inputText = Input("Input", go.transform).GetComponent<UIInput>();
        Button<UIButton>("SendBtn", go.transform, "SendText");
        Button<UIButton>("MainUIBtn", go.transform, "SwitchMainUIFromMP");
        Fill(mp, go.transform);
        entry.m_guiMultiPlayerPanel = mp;

        // friend rooms: the lobby lists the friends' open rooms, the room holds the players
        go = New("FriendCombat", ui);
        go.AddComponent<GameClient.NetworkView>().tid = 3;
        KGuiFriendCombatPanel fc = go.AddComponent<KGuiFriendCombatPanel>();
        fc.m_lobbyUI = New("Lobby", go.transform);
        Message(New("CreateRoomBtn", fc.m_lobbyUI.transform), go, "CreateRoom");
        Message(New("PreMapBtn", fc.m_lobbyUI.transform), go, "SelectPreMap");
        Message(New("NextMapBtn", fc.m_lobbyUI.transform), go, "SelectNextMap");
        Message(New("PreModeBtn", fc.m_lobbyUI.transform), go, "SelectPreGameMode");
        Message(New("NextModeBtn", fc.m_lobbyUI.transform), go, "SelectNextGameMode");
        Button<UIButton>("CloseBtn", fc.m_lobbyUI.transform, "OnCloseFriendCombatPanel");
        fc.m_lobbyScrollUI = New("LobbyScroll", go.transform);
        fc.m_parentTrans = fc.m_lobbyScrollUI.transform;
        fc.m_offsetY = -60;
        fc.m_prefabRIGO = EngineHost.MakePrefab(New("RoomItemPrefab", go.transform));
        KGuiRoomItem roomItem = fc.m_prefabRIGO.AddComponent<KGuiRoomItem>();
        roomItem.m_param = fc.m_prefabRIGO.AddComponent<KGuiString>();
        Click(fc.m_prefabRIGO.AddComponent<UIButton>(), "OnJoinFriendRoom");
        Fill(roomItem, roomItem.transform);
        fc.m_roomUI = New("Room", go.transform);
        Transform room = fc.m_roomUI.transform;
        // the room shows its map and mode; the entry state sets them for host and guest
        entry.m_friendPlayerMapIcon = fc.m_roomMapIcon = Widget<UISprite>("MapIcon", room);
        entry.m_friendPlayerGameMode = fc.m_roomGameMode = Widget<UISprite>("GameMode", room);
        fc.m_friendList = RoomSlots("Friend", room);
        fc.m_enemyList = RoomSlots("Enemy", room);
        fc.m_startGameBtn = Message(New("StartGameBtn", room), go, "LaunchGame");
        fc.m_switchFacBtn = Message(New("SwitchFacBtn", room), combat.gameObject, "OnSwitchFaction");
        fc.m_closeRoomBtn = New("CloseBtn", room);
        fc.m_closeRoomBtn.AddComponent<KGuiInt>().m_param1 = 1;
        Click(fc.m_closeRoomBtn.AddComponent<UIButton>(), "OnCloseFriendCombatPanelFromRoom");
        fc.m_chatLabelList = ChatLabels(room);
        fc.m_inputText = Input("Input", room).GetComponent<UIInput>();
        Button<UIButton>("SendBtn", room, "SendText");
        Button<UIButton>("MainUIBtn", room, "SwitchMainUIFromFC");
        fc.m_gameModeDescList = new GameObject[entry.m_gameModeList.Length];
        for (int i = 0; i != fc.m_gameModeDescList.Length; ++i)
        {
            fc.m_gameModeDescList[i] = New("GameModeDesc" + i, fc.m_lobbyUI.transform);
        }
        Fill(fc, go.transform);
        entry.m_friendCombatPanel = fc;

        // the room bar shown on the main screen while the player stays in a room
        entry.m_guiMiniRoom = Widget<KGuiMiniRoomInfo>("MiniRoom", ui);
        Message(New("ReturnBtn", entry.m_guiMiniRoom.transform), entry.m_guiMiniRoom.gameObject, "ReturnToRoomUI");
    }

    // The player places of a room: enough for a team of m_maxPlayer / 2 and for KDBUserInfo.m_maxTeamSize.
    static KGuiPlayerRoomInfo[] RoomSlots(string _name, Transform _parent)
    {
        KGuiPlayerRoomInfo[] slots = new KGuiPlayerRoomInfo[8];
        for (int i = 0; i != slots.Length; ++i)
        {
            slots[i] = Widget<KGuiPlayerRoomInfo>(_name + i, _parent);
            Fill(slots[i], slots[i].transform);
        }
        return slots;
    }

    // The six lines of room chat.
    static UILabel[] ChatLabels(Transform _parent)
    {
        UILabel[] labels = new UILabel[6];
        for (int i = 0; i != labels.Length; ++i)
        {
            labels[i] = Widget<UILabel>("Chat" + i, _parent);
        }
        return labels;
    }
}
