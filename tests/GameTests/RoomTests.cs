using System;
using System.Collections.Generic;
using ElnoRa;
using UnityEngine;
using Xunit;

// The rooms (quick multiplayer match, friend rooms) and the peer relay between two players: the game is one
// player, driven through its buttons; the other is a plain socket client speaking the server's framing
// (DataTransfer's header, RPCSerializer bodies, RPC arguments in Utility.Write's form).
public class RoomTests : IDisposable
{
    const string m_entryUI = "KGameManager/EntryState/UI/";
    private GameSession m_session = new GameSession();
    private KGameManager m_gameMgr;
    private List<KPeer> m_peers = new List<KPeer>();

    public RoomTests()
    {
        m_gameMgr = m_session.m_gameMgr;
    }

    // The other players leave after the game has closed its connection.
    public void Dispose()
    {
        m_session.Dispose();
        m_peers.ForEach(p => p.Dispose());
    }

    // A guest who has been through the tutorials (a new one starts the combat tutorial as a local host): the
    // account of the game's saved GUID has them stored (ModifyNewUserStatus) before the game logs in with it,
    // and, given a friend, has asked them for friendship, which they accepted.
    private void LoginPastTutorials(KPeer _friend)
    {
        using (KPeer account = new KPeer(null, m_session.m_server.m_port, UnityEngine.PlayerPrefs.GetString("LastLoginGUID")))
        {
            account.Send(72, 102, new RequestMessage { levels = (int)(KDBUserInfo.ETutorial.eGiveOre | KDBUserInfo.ETutorial.eGiveGold
                | KDBUserInfo.ETutorial.eFinishCombatTutorial | KDBUserInfo.ETutorial.eFinishConstructTutorial | KDBUserInfo.ETutorial.eFinishEntryTutorial) });
            account.Receive<DBResponseMessage>(72, 102);
            if (_friend != null)
            {
                account.Send(72, 121, new RequestMessage { buildingid = _friend.m_name, ammocode = "hi" });
                account.Receive<DBResponseMessage>(72, 121);
                _friend.Send(72, 122, new RequestMessage { buildingid = account.m_guid, ammocode = "Y" });
                _friend.Receive<DBResponseMessage>(72, 122);
            }
        }
        m_session.LoginAsGuest();
    }

    // A player with three battles (the last one just left: a combat map has been loaded and unloaded)
    // opens the quick match while another player already waits as a host ("Auto"), so the server gives them
    // that room ('A'77 "OK") and they register with its host through the relay ('A'84 "R" → 'A'82). The host
    // answers with a view-ID block, its player info and the new player's team; the player becomes a client,
    // makes its player info (sent to the host) and the lobby shows both. The host's SyncLoadCombatMap (to the
    // panel's view) loads the map; the player tells the host it is ready, and the host starts.
    [Fact]
    public void QuickMatchJoinsWaitingHostAndLoadsItsMap()
    {
        KPeer host = new KPeer(m_peers, m_session.m_server.m_port);
        host.Send(65, 77, new Room { guid = host.m_guid, roomname = "" });
        Assert.Equal("Auto", host.Receive<ResponseMessage>(65, 77).result);
        LoginPastTutorials(null);
        KCombatState combat = m_gameMgr.m_combatState;
        KDBUserInfo dbUserInfo = m_gameMgr.m_dbUserInfo;
        dbUserInfo.m_victoryCnt = 3;
        m_session.Do("click " + m_entryUI + "Bottom/CombatBtn");
        m_session.Do("click " + m_entryUI + "CombatMode/SinglePlayerBtn");
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_hintService.m_hintQuestion.activeSelf));
        m_session.Do("click KGameManager/HintService/Question/YesBtn");
        m_session.Do("click " + m_entryUI + "SinglePlayer/StartBtn");
        Assert.True(GameSession.RunUntil(() => combat.m_startCombat));
        m_session.Do("click KGameManager/CombatState/UI/Top/SettingBtn");
        m_session.Do("click KGameManager/PlayerSetting/UI/QuitCombatSceneBtn");
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_actGameState == m_gameMgr.m_entryState));
        m_session.Do("click " + m_entryUI + "Bottom/CombatBtn");
        m_session.Do("click " + m_entryUI + "CombatMode/MultiPlayerBtn");

        string me = GameClient.NetworkHelper.myguid;
        Assert.Equal(me, host.Receive<RPCMessage>(65, 82, m => m.type == "R").source);
        host.Relay(me, "R", 2001, 3000);
        GameClient.NetworkViewID[] hostViews = { new GameClient.NetworkViewID(1001, host.m_guid) };
        host.Rpc(me, 1, "SyncCreatePlayerInfo", GameClient.RPCMode.Single, hostViews, 0, "PVT", "host", 1, 0, 0);
        host.Rpc(me, 1, "SyncPlayerInfo", GameClient.RPCMode.Single, 1, 2, (int)KCombatState.EPlayMode.eMultiPlayerMode, "host");
        KGuiPlayerRoomInfo enemy = m_gameMgr.m_entryState.m_guiMultiPlayerPanel.m_enemyList[0];
        Assert.True(GameSession.RunUntil(() => enemy.m_name.text == "host"));
        Assert.True(GameClient.Network.isClient);
        Assert.Equal(1, combat.m_localPI.m_facID);
        Assert.Equal(dbUserInfo.m_userName, m_gameMgr.m_entryState.m_guiMultiPlayerPanel.m_friendList[0].m_name.text);
        object[] myInfo = host.ReceiveRpc("SyncCreatePlayerInfo");
        Assert.Equal(2001, ((GameClient.NetworkViewID[])myInfo[0])[0].id);
        Assert.Equal(dbUserInfo.m_userName, myInfo[3]);

        host.Rpc(me, 2, "SyncLoadCombatMap", GameClient.RPCMode.Single);
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_actGameState == combat));
        Assert.Equal(KSceneBuilder.m_mapIDs[2], m_gameMgr.m_entryState.GetSelectMultiPlayerMap().m_mapID);
        Assert.Equal(me, ((GameClient.NetworkPlayer)host.ReceiveRpc("NotifySceneReady")[0]).guid);
        host.Rpc(me, 1, "StartCombat", GameClient.RPCMode.Single);
        Assert.True(GameSession.RunUntil(() => combat.m_startCombat));
    }

    // A player with a friend opens the friend rooms (SubscribeMaster) and creates a room (RegisterHost 'A'81) in
    // the mode the lobby shows first, Against (or the next, Cooperation), which the room shows with its map; the
    // friend, following their rooms, hears of it (push 18) and joins through the relay. The host accepts them on
    // the other team (Against) or its own (Cooperation) and shows them in the room.
    private KPeer FriendJoinsCreatedRoom(bool _cooperate = false)
    {
        string mode = _cooperate ? "FriendCooperate" : "FriendAgainst";
        KCombatState.EPlayMode playMode = _cooperate ? KCombatState.EPlayMode.eFriendCooperationMode : KCombatState.EPlayMode.eFriendAgainstMode;
        KPeer friend = new KPeer(m_peers, m_session.m_server.m_port, null, "bob");
        LoginPastTutorials(friend);
        friend.Send(72, 4, new RequestMessage());
        friend.Receive<DBResponseMessage>(72, 4);
        KCombatState combat = m_gameMgr.m_combatState;
        KGuiFriendCombatPanel panel = m_gameMgr.m_entryState.m_friendCombatPanel;
        m_session.Do("click " + m_entryUI + "Bottom/CombatBtn");
        m_session.Do("click " + m_entryUI + "CombatMode/FriendCombatBtn");
        Assert.True(GameSession.RunUntil(() => panel.gameObject.activeSelf));
        Assert.Equal("FriendAgainst", panel.m_gameModeIcon.spriteName);
        if (_cooperate)
            m_session.Do("click " + m_entryUI + "FriendCombat/Lobby/NextModeBtn");
        Assert.Equal(mode, panel.m_gameModeIcon.spriteName);
        m_session.Do("click " + m_entryUI + "FriendCombat/Lobby/CreateRoomBtn");
        Assert.True(GameSession.RunUntil(() => GameClient.Network.isServer && combat.m_localPI != null));
        Assert.True(panel.m_roomUI.activeSelf);
        Assert.Equal(playMode, combat.m_ePlayMode);
        string room = m_session.Do("show " + m_entryUI + "FriendCombat/Room");
        Assert.Contains("Room/GameMode sprite=" + mode + "\n", room);
        Assert.Contains("Room/MapIcon sprite=" + m_gameMgr.m_entryState.GetSelectMultiPlayerMap().m_iconName + "\n", room);

        string host = GameClient.NetworkHelper.myguid;
        Assert.Equal(18, friend.Receive<DBResponseMessage>(72, 84, m => m.buildingbase[0].buildingid == host).buildingbase[0].productivity);
        friend.Relay(host, "R");
        RPCMessage accepted = friend.Receive<RPCMessage>(65, 82, m => m.type == "R");
        object[] myInfo = friend.ReceiveRpc("SyncPlayerInfo");
        Assert.Equal(_cooperate ? combat.m_localPI.m_facID : 1 - combat.m_localPI.m_facID, myInfo[0]);
        Assert.Equal((int)playMode, myInfo[2]);
        GameClient.NetworkViewID[] myViews = { new GameClient.NetworkViewID(accepted.fromid, friend.m_guid) };
        friend.Rpc(null, 1, "SyncCreatePlayerInfo", GameClient.RPCMode.Others, myViews, 0, "PVT", "bob", 1, myInfo[0], 0);
        Assert.True(GameSession.RunUntil(() => (_cooperate ? panel.m_friendList[1] : panel.m_enemyList[0]).m_name.text == "bob" && panel.m_startGameBtn.activeSelf));
        return friend;
    }

    // The friend room, created and joined as above in Cooperation; the two chat, and the host starts the match
    // by hand: the room is gone from the friends' list (push 19), the friend gets SyncLoadCombatMap and the host
    // loads the map. Once the friend is ready, the host fills the other side with AI up to a side's size, each named.
    [Fact]
    public void FriendRoomIsCreatedJoinedAndStarted()
    {
        KPeer friend = FriendJoinsCreatedRoom(true);
        KGuiFriendCombatPanel panel = m_gameMgr.m_entryState.m_friendCombatPanel;
        m_session.Do("type " + m_entryUI + "FriendCombat/Room/Input hello");
        m_session.Do("click " + m_entryUI + "FriendCombat/Room/SendBtn");
        Assert.Equal(m_gameMgr.m_dbUserInfo.m_userName + ": hello", friend.ReceiveRpc("SyncSendText")[0]);
        friend.Rpc(null, 3, "SyncSendText", GameClient.RPCMode.All, "bob: hi");
        Assert.True(GameSession.RunUntil(() => panel.m_chatLabelList[0].text == "bob: hi"));

        string host = GameClient.NetworkHelper.myguid;
        m_session.Do("click " + m_entryUI + "FriendCombat/Room/StartGameBtn");
        Assert.Equal(19, friend.Receive<DBResponseMessage>(72, 84, m => m.buildingbase[0].buildingid == host).buildingbase[0].productivity);
        friend.Receive<RPCMessage>(65, 82, m => m.funcname == "SyncLoadCombatMap");
        KCombatState combat = m_gameMgr.m_combatState;
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_actGameState == combat));

        combat.m_aiConnectTimer.m_fInterval = 0;
        friend.Rpc(host, 1, "NotifySceneReady", GameClient.RPCMode.Server, new GameClient.NetworkPlayer(friend.m_guid));
        Assert.True(GameSession.RunUntil(() => combat.m_fac0AIList.Count + combat.m_fac1AIList.Count == 0));
        KPlayerInfo[] enemies = Array.FindAll(m_gameMgr.m_playerListTrans.GetComponentsInChildren<KPlayerInfo>(),
            pi => pi.m_facID != combat.m_localPI.m_facID && pi.m_ePlayerRole == KPlayerInfo.EPlayerRole.eMobileUnit);
        Assert.Equal(m_gameMgr.m_dbUserInfo.m_maxTeamSize, enemies.Length);
        Assert.DoesNotContain(enemies, pi => pi.name == "PlayerInfoPrefab(Clone)");
    }

    // The other side: a friend opens a room while the player looks at the friend rooms (push 18 adds a row);
    // clicking the row joins it: the player registers with the friend's room through the relay ("R"). The
    // friend's room plays Cooperation on its second map: the player's room shows that mode and map.
    [Fact]
    public void JoinAFriendsRoomFromTheList()
    {
        KPeer friend = new KPeer(m_peers, m_session.m_server.m_port, null, "bob");
        LoginPastTutorials(friend);
        m_session.Do("click " + m_entryUI + "Bottom/CombatBtn");
        m_session.Do("click " + m_entryUI + "CombatMode/FriendCombatBtn");
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_entryState.m_friendCombatPanel.gameObject.activeSelf));
        friend.Send(65, 81, new Room { guid = friend.m_guid });
        Assert.Equal("OK", friend.Receive<ResponseMessage>(65, 81).result);
        Assert.True(GameSession.RunUntil(() => EngineHost.Find(m_entryUI + "FriendCombat/LobbyScroll/RoomItem0") != null));
        Assert.Contains("label=\"bob\"", m_session.Do("show " + m_entryUI + "FriendCombat/LobbyScroll/RoomItem0"));

        m_session.Do("click " + m_entryUI + "FriendCombat/LobbyScroll/RoomItem0");
        string me = GameClient.NetworkHelper.myguid;
        Assert.Equal(me, friend.Receive<RPCMessage>(65, 82, m => m.type == "R").source);
        KGuiFriendCombatPanel panel = m_gameMgr.m_entryState.m_friendCombatPanel;
        Assert.True(panel.m_roomUI.activeSelf);
        friend.Relay(me, "R", 2001, 3000);
        friend.Rpc(me, 1, "SyncPlayerInfo", GameClient.RPCMode.Single, 0, 1, (int)KCombatState.EPlayMode.eFriendCooperationMode, "bob");
        Assert.True(GameSession.RunUntil(() => panel.m_roomGameMode.spriteName == "FriendCooperate"));
        Assert.Equal(KSceneBuilder.m_mapIDs[1], panel.m_roomMapIcon.spriteName);
    }

    // The host closing a room with a player in it: the room is unregistered ('A'85), so the friends' list drops
    // it (push 20), the player is told ("D"), and the host is back at the combat modes, no longer a host.
    [Fact]
    public void HostClosingTheRoomSendsThePlayerAway()
    {
        KPeer friend = FriendJoinsCreatedRoom();
        string host = GameClient.NetworkHelper.myguid;
        m_session.Do("click " + m_entryUI + "FriendCombat/Room/CloseBtn");
        Assert.Equal(20, friend.Receive<DBResponseMessage>(72, 84, m => m.buildingbase[0].buildingid == host).buildingbase[0].productivity);
        Assert.Equal(host, friend.Receive<RPCMessage>(65, 82, m => m.type == "D").source);
        Assert.True(GameSession.RunUntil(() => GameClient.Network.peerType == GameClient.NetworkPeerType.Logined));
        Assert.False(m_gameMgr.m_entryState.m_friendCombatPanel.gameObject.activeSelf);
        Assert.True(m_gameMgr.m_entryState.m_combatModePanel.activeSelf);
        Assert.Empty(m_gameMgr.m_playerListTrans.GetComponentsInChildren<KPlayerInfo>());
    }

    // The gates: two battles are not enough for a quick match (no room is asked for, so a player looking for
    // one becomes a host himself), and a player without friends gets no friend room lobby.
    [Fact]
    public void RoomsNeedThreeBattlesAndAFriend()
    {
        LoginPastTutorials(null);
        KEntryState entry = m_gameMgr.m_entryState;
        m_gameMgr.m_dbUserInfo.m_victoryCnt = 1;
        m_gameMgr.m_dbUserInfo.m_defeatCnt = 1;
        m_session.Do("click " + m_entryUI + "Bottom/CombatBtn");
        m_session.Do("click " + m_entryUI + "CombatMode/MultiPlayerBtn");
        m_session.Do("click " + m_entryUI + "CombatMode/FriendCombatBtn");
        m_session.Do("wait 0.5");
        Assert.True(entry.m_combatModePanel.activeSelf);
        Assert.False(entry.m_guiMultiPlayerPanel.gameObject.activeSelf);
        Assert.False(entry.m_friendCombatPanel.gameObject.activeSelf);
        Assert.Equal(GameClient.NetworkPeerType.Logined, GameClient.Network.peerType);
        KPeer other = new KPeer(m_peers, m_session.m_server.m_port);
        other.Send(65, 77, new Room { guid = other.m_guid, roomname = "" });
        Assert.Equal("Auto", other.Receive<ResponseMessage>(65, 77).result);
    }
}
