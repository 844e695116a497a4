using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The base jobs driven through the buttons of the base screen, against the server stand-in in
// this process: a new guest (with the newbie gifts of 10000 ore and 8 gold) enters the base.
public class BaseTests : IDisposable
{
    /// <summary>
    /// Every button path below starts under the construct state's UI.
    /// </summary>
    const string m_ui = "KGameManager/ConstructState/UI/";
    private GameSession m_session = new GameSession();
    private KGameManager m_gameMgr;
    private KConstructState m_construct;
    private KDBUserInfo m_user;

    public BaseTests()
    {
        m_gameMgr = m_session.m_gameMgr;
        m_construct = m_gameMgr.m_constructState;
        m_user = m_gameMgr.m_dbUserInfo;
        m_session.LoginAsGuest();
        // Every test starts from the newbie gifts: the ore and gold sums asserted below are taken
        // from 10000 ore and 8 gold.
        GameSession.RunUntil(() => m_user.m_ore == 10000 && m_user.m_gold == 8);
    }

    public void Dispose()
    {
        m_session.Dispose();
    }

    private string Do(string _command)
    {
        return m_session.Do(_command);
    }

    // The account as after some play (putting a building up takes minutes): an HQ of that level and
    // these buildings at level 1 stand idle, each on its own plot; the client asks for its buildings
    // again, as it does after login.
    private KServerAccount GiveBuildings(int _hqLevel, params string[] _names)
    {
        KServerAccount a = Account();
        List<string> names = new List<string>(_names);
        // The HQ goes first, so on an empty account it gets id 1000 and the named buildings follow
        // as 1001, 1002 and so on.
        names.Insert(0, "HQ");
        foreach (string name in names)
        {
            KServerTemplate tpl = m_session.m_data.GetTemplateByName(name);
            long kid = 1000 + a.m_buildings.Count;
            // Plots are 40 apart by the name's place in the base's building list: the third name
            // stands at x = 80. A name not in the list gives -1, so x = -40.
            float x = Array.IndexOf(KSceneBuilder.m_baseBuildingNames, name) * 40f;
            // Only the HQ takes the given level; every building starts idle ("I").
            a.m_buildings[kid] = new KServerBuilding { m_kid = kid, m_template = tpl, m_level = tpl.GetLevel(name == "HQ" ? _hqLevel : 1), m_status = "I", m_x = x };
        }
        GameClient.NetworkHelper.RequestBuildingAll();
        // The client's list must hold the HQ plus each named building; this assumes the account
        // held none before.
        GameSession.RunUntil(() => m_user.m_buildingList.Count == names.Count);
        return a;
    }

    // The user's account on the server.
    private KServerAccount Account()
    {
        // Read by reflection, so renaming the server's private m_accounts field breaks every test
        // that uses it; the key is the user's ID.
        FieldInfo accounts = typeof(KGameServer).GetField("m_accounts", BindingFlags.NonPublic | BindingFlags.Instance);
        return ((Dictionary<string, KServerAccount>)accounts.GetValue(m_session.m_server))[m_user.m_userID];
    }

    private void EnterBase()
    {
        Do("click KGameManager/EntryState/UI/Bottom/ConstructionBtn");
        // Wait for the strategy camera as well, since SelectBuilding reads its state.
        GameSession.RunUntil(() => m_gameMgr.m_actGameState == m_construct && m_construct.m_strategyCam != null);
    }

    // The camera flies to the building; a click on the 3D view (the state, UICamera.fallThrough) at the
    // centre of the screen selects what it looks at.
    private void SelectBuilding(string _name)
    {
        Do("click " + m_ui + "Left/" + _name);
        // The click must wait until the camera has arrived, or the centre of the screen still
        // looks at the last building.
        GameSession.RunUntil(() => m_construct.m_strategyCam.m_eState == KStrategyCam.EState.eStrategyView);
        Do("click KGameManager/ConstructState");
    }

    private string Label(string _path)
    {
        return EngineHost.Find(m_ui + _path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void EnterTheBaseShowsTheBuildingsThenLeave()
    {
        GiveBuildings(1);
        EnterBase();

        Assert.Equal("10000", Label("Top/Ore"));
        Assert.Equal("8", Label("Top/Gold"));
        KBuilding hq = m_construct.m_mapBaseBuilding["HQ"];
        Assert.Same(m_user.m_dbHQBuilding, hq.m_dbBuilding);
        Assert.Equal("HQ [Level1]", EngineHost.Find(m_ui + "constructionBarParentTrans").GetComponentInChildren<KGuiConstructionBar>().m_buildingNameLabel.text);

        Do("click " + m_ui + "Bottom/BackBtn");
        Assert.True(GameSession.RunUntil(() => m_gameMgr.m_actGameState == m_gameMgr.m_entryState));
        Assert.True(m_gameMgr.m_entryState.m_ui.activeSelf);
    }

    [Fact]
    public void PlaceTheHQ()
    {
        EnterBase();
        // the server refuses a placement that the account can't pay for: the preview goes, and the
        // player can build again
        KServerAccount a = Account();
        // Only the server's ore is cut, so the client still shows 10000 and sends the order.
        a.m_ore = 100;
        Do("click " + m_ui + "Bottom/BuildBtn");
        Do("click " + m_ui + "BuildingPanel/HQ");
        Do("click " + m_ui + "BuildingPanel/PrepareBtn");
        Do("click " + m_ui + "BuildingOrder/ConfirmBtn");
        Assert.True(GameSession.RunUntil(() => m_construct.m_curPlaceBuilding == null));
        Assert.False(EngineHost.Find(m_ui + "BuildingOrder").activeSelf);
        Assert.Empty(m_user.m_buildingList);
        // Restored before the second try so that the second placement can be paid for.
        a.m_ore = 10000;
        // The refusal leaves an error hint; it has to be dismissed before the panel takes clicks
        // again.
        Assert.StartsWith("clicked", Do("click KGameManager/HintService/Error/OkBtn"));

        Do("click " + m_ui + "Bottom/BuildBtn");
        Do("click " + m_ui + "BuildingPanel/HQ");
        Do("click " + m_ui + "BuildingPanel/PrepareBtn");
        Do("click " + m_ui + "BuildingOrder/ConfirmBtn");
        GameSession.RunUntil(() => m_user.m_buildingList.Count == 1);

        KDBBuilding hq = m_user.m_dbHQBuilding;
        Assert.Equal(KDBBuilding.EState.eUnderConstruction, hq.m_eState);
        // 10000 - 9500: the HQ costs 500 ore, and the label matches the server's sum checked
        // below.
        Assert.Equal("9500", Label("Top/Ore"));
        Do("click KGameManager/ConstructState");
        Assert.Same(hq.m_building, m_construct.m_buildingMenu.m_building);
        Assert.Equal(9500, a.m_ore);
        // "C" marks the building as under construction on the server.
        Assert.Equal("C", a.m_buildings[hq.m_buildingID].m_status);
    }

    [Fact]
    public void BuildingPanelGatesTheHQFirstAndOverlaps()
    {
        EnterBase();
        Do("click " + m_ui + "Bottom/BuildBtn");
        KGuiBuildingPanel panel = m_construct.m_buildingPanel;
        // before a choice no condition marker shows
        Assert.DoesNotContain(new[] { panel.m_alreadyBuildHQGO, panel.m_notEnoughOreGO, panel.m_notEnoughPowerGO, panel.m_requireBuildHQGO }, go => go.activeInHierarchy);
        Do("click " + m_ui + "BuildingPanel/Refinery");
        Assert.True(panel.m_requireBuildHQGO.activeInHierarchy);
        // "inactive" means the button would not take the click: a refinery can't be prepared
        // before the HQ stands.
        Assert.StartsWith("inactive", Do("click " + m_ui + "BuildingPanel/PrepareBtn"));
        Do("click " + m_ui + "BuildingPanel/HQ");
        Do("click " + m_ui + "BuildingPanel/PrepareBtn");
        Do("click " + m_ui + "BuildingOrder/ConfirmBtn");
        GameSession.RunUntil(() => m_user.m_buildingList.Count == 1);

        Do("click " + m_ui + "Bottom/BuildBtn");
        Do("click " + m_ui + "BuildingPanel/HQ");
        Assert.True(panel.m_alreadyBuildHQGO.activeInHierarchy);
        // a refinery on the HQ's plot overlaps the HQ: confirming does nothing
        Do("click " + m_ui + "BuildingPanel/Refinery");
        Do("click " + m_ui + "BuildingPanel/PrepareBtn");
        // The waits give the preview and the server time to act, so the single building afterwards
        // is not just a reply still on its way.
        Do("wait 0.2");
        Do("click " + m_ui + "BuildingOrder/ConfirmBtn");
        Do("wait 0.5");
        Assert.Single(m_user.m_buildingList);
        Assert.True(m_construct.m_buildingOrder.gameObject.activeSelf);
        Do("click " + m_ui + "BuildingOrder/CancelBtn");
        Assert.Null(m_construct.m_curPlaceBuilding);
    }

    [Fact]
    public void UpgradeABuilding()
    {
        KServerAccount a = GiveBuildings(2, "Refinery");
        EnterBase();
        SelectBuilding("Refinery");
        Do("click " + m_ui + "BuildingMenu/UpgradeBtn");
        Do("click " + m_ui + "BuildingUpgradePanel/UpgradeBtn");
        KDBBuilding refinery = m_user.GetBuilding("Refinery");
        GameSession.RunUntil(() => refinery.m_eState == KDBBuilding.EState.eUpGrading);

        Assert.Equal(KDBBuilding.EState.eUpGrading, refinery.m_eState);
        // 10000 - 8800: the refinery's upgrade costs 1200 ore.
        Assert.Equal(8800, m_user.m_ore);
        Assert.Equal(400, m_user.m_power);
        Assert.Equal("U", a.m_buildings[refinery.m_buildingID].m_status);
        // The client's sum and the server's must agree.
        Assert.Equal(8800, a.m_ore);
    }

    [Fact]
    public void ResearchATechnology()
    {
        KServerAccount a = GiveBuildings(1, "BattleLab");
        EnterBase();
        SelectBuilding("BattleLab");
        Do("click " + m_ui + "BuildingMenu/ResearchBtn");
        // the list names the techs; a condition shows only once a tech is chosen
        Assert.Equal("DUA", Label("BuildingResearchPanel/BattleLab/DUA/Name"));
        Assert.False(m_construct.m_buildingResearchPanel.m_notMeetTheRequirementsOfRankLabel.activeInHierarchy);
        // DUA needs a higher rank than a new user's
        Do("click " + m_ui + "BuildingResearchPanel/BattleLab/DUA");
        Assert.True(m_construct.m_buildingResearchPanel.m_notMeetTheRequirementsOfRankLabel.activeInHierarchy);
        Assert.StartsWith("inactive", Do("click " + m_ui + "BuildingResearchPanel/TechInfo/ResearchBtn"));
        Do("click " + m_ui + "BuildingResearchPanel/BattleLab/ESA");
        Do("click " + m_ui + "BuildingResearchPanel/TechInfo/ResearchBtn");
        KDBTechnology esa = m_user.GetTechnology("ESA");
        GameSession.RunUntil(() => esa.m_eResearchState == KDBTechnology.EResearchState.eResearching);

        Assert.Equal(KDBTechnology.EResearchState.eResearching, esa.m_eResearchState);
        // 10000 - 9800: ESA costs 200 ore.
        Assert.Equal(9800, m_user.m_ore);
        KServerBuilding lab = a.m_buildings[m_user.GetBuilding("BattleLab").m_buildingID];
        Assert.Equal("S", lab.m_status);
        // A researching lab ("S") holds the tech as its product.
        Assert.Equal(esa.m_techID, lab.m_productID);
        Assert.Equal(9800, a.m_ore);
    }

    [Fact]
    public void ProducePower()
    {
        KServerAccount a = GiveBuildings(1, "PowerPlant");
        EnterBase();
        SelectBuilding("PowerPlant");
        Do("click " + m_ui + "BuildingMenu/ProductBtn");
        // the power plant's view shows none of the ammunition's widgets or conditions
        Assert.False(m_construct.m_buildingProductionPanel.m_damageLabel.gameObject.activeInHierarchy);
        Assert.False(m_construct.m_buildingProductionPanel.m_notEnoughPowerGO.activeInHierarchy);
        Do("click " + m_ui + "BuildingProductionPanel/PowerPlant/ProduceBtn");
        KDBBuilding plant = m_user.GetBuilding("PowerPlant");
        GameSession.RunUntil(() => plant.m_eState == KDBBuilding.EState.eProducingPower);

        Assert.Equal(KDBBuilding.EState.eProducingPower, plant.m_eState);
        Assert.True(m_construct.m_buildingProductionPanel.m_guiPowerPlantPanel.m_producingGO.activeSelf);
        Assert.Equal("P", a.m_buildings[plant.m_buildingID].m_status);
    }

    [Fact]
    public void ProduceAmmunition()
    {
        KServerAccount a = GiveBuildings(1, "APFactory");
        EnterBase();
        SelectBuilding("APFactory");
        Do("click " + m_ui + "BuildingMenu/ProductBtn");
        Do("click " + m_ui + "BuildingProductionPanel/APFactory/AP12_7");
        Do("click " + m_ui + "BuildingProductionPanel/APFactory/AmmoInfo/ProduceBtn");
        KDBBuilding factory = m_user.GetBuilding("APFactory");
        GameSession.RunUntil(() => factory.m_eState == KDBBuilding.EState.eProducingAmmo);

        Assert.Equal("AP12_7", factory.m_curDBAmmo.m_ammoName);
        // 10000 - 9998: one batch of AP12_7 costs 2 ore.
        Assert.Equal("9998", Label("Top/Ore"));
        Assert.Equal("A", a.m_buildings[factory.m_buildingID].m_status);
        Assert.Equal(9998, a.m_ore);
    }

    [Fact]
    public void SpeedUpOreProductionWithGold()
    {
        KServerAccount a = GiveBuildings(1, "Refinery");
        EnterBase();
        SelectBuilding("Refinery");
        Do("click " + m_ui + "BuildingMenu/ProductBtn");
        Do("click " + m_ui + "BuildingProductionPanel/Refinery/ProduceBtn");
        GameObject finish = m_construct.m_buildingProductionPanel.m_guiRefineryPanel.m_producingGO;
        GameSession.RunUntil(() => finish.activeSelf);
        // Finishing at once costs 1 gold: 8 becomes 7 below, while the refinery's output adds 1000
        // ore.
        Assert.Equal("1", Label("BuildingProductionPanel/Refinery/Producing/FinishBtn/Gold"));
        Do("click " + m_ui + "BuildingProductionPanel/Refinery/Producing/FinishBtn");
        GameSession.RunUntil(() => m_user.m_ore == 11000);

        Assert.Equal(11000, m_user.m_ore);
        Assert.Equal("7", Label("Top/Gold"));
        // Once finished early, the refinery is idle again.
        Assert.Equal(KDBBuilding.EState.eIdle, m_user.GetBuilding("Refinery").m_eState);
        Assert.Equal(7, a.m_gold);
        Assert.Equal(11000, a.m_ore);
    }

    [Fact]
    public void InspectABuildingMoveTheCameraToAnotherAndChooseASection()
    {
        GiveBuildings(1, "Refinery");
        EnterBase();
        // the camera starts at the HQ
        Do("click KGameManager/ConstructState");
        Do("click " + m_ui + "BuildingMenu/InfoBtn");
        Assert.Equal("1", Label("BuildingInfoPanel/curGrade"));
        Assert.Equal("2", Label("BuildingInfoPanel/totalGrade"));
        Assert.Equal("Idle", Label("BuildingInfoPanel/taskStatus"));
        Do("click " + m_ui + "BuildingInfoPanel/CloseBtn");

        SelectBuilding("Refinery");
        Transform observe = m_construct.m_mapBaseBuilding["Refinery"].m_observeTrans;
        // Within 2 units counts as having flown to the refinery's observe point.
        Assert.True((observe.position - m_construct.m_strategyCam.transform.position).magnitude < 2f);
        Assert.Same(m_user.GetBuilding("Refinery"), m_construct.m_buildingMenu.m_building.m_dbBuilding);
        Assert.True(EngineHost.Find(m_ui + "BuildingMenu/ProductBtn").activeSelf);

        // the focus moves from the first section to the one chosen
        Do("click " + m_ui + "Right/SectionPanel/Section1");
        Assert.Equal("section", EngineHost.Find(m_ui + "Right/SectionPanel/Section0").GetComponent<UISprite>().spriteName);
        Assert.Equal("section_focus", EngineHost.Find(m_ui + "Right/SectionPanel/Section1").GetComponent<UISprite>().spriteName);
    }
}
