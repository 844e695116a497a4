using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Single-player combat from the main screen: the free-play gate, the match against the AI on a
// combat map, its controls and chat, leaving it, and the result reported to the server.
public class CombatTests : IDisposable
{
    const string m_entry = "KGameManager/EntryState/UI/";
    const string m_combatUI = "KGameManager/CombatState/UI/";
    private GameSession m_session = new GameSession();
    private KGameManager m_gameMgr;
    private KCombatState m_combat;
    private KDBUserInfo m_user;

    public CombatTests()
    {
        m_gameMgr = m_session.m_gameMgr;
        m_combat = m_gameMgr.m_combatState;
        m_user = m_gameMgr.m_dbUserInfo;
        m_session.LoginAsGuest();
    }

    public void Dispose()
    {
        m_session.Dispose();
    }

    private string Do(string _command)
    {
        string result = m_session.Do(_command);
        Assert.False(result.StartsWith("no object") || result.StartsWith("inactive") || result.StartsWith("disabled"), result);
        return result;
    }

    // The single-player gate: asks the server for the free plays left and shows the question.
    private string OpenSinglePlayerGate()
    {
        Do("click " + m_entry + "Bottom/CombatBtn");
        Do("click " + m_entry + "CombatMode/SinglePlayerBtn");
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_hintService.m_hintQuestion.activeSelf));
        return m_gameMgr.m_hintService.m_questDescLabel.text;
    }

    // A new player takes a free play and starts a battle on the first map with two players a side at the
    // hardest level, rents the locked BadBoy from the factory panel (which brings its ammo); the panel then offers it.
    private void StartSinglePlayerBattle()
    {
        Assert.Contains("3", OpenSinglePlayerGate());
        Do("click KGameManager/HintService/Question/YesBtn");
        Do("click " + m_entry + "SinglePlayer/Map0");
        Do("type " + m_entry + "SinglePlayer/AINum/Popup 2");
        Do("type " + m_entry + "SinglePlayer/Difficulty Elite");
        Do("click " + m_entry + "SinglePlayer/StartBtn");
        Assert.True(GameSession.RunUntil(() => m_combat.m_guiCombatUser.m_btnUnlockUnit.activeInHierarchy));
        Do("click " + m_combatUI + "CombatUser/Factory/UnlockBtn");
        Do("click KGameManager/UnitPurchase/Panel/Days/Day7");
        Do("click KGameManager/UnitPurchase/Panel/BuyBtn");
        Do("click KGameManager/HintService/Question/YesBtn");
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_hintService.m_hint.activeSelf));
        Do("click KGameManager/HintService/Hint/OkBtn");
        Assert.True(GameSession.RunUntil(() => m_combat.m_guiCombatUser.m_btnPurchase.activeInHierarchy));
    }

    // Buys BadBoy in the factory panel and waits for it to be produced at the respawn point.
    private KUnit ProduceUnit()
    {
        Do("click " + m_combatUI + "CombatUser/Factory/PurchaseBtn");
        Assert.True(GameSession.RunUntil(() => m_combat.m_localPI.m_unit != null));
        return m_combat.m_localPI.m_unit;
    }

    private KUnit FindUnit(KPlayerInfo.EPlayerRole _role, bool _enemy)
    {
        Func<KUnit> find = () => UnityEngine.Object.FindObjectsOfType<KUnit>().FirstOrDefault(u => u.m_pi.m_ePlayerRole == _role
            && (u.m_pi.m_facID != m_combat.m_localPI.m_facID) == _enemy);
        Assert.True(GameSession.RunUntil(() => find() != null));
        return find();
    }

    // A shell from the player strikes the unit down (the path of a bullet's hit).
    private void Shoot(KUnit _unit)
    {
        KOnBulletHitInfo shell = new GameObject("Shell").AddComponent<KOnBulletHitInfo>();
        shell.m_wpnUserPI = m_combat.m_localPI;
        shell.m_decHealth = _unit.m_healthCpt.m_maxHealth;
        _unit.m_healthCpt.OnBulletHit(shell);
    }

    [Fact]
    public void SinglePlayerVictoryIsReportedAndUsesAFreePlay()
    {
        StartSinglePlayerBattle();
        Assert.Same(m_combat, m_gameMgr.m_actGameState);
        Assert.Equal(KCombatState.EPlayMode.eSinglePlayerMode, m_combat.m_ePlayMode);
        Assert.Equal(2, m_combat.m_maxTeamSize);
        // the hardest level draws the AI's ranks from the top seven; the enemy team is all AI
        Assert.Equal(3, m_combat.m_difficultyLevel);
        Assert.Equal(2, m_combat.m_fac1AIList.Count);
        Assert.All(m_combat.m_fac0AIList.Concat(m_combat.m_fac1AIList), rank => Assert.InRange(m_user.GetRankLevel(rank), 16, 22));
        ProduceUnit();

        // an enemy AI unit that its commander sends to capture or assault still guards on its way:
        // an enemy it sees is engaged, holding the commander's task back until the fight ends
        KAITaskMgrCpt ai = FindUnit(KPlayerInfo.EPlayerRole.eMobileUnit, true).m_taskMgrCpt;
        Assert.True(GameSession.RunUntil(() => ai.QueryTask("taskCapture").m_isRunning || ai.QueryTask("taskAssult").m_isRunning));
        Assert.True(ai.QueryTask("taskGuard").m_isRunning);

        // the player strikes the enemy HQ down: the enemy base blows up and the match ends
        KUnit enemyHQ = FindUnit(KPlayerInfo.EPlayerRole.eHQUnit, true);
        Shoot(enemyHQ);
        Assert.Equal(enemyHQ.m_pi.m_facID, m_combat.m_failureFaction);
        bool? promoted = null;
        KMsgHandler1<bool> onResult = new KMsgHandler1<bool>(up => promoted = up);
        onResult.SubscribeMsg("UpgradeRank");
        Assert.True(GameSession.RunUntil(() => m_combat.m_combatOver && promoted != null));

        // a victory in single player: 500 experience, half of 500 x 5 ore; the free play is used up
        Assert.Equal("500 X 1 = 500", m_combat.m_combatReport.m_exp.text);
        Assert.Equal("1250", m_combat.m_combatReport.m_money.text);
        Assert.Equal(2, m_user.m_freeSpNum);
        Assert.True(promoted);

        Do("click " + m_combatUI + "Top/RecordBtn");
        Do("click " + m_combatUI + "Record/ReportBtn");
        Assert.True(m_combat.m_combatReport.gameObject.activeInHierarchy);
        Do("click " + m_combatUI + "Report/QuitBtn");
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_actGameState == m_gameMgr.m_entryState));

        // back on the main screen: promoted, with the ore, and the server counts one free play less
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_entryState.m_guiPromotion.gameObject.activeSelf));
        Assert.Equal(m_user.GetRank(2).m_rankName, m_user.m_rank);
        Assert.Equal("11250", m_gameMgr.m_entryState.m_oreLabel.text);
        Do("click " + m_entry + "Promotion/CloseBtn");
        Assert.Contains("2", OpenSinglePlayerGate());
    }

    // When the 15 minutes run out with both HQs standing, the match is a draw: 50 experience, half of
    // 50 x 5 ore, and the free play is still used up.
    [Fact]
    public void MatchIsADrawWhenTheClockRunsOut()
    {
        StartSinglePlayerBattle();
        bool? promoted = null;
        KMsgHandler1<bool> onResult = new KMsgHandler1<bool>(up => promoted = up);
        onResult.SubscribeMsg("UpgradeRank");
        m_combat.m_cutdownTimer.m_fElps = m_combat.m_cutdownTimer.m_fInterval;
        Assert.True(GameSession.RunUntil(() => m_combat.m_combatOver && promoted != null));
        Assert.Equal(-1, m_combat.m_failureFaction);
        Assert.Equal("50 X 1 = 50", m_combat.m_combatReport.m_exp.text);
        Assert.Equal("125", m_combat.m_combatReport.m_money.text);
        Assert.False(promoted);
        Assert.Equal(2, m_user.m_freeSpNum);
    }

    // With no free play left and no single-player card, the gate offers to buy cards in the store.
    [Fact]
    public void WithoutFreePlaysOrCardsTheGateOpensTheStore()
    {
        for (int i = 0; i != 3; ++i)
        {
            GameClient.NetworkHelper.CheckSingleByFree();
        }
        Assert.Equal(KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_QuestNotEnoughSpCard), OpenSinglePlayerGate());
        Do("click KGameManager/HintService/Question/YesBtn");
        Assert.True(m_gameMgr.m_store.gameObject.activeSelf);
        Assert.False(m_gameMgr.m_entryState.m_singlePlayerPanel.activeSelf);
        Assert.Same(m_gameMgr.m_entryState, m_gameMgr.m_actGameState);
    }

    [Fact]
    public void PlayerUnitMovesWhereTheGroundIsClickedAndFires()
    {
        StartSinglePlayerBattle();
        KUnit unit = ProduceUnit();
        Assert.Equal("BadBoy_fac" + m_combat.m_localPI.m_facID, unit.name);
        Assert.Equal(m_combat.m_respawnTrans[m_combat.m_localPI.m_facID, 0].position, unit.transform.position);

        // a click on the battlefield (no widget under the pointer) sends the unit to that point, where
        // it stops on the ground, as the AI's tasks wait for it to; the camera follows it, so a click
        // above the screen's centre leads it on each time
        NavMeshAgent agent = unit.GetComponent<NavMeshAgent>();
        // at the unit's own speed from the table
        Assert.Equal(unit.m_dbUnit.m_speed, agent.speed);
        for (int i = 0; i != 2; ++i)
        {
            Vector3 start = unit.transform.position;
            Ray ray = m_combat.m_rtsCam.m_cam.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height * 3 / 4));
            Do("click KGameManager/CombatState " + Screen.width / 2 + " " + Screen.height * 3 / 4);
            Vector3 dest = m_combat.m_hitMarker.transform.position;
            Assert.True(Vector3.Cross(ray.direction, dest - ray.origin).magnitude < 0.01f);
            // the ray may meet a friendly unit on the way: the agent takes the ground under that point
            dest.y = 0f;
            Assert.True((dest - start).magnitude > 10f);
            Assert.True(m_combat.m_hitMarker.gameObject.activeSelf);
            Assert.Equal(dest, agent.destination);
            Assert.False(unit.m_navCpt.IsStop());
            Assert.True(GameSession.RunUntil(() => unit.m_navCpt.IsStop()));
            Assert.True((dest - unit.transform.position).magnitude <= agent.stoppingDistance);
            Assert.Equal(0f, unit.transform.position.y);
        }

        // the fire button shoots one round of the current ammunition
        int rounds = unit.m_fireCtlSysCpt.GetCurrentAmmoCount();
        Assert.True(rounds > 0);
        Do("click " + m_combatUI + "HUD/FireBtn");
        Assert.True(GameSession.RunUntil(() => unit.m_fireCtlSysCpt.GetCurrentAmmoCount() == rounds - 1));
        Assert.Equal((rounds - 1) + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Round), m_combat.m_guiCombatUser.m_labelAmmoCnt.text);
        // the HUD names the map's resource building
        Assert.Equal("Refinery", UnityEngine.Object.FindObjectsOfType<KGuiResourceBuilding>().Single().m_resBuildingName.text);
    }

    [Fact]
    public void ChatInMatchReachesTheHeadlineAndTheChatLines()
    {
        StartSinglePlayerBattle();
        Do("click " + m_combatUI + "ChatBtn");
        Do("type " + m_combatUI + "Chat/Input hold the middle");
        Do("click " + m_combatUI + "Chat/TeamBtn");
        string line = m_user.m_userName + ":  hold the middle";
        Assert.Equal(line, m_combat.m_headupChatLabel.text);

        // a canned statement, to all
        Do("click " + m_combatUI + "Chat/StatementBtn");
        Do("click " + m_combatUI + "Statement/Statement1");
        Do("click " + m_combatUI + "Statement/SelectBtn");
        Do("click " + m_combatUI + "Chat/AllBtn");
        Assert.True(GameSession.RunUntil(() => m_combat.m_guiChatPanel.m_chatLabelList[1].text.Length != 0));
        Assert.Equal(line, m_combat.m_guiChatPanel.m_chatLabelList[0].text);
        Assert.Equal(m_user.m_userName + ":  Defend the base!", m_combat.m_guiChatPanel.m_chatLabelList[1].text);
    }

    [Fact]
    public void QuittingFromTheSettingsKeepsTheFreePlay()
    {
        StartSinglePlayerBattle();
        Do("click " + m_combatUI + "Top/SettingBtn");
        Assert.True(m_gameMgr.m_playerSetting.m_quitCombatSceneBtnGO.activeInHierarchy);
        Assert.False(m_gameMgr.m_playerSetting.m_quitBtnGO.activeInHierarchy);
        Do("click KGameManager/PlayerSetting/UI/QuitCombatSceneBtn");
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_actGameState == m_gameMgr.m_entryState));
        Assert.Equal(3, m_user.m_freeSpNum);
        Assert.Contains("3", OpenSinglePlayerGate());
    }

    // A new account is led from a hint on the main screen into the tutorial map, produces its
    // unit there (its ammo topped up, enough to destroy the enemy cannons and HQ though they repair
    // while it reloads), destroys the cannons, then the HQ, and the combat tutorial is recorded as finished.
    [Fact]
    public void NewAccountPlaysTheCombatTutorialToTheEnd()
    {
        KGuiTutorialPanel tutorial = m_gameMgr.m_entryState.m_combatTutorialPanel;
        Assert.True(tutorial.gameObject.activeSelf);
        Assert.Equal("Welcome", tutorial.m_lastStepName);
        // the welcome mail's 100 AP taken first: the tutorial still hands out the HEAT it needs
        Do("click " + m_entry + "Bottom/MailBtn");
        Assert.True(GameSession.RunUntil(() => EngineHost.Find(m_entry + "Mail").activeSelf));
        Do("click " + m_entry + "Mail/Mail0/ReadBtn");
        Do("click " + m_entry + "Mail/ExtractBtn");
        Assert.True(GameSession.RunUntil(() => m_user.GetAmmo("AP12_7").m_quantity == 100));
        Do("click " + m_entry + "Mail/CloseBtn");
        Do("click KGameManager/CombatTutorial/Hint/StartBtn");
        Assert.True(GameSession.RunUntil(() => m_combat.m_guiCombatUser.m_btnPurchase.activeInHierarchy));
        Assert.Equal(KCombatState.EPlayMode.eTutorialMode, m_combat.m_ePlayMode);
        Assert.Equal("Produce", tutorial.m_lastStepName);
        Assert.True(GameSession.RunUntil(() => m_user.GetAmmo("HEAT25").m_quantity == 400));
        Assert.Equal(100, m_user.GetAmmo("AP12_7").m_quantity);
        KUnit unit = ProduceUnit();
        Assert.Equal(100, unit.m_fireCtlSysCpt.GetCurrentAmmoCount());
        Assert.True(GameSession.RunUntil(() => tutorial.m_lastStepName == "Attack"));

        KUnit[] targets = UnityEngine.Object.FindObjectsOfType<KUnit>().Where(u => u.m_pi.m_facID == 1).ToArray();
        KLauncherLOS launcher = (KLauncherLOS)unit.m_fireCtlSysCpt.m_weaponList[0];
        double repairPerRound = targets[0].m_dbUnit.m_repairSpeed * launcher.m_reloadTimer.m_fInterval;
        Assert.True(launcher.m_ammoList.Sum(a => a.m_ammoCnt * (a.m_decHealth - repairPerRound)) >= targets.Sum(u => u.m_healthCpt.m_maxHealth));
        foreach (KUnit cannon in targets.Where(u => u.m_prefabName == "Cannon"))
        {
            Shoot(cannon);
        }
        Assert.True(GameSession.RunUntil(() => tutorial.m_lastStepName == "DestroyHQ"));
        Shoot(FindUnit(KPlayerInfo.EPlayerRole.eHQUnit, true));
        Assert.True(GameSession.RunUntil(() => !tutorial.gameObject.activeSelf && m_combat.m_combatOver));
        Assert.True(m_user.IsFinishTutorial(KDBUserInfo.ETutorial.eFinishCombatTutorial));
    }
}
