using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lobby and room screen for friend matches; its own state machine decides whether the shared 0.5 s
/// timer refreshes room rows or the player slots.
/// </summary>
public class KGuiFriendCombatPanel : MonoBehaviour
{
    /// <summary>
    /// Order is the flow: lobby, then waiting for the local player object after create/join, then
    /// the room, then waiting while the combat map loads.
    /// </summary>
    public enum EState
    {
        eLobbyState,
        eWaitForCreateLocalPI,
        eRoomState,
        eWaitForLoadCombatMap,
    }
    private GameClient.NetworkView      m_nv = null;

    //////////////////////////////////
    // -----LobbyUI-----
    //////////////////////////////////
    public int m_offsetY = 0;
    public Transform                    m_parentTrans;
    public GameObject                   m_prefabRIGO;
    public KDBUserInfo                  m_dbUserInfo;
    public List<KGuiRoomItem>           m_guiRIList = new List<KGuiRoomItem>();
    /// <summary>
    /// One timer serves both lobby and room refresh, since only one of those states is active at a
    /// time.
    /// </summary>
    private KTimer                      m_updateTimer = new KTimer(0.5f);         //update room list
    public UISprite                     m_mapNameIcon;
    public UISprite                     m_mapIcon;
    public UISprite                     m_gameModeIcon;
    public GameObject                   m_lobbyUI = null;
    public GameObject                   m_lobbyScrollUI = null;
    //////////////////////////////////
    // -----RoomUI-----
    //////////////////////////////////
    public GameObject                   m_roomUI = null;
    public UISprite                     m_roomMapIcon;
    public UISprite                     m_roomGameMode;
    public KGuiPlayerRoomInfo[]         m_friendList;
    public KGuiPlayerRoomInfo[]         m_enemyList;
    public GameObject                   m_startGameBtn;
    public GameObject                   m_switchFacBtn;
    public GameObject                   m_closeRoomBtn;
    public UILabel[]                    m_chatLabelList;
    public UIInput                      m_inputText;
    private List<KPlayerInfo>           m_piList = new List<KPlayerInfo>();
    private LinkedList<string>          m_chatList = new LinkedList<string>();
    private KMsgHandler0                m_msgSendText;
    public UILabel                      m_mapProgressLabel;
    public UILabel                      m_gameModeProgressLabel;
    public GameObject[]                 m_gameModeDescList;

    public EState                       m_eState = EState.eLobbyState;

    //messages
    private KMsgHandler1<bool>          m_msgRegisterHostInvoke = null;
    private KMsgHandler1<string>        m_msgOnJoinFriendRoom = null;
    private KMsgHandler2<string, string> m_msgAddFriendRoom = null;
    private KMsgHandler1<string>        m_msgRemoveFriendRoom = null;
    private KMsgHandler1<bool>          m_msgOnUpdateHostInfoInvoke = null;

    //rpc functions
    private KMsgHandler0                m_rpcSyncLoadCombatMap = null;
    private KMsgHandler1<string>        m_rpcSyncSendText = null;

    /// <summary>
    /// Lobby messages subscribe with -1, while the RPC handlers subscribe against this gameObject
    /// so that m_nv.RPC calls reach them.
    /// </summary>
    private void Awake()
    {
        m_nv = GetComponent<GameClient.NetworkView>();

        //Lobby
        m_msgRegisterHostInvoke = new KMsgHandler1<bool>(RegisterHostInvoke);
        m_msgRegisterHostInvoke.SubscribeMsg("RegisterHostInvoke", -1);

        m_msgOnJoinFriendRoom = new KMsgHandler1<string>(OnJoinFriendRoom);
        m_msgOnJoinFriendRoom.SubscribeMsg("OnJoinFriendRoom", -1);

        m_msgAddFriendRoom = new KMsgHandler2<string, string>(AddFriendRoom);
        m_msgAddFriendRoom.SubscribeMsg("AddFriendRoom", -1);

        m_msgRemoveFriendRoom = new KMsgHandler1<string>(RemoveFriendRoom);
        m_msgRemoveFriendRoom.SubscribeMsg("RemoveFriendRoom", -1);

        m_msgOnUpdateHostInfoInvoke = new KMsgHandler1<bool>(OnUpdateHostInfoInvoke);
        m_msgOnUpdateHostInfoInvoke.SubscribeMsg("OnUpdateHostInfoInvoke", -1);

        m_rpcSyncLoadCombatMap = new KMsgHandler0(SyncLoadCombatMap);
        m_rpcSyncLoadCombatMap.SubscribeMsg("SyncLoadCombatMap", gameObject);

        //Room
        m_rpcSyncSendText = new KMsgHandler1<string>(SyncSendText);
        m_rpcSyncSendText.SubscribeMsg("SyncSendText", gameObject);

        m_msgSendText = new KMsgHandler0(SendText);
        m_msgSendText.SubscribeMsg("SendText", -1);
    }
    /// <summary>
    /// Every handler made in Awake is released here; a handler added there needs a matching line
    /// here or it outlives the panel.
    /// </summary>
    private void OnDestroy()
    {
        //Lobby
        KMessageManager.UnSubscribeMsg(m_msgRegisterHostInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnJoinFriendRoom);
        KMessageManager.UnSubscribeMsg(m_msgAddFriendRoom);
        KMessageManager.UnSubscribeMsg(m_msgRemoveFriendRoom);
        KMessageManager.UnSubscribeMsg(m_msgOnUpdateHostInfoInvoke);
        KMessageManager.UnSubscribeMsg(m_rpcSyncLoadCombatMap);

        //Room
        KMessageManager.UnSubscribeMsg(m_rpcSyncSendText);
        KMessageManager.UnSubscribeMsg(m_msgSendText);
    }
    /// <summary>
    /// Resets to the lobby view; also clears chat and re-enables the room buttons that a finished
    /// game may have hidden.
    /// </summary>
    public void InitRoomList()
    {
        m_lobbyUI.SetActive(true);
        m_lobbyScrollUI.SetActive(true);
        m_roomUI.SetActive(false);
        m_eState = EState.eLobbyState;

        m_switchFacBtn.SetActive(true);
        m_closeRoomBtn.SetActive(true);

        //clear chat
        m_chatList.Clear();
        for (int i = 0; i!=m_chatLabelList.Length; ++i)
        {
            m_chatLabelList[i].text = string.Empty;
        }
        m_inputText.text = string.Empty;

        //show selected map
        KEntryState entryState = KGameManager.Get().m_entryState;
        // Shown 1-based: index 2 of 5 maps reads "[3/5]".
        m_mapProgressLabel.text = "[" + (entryState.m_selectMultiPlayerMapIdx+1) + "/" + entryState.m_mapList.Length + "]";
        m_mapNameIcon.spriteName = entryState.m_mapList[entryState.m_selectMultiPlayerMapIdx].m_iconName;
        m_mapIcon.spriteName = entryState.m_mapList[entryState.m_selectMultiPlayerMapIdx].m_iconName;

        //show selected GameMode
        m_gameModeProgressLabel.text = "[" + (entryState.m_selGameModeIdx+1) + "/" + entryState.m_gameModeList.Length + "]";
        m_gameModeIcon.spriteName = entryState.m_gameModeList[entryState.m_selGameModeIdx];

        //clear first
        for (int i = 0; i!=m_guiRIList.Count; ++i)
        {
            Destroy(m_guiRIList[i].gameObject);
        }
        m_guiRIList.Clear();

        //show friend room
        for (int i = 0; i!=m_dbUserInfo.m_roomList.Count; ++i)
        {
            KDBRoom _dbRoom = m_dbUserInfo.m_roomList[i];

            GameObject newRoomItemGO = (GameObject)Instantiate(m_prefabRIGO, Vector3.zero, Quaternion.identity);
            newRoomItemGO.transform.parent = m_parentTrans;
            Vector3 pos = Vector3.zero;
            // Rows stack by m_offsetY per index, e.g. offset -60 puts row 3 at y = -180.
            pos.y += m_offsetY * i;
            newRoomItemGO.transform.localPosition = pos;
            newRoomItemGO.transform.localScale = Vector3.one;
            newRoomItemGO.name = "RoomItem" + i;

            KGuiRoomItem newRoomItem = newRoomItemGO.GetComponent<KGuiRoomItem>();
            m_guiRIList.Add(newRoomItem);
        }

        UpdateRoomList();
    }
    /// <summary>
    /// Indexes m_guiRIList by room index, so the two lists must stay the same length.
    /// </summary>
    private void UpdateRoomList()
    {
        for (int i = 0; i!=m_dbUserInfo.m_roomList.Count; ++i)
        {
            KDBRoom _dbRoom = m_dbUserInfo.m_roomList[i];
            m_guiRIList[i].ShowRoomItem(_dbRoom);
        }
    }
    /// <summary>
    /// Counts entered players, drives the host's start button and auto-launch, then fills the
    /// friend and enemy slots.
    /// </summary>
    private void UpdatePlayerList()
    {
        KGameManager kgameMgr = KGameManager.Get();
        KPlayerInfo[] piArr = kgameMgr.m_playerListTrans.GetComponentsInChildren<KPlayerInfo>();
        int evilCnt = 0;

        for (int i = 0; i!=piArr.Length; ++i)
        {
            if (piArr[i].m_eState == KPlayerInfo.EState.eIdle)
            {
                ++evilCnt;
            }
        }
        // Any entered player means the network data arrived, which ends the busy hint shown by
        // create or join.
        if (evilCnt != 0)
        {
            kgameMgr.m_hintService.ShowBusy(false);
        }

        if (GameClient.Network.isServer)
        {
            // The host can start by hand once two players are in.
            if (evilCnt >= 2)
            {
                m_startGameBtn.SetActive(true);
            }
            else
            {
                m_startGameBtn.SetActive(false);
            }

            switch (kgameMgr.m_combatState.m_ePlayMode)
            {
                case KCombatState.EPlayMode.eFriendAgainstMode:
                    {
                        // Against mode launches when the whole room is full; the other modes
                        // launch once a team is full.
                        if (evilCnt >= (kgameMgr.m_dbUserInfo.m_maxPlayer))
                        {
                            //auto launch game
                            m_startGameBtn.SetActive(false);
                            // Called on every refresh while the count holds; LaunchGame moves the
                            // state to eWaitForLoadCombatMap, which stops these refreshes.
                            LaunchGame();
                        }
                    }
                    break;
                case KCombatState.EPlayMode.eFriendCooperationMode:
                    {
                        if (evilCnt >= m_dbUserInfo.m_maxTeamSize)
                        {
                            m_startGameBtn.SetActive(false);
                            LaunchGame();
                        }
                    }
                    break;
                case KCombatState.EPlayMode.eFriendChallengeMode:
                    {
                        if (evilCnt >= m_dbUserInfo.m_maxTeamSize)
                        {
                            m_startGameBtn.SetActive(false);
                            LaunchGame();
                        }
                    }
                    break;
            }
        }

        int friendIdx = 0, enemyIdx = 0;
        m_piList.Clear();
        for (int i = 0; i!=piArr.Length; ++i)
        {
            if (piArr[i].m_eState == KPlayerInfo.EState.eIdle)
            {
                m_piList.Add(piArr[i]);
            }
        }
        foreach (KPlayerInfo pi in m_piList)
        {
            // Already filtered to entered players above, so this branch never skips here.
            if (pi.m_eState != KPlayerInfo.EState.eIdle)
            {
                continue;
            }
            else
            {
                // Players on the local faction go on the left, all others on the right.
                if (pi.m_facID == kgameMgr.m_combatState.m_localPI.m_facID)
                {
                    m_friendList[friendIdx].m_aiDesc.enabled = false;

                    m_friendList[friendIdx].m_headIcon.spriteName = "headIcon" + pi.m_headIconIdx;
                    m_friendList[friendIdx].m_headIcon.enabled = true;
                    m_friendList[friendIdx].m_name.text = pi.name;

                    m_friendList[friendIdx].m_rankIcon.enabled = true;
                    // With an empty rank the rank icon stays enabled but keeps its old sprite and
                    // text.
                    if (pi.m_rank.Length != 0)
                    {
                        m_friendList[friendIdx].m_rankIcon.spriteName = m_dbUserInfo.GetRankSpriteID(pi);

                        if (kgameMgr.m_combatState.m_hostName == pi.name)
                        {
                            m_friendList[friendIdx].m_rank.text = m_dbUserInfo.GetRankLocalizeID(pi) + "  " + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Host);
                        }
                        else
                        {
                            m_friendList[friendIdx].m_rank.text = m_dbUserInfo.GetRankLocalizeID(pi);
                        }
                    }

                    ++friendIdx;
                }
                else
                {
                    m_enemyList[enemyIdx].m_aiDesc.enabled = false;

                    m_enemyList[enemyIdx].m_headIcon.spriteName = "headIcon" + pi.m_headIconIdx;
                    m_enemyList[enemyIdx].m_headIcon.enabled = true;
                    m_enemyList[enemyIdx].m_name.text = pi.name;

                    m_enemyList[enemyIdx].m_rankIcon.enabled = true;
                    if (pi.m_rank.Length != 0)
                    {
                        m_enemyList[enemyIdx].m_rankIcon.spriteName = m_dbUserInfo.GetRankSpriteID(pi);

                        if (kgameMgr.m_combatState.m_hostName == pi.name)
                        {
                            m_enemyList[enemyIdx].m_rank.text = m_dbUserInfo.GetRankLocalizeID(pi) + "  " + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Host);
                        }
                        else
                        {
                            m_enemyList[enemyIdx].m_rank.text = m_dbUserInfo.GetRankLocalizeID(pi);                            
                        }
                    }

                    ++enemyIdx;
                }
            }
        }

        //the left slot need to show
        int allowFriendCnt = 0;
        int allowEnemyCnt = 0;
        switch(kgameMgr.m_combatState.m_ePlayMode)
        {
            case KCombatState.EPlayMode.eFriendAgainstMode:
                {
                    allowFriendCnt = m_dbUserInfo.m_maxPlayer / 2;
                    allowEnemyCnt = allowFriendCnt;
                }
                break;
            case KCombatState.EPlayMode.eFriendCooperationMode:
                {
                    allowFriendCnt = 5;
                    allowEnemyCnt = m_dbUserInfo.m_maxTeamSize;
                }
                break;
            case KCombatState.EPlayMode.eFriendChallengeMode:
                {
                    allowFriendCnt = 5;
                    allowEnemyCnt = 6;
                }
                break;
        }

        //fill left data
        for (; friendIdx < allowFriendCnt; ++friendIdx)
        {
            m_friendList[friendIdx].m_aiDesc.enabled = true;
            m_friendList[friendIdx].m_headIcon.enabled = true;
            m_friendList[friendIdx].m_headIcon.spriteName = "headIcon1";
            m_friendList[friendIdx].m_name.text = string.Empty;
            m_friendList[friendIdx].m_rankIcon.enabled = false;
            m_friendList[friendIdx].m_rank.text = string.Empty;
        }
        for (; enemyIdx < allowEnemyCnt; ++enemyIdx)
        {
            m_enemyList[enemyIdx].m_aiDesc.enabled = true;
            m_enemyList[enemyIdx].m_headIcon.enabled = true;
            m_enemyList[enemyIdx].m_headIcon.spriteName = "headIcon1";
            m_enemyList[enemyIdx].m_name.text = string.Empty;
            m_enemyList[enemyIdx].m_rankIcon.enabled = false;
            m_enemyList[enemyIdx].m_rank.text = string.Empty;
        }

        //hide other slot
        for (int i=friendIdx; i<m_friendList.Length; ++i)
        {
            m_friendList[i].m_aiDesc.enabled = false;
            m_friendList[i].m_headIcon.enabled = false;
            m_friendList[i].m_name.text = string.Empty;
            m_friendList[i].m_rankIcon.enabled = false;
            m_friendList[i].m_rank.text = string.Empty;
        }

        for (int i=enemyIdx; i<m_enemyList.Length; ++i)
        {
            m_enemyList[i].m_aiDesc.enabled = false;
            m_enemyList[i].m_headIcon.enabled = false;
            m_enemyList[i].m_name.text = string.Empty;
            m_enemyList[i].m_rankIcon.enabled = false;
            m_enemyList[i].m_rank.text = string.Empty;
        }
    }
    public void Update()
    {
        switch (m_eState)
        {
            case EState.eLobbyState:
                {
                    if (m_updateTimer.Update())
                    {
                        UpdateRoomList();
                    }
                }
                break;
            case EState.eWaitForCreateLocalPI:
                {
                    // The room view needs the local player's faction, so it waits until the local
                    // player object exists.
                    if (KGameManager.Get().m_combatState.m_localPI != null)
                    {
                        m_eState = EState.eRoomState;
                        UpdatePlayerList();
                    }
                }
                break;
            case EState.eRoomState:
                {
                    if (m_updateTimer.Update())
                    {
                        UpdatePlayerList();
                        UpdateSwitchFactionBtn();
                        UpdateChatText();

                    }
                }
                break;
        }
    }
    /// <summary>
    /// Hides the switch button when the other side is full; it is only shown again by InitRoomList.
    /// </summary>
    private void UpdateSwitchFactionBtn()
    {
        KCombatState _combatState = KGameManager.Get().m_combatState;

        switch (_combatState.m_ePlayMode)
        {
            case KCombatState.EPlayMode.eFriendAgainstMode:
                int _maxTeamSize = m_dbUserInfo.m_maxPlayer / 2;
                // A player on faction 1 cannot move when faction 0 is full, and the reverse.
                if (_combatState.m_fac0TeamSize >= _maxTeamSize
                    && _combatState.m_localPI.m_facID == 1)
                {
                    m_switchFacBtn.SetActive(false);
                }
                if (_combatState.m_fac1TeamSize >= _maxTeamSize
                    && _combatState.m_localPI.m_facID == 0)
                {
                    m_switchFacBtn.SetActive(false);
                }
                break;
            case KCombatState.EPlayMode.eFriendCooperationMode:
            case KCombatState.EPlayMode.eFriendChallengeMode:
                if (m_switchFacBtn.activeSelf)
                {
                    m_switchFacBtn.SetActive(false);
                }
                break;
        }
    }
    private void UpdateChatText()
    {
        // Newest message first; m_chatList is capped at 6 by SyncSendText, so m_chatLabelList
        // needs at least 6 labels.
        int i = 0;
        foreach(string data in m_chatList)
        {
            m_chatLabelList[i].text = data;
            ++i;
        }
    }

    private void SelectPreMap()
    {
        KEntryState entryState = KGameManager.Get().m_entryState;
        // Going back stops at the first map, while going forward wraps to the first.
        if (entryState.m_selectMultiPlayerMapIdx == 0)
        {
            return;
        }
        entryState.m_selectMultiPlayerMapIdx--;
        m_mapNameIcon.spriteName = entryState.m_mapList[entryState.m_selectMultiPlayerMapIdx].m_iconName;
        m_mapIcon.spriteName = entryState.m_mapList[entryState.m_selectMultiPlayerMapIdx].m_iconName;
        m_mapProgressLabel.text = "[" + (entryState.m_selectMultiPlayerMapIdx+1) + "/" + entryState.m_mapList.Length + "]";
    }
    private void SelectNextMap()
    {
        KEntryState entryState = KGameManager.Get().m_entryState;
        // Wraps past the last map to index 0.
        if (entryState.m_selectMultiPlayerMapIdx == (entryState.m_mapList.Length - 1))
        {
            entryState.m_selectMultiPlayerMapIdx = 0;
        }
        else
        {
            entryState.m_selectMultiPlayerMapIdx++;
        }
        m_mapNameIcon.spriteName = entryState.m_mapList[entryState.m_selectMultiPlayerMapIdx].m_iconName;
        m_mapIcon.spriteName = entryState.m_mapList[entryState.m_selectMultiPlayerMapIdx].m_iconName;
        m_mapProgressLabel.text = "[" + (entryState.m_selectMultiPlayerMapIdx+1) + "/" + entryState.m_mapList.Length + "]";
    }
    private void SelectPreGameMode()
    {
        KEntryState entryState = KGameManager.Get().m_entryState;
        // Going back stops at the first mode; forward wraps.
        if (entryState.m_selGameModeIdx == 0)
        {
            return;
        }
        entryState.m_selGameModeIdx--;

        ShowGameModeDesc(entryState.m_selGameModeIdx);

        m_gameModeIcon.spriteName = entryState.m_gameModeList[entryState.m_selGameModeIdx];
        m_gameModeProgressLabel.text = "[" + (entryState.m_selGameModeIdx + 1) + "/" + entryState.m_gameModeList.Length + "]";
    }
    private void SelectNextGameMode()
    {
        KEntryState entryState = KGameManager.Get().m_entryState;
        if (entryState.m_selGameModeIdx == (entryState.m_gameModeList.Length - 1))
        {
            entryState.m_selGameModeIdx = 0;
        }
        else
        {
            entryState.m_selGameModeIdx++;
        }

        ShowGameModeDesc(entryState.m_selGameModeIdx);

        m_gameModeIcon.spriteName = entryState.m_gameModeList[entryState.m_selGameModeIdx];
        m_gameModeProgressLabel.text = "[" + (entryState.m_selGameModeIdx + 1) + "/" + entryState.m_gameModeList.Length + "]";
    }
    /// <summary>
    /// Becomes host; the mode comes from the selection index, so the order of m_gameModeList must
    /// match Against, Cooperation, Challenge.
    /// </summary>
    private void CreateRoom()
    {
        m_startGameBtn.SetActive(false);
        GameClient.Network.InitializeServer();

        KEntryState entryState = KGameManager.Get().m_entryState;
        KCombatState combatState = KGameManager.Get().m_combatState;

        // An index above 2 leaves the previous play mode unchanged.
        if (entryState.m_selGameModeIdx == 0)
        {
            combatState.m_ePlayMode = KCombatState.EPlayMode.eFriendAgainstMode;
        }
        else if (entryState.m_selGameModeIdx == 1)
        {
            combatState.m_ePlayMode = KCombatState.EPlayMode.eFriendCooperationMode;
        }
        else if (entryState.m_selGameModeIdx == 2)
        {
            combatState.m_ePlayMode = KCombatState.EPlayMode.eFriendChallengeMode;
        }

        KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
    }
    /// <summary>
    /// Reply to host registration; on success the room shows and the master room list is no longer
    /// followed.
    /// </summary>
    private void RegisterHostInvoke(bool _isOK)
    {
        KGameManager.Get().m_hintService.ShowBusy(false);

        if (_isOK)
        {
            m_eState = EState.eWaitForCreateLocalPI;
            m_lobbyUI.SetActive(false);
            m_lobbyScrollUI.SetActive(false);
            m_roomUI.SetActive(true);
            UpdatePlayerList();

            GameClient.NetworkHelper.UnSubscribeMaster();
        }
    }

    /// <summary>
    /// Joining a friend's room by id; the state waits for the local player before filling the room.
    /// </summary>
    private void OnJoinFriendRoom(string _guid)
    {
        m_startGameBtn.SetActive(false);

        GameClient.NetworkHelper.UnSubscribeMaster();
        GameClient.Network.Connect(_guid);

        m_lobbyUI.SetActive(false);
        m_lobbyScrollUI.SetActive(false);
        m_roomUI.SetActive(true);
        UpdatePlayerList();
        m_eState = EState.eWaitForCreateLocalPI;
        
        GameClient.NetworkHelper.UnSubscribeMaster();

        KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
    }
    /// <summary>
    /// Appends a row at the next slot below the existing ones; the refresh then assigns data by
    /// index.
    /// </summary>
    private void AddFriendRoom(string _guid, string _name)
    {
        m_dbUserInfo.AddFriendRoom(_guid, _name);

        GameObject newRoomItemGO = (GameObject)Instantiate(m_prefabRIGO, Vector3.zero, Quaternion.identity);
        newRoomItemGO.transform.parent = m_parentTrans;
        Vector3 pos = Vector3.zero;
        pos.y += m_offsetY * m_guiRIList.Count;
        newRoomItemGO.transform.localPosition = pos;
        newRoomItemGO.transform.localScale = Vector3.one;
        newRoomItemGO.name = "RoomItem" + m_guiRIList.Count;

        KGuiRoomItem newRoomItem = newRoomItemGO.GetComponent<KGuiRoomItem>();
        m_guiRIList.Add(newRoomItem);

        UpdateRoomList();
    }
    /// <summary>
    /// Always removes the last row and re-binds all rows, since the rows carry no room identity of
    /// their own.
    /// </summary>
    private void RemoveFriendRoom(string _guid)
    {
        if (m_dbUserInfo.RemoveFriendRoom(_guid))
        {
            int i = m_guiRIList.Count - 1;
            Destroy(m_guiRIList[i].gameObject);
            m_guiRIList.RemoveAt(i);

            UpdateRoomList();
        }
    }
    /// <summary>
    /// Only the host can start; clients follow through the SyncLoadCombatMap RPC.
    /// </summary>
    private void LaunchGame()
    {
        if (GameClient.Network.isServer)
        {
            m_startGameBtn.SetActive(false);
            m_eState = EState.eWaitForLoadCombatMap;

            GameClient.Network.StartGameForServer();

            KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        }
    }
    private void OnUpdateHostInfoInvoke(bool _isOK)
    {
        // Returns only when the panel is inactive and the entry is not the friend-combat room;
        // either condition alone lets it continue.
        if (!gameObject.activeSelf
            && KGameManager.Get().m_entryState.m_eRoomInfo != KEntryState.ERoomInfo.eFC_Room)
        {
            return;
        }

        KGameManager.Get().m_hintService.ShowBusy(false);
        if (_isOK)
        {
            // Sends to All so the host loads the map too.
            m_nv.RPC("SyncLoadCombatMap", GameClient.RPCMode.All);
        }
        else
        {
            KGameManager.Get().m_hintService.ShowError(KLocalizeManager.EMsgID.eStartRoomFailure);

            //Notify observer start fail
            KMsg msgTestOnCloseFriendCombatPanelFromRoom = new KMsg("OnCloseFriendCombatPanelFromRoom");
            // Tells listeners to close this panel after the start failed.
            msgTestOnCloseFriendCombatPanelFromRoom.Emit(-1, true);
        }
    }
    /// <summary>
    /// Runs on every peer; hiding close keeps players from leaving during the load.
    /// </summary>
    [RPC]
    private void SyncLoadCombatMap()
    {
        m_closeRoomBtn.SetActive(false);
        KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForLoadScene);

        Application.LoadLevelAsync(KGameManager.Get().m_entryState.GetSelectMultiPlayerMap().m_mapID);

        Debug.Log("receive rpc=========================KGuiFriendCombatPanel::SyncLoadCombatMap");
    }
    /// <summary>
    /// Triggered by the global SendText message, so an inactive panel ignores it; empty input sends
    /// nothing.
    /// </summary>
    private void SendText()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        if (m_inputText.text.Length == 0)
        {
            return;
        }
        string textMsg = m_dbUserInfo.m_userName + ": " + m_inputText.text;
        m_nv.RPC("SyncSendText", GameClient.RPCMode.All, textMsg);

        m_inputText.text = string.Empty;
    }
    /// <summary>
    /// Keeps only the 6 newest lines; the 7th drops the oldest.
    /// </summary>
    [RPC]
    private void SyncSendText(string _text)
    {
        m_chatList.AddFirst(_text);
        if (m_chatList.Count > 6)
        {
            m_chatList.RemoveLast();
        }
    }

    /// <summary>
    /// Shows only the description at _idx; an index past the list hides them all.
    /// </summary>
    private void ShowGameModeDesc(int _idx)
    {
        Debug.Log("ShowGameModeDesc: " + _idx);
        for (int i = 0; i!=m_gameModeDescList.Length; ++i)
        {
            if (i == _idx)
            {
                m_gameModeDescList[i].SetActive(true);
            }
            else
            {
                m_gameModeDescList[i].SetActive(false);
            }
        }
    }
}
