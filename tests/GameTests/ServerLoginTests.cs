using System;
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
        Assert.True(GameClient.NetworkHelper.Init(m_gameMgr.m_curSelectServer, m_gameMgr.m_serverPort, true));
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

    [Fact]
    public void LoginWithWrongPasswordFails()
    {
        bool loggedIn = false, named = false, failed = false;
        KMsgHandler1<ElnoRa.DBResponseMessage> onLogin = new KMsgHandler1<ElnoRa.DBResponseMessage>(r => loggedIn = true);
        onLogin.SubscribeMsg("OnLoginSucceed");
        KMsgHandler0 onNamed = new KMsgHandler0(() => named = true);
        onNamed.SubscribeMsg("CreateUserSucceed");
        KMsgHandler0 onFailed = new KMsgHandler0(() => failed = true);
        onFailed.SubscribeMsg("OnLoginFailed");

        GameClient.NetworkHelper.RegisterGUID(Guid.NewGuid().ToString("N"), "test");
        GameSession.RunUntil(() => loggedIn);
        GameClient.NetworkHelper.CreateUserInfo("pilot", "secret");
        GameSession.RunUntil(() => named);
        Assert.True(named);

        GameClient.NetworkHelper.LoginbyUserInfo("pilot", "wrong");
        GameSession.RunUntil(() => failed);

        Assert.True(failed);
    }
}
