using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The login job end to end: the client's own network layer (NetworkHelper, SocketClient, MessageInvoker,
// KNetworkService) in the objects that the start builds for "0loginScene", against the game server
// stand-in started on a free loopback port.
public class ServerLoginTests : IDisposable
{
    private GameSession m_session = new GameSession();
    private KServerData m_data;
    private KGameManager m_gameMgr;

    public ServerLoginTests()
    {
        m_data = m_session.m_data;
        m_gameMgr = m_session.m_gameMgr;
    }

    public void Dispose()
    {
        m_session.Dispose();
    }

    [Fact]
    public void GuestLoginFillsUserInfoWithTheNewAccount()
    {
        ElnoRa.DBResponseMessage reply = null;
        KMsgHandler1<ElnoRa.DBResponseMessage> onLogin = new KMsgHandler1<ElnoRa.DBResponseMessage>(r => reply = r);
        onLogin.SubscribeMsg("OnLoginSucceed");

        Assert.True(GameClient.NetworkHelper.Init(m_gameMgr.m_curSelectServer, m_gameMgr.m_serverPort, true));
        string guid = Guid.NewGuid().ToString("N");
        GameClient.NetworkHelper.RegisterGUID(guid, "test");
        GameSession.RunUntil(() => reply != null);

        Assert.NotNull(reply);
        KDBUserInfo user = m_gameMgr.m_dbUserInfo;
        Assert.Equal(guid, user.m_userID);
        string digits = reply.userinfo.registertimer.Replace("-", "").Replace(" ", "").Replace(":", "");
        Assert.Equal("Guest" + digits.Substring(8, 6), user.m_userName);
        Assert.Equal(0, user.m_tutorialState);
        Assert.Equal(m_data.m_settings["startpower"], user.m_power);
        Assert.Equal(m_data.m_settings["singlenums"], user.m_freeSpNum);
        Assert.Equal(m_data.m_settings["buyratio"], user.m_buyRatio);
        Assert.Equal(m_data.m_ranks[0].treename, user.m_rank);
        Assert.Equal(m_data.m_mails.Count, user.m_newMailNum);
        KDBBuildingTemplate hq = user.m_mapBuildingTemplate["HQ"];
        Assert.Equal(m_data.GetTemplateByName("HQ").m_levels.Count, hq.m_mapLevel.Count);
        Assert.Equal(m_data.GetTemplateByName("HQ").m_levels[0].m_id, hq.m_mapLevel[hq.m_startLevelIdx].m_levelID);
        Assert.Equal(m_data.m_techs.Count, user.m_mapTech.Count);
    }

    // Login through the screens, as the README's example: a guest names the account in the profile panel (which
    // refuses two passwords that differ), logs out, chooses the name from the account panel's list of saved
    // accounts and logs in with it; a wrong password fails.
    [Fact]
    public void NamedAccountLogsInByNameFromTheSavedList()
    {
        const string entry = "KGameManager/EntryState/UI/", account = "KGameManager/LoginState/UI/Account/";
        KHintService hint = m_gameMgr.m_hintService;
        m_session.LoginAsGuest();
        m_session.Do("click " + entry + "Top/HeadIcon");
        m_session.Do("type " + entry + "Profiles/Name alice");
        m_session.Do("type " + entry + "Profiles/Password1 secret1");
        m_session.Do("type " + entry + "Profiles/Password2 secret2");
        m_session.Do("click " + entry + "Profiles/SubmitBtn");
        Assert.Equal(KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eInconsistentPassword), hint.m_errorLabel.text);
        m_session.Do("click KGameManager/HintService/Error/OkBtn");
        m_session.Do("type " + entry + "Profiles/Password2 secret1");
        m_session.Do("click " + entry + "Profiles/SubmitBtn");
        Assert.True(GameSession.RunUntil(() => hint.m_hint.activeSelf));
        m_session.Do("click KGameManager/HintService/Hint/OkBtn");
        m_session.Do("click " + entry + "Profiles/CloseBtn");
        m_session.Do("click " + entry + "Top/SettingBtn");
        m_session.Do("click KGameManager/PlayerSetting/UI/LoginOutBtn");
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_actGameState == m_gameMgr.m_loginState));

        m_session.Do("click KGameManager/LoginState/UI/Center/AccountBtn");
        m_session.Do("type " + account + "AccountList alice");
        m_session.Do("type " + account + "Password wrong12");
        m_session.Do("click " + account + "SubmitBtn");
        Assert.True(GameSession.RunUntil(() => hint.m_errorLabel.text == KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eLoginFailed)));
        m_session.Do("click KGameManager/HintService/Error/OkBtn");
        m_session.Do("type " + account + "AccountList alice");
        m_session.Do("type " + account + "Password secret1");
        m_session.Do("click " + account + "SubmitBtn");
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_actGameState == m_gameMgr.m_entryState));
        Assert.Equal("alice", m_gameMgr.m_dbUserInfo.m_userName);
    }

    // The connection closes in the middle of a reply's body: the client reports the disconnect.
    [Fact]
    public void ConnectionClosedInTheMiddleOfAReplyIsADisconnect()
    {
        bool disconnected = false;
        KMsgHandler0 onDisconnected = new KMsgHandler0(() => disconnected = true);
        onDisconnected.SubscribeMsg("OnDisconnectedFromNetwork");
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Assert.True(GameClient.NetworkHelper.Init(m_gameMgr.m_curSelectServer, ((IPEndPoint)listener.LocalEndpoint).Port, true));
        using (Socket server = listener.AcceptSocket())
        {
            // a reply's header that announces ten bytes of body, then three of them
            server.Send(GameClient.DataTransfer.createHeader(65, 76, 0, 10));
            server.Send(new byte[3]);
        }
        listener.Stop();

        Assert.True(GameSession.RunUntil(() => disconnected));
        KMessageManager.UnSubscribeMsg(onDisconnected);
    }
}
