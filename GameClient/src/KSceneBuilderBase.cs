using UnityEngine;
using System;

/// <summary>
/// The base screen (building list, placement, the radial menu of a building and its info, upgrade,
/// research and production panels) and the building prefabs that placement creates. The base scene
/// itself is BuildConstruction (KSceneBuilder.cs).
/// </summary>
public static partial class KSceneBuilder
{
    // the building templates of the game data and their types (KBuilding.EBuildingType), each on its own plot
    public static string[] m_baseBuildingNames = { "HQ", "Refinery", "PowerPlant", "BattleLab", "APFactory" };
    static int[] m_baseBuildingTypes = { 0, 1, 1, 2, 3 };
    const float m_basePlotSpacing = 40f;
    // the layer of the buildings' selection triggers (none of the combat layers)
    const int m_baseBuildingLayer = 20;

    static partial void BuildBaseUI(KGameManager _gameMgr)
    {
        KConstructState construct = _gameMgr.m_constructState;
        KDBUserInfo dbUserInfo = _gameMgr.GetComponentInChildren<KDBUserInfo>();
        Transform ui = construct.m_ui.transform;
        // placement casts on the ground (layer 0), selection on the buildings' triggers
        _gameMgr.m_hitLayerMask.value |= 1;
        construct.m_buildingTriggerLayerMask = 1 << m_baseBuildingLayer;

        // the building prefabs OnPrepareForBuild asks for by template name
        KPrefabLibrary buildingLib = Widget<KPrefabLibrary>("BuildingLibrary", _gameMgr.transform);
        buildingLib.m_prefabLibraryName = "Buildings";
        buildingLib.m_prefabs = new GameObject[m_baseBuildingNames.Length];
        for (int i = 0; i != m_baseBuildingNames.Length; ++i)
        {
            buildingLib.m_prefabs[i] = BaseBuilding(EngineHost.MakePrefab(New(m_baseBuildingNames[i], buildingLib.transform)), m_baseBuildingTypes[i]).gameObject;
        }

        // player info; the ore and gold labels also follow KDBUserInfo.ModifyOre/ModifyGold
        construct.m_topLeftPanel = New("Top", ui);
        construct.m_rankIcon = Widget<UISprite>("RankIcon", construct.m_topLeftPanel.transform);
        construct.m_rankLabel = Widget<UILabel>("Rank", construct.m_topLeftPanel.transform);
        construct.m_oreLabel = Widget<UILabel>("Ore", construct.m_topLeftPanel.transform);
        construct.m_goldLabel = Widget<UILabel>("Gold", construct.m_topLeftPanel.transform);
        Array.Resize(ref dbUserInfo.m_oreLabels, dbUserInfo.m_oreLabels.Length + 1);
        dbUserInfo.m_oreLabels[dbUserInfo.m_oreLabels.Length - 1] = construct.m_oreLabel;
        Array.Resize(ref dbUserInfo.m_goldLabels, dbUserInfo.m_goldLabels.Length + 1);
        dbUserInfo.m_goldLabels[dbUserInfo.m_goldLabels.Length - 1] = construct.m_goldLabel;
        Button<UIButton>("BuildBtn", construct.m_bottomPanel.transform, "OnOpenBuildingPanel");
        Button<UIButton>("StoreBtn", construct.m_bottomPanel.transform, "OnOpenStorePanel");
        Button<UIButton>("HelpBtn", construct.m_bottomPanel.transform, "OnOpenHelpPanel");
        // the camera flies to a building's plot
        construct.m_leftPanel = New("Left", ui);
        foreach (string name in m_baseBuildingNames)
        {
            BaseButton(name, construct.m_leftPanel.transform, "MoveToBuilding", name);
        }
        // the base's sections, as many as the game data's HQ levels (UpateWithHQGrade enables them up to a grade);
        // their colliders are the UI's, on a layer that no ray of the 3D view takes
        construct.m_rightPanel = New("Right", ui);
        KGuiSectionPanel sectionPanel = Widget<KGuiSectionPanel>("SectionPanel", construct.m_rightPanel.transform);
        sectionPanel.m_guiSectionList = new KGuiSection[2];
        for (int i = 0; i != sectionPanel.m_guiSectionList.Length; ++i)
        {
            GameObject btn = New("Section" + i, sectionPanel.transform);
            btn.layer = m_ignoreRaycastLayer;
            btn.AddComponent<KGuiInt>().m_param1 = i;
            KGuiSection section = sectionPanel.m_guiSectionList[i] = new KGuiSection { m_clder = btn.AddComponent<Collider>(), m_iconSprite = btn.AddComponent<UISprite>(), m_normalSpriteName = "section", m_focusSpriteName = "section_focus" };
            section.m_iconSprite.spriteName = section.m_normalSpriteName;
            Click(btn.AddComponent<UIButton>(), "MoveToSection");
        }

        // building list and placement
        KGuiBuildingPanel buildingPanel = construct.m_buildingPanel = Widget<KGuiBuildingPanel>("BuildingPanel", ui);
        foreach (string name in m_baseBuildingNames)
        {
            BaseButton(name, buildingPanel.transform, "OnSelectBuildingItem", name);
        }
        buildingPanel.m_prepareForBuildBtnGO = Button<UIButton>("PrepareBtn", buildingPanel.transform, "OnPrepareForBuild").gameObject;
        buildingPanel.m_prepareForBuildBtnGO.SetActive(false);
        // the costs and condition markers show with a chosen building
        buildingPanel.m_buildingInfoListGO = New("BuildingInfoList", buildingPanel.transform);
        Fill(buildingPanel, buildingPanel.m_buildingInfoListGO.transform);
        construct.m_buildingOrder = Widget<KGuiBuildingOrder>("BuildingOrder", ui);
        construct.m_buildingOrder.m_destroyWhenFollowTargetIsNull = false;
        Button<UIButton>("ConfirmBtn", construct.m_buildingOrder.transform, "OnConfirmBuild");
        Button<UIButton>("CancelBtn", construct.m_buildingOrder.transform, "OnCancelBuild");
        Button<UIButton>("CWBtn", construct.m_buildingOrder.transform, "OnCWBuild");
        Button<UIButton>("CCWBtn", construct.m_buildingOrder.transform, "OnCCWBuild");

        // the menu a selected building shows (the destroy button has no message)
        KGuiBuildingMenu menu = construct.m_buildingMenu = Widget<KGuiBuildingMenu>("BuildingMenu", ui);
        menu.m_destroyWhenFollowTargetIsNull = false;
        menu.m_btnInfoTrans = Button<UIButton>("InfoBtn", menu.transform, "OnOpenBuildingInfoPanel").transform;
        menu.m_btnUpgradeTrans = Button<UIButton>("UpgradeBtn", menu.transform, "OnOpenBuildingUpgradePanel").transform;
        menu.m_btnResearchTrans = Button<UIButton>("ResearchBtn", menu.transform, "OnOpenBuildingResearchPanel").transform;
        menu.m_btnProductTrans = Button<UIButton>("ProductBtn", menu.transform, "OnOpenBuildingProductionPanel").transform;
        menu.m_btnDestroyTrans = New("DestroyBtn", menu.transform).transform;
        foreach (Transform btn in new Transform[] { menu.m_btnInfoTrans, menu.m_btnUpgradeTrans, menu.m_btnResearchTrans, menu.m_btnProductTrans, menu.m_btnDestroyTrans })
        {
            btn.gameObject.SetActive(false);
        }

        // info and upgrade panels, one entry per building
        KGuiBuildingInfoPanel infoPanel = construct.m_buildingInfoPanel = Widget<KGuiBuildingInfoPanel>("BuildingInfoPanel", ui);
        KGuiBuildingUpgradePanel upgradePanel = construct.m_buildingUpgradePanel = Widget<KGuiBuildingUpgradePanel>("BuildingUpgradePanel", ui);
        infoPanel.m_gbi = new KGuiBuildingInfo[m_baseBuildingNames.Length];
        upgradePanel.m_gbu = new KGuiBuildingUpgrade[m_baseBuildingNames.Length];
        for (int i = 0; i != m_baseBuildingNames.Length; ++i)
        {
            string name = m_baseBuildingNames[i];
            infoPanel.m_gbi[i] = new KGuiBuildingInfo { m_buildingTypeName = name, m_buildingName = "eID_" + name, m_buildingIconName = name, m_buildingDesc = "eDesc_" + name + "Info" };
            upgradePanel.m_gbu[i] = new KGuiBuildingUpgrade { m_buildingTypeName = name, m_buildingName = "eID_" + name, m_buildingIconName = name };
        }
        Button<UIButton>("CloseBtn", infoPanel.transform, "OnCloseBuildingInfoPanel");
        Fill(infoPanel, infoPanel.transform);
        upgradePanel.m_btnUpgradeGO = Button<UIButton>("UpgradeBtn", upgradePanel.transform, "OnUpgradeBuilding").gameObject;
        upgradePanel.m_finishUpgradingBtn = Button<UIButton>("FinishBtn", upgradePanel.transform, "FinishUpgrade").gameObject;
        upgradePanel.m_speedupUpgradeCostGoldLabel = Widget<UILabel>("Gold", upgradePanel.m_finishUpgradingBtn.transform);
        Button<UIButton>("CloseBtn", upgradePanel.transform, "OnCloseBuildingUpgradePanel");
        Fill(upgradePanel, upgradePanel.transform);

        // research panel: the technologies of the research buildings
        KGuiBuildingResearchPanel researchPanel = construct.m_buildingResearchPanel = Widget<KGuiBuildingResearchPanel>("BuildingResearchPanel", ui);
        GameObject techInfo = New("TechInfo", researchPanel.transform);
        researchPanel.m_guiTechInfoGO = techInfo;
        researchPanel.m_gbr = new KGuiBuildingResearch[] { new KGuiBuildingResearch { m_buildingTypeName = "BattleLab", m_buildingName = "eID_BattleLab", m_researchGO = New("BattleLab", researchPanel.transform) } };
        researchPanel.m_gbr[0].m_researchGO.SetActive(false);
        researchPanel.m_techInfoList = new KGuiTechInfo[m_techNames.Length];
        for (int i = 0; i != m_techNames.Length; ++i)
        {
            Transform tech = BaseButton(m_techNames[i], researchPanel.m_gbr[0].m_researchGO.transform, "OnSelectTech", m_techNames[i]).transform;
            researchPanel.m_techInfoList[i] = new KGuiTechInfo
            {
                m_techName = m_techNames[i], m_techNameLabel = Widget<UILabel>("Name", tech), m_techIconSprite = Widget<UISprite>("Icon", tech),
                m_techOKGO = New("OK", tech), m_InProgressGO = New("InProgress", tech), m_techInfoGO = New(m_techNames[i], techInfo.transform)
            };
            researchPanel.m_techInfoList[i].m_techInfoGO.SetActive(false);
            researchPanel.m_techInfoList[i].m_techNameLabel.text = m_techNames[i];
        }
        researchPanel.m_researchBtn = Button<UIButton>("ResearchBtn", techInfo.transform, "OnResearchTech").gameObject;
        researchPanel.m_finishResearchBtn = Button<UIButton>("FinishBtn", techInfo.transform, "FinishResearch").gameObject;
        researchPanel.m_speedupResearchCostGoldLabel = Widget<UILabel>("Gold", researchPanel.m_finishResearchBtn.transform);
        Button<UIButton>("CloseBtn", researchPanel.transform, "OnCloseBuildingResearchPanel");
        // the title, task and timer are the panel's; the costs and condition markers show with a chosen tech
        researchPanel.m_researchPanelLabel = Widget<UILabel>("researchPanelLabel", researchPanel.transform);
        researchPanel.m_curTaskLabel = Widget<UILabel>("curTaskLabel", researchPanel.transform);
        researchPanel.m_remainingTimeLabel = Widget<UILabel>("remainingTimeLabel", researchPanel.transform);
        Fill(researchPanel, techInfo.transform);

        // production panel: ore at the refinery, power at the power plant, ammunition at the factory
        KGuiBuildingProductionPanel productionPanel = construct.m_buildingProductionPanel = Widget<KGuiBuildingProductionPanel>("BuildingProductionPanel", ui);
        string[] producers = { "Refinery", "PowerPlant", "APFactory" };
        productionPanel.m_gbp = new KGuiBuildingProduction[producers.Length];
        for (int i = 0; i != producers.Length; ++i)
        {
            string name = producers[i];
            productionPanel.m_gbp[i] = new KGuiBuildingProduction { m_buildingTypeName = name, m_buildingName = "eID_" + name, m_productionGO = New(name, productionPanel.transform) };
            productionPanel.m_gbp[i].m_productionGO.SetActive(false);
        }
        KGuiRefineryPanel refinery = productionPanel.m_guiRefineryPanel = productionPanel.m_gbp[0].m_productionGO.AddComponent<KGuiRefineryPanel>();
        refinery.m_btnProduce = Button<UIButton>("ProduceBtn", refinery.transform, "OnProduceOreOrPower").gameObject;
        refinery.m_producingGO = New("Producing", refinery.transform);
        productionPanel.m_speedupOreCostGoldLabel = Widget<UILabel>("Gold", Button<UIButton>("FinishBtn", refinery.m_producingGO.transform, "FinishProduce").transform);
        Fill(refinery, refinery.transform);
        KGuiPowerPlantPanel powerPlant = productionPanel.m_guiPowerPlantPanel = productionPanel.m_gbp[1].m_productionGO.AddComponent<KGuiPowerPlantPanel>();
        powerPlant.m_btnProduce = Button<UIButton>("ProduceBtn", powerPlant.transform, "OnProduceOreOrPower").gameObject;
        Fill(powerPlant, powerPlant.transform);
        Transform factory = productionPanel.m_gbp[2].m_productionGO.transform;
        GameObject ammoInfo = productionPanel.m_ammoInfoListGO = New("AmmoInfo", factory);
        productionPanel.m_guiProductItemInfoList = new KGuiProductItem[m_ammoNames.Length];
        for (int i = 0; i != m_ammoNames.Length; ++i)
        {
            KGuiProductItem item = BaseButton(m_ammoNames[i], factory, "OnSelectProduct", m_ammoNames[i]).AddComponent<KGuiProductItem>();
            item.m_productName = m_ammoNames[i];
            item.m_productInfoGO = New(m_ammoNames[i], ammoInfo.transform);
            item.m_productInfoGO.SetActive(false);
            Fill(item, item.transform);
            productionPanel.m_guiProductItemInfoList[i] = item;
        }
        productionPanel.m_produceBtnGO = Button<UIButton>("ProduceBtn", ammoInfo.transform, "OnProduceAmmo").gameObject;
        productionPanel.m_producingGO = New("Producing", ammoInfo.transform);
        productionPanel.m_speedupAmmoCostGoldLabel = Widget<UILabel>("Gold", Button<UIButton>("FinishBtn", productionPanel.m_producingGO.transform, "FinishProduce").transform);
        Button<UIButton>("CloseBtn", productionPanel.transform, "OnCloseBuildingProductionPanel");
        // the title, task and timer are the panel's; the ammo widgets and condition markers show with a chosen ammo
        productionPanel.m_buildingPanelLabel = Widget<UILabel>("buildingPanelLabel", productionPanel.transform);
        productionPanel.m_curTaskLabel = Widget<UILabel>("curTaskLabel", productionPanel.transform);
        productionPanel.m_remainingTimeLabel = Widget<UILabel>("remainingTimeLabel", productionPanel.transform);
        Fill(productionPanel, ammoInfo.transform);
    }

    /// <summary>
    /// A button whose click emits _msg with the string _param.
    /// </summary>
    static GameObject BaseButton(string _name, Transform _parent, string _msg, string _param)
    {
        GameObject go = New(_name, _parent);
        go.AddComponent<KGuiString>().m_param1 = _param;
        return Click(go.AddComponent<UIButton>(), _msg).gameObject;
    }

    /// <summary>
    /// A building on _go: its selection trigger (a sphere on the ground, also the footprint that
    /// placement checks for overlaps) and the point the base camera observes it from, which looks
    /// at the building's foot through its trigger.
    /// </summary>
    static KBuilding BaseBuilding(GameObject _go, int _type)
    {
        KBuilding building = _go.AddComponent<KBuilding>();
        building.m_eBuildingType = (KBuilding.EBuildingType)_type;
        GameObject trigger = New("Trigger", _go.transform);
        trigger.layer = m_baseBuildingLayer;
        SphereCollider sphere = trigger.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.center = new Vector3(0f, 5f, 0f);
        sphere.radius = 5f;
        trigger.AddComponent<KTrigger>().m_notifyGO = _go;
        building.m_observeTrans = New("Observe", _go.transform).transform;
        building.m_observeTrans.localPosition = new Vector3(0f, 30f, -50f);
        building.m_observeTrans.localRotation = Quaternion.LookRotation(new Vector3(0f, -30f, 50f));
        Fill(building, _go.transform);
        return building;
    }
}
