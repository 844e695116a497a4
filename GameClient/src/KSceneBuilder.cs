using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Builds what each Unity scene held: creates the objects, sets their inspector values and wires
/// the references the code reads. Fields left unset get Unity's serialized defaults ("" strings,
/// empty arrays and lists), and the plain widgets and KGui panels a component's fields name are
/// created by Fill as children named after the field.
/// </summary>
public static partial class KSceneBuilder
{
    /// <summary>
    /// Not const, so it can be changed before the login scene is built; it is copied into the only
    /// server item and its label.
    /// </summary>
    public static string m_serverIP = "127.0.0.1";
    public const string m_firstScene = "Start";
    public const string m_mainSceneMsg = "OnMainSceneLoaded";
    public const string m_constructionSceneMsg = "OnConstructionSceneLoaded";
    /// <summary>
    /// Each ID is both the name of a combat scene and, in the same order, an entry of the main
    /// screen's map list.
    /// </summary>
    public static string[] m_mapIDs = { "SquareIsland", "FishingIsland", "RocketIsland" };
    // the technologies and ammunition of the server's game data, as the garage, store and base list them
    static string[] m_techNames = { "ESA", "CA", "DUA", "EMRA", "AF", "AS", "AE", "AL", "MS", "AR" };
    static string[] m_ammoNames = { "AP12_7", "AP25", "HEAT25" };

    // Objects wired by type wherever a field names them (the persistent services and states).
    static List<Component> m_shared = new List<Component>();

    public static void RegisterScenes()
    {
        EngineHost.RegisterScene(m_firstScene, BuildStart);
        EngineHost.RegisterScene("0loginScene", BuildLoginScene);
        EngineHost.RegisterScene("1mainScene", BuildMainScene);
        EngineHost.RegisterScene("2construction", BuildConstruction);
        // The tutorial is a combat map too; BuildCombatMap adds the tutorial logic when given this
        // ID.
        EngineHost.RegisterScene("3sceneTutorial", () => BuildCombatMap("3sceneTutorial"));
        foreach (string mapID in m_mapIDs)
        {
            // The copy gives each lambda its own ID. Before C# 5 the foreach variable was shared
            // by all iterations, and every map would then build the last ID.
            string id = mapID;
            EngineHost.RegisterScene(id, () => BuildCombatMap(id));
        }
        EngineHost.RegisterScene("Empty", () => { });
    }

    static void BuildStart()
    {
        KLoadLoginScene load = New("LoadLoginScene", null).AddComponent<KLoadLoginScene>();
        load.m_slider = Widget<UISlider>("Slider", load.transform);
    }

    static void BuildLoginScene()
    {
        // Only this scene registers shared objects, and a rebuild must not let Fill find those of
        // an earlier build.
        m_shared.Clear();
        GameObject root = New("KGameManager", null);
        // KLocalizeManager is added first so that its Awake runs before KGameManager's.
        KLocalizeManager localize = Shared<KLocalizeManager>("LocalizeManager", root.transform);
        localize.m_eLanguage = KLocalizeManager.ELanguage.eEnglish;
        Shared<KNetworkService>("NetworkService", root.transform);
        KDBUserInfo dbUserInfo = Shared<KDBUserInfo>("DBUserInfo", root.transform);
        KHintService hint = Shared<KHintService>("HintService", root.transform);
        KGuiStore store = Shared<KGuiStore>("Store", root.transform);
        KGuiPlayerSetting setting = Shared<KGuiPlayerSetting>("PlayerSetting", root.transform);
        Shared<KGameStatistic>("GameStatistic", root.transform);
        KPrefabLibrary prefabLib = Shared<KPrefabLibrary>("PrefabLibrary", root.transform);
        prefabLib.m_prefabLibraryName = "Prefabs";
        KSoundLib soundLib = Shared<KSoundLib>("SoundLib", root.transform);
        soundLib.m_sndLibName = "Sounds";
        KLoginState login = State<KLoginState>("LoginState", root.transform, KGameState.EGameState.eLoginState, m_mainSceneMsg);
        KEntryState entry = State<KEntryState>("EntryState", root.transform, KGameState.EGameState.eEntryState, m_constructionSceneMsg);
        KConstructState construct = State<KConstructState>("ConstructState", root.transform, KGameState.EGameState.eConstructState, m_mainSceneMsg);
        KCombatState combat = State<KCombatState>("CombatState", root.transform, KGameState.EGameState.eCombatState, m_mainSceneMsg);
        combat.gameObject.AddComponent<GameClient.NetworkView>();
        combat.m_playerInfoPrefab = EngineHost.MakePrefab(New("PlayerInfoPrefab", combat.transform));
        combat.m_playerInfoPrefab.AddComponent<GameClient.NetworkView>();
        Fill(combat.m_playerInfoPrefab.AddComponent<KPlayerInfo>(), combat.m_playerInfoPrefab.transform);
        KLobbyState lobby = State<KLobbyState>("RoomState", root.transform, KGameState.EGameState.eRoomState, string.Empty);
        KGameManager gameMgr = root.AddComponent<KGameManager>();
        // Added by hand because it sits on root itself; being last, it is filled after the others,
        // with root as the parent of its new children.
        m_shared.Add(gameMgr);

        gameMgr.m_gameStateList = new KGameState[] { login, entry, construct, combat, lobby };
        gameMgr.m_actGameState = login;
        gameMgr.m_loginState = login;
        gameMgr.m_entryState = entry;
        gameMgr.m_constructState = construct;
        gameMgr.m_combatState = combat;
        store.gameObject.SetActive(false);

        // login screen
        GameObject ui = login.m_ui;
        login.m_iosPlatform = New("IosPlatform", ui.transform);
        login.m_pcPlatform = New("PcPlatform", ui.transform);
        login.m_loginBtn1 = Button<UIImageButton>("LoginBtn", login.m_iosPlatform.transform, "OnEnterEntry");
        login.m_loginBtn2 = Button<UIButton>("LoginBtn", login.m_pcPlatform.transform, "OnEnterEntry");
        login.m_centerPanel = New("Center", ui.transform);
        login.m_curLoginName = Widget<UILabel>("CurLoginName", login.m_centerPanel.transform);
        Button<UIButton>("AccountBtn", login.m_centerPanel.transform, "OnOpenAccountPanel");
        login.m_serverListBtn = Button<UIButton>("ServerListBtn", ui.transform, "OnOpenServerPanel").gameObject;
        login.m_serverListBtnLabels = new UILabel[] { Widget<UILabel>("Label", login.m_serverListBtn.transform) };
        login.m_serverPanel = New("ServerPanel", ui.transform);
        KServerItem server = Widget<KServerItem>("Server0", login.m_serverPanel.transform);
        // Added before Click, which picks the event type by whether a KGuiParam is already on the
        // object.
        server.gameObject.AddComponent<KGuiInt>().m_param1 = 0;
        Click(server.gameObject.AddComponent<UIButton>(), "OnSelectServer");
        server.m_serverIP = m_serverIP;
        server.m_bk = Widget<UISprite>("Bk", server.transform);
        server.m_serverDescLabel = Widget<UILabel>("Desc", server.transform);
        server.m_serverDescLabel.text = m_serverIP;
        login.m_serverItemList = new KServerItem[] { server };
        Button<UIButton>("CloseBtn", login.m_serverPanel.transform, "OnCloseServerPanel");
        login.m_serverPanel.SetActive(false);
        login.m_bottomLeftPanel = New("BottomLeft", ui.transform);
        Button<UIButton>("QuitBtn", login.m_bottomLeftPanel.transform, "QuitGame");
        login.m_bottomPanel = New("Bottom", ui.transform);
        login.m_changeAccountPanel = New("Account", ui.transform);
        login.m_userName = Input("UserName", login.m_changeAccountPanel.transform);
        login.m_userPassword = Input("Password", login.m_changeAccountPanel.transform);
        login.m_guiAccountPopupList = New("AccountList", login.m_changeAccountPanel.transform).AddComponent<KGuiEditPopupList>();
        login.m_guiAccountPopupList.m_input = login.m_userName.GetComponent<UIInput>();
        login.m_guiAccountPopupList.m_popupList = login.m_guiAccountPopupList.gameObject.AddComponent<UIPopupList>();
        login.m_guiAccountPopupList.m_popupList.eventReceiver = login.m_guiAccountPopupList.gameObject;
        login.m_guiAccountPopupList.m_popupList.functionName = "OnSelectItem";
        Button<UIButton>("SubmitBtn", login.m_changeAccountPanel.transform, "OnSubmitAccount");
        Button<UIButton>("CloseBtn", login.m_changeAccountPanel.transform, "OnCloseAccountPanel");
        login.m_changeAccountPanel.SetActive(false);

        // main screen: player info and the profiles panel (name and password of the account)
        ui = entry.m_ui;
        entry.m_topPanel = New("Top", ui.transform);
        Transform top = entry.m_topPanel.transform;
        entry.m_headIconSprite = Button<UIButton>("HeadIcon", top, "OnOpenProfilesPanel").gameObject.AddComponent<UISprite>();
        entry.m_nameLabel = Widget<UILabel>("Name", top);
        entry.m_rankLabel = Widget<UILabel>("Rank", top);
        entry.m_rankIcon = Widget<UISprite>("RankIcon", top);
        entry.m_oreLabel = Widget<UILabel>("Ore", top);
        entry.m_goldLabel = Widget<UILabel>("Gold", top);
        Button<UIButton>("SettingBtn", top, "OnOpenSettingPanel");
        // These are the top bar's own labels, not copies.
        dbUserInfo.m_oreLabels = new UILabel[] { entry.m_oreLabel };
        dbUserInfo.m_goldLabels = new UILabel[] { entry.m_goldLabel };
        entry.m_profilesPanel = New("Profiles", ui.transform);
        Transform profiles = entry.m_profilesPanel.transform;
        entry.m_renameLabel = Input("Name", profiles);
        entry.m_uiInput = entry.m_renameLabel.GetComponent<UIInput>();
        entry.m_password1Label = Input("Password1", profiles);
        entry.m_password2Label = Input("Password2", profiles);
        entry.m_btnModifyAccount = Button<UIButton>("ModifyAccountBtn", profiles, "OnModifyAccount").gameObject;
        entry.m_modifyAccountFlag = New("ModifyAccountFlag", profiles);
        Button<UIButton>("SubmitBtn", profiles, "OnRenameUser");
        Button<UIButton>("CloseBtn", profiles, "OnCloseProfilesPanel");
        entry.m_profilesPanel.SetActive(false);
        // One map entry per ID, with name, ID and icon all set to the ID string, "SquareIsland"
        // for the first.
        entry.m_mapList = new KMapItem[m_mapIDs.Length];
        for (int i = 0; i != m_mapIDs.Length; ++i)
        {
            entry.m_mapList[i] = new KMapItem();
            entry.m_mapList[i].m_mapName = m_mapIDs[i];
            entry.m_mapList[i].m_mapID = m_mapIDs[i];
            entry.m_mapList[i].m_iconName = m_mapIDs[i];
        }
        entry.m_bottomPanel = New("Bottom", ui.transform);
        Button<UIButton>("ConstructionBtn", entry.m_bottomPanel.transform, "OnEnterConstruction");
        Button<UIButton>("CombatBtn", entry.m_bottomPanel.transform, "OnOpenCombatModePanel");
        Button<UIButton>("StoreBtn", entry.m_bottomPanel.transform, "OnOpenStorePanel");
        entry.m_combatModePanel = New("CombatMode", ui.transform);
        Button<UIButton>("SinglePlayerBtn", entry.m_combatModePanel.transform, "OnOpenSinglePlayerPanel");
        Button<UIButton>("CloseBtn", entry.m_combatModePanel.transform, "OnCloseCombatModePanel");
        entry.m_singlePlayerPanel = New("SinglePlayer", ui.transform);
        Button<UIButton>("StartBtn", entry.m_singlePlayerPanel.transform, "OnStartSinglePlayerBattle");
        Button<UIButton>("CloseBtn", entry.m_singlePlayerPanel.transform, "OnCloseSinglePlayerPanel");
        entry.m_defaultFactoryTab = Tab(entry.m_uiFactoryTabMgr = Widget<KGuiTabManager>("FactoryTabs", ui.transform), "DefaultTab");
        entry.m_defaultUnitTab = Tab(entry.m_uiUnitTabMgr = Widget<KGuiTabManager>("UnitTabs", ui.transform), "DefaultTab");
        entry.m_defaultUnitPropertyTab = Tab(entry.m_uiUnitPropertyTabMgr = Widget<KGuiTabManager>("UnitPropertyTabs", ui.transform), "DefaultTab");
        entry.m_defaultMapTab = Tab(entry.m_mapListTabMgr = Widget<KGuiTabManager>("MapTabs", ui.transform), "DefaultTab");
        entry.m_unitTab = Tab(entry.m_bottomTabMgr = Widget<KGuiTabManager>("BottomTabs", ui.transform), "UnitTab");
        entry.m_gameModeList = new string[] { "FriendAgainst", "FriendCooperate", "FriendChallenge" };
        Button<UIButton>("CloseBtn", store.transform, "OnCloseStorePanel");

        // base screen
        construct.m_bottomPanel = New("Bottom", construct.m_ui.transform);
        Button<UIButton>("BackBtn", construct.m_bottomPanel.transform, "OnEnterEntry");
        construct.m_hqTab = Tab(construct.m_factoryTabMgr = Widget<KGuiTabManager>("FactoryTabs", construct.m_ui.transform), "HQTab");
        construct.m_constructionBarPrefab = EngineHost.MakePrefab(New("ConstructionBarPrefab", construct.transform));
        Fill(construct.m_constructionBarPrefab.AddComponent<KGuiConstructionBar>(), construct.m_constructionBarPrefab.transform);

        // settings panel (opened from the main screen), with the log-out button
        setting.m_uiGO = New("UI", setting.transform);
        Button<UIButton>("LoginOutBtn", setting.m_uiGO.transform, "LoginOut");
        Button<UIButton>("CloseBtn", setting.m_uiGO.transform, "OnCloseSettingPanel");
        setting.m_uiGO.SetActive(false);

        // popups
        hint.m_hint = New("Hint", hint.transform);
        hint.m_hintLabel = Widget<UILabel>("Label", hint.m_hint.transform);
        Button<UIButton>("OkBtn", hint.m_hint.transform, "OnCloseHint");
        hint.m_hintBusy = New("Busy", hint.transform);
        hint.m_busyLabel = Widget<UILabel>("Label", hint.m_hintBusy.transform);
        hint.m_hintError = New("Error", hint.transform);
        hint.m_errorLabel = Widget<UILabel>("Label", hint.m_hintError.transform);
        Button<UIButton>("OkBtn", hint.m_hintError.transform, "OnCloseHintError");
        hint.m_hintQuestion = New("Question", hint.transform);
        hint.m_questDescLabel = Widget<UILabel>("Label", hint.m_hintQuestion.transform);
        Button<UIButton>("YesBtn", hint.m_hintQuestion.transform, "YesCallBack");
        Button<UIButton>("NoBtn", hint.m_hintQuestion.transform, "NoCallBack");
        // Called only once all four popups and their labels exist.
        hint.Reset();

        // units the code asks for by name: BadBoy (entry), Cannon and FieldHQ (combat); IDs as the server sends them
        dbUserInfo.m_initUnitList = new List<KInitUnitParam>();
        // List order is BadBoy, Cannon, FieldHQ. The main screen shows entry 0 first, and the
        // combat HUD's price labels use the same indices.
        dbUserInfo.m_initUnitList.Add(Unit(dbUserInfo, "BadBoy", "BadBoy", 0, KInitUnitParam.EUnitType.eAssultUnit));
        dbUserInfo.m_initUnitList.Add(Unit(dbUserInfo, "Cannon", "Cannon", 5, KInitUnitParam.EUnitType.eUnsortUnit));
        // the HQ is chosen from the units of factory slot 6
        dbUserInfo.m_initUnitList.Add(Unit(dbUserInfo, "FieldHQ", "FieldHQ", 6, KInitUnitParam.EUnitType.eUnsortUnit));
        dbUserInfo.m_dbBuildingGrp = New("DBBuildingGrp", dbUserInfo.transform).transform;
        dbUserInfo.m_dbBuildingPrefab = EngineHost.MakePrefab(New("DBBuildingPrefab", dbUserInfo.transform));
        Fill(dbUserInfo.m_dbBuildingPrefab.AddComponent<KDBBuilding>(), dbUserInfo.m_dbBuildingPrefab.transform);

        // the panels of the other screens (KSceneBuilderBase.cs, KSceneBuilderStore.cs, KSceneBuilderSocial.cs, KSceneBuilderCombat.cs, KSceneBuilderRooms.cs)
        BuildBaseUI(gameMgr);
        BuildStoreUI(gameMgr);
        BuildSocialUI(gameMgr);
        BuildCombatUI(gameMgr);
        BuildRoomsUI(gameMgr);

        // Each state is filled into its UI object and the settings panel into m_uiGO, so their new
        // widgets show and hide with that screen. Every other shared object gets children of its
        // own.
        foreach (Component c in m_shared)
        {
            KGameState state = c as KGameState;
            Fill(c, state != null ? state.m_ui.transform : c == setting ? setting.m_uiGO.transform : c.transform);
        }

        // the combat HUD shows one price per unit of m_initUnitList
        KGuiCombatUser combatUser = combat.m_guiCombatUser;
        // This must stay after the Fill loop, which gives m_guiCombatUser a panel if nothing set
        // it before. With the three units here it makes UnitPrice0 to UnitPrice2.
        combatUser.m_unitPriceLabel = new UILabel[dbUserInfo.m_initUnitList.Count];
        for (int i = 0; i != combatUser.m_unitPriceLabel.Length; ++i)
        {
            combatUser.m_unitPriceLabel[i] = Widget<UILabel>("UnitPrice" + i, combatUser.transform);
        }
    }

    /// <summary>
    /// A partial method returns void and may have no body; a call to one that has none is removed
    /// when compiling.
    /// </summary>
    static partial void BuildBaseUI(KGameManager _gameMgr);
    static partial void BuildStoreUI(KGameManager _gameMgr);
    static partial void BuildSocialUI(KGameManager _gameMgr);
    static partial void BuildCombatUI(KGameManager _gameMgr);
    static partial void BuildRoomsUI(KGameManager _gameMgr);

    static void BuildMainScene()
    {
        New("InitScene", null).AddComponent<KInitScene>().m_initMsg = m_mainSceneMsg;
        KShowVehicle show = New("ShowVehicle", null).AddComponent<KShowVehicle>();
        // Reads the user info built by the login scene, which must therefore have been built
        // first.
        List<KInitUnitParam> units = KGameManager.Get().m_dbUserInfo.m_initUnitList;
        show.m_showVehicles = new KVehicleInfo[units.Count];
        for (int i = 0; i != units.Count; ++i)
        {
            show.m_showVehicles[i] = new KVehicleInfo();
            show.m_showVehicles[i].m_vehicleName = units[i].m_unitName;
            show.m_showVehicles[i].m_vehicle = New(units[i].m_unitName, show.transform);
        }
        // The unit list must not be empty, since entry 0 is shown first.
        show.m_curShowVehicle = show.m_showVehicles[0].m_vehicle;
    }

    /// <summary>
    /// The base: flat ground and one KBuilding per template (KSceneBuilderBase.cs), where the user
    /// placed it or else on its plot. A plot not built on has no trigger: nothing there to select
    /// or to overlap. The camera starts observing the HQ.
    /// </summary>
    static void BuildConstruction()
    {
        New("InitScene", null).AddComponent<KInitScene>().m_initMsg = m_constructionSceneMsg;
        New("Ground", null).AddComponent<Terrain>();
        KDBUserInfo dbUserInfo = KGameManager.Get().m_dbUserInfo;
        GameObject cam = New("Main Camera", null);
        cam.tag = "MainCamera";
        // m_baseBuildingNames and m_baseBuildingTypes are read at the same index and must have the
        // same length.
        for (int i = 0; i != m_baseBuildingNames.Length; ++i)
        {
            KBuilding building = BaseBuilding(New(m_baseBuildingNames[i], null), m_baseBuildingTypes[i]);
            KDBBuilding built = dbUserInfo.GetBuilding(m_baseBuildingNames[i]);
            // Unbuilt plots are laid out along x: plot 3 sits at 3 × m_basePlotSpacing.
            building.transform.position = built != null ? built.m_pos : new Vector3(i * m_basePlotSpacing, 0f, 0f);
            building.transform.localEulerAngles = new Vector3(0f, built != null ? built.m_angleY : 0f, 0f);
            // Every building needs a child named "Trigger"; without one, Find returns null and
            // this line throws.
            building.transform.Find("Trigger").gameObject.SetActive(built != null);
            if (i == 0)
            {
                cam.transform.position = building.m_observeTrans.position;
                cam.transform.rotation = building.m_observeTrans.rotation;
            }
        }
        KStrategyCam strategyCam = cam.AddComponent<KStrategyCam>();
        strategyCam.m_cam = cam.AddComponent<Camera>();
    }

    /// <summary>
    /// A combat map: flat ground, the camera, each faction's respawn points, defensive cannon
    /// positions and HQ position at its end of the field, a resource building in the middle, the
    /// AI commanders and what blows up a base whose HQ falls.
    /// </summary>
    static void BuildCombatMap(string _mapID)
    {
        New("InitScene", null).AddComponent<KInitScene>().m_initMsg = "InitCombatScene";
        if (_mapID == "3sceneTutorial")
        {
            New("TutorialCombatLogic", null).AddComponent<KTutorialCombatLogic>();
        }
        GameObject ground = New("Ground", null);
        ground.AddComponent<Terrain>();
        ground.AddComponent<Collider>();
        KRTSCamera rtsCam = New("RTSCamera", null).AddComponent<KRTSCamera>();
        GameObject cam = New("Main Camera", rtsCam.transform);
        cam.tag = "MainCamera";
        cam.transform.localRotation = Quaternion.Euler(new Vector3(45f, 0f, 0f));
        cam.AddComponent<Camera>();
        // 150 up and 150 back with a 45° downward pitch, so the view points straight at the
        // origin.
        rtsCam.m_baseOnTimeTrans = New("ScoreView", null).transform;
        rtsCam.m_baseOnTimeTrans.position = new Vector3(0f, 150f, -150f);
        rtsCam.m_baseOnTimeTrans.rotation = Quaternion.Euler(new Vector3(45f, 0f, 0f));
        // Filled after ScoreView is set, so that field is kept.
        Fill(rtsCam, rtsCam.transform);

        GameObject rbGrp = New("ResourceBuildings", null);
        KResourceBuilding rb = New("Refinery", rbGrp.transform).AddComponent<KResourceBuilding>();
        // a scene object's view ID, as the editor gives it (the combat state's is 1, the room panels' 2 and 3)
        rb.gameObject.AddComponent<GameClient.NetworkView>().tid = 4;
        rb.m_name = "eID_Refinery";
        rb.m_firstCaptureBonus = 500;
        rb.m_productionBonus = 100;
        rb.m_uiTrans = New("UI", rb.transform).transform;
        rb.m_captureTrans = rb.transform;
        GameObject trigger = New("Trigger", rb.transform);
        trigger.layer = m_ignoreRaycastLayer;
        SphereCollider area = trigger.AddComponent<SphereCollider>();
        area.isTrigger = true;
        area.radius = 15f;
        trigger.AddComponent<KTrigger>().m_notifyGO = rb.gameObject;

        KAICommanderGroup cmders = New("AICommanders", null).AddComponent<KAICommanderGroup>();
        cmders.m_cmders = new KAICommander[2];
        Transform[] hqs = new Transform[2];
        for (int fac = 0; fac != 2; ++fac)
        {
            // side is −1 for faction 0 and +1 for faction 1, which puts the factions at opposite
            // ends of z. facing looks along −side, towards the middle.
            float side = fac == 0 ? -1f : 1f;
            Quaternion facing = Quaternion.LookRotation(new Vector3(0f, 0f, -side));
            for (int slot = 0; slot != 5; ++slot)
            {
                KRespawnPos respawn = New("Respawn" + fac + "_" + slot, null).AddComponent<KRespawnPos>();
                respawn.m_facID = fac;
                respawn.m_factorySlot = slot;
                // Five respawns per faction, x from −20 to 20 in steps of 10 at z ±130. Defensive
                // positions sit nearer the middle at ±110, 20 apart, and the HQ behind both at
                // ±150.
                respawn.transform.position = new Vector3(slot * 10f - 20f, 0f, side * 130f);
                respawn.transform.rotation = facing;
                KDefensivePos defensive = New("Defensive" + fac + "_" + slot, null).AddComponent<KDefensivePos>();
                defensive.m_facID = fac;
                defensive.m_factorySlot = slot;
                defensive.m_rdr = defensive.gameObject.AddComponent<Renderer>();
                defensive.transform.position = new Vector3(slot * 20f - 40f, 0f, side * 110f);
                defensive.transform.rotation = facing;
            }
            KHQPos hq = New("HQ" + fac, null).AddComponent<KHQPos>();
            hq.m_facID = fac;
            hq.m_factorySlot = 0;
            hq.m_rdr = hq.gameObject.AddComponent<Renderer>();
            hq.transform.position = new Vector3(0f, 0f, side * 150f);
            hqs[fac] = hq.transform;

            KAICommander cmder = New("Commander" + fac, cmders.transform).AddComponent<KAICommander>();
            // One layer per faction: m_factionStartID for faction 0 and the next layer for faction
            // 1. Unity layers run 0 to 31.
            cmder.gameObject.layer = KGameManager.Get().m_factionStartID + fac;
            cmder.m_rbsGrp = rbGrp;
            cmders.m_cmders[fac] = cmder;

            KDetornateBuildingManager detornate = New("DetornateBase" + fac, null).AddComponent<KDetornateBuildingManager>();
            detornate.m_subscribeMsg = "DetornateBase" + fac;
            detornate.m_detornateBuildings = new KDetornateBuilding[0];
            detornate.m_viewTrans = New("View", detornate.transform).transform;
            detornate.m_viewTrans.position = new Vector3(0f, 60f, side * 90f);
            // Looks down and outward, from z ±90 towards the faction's own HQ at ±150.
            detornate.m_viewTrans.rotation = Quaternion.LookRotation(new Vector3(0f, -1f, side));
        }
        // Runs after the first loop, because each commander needs both factions' HQs.
        for (int fac = 0; fac != 2; ++fac)
        {
            cmders.m_cmders[fac].m_ownBaseTrans = hqs[fac];
            cmders.m_cmders[fac].m_enemyBaseTrans = hqs[1 - fac];
        }
    }

    static GameObject New(string _name, Transform _parent)
    {
        GameObject go = new GameObject(_name);
        if (_parent != null)
        {
            go.transform.parent = _parent;
        }
        return go;
    }

    static T Widget<T>(string _name, Transform _parent) where T : Component
    {
        return New(_name, _parent).AddComponent<T>();
    }

    /// <summary>
    /// A button whose click emits _msg through the project's KGuiEvent.
    /// </summary>
    static T Button<T>(string _name, Transform _parent, string _msg) where T : Component
    {
        return Click(Widget<T>(_name, _parent), _msg);
    }

    /// <summary>
    /// Makes a click on _btn emit _msg: KGuiEvent1 (with parameter 1 of the object's KGuiParam)
    /// when the object carries one, KGuiEvent otherwise.
    /// </summary>
    static T Click<T>(T _btn, string _msg) where T : Component
    {
        KGuiEvent ev = _btn.GetComponent<KGuiParam>() != null ? _btn.gameObject.AddComponent<KGuiEvent1>() : _btn.gameObject.AddComponent<KGuiEvent>();
        ev.m_msgOnClick = _msg;
        // Filled after m_msgOnClick is set, so the message is kept.
        Fill(ev, _btn.transform);
        return _btn;
    }

    /// <summary>
    /// A text field: a UIInput whose label is the UILabel the code reads.
    /// </summary>
    static UILabel Input(string _name, Transform _parent)
    {
        UILabel label = Widget<UILabel>(_name, _parent);
        // The UIInput's label is the same UILabel that is returned, so the code reads the input
        // through that label.
        label.gameObject.AddComponent<UIInput>().label = label;
        return label;
    }

    static KGuiTab Tab(KGuiTabManager _tabMgr, string _name)
    {
        KGuiTab tab = Widget<KGuiTab>(_name, _tabMgr.transform);
        tab.m_tabMgr = _tabMgr;
        // Filled after m_tabMgr is set, so the tab keeps its own manager.
        Fill(tab, tab.transform);
        return tab;
    }

    static T Shared<T>(string _name, Transform _parent) where T : Component
    {
        T c = Widget<T>(_name, _parent);
        // Registration order decides which object Fill hands to a field whose type several shared
        // objects match.
        m_shared.Add(c);
        return c;
    }

    static T State<T>(string _name, Transform _parent, KGameState.EGameState _eGameState, string _sceneLoadedMsg) where T : KGameState
    {
        T state = Shared<T>(_name, _parent);
        state.m_eGameState = _eGameState;
        state.m_onTargetSceneLoadedMsg = _sceneLoadedMsg;
        state.m_ui = New("UI", state.transform);
        // Every state starts disabled and with its UI hidden.
        state.m_ui.SetActive(false);
        state.enabled = false;
        return state;
    }

    static KInitUnitParam Unit(KDBUserInfo _dbUserInfo, string _name, string _id, int _factorySlot, KInitUnitParam.EUnitType _eUnitType)
    {
        KInitUnitParam unit = Widget<KInitUnitParam>(_name, _dbUserInfo.transform);
        unit.m_unitName = _name;
        unit.m_unitID = _id;
        unit.m_factorySlot = _factorySlot;
        unit.m_eUnitType = _eUnitType;
        Fill(unit, unit.transform);
        return unit;
    }

    /// <summary>
    /// Gives each unset public field of _c what the scene would hold: Unity's serialized defaults
    /// for strings, arrays and lists, the shared service or state of that type, the panel it sits in
    /// when the field names the type of an enclosing panel, or a new child (named after the field,
    /// under _parent) holding a widget or KGui panel, itself filled. Prefab fields get prefabs.
    /// </summary>
    static void Fill(Component _c, Transform _parent)
    {
        // Each top-level call starts with an empty chain of enclosing components.
        Fill(_c, _parent, new List<Component>());
    }

    static void Fill(Component _c, Transform _parent, List<Component> _outer)
    {
        _outer.Add(_c);
        foreach (FieldInfo f in _c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields that already hold a value are kept, so anything wired before Fill survives
            // it. Readonly and [NonSerialized] fields are never touched, and m_curTab is always
            // left as it is.
            if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(_c) != null || f.Name == "m_curTab")
            {
                continue;
            }
            Type t = f.FieldType;
            // The child is named after the field without its "m_" prefix: m_hintLabel gives a
            // child "hintLabel".
            string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
            object value = null;
            if (t == typeof(string))
            {
                value = string.Empty;
            }
            else if (t.IsArray)
            {
                // One zero length per dimension, so a float[,] field gets an empty 0×0 array
                // rather than null.
                value = Array.CreateInstance(t.GetElementType(), new int[t.GetArrayRank()]);
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                // Only List<T> itself; other generic collections stay null.
                value = Activator.CreateInstance(t);
            }
            else if (m_shared.Exists(s => t.IsInstanceOfType(s)))
            {
                // The first registered match wins, so a field typed KGameState gets the login
                // state, which is registered before the other states.
                value = m_shared.Find(s => t.IsInstanceOfType(s));
            }
            else if (_outer.Exists(s => t.IsInstanceOfType(s)))
            {
                // FindLast picks the innermost enclosing component of that type, the one nearest
                // the field.
                value = _outer.FindLast(s => t.IsInstanceOfType(s));
            }
            else if (_outer.Count > 4)
            {
            }
            else if (t == typeof(GameObject))
            {
                // Reached only while fewer than five components are being filled in one chain. At
                // that depth nothing new is created and the field stays null, which ends chains of
                // KGui panels whose fields name each other.
                GameObject go = New(name, _parent);
                // The match ignores case: "shellPrefab" and "shellPREFAB" both become prefabs.
                value = name.ToLower().EndsWith("prefab") ? EngineHost.MakePrefab(go) : go;
            }
            else if (t == typeof(Transform))
            {
                value = New(name, _parent).transform;
            }
            else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                && (t.Assembly == typeof(GameObject).Assembly || t.Name.StartsWith("KGui")))
            {
                // Only types from Unity's own assembly or named KGui… are created. Any other
                // component field stays null unless a shared or enclosing object matches it.
                Component c = New(name, _parent).AddComponent(t);
                if (t.Assembly != typeof(GameObject).Assembly)
                {
                    // Unity's own components are not filled. A new KGui panel is, and it gets the
                    // current chain, so its fields can reach this component and the panels around
                    // it.
                    Fill(c, c.transform, _outer);
                }
                value = c;
            }
            if (value != null)
            {
                f.SetValue(_c, value);
            }
        }
        // Removed again so that sibling fields do not treat this component as an enclosing panel.
        _outer.Remove(_c);
    }
}
