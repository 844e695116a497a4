using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lobby panel for a multiplayer room: lists both teams, runs the start countdown, relays chat and
/// either starts the match or closes the room.
/// </summary>
public class KGuiMultiPlayerPanel : MonoBehaviour
{
    /// <summary>
    /// Lobby progress, advanced only forward by Update and LaunchGame; InitRoomState puts it back
    /// to the first state.
    /// </summary>
    public enum EState
    {
        eWaitForCreateLocalPI,
        eUpdatePlayerInfo,
        eWaitForLoadCombatMap,
    }

    public KGameManager m_gameMgr;
    public KDBUserInfo m_dbUserInfo;
    public KHintService m_hintService;
    GameClient.NetworkView m_nv;

    public KGuiPlayerRoomInfo[] m_friendList;
    public KGuiPlayerRoomInfo[] m_enemyList;
    public GameObject m_switchFacBtn;
    public GameObject m_closeRoomBtn;

    public UILabel[] m_chatLabelList;
    public UIInput m_inputText;
    KMsgHandler0 m_msgSendText;


    public UILabel m_cutdownLabel;
    /// <summary>
    /// Overwritten from the user info waiting time in InitRoomState, so the inspector value only
    /// matters before that call.
    /// </summary>
    public int m_cutdownSecs = 30;
    public int m_curSec;
    KTimer m_cutdownTimer = new KTimer(1.0f);
    /// <summary>
    /// Clients give up after 90 seconds in the lobby with no launch and return to the map selection
    /// panel.
    /// </summary>
    KTimer m_clientWaitTimer = new KTimer(90.0f);


    KTimer m_secTimer = new KTimer(1.0f);

    List<KPlayerInfo> m_piList = new List<KPlayerInfo>();

    LinkedList<string> m_chatList = new LinkedList<string>();

    /// <summary>
    /// Valid player count seen on the previous server frame; the countdown reset and button changes
    /// run only when this changes.
    /// </summary>
    public int m_validPI;

	/// <summary>
	/// Subscribes to the local and RPC messages; every handler registered here is unsubscribed in
	/// OnDestroy, so add or remove them in pairs.
	/// </summary>
	void Awake ()
    {   
        m_nv = GetComponent<GameClient.NetworkView>();

        m_msgOnUpdateHostInfoInvoke = new KMsgHandler1<bool>(OnUpdateHostInfoInvoke);
        m_msgOnUpdateHostInfoInvoke.SubscribeMsg(KMessageManager.EMID.OnUpdateHostInfoInvoke.ToString());

        m_rpcSyncLoadCombatMap = new KMsgHandler0(SyncLoadCombatMap);
        m_rpcSyncLoadCombatMap.SubscribeMsg(KNetworkManager.ERpcMessage.SyncLoadCombatMap.ToString(), gameObject);

        m_rpcSyncSendText = new KMsgHandler1<string>(SyncSendText);
        m_rpcSyncSendText.SubscribeMsg(KNetworkManager.ERpcMessage.SyncSendText.ToString(), gameObject);

        m_msgSendText = new KMsgHandler0(SendText);
        m_msgSendText.SubscribeMsg(KMessageManager.EMID.SendText.ToString());
	}

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgOnUpdateHostInfoInvoke);
        KMessageManager.UnSubscribeMsg(m_rpcSyncLoadCombatMap);
        KMessageManager.UnSubscribeMsg(m_rpcSyncSendText);
        KMessageManager.UnSubscribeMsg(m_msgSendText);
    }

	/// <summary>
	/// Must run each time the room opens: restores the countdown to the user info waiting time and
	/// clears the chat left over from the previous room.
	/// </summary>
	public void InitRoomState()
    {
        m_cutdownSecs = m_dbUserInfo.m_waitingTime;
        m_cutdownTimer.m_fInterval = m_cutdownSecs;
        m_cutdownTimer.Reset();
        m_curSec = m_dbUserInfo.m_waitingTime;
        m_clientWaitTimer.Reset();

        m_secTimer.Reset();
        m_eState = EState.eWaitForCreateLocalPI;

        m_switchFacBtn.SetActive(true);
        m_closeRoomBtn.SetActive(true);

        m_chatList.Clear();
        for (int i = 0; i != m_chatLabelList.Length; ++i)
        {
            m_chatLabelList[i].text = string.Empty;
        }

        m_inputText.text = string.Empty;

        // Fills the slots straight away; UpdatePlayerList reads the local player info, so when it
        // is still null Update fills them once it exists.
        if (m_gameMgr.m_combatState.m_localPI != null)
        {
            UpdatePlayerList();
        }
    }

    public EState m_eState;
	public void Update () 
    {
	    // Nothing runs in eWaitForLoadCombatMap, which keeps LaunchGame from firing twice while
	    // the map loads.
	    switch(m_eState)
        {
            case EState.eWaitForCreateLocalPI:
                {
                    if (m_gameMgr.m_combatState.m_localPI != null)
                    {
                        m_eState = EState.eUpdatePlayerInfo;     
                        UpdatePlayerList();

                        if (GameClient.Network.isServer)
                        {
                            // Only the host may close the room, and only in long wait mode.
                            m_closeRoomBtn.SetActive(m_dbUserInfo.m_isLongWait);
                        }
                        
                        if ( GameClient.Network.isClient )
                        {
                            m_closeRoomBtn.SetActive(false);
                        }
                    }
                }
                break;
            case EState.eUpdatePlayerInfo:
                {
                    if (GameClient.Network.isClient)
                    {
                        if (m_clientWaitTimer.Update())
                        {
                            //fail, back to mp selection panel
                            m_gameMgr.m_entryState.OnCloseMultiPlayerPanel(1);
                            m_hintService.ShowError(KLocalizeManager.EMsgID.eLostConnectToHostServer);
                        }
                    }

                    // Chat labels are refreshed every frame from m_chatList, while RPCs only
                    // change the list.
                    UpdateSwitchFactionBtn();
                    UpdateChatText();

                    if (GameClient.Network.isServer)
                    { 
                        KPlayerInfo[] tmpPIList 
                            = m_gameMgr.m_playerListTrans.GetComponentsInChildren<KPlayerInfo>();

                        int iCount = 0;
                        for (int i = 0; i != tmpPIList.Length; ++i)
                        {
                            if (tmpPIList[i].m_eState == KPlayerInfo.EState.eIdle)
                            {
                                ++iCount;
                            }
                        }

                        if (m_validPI != iCount)
                        {
                            // With one player left the close button returns; when a second player
                            // joins the countdown restarts from full, so a player arriving late
                            // still gets the whole wait.
                            switch (iCount)
                            {   
                                case 1:
                                    {
                                        m_closeRoomBtn.SetActive(m_dbUserInfo.m_isLongWait); 
                                    }
                                    break;
                                case 2:
                                    {
                                        if (iCount > m_validPI)
                                        {
                                            //in case of the fast guy  ready to end up and player auto click ready button
                                            m_cutdownTimer.Reset();

                                            m_cutdownTimer.m_fInterval = m_cutdownSecs;  
                                             m_curSec = m_cutdownSecs;   
                                            m_cutdownLabel.text = m_cutdownSecs.ToString();

                                            m_closeRoomBtn.SetActive(false);
                                        }
                                    }
                                    break;
                            }
                            m_validPI = iCount;
                        }


                        // A full room starts at once without waiting for the countdown.
                        if (iCount >= m_dbUserInfo.m_maxPlayer)
                        {
                            LaunchGame();
                        }

                        // When the countdown ends: in short wait mode two or more players start
                        // and a lone host goes back to map selection; in long wait mode a lone
                        // host keeps waiting and the countdown loops.
                        if (m_cutdownTimer.Update())
                        {
                            m_curSec = m_cutdownSecs;   

                            if (m_dbUserInfo.m_isLongWait == false)
                            {
                                if (iCount > 1)
                                {
                                    //Start Game
                                    LaunchGame();
                                }
                                else if (iCount == 1)
                                {
                                    //Go back to Map selection
                                    m_gameMgr.m_entryState.OnCloseMultiPlayerPanel(1);

                                    m_hintService.ShowHint(KLocalizeManager.EMsgID.eDesc_NotEnoughPlayer);
                                }   
                            }
                            else
                            { 
                                if (iCount > 1)
                                {
                                    LaunchGame();
                                }
                            }                      
                        }
                        else
                        {
                            if (m_secTimer.Update())
                            {
                                // Display only; m_curSec counts down once per second and is set
                                // back to full each time the countdown timer fires.
                                --m_curSec;
                                m_cutdownLabel.text = m_curSec.ToString();
                                UpdatePlayerList();
                            }
                        }
                    }
                    else
                    {
                        // Clients run their own copy of the countdown for the label and never
                        // decide to launch.
                        if (m_cutdownTimer.Update())
                        {
                            m_curSec = m_cutdownSecs;   
                        }
                        else
                        {
                            if (m_secTimer.Update())
                            {
                                --m_curSec;
                                m_cutdownLabel.text = m_curSec.ToString();
                                UpdatePlayerList();
                            }
                        }
                    }
                }
                break;
        }
	}

    /// <summary>
    /// Hides the switch team button once the other team is full; for example with m_maxPlayer 4
    /// each team holds 2. The button is never shown again here, only in InitRoomState.
    /// </summary>
    void UpdateSwitchFactionBtn()
    {
        KCombatState combatState = KGameManager.Get().m_combatState;
        switch (combatState.m_ePlayMode)
        {
            case KCombatState.EPlayMode.eMultiPlayerMode:
                {
                    // Integer division, so an odd maximum rounds down; 5 gives teams of 2.
                    int iMaxTeamPlayer = m_dbUserInfo.m_maxPlayer / 2;
                    if (combatState.m_fac0TeamSize >= iMaxTeamPlayer)
                    {
                        if (combatState.m_localPI.m_facID == 1)
                        {
                            m_switchFacBtn.SetActive(false);
                        }
                    }

                    if (combatState.m_fac1TeamSize >= iMaxTeamPlayer)
                    {
                        if (combatState.m_localPI.m_facID == 0)
                        {
                            m_switchFacBtn.SetActive(false);
                        }                        
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Shows valid players on the local team under friends and the rest under enemies, fills empty
    /// places up to half of m_maxPlayer with AI slots, and hides any slots past that.
    /// </summary>
    void UpdatePlayerList()
    {
        KPlayerInfo[] piList = m_gameMgr.m_playerListTrans.GetComponentsInChildren<KPlayerInfo>();

        if ( piList.Length != 0 )
        {
            //close busy panel
            m_gameMgr.m_hintService.ShowBusy( false, KLocalizeManager.EMsgID.eInvalidID );
        }

        int friendCount = 0;
        int enemyCount = 0;
        m_piList.Clear();
        // Only eIdle players (not leaving) are shown, so the loop below never skips anything.
        for ( int i = 0; i != piList.Length; ++i )//hide invalid player info
        {
            if ( piList[i].m_eState == KPlayerInfo.EState.eIdle )
            {
                m_piList.Add( piList[i] );
            }
        }

        foreach ( KPlayerInfo pi in m_piList )
        {
            if ( pi.m_eState != KPlayerInfo.EState.eIdle )
            {
                continue;
            }

            // Each team array needs at least half of m_maxPlayer entries, and more if a team has
            // more valid players than that, or indexing goes past the end.
            if ( pi.m_facID == m_gameMgr.m_combatState.m_localPI.m_facID )
            {
                m_friendList[friendCount].m_aiDesc.enabled = false;

                m_friendList[friendCount].m_headIcon.spriteName = "headIcon" + pi.m_headIconIdx.ToString();
                m_friendList[friendCount].m_headIcon.enabled = true;


                m_friendList[friendCount].m_name.text = pi.name;

                m_friendList[friendCount].m_rankIcon.enabled = true;
                // With an empty rank the rank icon stays enabled but keeps the sprite and text
                // from whoever used the slot before.
                if ( pi.m_rank.Length != 0 )
                {
                    m_friendList[friendCount].m_rankIcon.spriteName = m_dbUserInfo.GetRankSpriteID( pi );
                    
                    // Host is matched by name, so two players with the same name would both be
                    // marked as host.
                    if ( m_gameMgr.m_combatState.m_hostName == pi.name )
                    {
                        m_friendList[friendCount].m_rank.text = m_dbUserInfo.GetRankLocalizeID( pi ) + "  " + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Host );
                    }
                    else
                    {
                        m_friendList[friendCount].m_rank.text = m_dbUserInfo.GetRankLocalizeID( pi );
                    }
                }

                ++friendCount;
            }
            else
            {
                m_enemyList[enemyCount].m_aiDesc.enabled = false;

                m_enemyList[enemyCount].m_headIcon.spriteName = "headIcon" + pi.m_headIconIdx.ToString();
                m_enemyList[enemyCount].m_headIcon.enabled = true;

                m_enemyList[enemyCount].m_name.text = pi.name;

                m_enemyList[enemyCount].m_rankIcon.enabled = true;
                if ( pi.m_rank.Length != 0 )
                {
                    m_enemyList[enemyCount].m_rankIcon.spriteName = m_dbUserInfo.GetRankSpriteID( pi );

                    if ( m_gameMgr.m_combatState.m_hostName == pi.name )
                    {
                        m_enemyList[enemyCount].m_rank.text = m_dbUserInfo.GetRankLocalizeID( pi ) + "  " + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Host );
                    }
                    else
                    {
                        m_enemyList[enemyCount].m_rank.text = m_dbUserInfo.GetRankLocalizeID( pi );
                    }
                }

                ++enemyCount;
            }
        }

        int iMaxTeamPlayer = m_dbUserInfo.m_maxPlayer / 2;
        // Empty places show the default head and AI label until a player takes them.
        while (friendCount < iMaxTeamPlayer)
        {
			m_friendList[friendCount].m_aiDesc.enabled = true;
			m_friendList[friendCount].m_headIcon.enabled = true;
			m_friendList[friendCount].m_headIcon.spriteName = "headIcon1";
			m_friendList[friendCount].m_name.text = string.Empty;
            m_friendList[friendCount].m_rankIcon.enabled = false;
			m_friendList[friendCount].m_rank.text = string.Empty;
            ++friendCount;
        }
        while ( enemyCount < iMaxTeamPlayer )
        {
			m_enemyList[enemyCount].m_aiDesc.enabled = true;
			m_enemyList[enemyCount].m_headIcon.enabled = true;
			m_enemyList[enemyCount].m_headIcon.spriteName = "headIcon1";
			m_enemyList[enemyCount].m_name.text = string.Empty;
            m_enemyList[enemyCount].m_rankIcon.enabled = false;
			m_enemyList[enemyCount].m_rank.text = string.Empty;
            ++enemyCount;
        }

        //close unused slot
		for( int i = friendCount; i < m_friendList.Length; ++i )
		{
			m_friendList[i].m_aiDesc.enabled = false;
			m_friendList[i].m_headIcon.enabled = false;
			m_friendList[i].m_name.text = string.Empty;
            m_friendList[i].m_rankIcon.enabled = false;
			m_friendList[i].m_rank.text = string.Empty;
		}

		for( int i = enemyCount; i < m_enemyList.Length; ++i )
		{
			m_enemyList[i].m_aiDesc.enabled = false;
			m_enemyList[i].m_headIcon.enabled = false;
			m_enemyList[i].m_name.text = string.Empty;
            m_enemyList[i].m_rankIcon.enabled = false;
			m_enemyList[i].m_rank.text = string.Empty;
		}
    }

    /// <summary>
    /// Host only; the busy panel stays up until OnUpdateHostInfoInvoke answers.
    /// </summary>
    void LaunchGame()
    {
        if (GameClient.Network.isServer)
        {
            m_eState = EState.eWaitForLoadCombatMap;

            GameClient.Network.StartGameForServer();

            KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        }
    }


    /// <summary>
    /// Reply to the host start request: success tells every peer, the host included, to load the
    /// map; failure closes the room.
    /// </summary>
    void OnUpdateHostInfoInvoke(bool _isOK)
    {
        // Returns only when the panel is inactive and the room state is not the multiplayer room;
        // either condition alone lets the reply through.
        if (!gameObject.activeSelf && KGameManager.Get().m_entryState.m_eRoomInfo != KEntryState.ERoomInfo.eMP_Room)
        {
            return;
        }

        //close busy panel
        KGameManager.Get().m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);

        if (_isOK)
        {
            m_nv.RPC("SyncLoadCombatMap", GameClient.RPCMode.All );
        }
        else
        {
            //failure
            KGameManager.Get().m_hintService.ShowError(KLocalizeManager.EMsgID.eStartRoomFailure);
            m_gameMgr.m_entryState.OnCloseMultiPlayerPanel(1);
        }
    }

    [RPC]
    void SyncLoadCombatMap()
    {
        m_closeRoomBtn.SetActive(false);

        KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForLoadScene);
        Application.LoadLevelAsync(KGameManager.Get().m_entryState.GetSelectMultiPlayerMap().m_mapID);

        Debug.Log("receive rpc=========================KGuiRoomPanel::SyncLoadCombatMap");
    }

    void UpdateChatText()
    {
        int iShowIdx = 0;
        foreach(string text in m_chatList)
        {
            m_chatLabelList[iShowIdx].text = text;
            ++iShowIdx;
        }
    }

    /// <summary>
    /// Empty input sends nothing; the sender name is prefixed here, so receivers display the text
    /// exactly as received.
    /// </summary>
    void SendText()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        if (m_inputText.text.Length == 0)
        {
            return;
        }
        
        string text = m_dbUserInfo.m_userName + ": " + m_inputText.text;
        m_nv.RPC("SyncSendText", GameClient.RPCMode.All, text);

        m_inputText.text = string.Empty;
    }

    [RPC]
    void SyncSendText(string _text)
    {
        // Newest first and kept to 6 lines; m_chatLabelList needs at least 6 labels or
        // UpdateChatText indexes past the end.
        m_chatList.AddFirst(_text);
        if (m_chatList.Count > 6)
        {   
            m_chatList.RemoveLast();
        }
    }


    KMsgHandler0 m_rpcSyncLoadCombatScene;
    KMsgHandler1<bool> m_msgOnUpdateHostInfoInvoke;
    KMsgHandler0 m_rpcSyncLoadCombatMap;
    KMsgHandler1<string> m_rpcSyncSendText;
}
