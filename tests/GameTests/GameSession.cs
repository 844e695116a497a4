using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

// The game as Main starts it (the scene builders, the engine stand-in's frame loop and typed commands),
// against the server stand-in started in this process on a free loopback port. Each test makes its own.
public class GameSession : IDisposable
{
    public const string m_loginBtn = "KGameManager/LoginState/UI/PcPlatform/LoginBtn";
    public KServerData m_data;
    public KGameServer m_server;
    public KGameManager m_gameMgr;

    public GameSession()
    {
        m_data = KServerData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameData.txt"));
        m_server = new KGameServer(m_data);
        m_server.Start(0);
        EngineHost.Reset();
        // What an earlier session left: panels that were never shown got no OnDestroy (as in Unity) and are
        // still subscribed, and a late network error of its connection may still be queued.
        ((IDictionary)typeof(KMessageManager).GetField("m_mapHandler", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        GameClient.MessageMgr.getInstace().GetAllMessage();
        // as a new program: the client's network layer starts disconnected
        GameClient.Network.peerType = GameClient.NetworkPeerType.Disconnected;
        GameClient.Network.resetNetwork();
        // a new user: no saved login
        foreach (string key in new string[] { "LastLoginGUID", "LastLoginName", "HasName", "Password" })
        {
            PlayerPrefs.DeleteKey(key);
        }
        KSceneBuilder.RegisterScenes();
        EngineHost.LoadScene(KSceneBuilder.m_firstScene);
        RunUntil(() => KGameManager.Get() != null && KGameManager.Get().m_actGameState.enabled);
        m_gameMgr = KGameManager.Get();
        m_gameMgr.m_serverPort = m_server.m_port;
    }

    // One typed command, as a user gives it to the running game.
    public string Do(string _command)
    {
        return EngineHost.Execute(_command);
    }

    // Runs frames (KNetworkService.Update hands the server's replies on) until the condition holds or 10 s pass.
    public static bool RunUntil(Func<bool> _done)
    {
        for (int i = 0; i < 1000 && !_done(); ++i)
        {
            EngineHost.Frame();
            Thread.Sleep(10);
        }
        return _done();
    }

    // A new user clicks the login button and reaches the main screen as a guest.
    public void LoginAsGuest()
    {
        Do("click " + m_loginBtn);
        // a new user picks the server first
        if (m_gameMgr.m_loginState.m_serverPanel.activeSelf)
        {
            Do("click KGameManager/LoginState/UI/ServerPanel/Server0");
        }
        // the main screen shows, and the buildings asked for on arrival (under the busy hint) have come
        RunUntil(() => m_gameMgr.m_actGameState == m_gameMgr.m_entryState && m_gameMgr.m_entryState.m_ui.activeSelf
            && !m_gameMgr.m_hintService.m_hintBusy.activeSelf);
    }

    // Closes the connection and lets the client handle its own disconnect (a queued one would close the next
    // test's connection), then stops the server and clears the engine.
    public void Dispose()
    {
        bool disconnected = GameClient.SocketClient.Self == null;
        KMsgHandler0 onDisconnected = new KMsgHandler0(() => disconnected = true);
        onDisconnected.SubscribeMsg("OnDisconnectedFromNetwork");
        GameClient.NetworkHelper.Close();
        RunUntil(() => disconnected);
        KMessageManager.UnSubscribeMsg(onDisconnected);
        m_server.Stop();
        // the client's other network threads may report the closed connection a little later
        Thread.Sleep(300);
        EngineHost.Reset();
        GameClient.MessageMgr.getInstace().GetAllMessage();
    }
}
