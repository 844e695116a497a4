using System;
using System.Collections.Generic;
using ElnoRa;
using UnityEngine;
using Xunit;

// The social screens and the rest of the account and settings jobs, driven through the buttons of the
// main screen from the start; a second player is a KPeer on its own connection.
public class SocialTests : IDisposable
{
    const string m_ui = "KGameManager/EntryState/UI/";
    GameSession m_session;
    KGameManager m_gameMgr;
    KDBUserInfo m_user;
    List<KPeer> m_peers = new List<KPeer>();

    public SocialTests()
    {
        m_session = new GameSession();
        m_gameMgr = m_session.m_gameMgr;
        m_user = m_gameMgr.m_dbUserInfo;
    }

    // The other players leave after the game has closed its connection.
    public void Dispose()
    {
        m_session.Dispose();
        m_peers.ForEach(p => p.Dispose());
    }

    void Click(string _path)
    {
        // Do answers "clicked <path>" when the click took effect. Any other answer, such as
        // "disabled <path>", fails here.
        Assert.Equal("clicked " + _path, m_session.Do("click " + _path));
    }

    void Type(string _path, string _text)
    {
        // Do answers "typed <path>" when the text was entered, and the test fails on anything
        // else.
        Assert.Equal("typed " + _path, m_session.Do("type " + _path + " " + _text));
    }

    // What the game writes to standard error (where the host shows HUD hints and errors) while _act runs.
    static string Shown(Action _act)
    {
        System.IO.TextWriter console = Console.Error;
        System.IO.StringWriter shown = new System.IO.StringWriter();
        // Standard error stays redirected only while _act runs.
        Console.SetError(shown);
        try
        {
            _act();
        }
        finally
        {
            // The writer is restored in finally, so a failing _act does not leave later tests
            // writing into this capture.
            Console.SetError(console);
        }
        return shown.ToString();
    }

    // A new user on the main screen, the newcomer's gifts received.
    void Login()
    {
        m_session.LoginAsGuest();
        // Waits for both newcomer gifts, so later asserts on ore, gold or mail do not race them.
        // The result of RunUntil is not checked.
        GameSession.RunUntil(() => m_user.IsFinishTutorial(KDBUserInfo.ETutorial.eGiveOre) && m_user.IsFinishTutorial(KDBUserInfo.ETutorial.eGiveGold));
    }

    // bob asks the user for friendship and the user accepts through the request panel.
    KPeer MakeFriend()
    {
        KPeer bob = new KPeer(m_peers, m_session.m_server.m_port, null, "bob");
        // Code 121 sends bob's friend request. The target user's name goes in buildingid and the
        // note goes in ammocode.
        Assert.Equal("OK", bob.Ask(121, new RequestMessage { buildingid = m_user.m_userName, ammocode = "hi" }).result);
        GameSession.RunUntil(() => m_user.m_dbRequestFriendList.Count == 1);
        Click(m_ui + "BottomTabs/FriendTab");
        // the list has just been refreshed: the new item's own timer runs out before the list fills it
        ((KTimer)typeof(KGuiRelationPanel).GetField("m_updateTimer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(m_gameMgr.m_entryState.m_guiRelationPanel)).Reset();
        Click(m_ui + "Friends/RequestFriend/AgreeBtn");
        // The list item may not exist yet, so Find is checked for null before its label is read.
        GameSession.RunUntil(() => EngineHost.Find(m_ui + "Friends/List/Persons/PersonItem0/nameLabel") != null
            && EngineHost.Find(m_ui + "Friends/List/Persons/PersonItem0/nameLabel").GetComponent<UILabel>().text == "bob");
        return bob;
    }

    [Fact]
    public void WorldChatGoesToOthersAndTheirLinesShowWithABadge()
    {
        Login();
        KPeer bob = new KPeer(m_peers, m_session.m_server.m_port, null, "bob");
        Click(m_ui + "BottomTabs/WorldChatTab");
        Type(m_ui + "WorldChat/Input", "hello all");
        Click(m_ui + "WorldChat/SendBtn");
        // The line reaches bob as push 11, with the text in buildingid.
        Assert.Equal("hello all", bob.Push(11).buildingid);
        Assert.True(GameSession.RunUntil(() => m_user.m_dbWorldChatList.Count == 1));

        // Moving to another tab makes bob's next line count as unread, which is what lights the
        // badge.
        Click(m_ui + "BottomTabs/UnitTab");
        bob.Ask(119, new RequestMessage { buildingid = "hi there" });
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_entryState.m_worldChatNumHint.gameObject.activeSelf));
        Assert.Equal("1", m_gameMgr.m_entryState.m_worldChatNumHint.m_numLabel.text);
        Click(m_ui + "BottomTabs/WorldChatTab");
        // The badge is checked as hidden only after 1.1 seconds of game time have passed on the
        // chat tab.
        m_session.Do("wait 1.1");
        Assert.False(m_gameMgr.m_entryState.m_worldChatNumHint.gameObject.activeSelf);
        // Chat0 holds the newest line.
        Assert.Equal("hi there", EngineHost.Find(m_ui + "WorldChat/Chat0/text").GetComponent<UILabel>().text);
        Assert.Contains("bob", EngineHost.Find(m_ui + "WorldChat/Chat0/userName").GetComponent<UILabel>().text);
    }

    [Fact]
    public void FriendRequestByNameReachesTheOtherPlayer()
    {
        Login();
        KPeer bob = new KPeer(m_peers, m_session.m_server.m_port, null, "bob");
        Click(m_ui + "BottomTabs/FriendTab");
        Click(m_ui + "Friends/Tabs/AddTab");
        Type(m_ui + "Friends/AddFriend/UserName", "bob");
        Type(m_ui + "Friends/AddFriend/RequestInfo", "play with me");
        Click(m_ui + "Friends/AddFriend/SendBtn");

        // The request reaches bob as push 12, with the sender's name in buildingname and the note
        // in buildingid.
        DBBuildingBase push = bob.Push(12);
        Assert.Equal(m_user.m_userName, push.buildingname);
        Assert.Equal("play with me", push.buildingid);
        // Code 1 lists bob's pending requests, and the user's request is the first entry.
        DBUserFriends request = bob.Ask(1, new RequestMessage()).friendlist[0];
        Assert.Equal(m_user.m_userID, request.friendid);
        // a request that went through clears the form
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_entryState.m_guiRelationPanel.m_uiAddFriendPanel.GetComponent<KGuiAddFriendPanel>().m_userNameLabel.text == ""));
    }

    [Fact]
    public void RequestToAnUnknownNameKeepsTheForm()
    {
        Login();
        Click(m_ui + "BottomTabs/FriendTab");
        Click(m_ui + "Friends/Tabs/AddTab");
        Type(m_ui + "Friends/AddFriend/UserName", "nobody");
        // the HUD hint is written where the host shows it: standard error
        string shown = Shown(() =>
        {
            Click(m_ui + "Friends/AddFriend/SendBtn");
            // The busy hint going away marks the end of the server's answer.
            Assert.True(GameSession.RunUntil(() => !m_gameMgr.m_hintService.m_hintBusy.activeSelf));
        });
        Assert.Contains("Could not send the friend request", shown);
        // A refused request leaves the typed name in the form, unlike a request that went through.
        Assert.Equal("nobody", EngineHost.Find(m_ui + "Friends/AddFriend/UserName").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AcceptedRequestAddsTheFriendOnBothSides()
    {
        Login();
        // errors in the frames are written where the host shows them: standard error
        KPeer bob = null;
        Assert.DoesNotContain("Exception", Shown(() => bob = MakeFriend()));
        // Push 14 tells bob who accepted, by name.
        Assert.Equal(m_user.m_userName, bob.Push(14).buildingname);
        // Code 76, with bob's name and password, returns bob's friend list as the server holds it.
        Assert.Equal(m_user.m_userID, bob.Ask(76, new RequestMessage { user = "bob", pwd = "secret" }).friendlist[0].friendid);
        Assert.False(EngineHost.Find(m_ui + "Friends/RequestFriend").activeSelf);
        Assert.Equal("bob", EngineHost.Find(m_ui + "Friends/List/Persons/PersonItem0/nameLabel").GetComponent<UILabel>().text);
        Assert.Empty(m_user.m_dbRequestFriendList);
    }

    [Fact]
    public void RefusedRequestMakesNoFriend()
    {
        Login();
        KPeer bob = new KPeer(m_peers, m_session.m_server.m_port, null, "bob");
        bob.Ask(121, new RequestMessage { buildingid = m_user.m_userName, ammocode = "hi" });
        GameSession.RunUntil(() => m_user.m_dbRequestFriendList.Count == 1);
        Click(m_ui + "BottomTabs/FriendTab");
        Click(m_ui + "Friends/RequestFriend/RefuseBtn");

        Assert.True(GameSession.RunUntil(() => m_user.m_dbRequestFriendList.Count == 0));
        Assert.Null(m_user.GetDBPersonByName("bob"));
        // On a refusal the server keeps no friendship on bob's side either.
        Assert.Empty(bob.Ask(76, new RequestMessage { user = "bob", pwd = "secret" }).friendlist);
    }

    [Fact]
    public void PrivateChatWithAFriend()
    {
        Login();
        KPeer bob = MakeFriend();
        Click(m_ui + "Friends/List/Persons/PersonItem0");
        Type(m_ui + "Friends/Chat/Input", "hi bob");
        Click(m_ui + "Friends/Chat/SendBtn");
        // The private line reaches bob as push 15, with the text in buildingmemo.
        Assert.Equal("hi bob", bob.Push(15).buildingmemo);
        Assert.True(GameSession.RunUntil(() => m_user.GetDBPersonByName("bob").m_chatList.Count == 1));

        // Bob's reply names the user's id in buildingid and carries the text in experienceid.
        bob.Ask(2, new RequestMessage { buildingid = m_user.m_userID, experienceid = "hi back" });
        // The newest line shows as Chat0 and the older one moves to Chat1.
        Assert.True(GameSession.RunUntil(() => EngineHost.Find(m_ui + "Friends/Chat/Chat0/text").GetComponent<UILabel>().text == "hi back"));
        Assert.Equal("hi bob", EngineHost.Find(m_ui + "Friends/Chat/Chat1/text").GetComponent<UILabel>().text);
    }

    [Fact]
    public void RemoveAFriendAfterTheQuestion()
    {
        Login();
        KPeer bob = MakeFriend();
        Click(m_ui + "Friends/List/Persons/PersonItem0");
        Click(m_ui + "Friends/List/DelFriendBtn");
        // The friend is removed only after the question is answered with yes.
        Click("KGameManager/HintService/Question/YesBtn");

        // Push 21 tells bob the id of the player who removed him.
        Assert.Equal(m_user.m_userID, bob.Push(21).buildingid);
        Assert.True(GameSession.RunUntil(() => m_user.GetDBPersonByName("bob") == null));
        Assert.Empty(bob.Ask(76, new RequestMessage { user = "bob", pwd = "secret" }).friendlist);
        Assert.True(EngineHost.Find(m_ui + "Friends/List/Persons/PersonItem0") == null);
    }

    [Fact]
    public void ReadSystemMailAndTakeItsAttachments()
    {
        Login();
        // A new account starts with one unread mail, the welcome mail.
        Assert.Equal("1", m_gameMgr.m_entryState.m_mailNumHint.m_numLabel.text);
        int ore = m_user.m_ore;
        int ammo = m_user.GetAmmo("AP12_7").m_quantity;
        Click(m_ui + "Bottom/MailBtn");
        Assert.True(GameSession.RunUntil(() => EngineHost.Find(m_ui + "Mail").activeSelf));
        Assert.Equal("Welcome, commander.", EngineHost.Find(m_ui + "Mail/Mail0/mailTitleLabel").GetComponent<UILabel>().text);
        Click(m_ui + "Mail/Mail0/ReadBtn");
        Click(m_ui + "Mail/ExtractBtn");

        // The welcome mail carries 100 rounds of AP12_7 and 1000 ore. The ammo is waited on, and
        // the ore is then checked against the value before the mail.
        Assert.True(GameSession.RunUntil(() => m_user.GetAmmo("AP12_7").m_quantity == ammo + 100));
        Assert.Equal(ore + 1000, m_user.m_ore);
        Assert.Equal((ore + 1000).ToString(), m_gameMgr.m_entryState.m_oreLabel.text);
        Assert.False(EngineHost.Find(m_ui + "Mail/ExtractBtn").activeSelf);
        Click(m_ui + "Mail/CloseBtn");
        Assert.False(m_gameMgr.m_entryState.m_mailNumHint.gameObject.activeSelf);
    }

    [Fact]
    public void LeaderboardListsPlayersByExperience()
    {
        Login();
        // bob, who came after the user, has won a battle's experience
        KPeer bob = new KPeer(m_peers, m_session.m_server.m_port, null, "bob");
        // Bob gains experience through code 79.
        bob.Ask(79, new RequestMessage { levels = 30, kid = 1 });
        Click(m_ui + "Bottom/LeaderboardBtn");

        Assert.True(GameSession.RunUntil(() => EngineHost.Find(m_ui + "Leaderboard").activeSelf));
        Assert.Equal("bob", EngineHost.Find(m_ui + "Leaderboard/Item0/playerNameLabel").GetComponent<UILabel>().text);
        // The user is ranked below bob despite logging in first, so the order comes from
        // experience and not from arrival.
        Assert.Equal(m_user.m_userName, EngineHost.Find(m_ui + "Leaderboard/Item1/playerNameLabel").GetComponent<UILabel>().text);
        // With only two players the third row stays hidden.
        Assert.False(EngineHost.Find(m_ui + "Leaderboard/Item2").activeSelf);
        Assert.Equal(m_user.m_userName, EngineHost.Find(m_ui + "Leaderboard/guiYesterdayItem/playerNameLabel").GetComponent<UILabel>().text);
        Click(m_ui + "Leaderboard/CloseBtn");
        Assert.False(EngineHost.Find(m_ui + "Leaderboard").activeSelf);
    }

    [Fact]
    public void LotteryPanelOpensAndCloses()
    {
        Login();
        Click(m_ui + "Bottom/LotteryBtn");

        Assert.True(EngineHost.Find(m_ui + "Lottery").activeSelf);
        // no free draw today: the English text of eDesc_LotteryAgain from LocalDB
        Assert.Equal("Draw again", EngineHost.Find(m_ui + "Lottery/ResetBtn/Label").GetComponent<UILabel>().text);
        Click(m_ui + "Lottery/CloseBtn");
        Assert.False(EngineHost.Find(m_ui + "Lottery").activeSelf);
        Assert.True(m_gameMgr.m_entryState.m_bottomPanel.activeSelf);
    }

    [Fact]
    public void ChooseAGameServer()
    {
        KLoginState login = m_gameMgr.m_loginState;
        // The saved choice is deleted first, so the later HasKey check can only pass because of
        // this click.
        PlayerPrefs.DeleteKey("SelectServer");
        Click("KGameManager/LoginState/UI/ServerListBtn");
        Assert.True(login.m_serverPanel.activeSelf);
        Click("KGameManager/LoginState/UI/ServerPanel/Server0");

        Assert.Equal(KSceneBuilder.m_serverIP, m_gameMgr.m_curSelectServer);
        Assert.Equal(KSceneBuilder.m_serverIP, login.m_serverListBtnLabels[0].text);
        Assert.Equal("Server2", EngineHost.Find("KGameManager/LoginState/UI/ServerPanel/Server0/Bk").GetComponent<UISprite>().spriteName);
        // the choice is saved for the next start
        Assert.True(PlayerPrefs.HasKey("SelectServer"));
        // The saved value is the index of the chosen server in the list.
        Assert.Equal(0, PlayerPrefs.GetInt("SelectServer"));
        Assert.False(login.m_serverPanel.activeSelf);
        Assert.True(login.m_centerPanel.activeSelf);
    }

    [Fact]
    public void CtrlGForgetsTheSavedAccount()
    {
        PlayerPrefs.SetString("LastLoginGUID", "someone");
        PlayerPrefs.SetString("Password", "secret");
        // Ctrl+G removes both the saved account id and its password.
        m_session.Do("key LeftControl+G");

        Assert.False(PlayerPrefs.HasKey("LastLoginGUID"));
        Assert.False(PlayerPrefs.HasKey("Password"));
    }

    [Fact]
    public void ChangeTheHeadIcon()
    {
        Login();
        Click(m_ui + "Top/HeadIcon");
        Click(m_ui + "Profiles/HeadIcon3");
        Assert.Equal("headIcon3", EngineHost.Find(m_ui + "Profiles/SelectHeadIcon").GetComponent<UISprite>().spriteName);
        Click(m_ui + "Profiles/ChangeHeadIconBtn");

        Assert.True(GameSession.RunUntil(() => m_user.m_headIconIdx == 3));
        Assert.Equal("headIcon3", m_gameMgr.m_entryState.m_headIconSprite.spriteName);
    }

    [Fact]
    public void KickedWhenTheAccountLogsInElsewhere()
    {
        Login();
        // A second connection logging in with the same user id sends the game back to login. No
        // error panel is shown for this.
        new KPeer(m_peers, m_session.m_server.m_port, m_user.m_userID);

        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_actGameState == m_gameMgr.m_loginState));
        Assert.True(m_gameMgr.m_loginState.m_ui.activeSelf);
        Assert.False(m_gameMgr.m_hintService.m_hintError.activeSelf);
    }

    [Fact]
    public void LostConnectionReturnsToLoginWithAnError()
    {
        Login();
        // Unlike being replaced by a second login, a connection closed on the client's side
        // returns to login with the error panel shown.
        GameClient.NetworkHelper.Close();

        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_actGameState == m_gameMgr.m_loginState));
        Assert.True(m_gameMgr.m_hintService.m_hintError.activeSelf);
    }

    [Fact]
    public void SettingsSwitchesSlidersAndResolution()
    {
        Login();
        KGuiPlayerSetting setting = m_gameMgr.m_playerSetting;
        const string ui = "KGameManager/PlayerSetting/UI/";
        Click(m_ui + "Top/SettingBtn");
        bool shadow = setting.IsShadowOn();
        Click(ui + "ShadowBtn");
        Assert.NotEqual(shadow, setting.IsShadowOn());
        // The flag sprite follows the new shadow state.
        Assert.Equal(!shadow, setting.m_shadowFlagSprite.enabled);
        Click(ui + "DoubleTouchBtn");
        Assert.True(setting.m_useDoubleTouch);

        Type(ui + "MusicSlider", "0.25");
        Assert.Equal(0.25f, setting.m_backgroundMusicAS.volume);
        Type(ui + "SliderV", "0.5");
        // A slider value of 0.5 gives a coefficient of 1.
        Assert.Equal(1f, setting.m_slideVCoef);
        // Any resolution other than the current selection works, so that a change can be seen.
        string other = setting.m_uiPopupList.items.Find(item => item != setting.m_uiPopupList.selection);
        Type(ui + "Resolution", other);
        Assert.Equal(other, Screen.width + "x" + Screen.height);
        Assert.Equal(other, PlayerPrefs.GetString("resolution"));
        // the UI roots are laid out for a screen 800 pixels high
        Assert.Equal(Screen.height / 800f, m_gameMgr.m_entryState.m_ui.transform.localScale.y);
        // Screen and PlayerPrefs outlive the test. Removing the saved resolution and going back to
        // 1024x768 keeps later tests, which run one at a time, on the usual screen.
        PlayerPrefs.DeleteKey("resolution");
        Screen.SetResolution(1024, 768, false);
        Click(ui + "CloseBtn");
        Assert.False(setting.m_uiGO.activeSelf);
        Assert.True(m_gameMgr.m_entryState.m_topPanel.activeSelf);
    }

    [Fact]
    public void HelpPagesOpenOnTheDefaultPageFromTheMainScreenAndTheBase()
    {
        Login();
        Click(m_ui + "Bottom/HelpBtn");

        Assert.True(EngineHost.Find("KGameManager/Help/PC/Page0").activeInHierarchy);
        Assert.False(EngineHost.Find("KGameManager/Help/Mobile").activeSelf);
        Click("KGameManager/Help/CloseBtn");
        Assert.False(EngineHost.Find("KGameManager/Help").activeSelf);

        // and from the base
        Click(m_ui + "Bottom/ConstructionBtn");
        // The base's UI is clicked only once its state is active and its strategy camera exists.
        GameSession.RunUntil(() => m_gameMgr.m_actGameState == m_gameMgr.m_constructState && m_gameMgr.m_constructState.m_strategyCam != null);
        Click("KGameManager/ConstructState/UI/Bottom/HelpBtn");
        Assert.True(EngineHost.Find("KGameManager/Help/PC/Page0").activeInHierarchy);
    }
}
