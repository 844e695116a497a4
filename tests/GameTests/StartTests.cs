using UnityEngine;
using Xunit;

public class StartTests
{
    // The start: the first scene loads "0loginScene" through the scene builders that Main registers,
    // and KGameManager.Awake begins the login state with its UI active, under the statistics overlay.
    [Fact]
    public void FirstSceneLoadsLoginSceneAndBeginsLoginState()
    {
        EngineHost.Reset();
        KSceneBuilder.RegisterScenes();
        EngineHost.LoadScene(KSceneBuilder.m_firstScene);
        EngineHost.Execute("wait 0.5");

        KGameManager gameMgr = KGameManager.Get();
        Assert.NotNull(gameMgr);
        Assert.Same(gameMgr.m_loginState, gameMgr.m_actGameState);
        Assert.True(gameMgr.m_loginState.enabled);
        Assert.True(gameMgr.m_loginState.m_ui.activeSelf);
        Assert.True(gameMgr.m_loginState.m_centerPanel.activeSelf);
        Assert.False(gameMgr.m_entryState.m_ui.activeSelf);
        Assert.Equal(KSceneBuilder.m_serverIP, gameMgr.m_curSelectServer);
        string screen = EngineHost.Execute("show");
        Assert.Contains("KGameManager/LoginState/UI/PcPlatform/LoginBtn", screen);
        // The statistics overlay (OnGUI) shows the resolution and frame rate
        Assert.Contains("KGameManager/GameStatistic gui=\"" + Screen.width + "X" + Screen.height + ": ", screen);
    }
}
