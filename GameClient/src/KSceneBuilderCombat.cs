using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The combat screen (factory, fire controls, scoreboard, report, chat), the choices of the
/// single-player panel, the unit prefabs the match creates (one per unit of m_initUnitList) and
/// the libraries of ammunition and hit effects.
/// </summary>
public static partial class KSceneBuilder
{
    // the layer a unit's detection sphere sits on, so that it blocks no line of sight
    const int m_ignoreRaycastLayer = 2;

    static partial void BuildCombatUI(KGameManager _gameMgr)
    {
        KCombatState combat = _gameMgr.m_combatState;
        KEntryState entry = _gameMgr.m_entryState;
        KDBUserInfo dbUserInfo = _gameMgr.GetComponentInChildren<KDBUserInfo>();
        Transform ui = combat.m_ui.transform;

        // factions: layers 8 and 9 (m_factionStartID + faction), each the enemy of the other
        _gameMgr.m_diplomaticRelations = new KDiplomaticRelations[2];
        for (int fac = 0; fac != 2; ++fac)
        {
            KDiplomaticRelations relations = Widget<KDiplomaticRelations>("Faction" + fac, _gameMgr.transform);
            relations.gameObject.layer = _gameMgr.m_factionStartID + fac;
            // The ally mask is the faction's own layer bit and the enemy mask is the other one.
            // For fac 0 that is bit start and bit start+1, and for fac 1 it is bit start+1 and bit
            // start. This pairing only holds for exactly two factions.
            relations.m_allyFaction = 1 << (_gameMgr.m_factionStartID + fac);
            relations.m_enemyFaction = 1 << (_gameMgr.m_factionStartID + 1 - fac);
            _gameMgr.m_diplomaticRelations[fac] = relations;
        }
        // The shift binds tighter than the or, so this is 1 | (3 << m_factionStartID): layer 0
        // plus both faction layers. With m_factionStartID 8 that is 1 | 768 = 769 (0x301).
        _gameMgr.m_hitLayerMask.value |= 1 | 3 << _gameMgr.m_factionStartID;
        combat.m_playerInfoPrefab.GetComponent<KPlayerInfo>().m_money = 3000;
        // a name for each AI that a side can hold (KDBUserInfo.m_maxTeamSize)
        combat.m_friendAIName = new List<string> { "Able", "Baker", "Charlie", "Dog", "Easy", "Fox", "George", "How" };
        combat.m_enemyAIName = new List<string> { "Item", "Jig", "King", "Love", "Mike", "Nan", "Oboe", "Peter" };

        // ammunition and hit effects: the kill list names the ammo by its index in m_ammoPrefabLibrary,
        // a bullet's hit effect comes from the library named after the tag of what it hit
        KPrefabLibrary ammoLib = Widget<KPrefabLibrary>("AmmoLibrary", _gameMgr.transform);
        ammoLib.m_prefabLibraryName = "Ammo";
        // Keyed by ammo name. UnitPrefab looks each of a unit's ammo up here, so these three names
        // are the only ammo a unit may list.
        Dictionary<string, GameObject> bullets = new Dictionary<string, GameObject>();
        foreach (string ammoName in new string[] { "AP12_7", "HEAT25", "MG12_7" })
        {
            GameObject bullet = EngineHost.MakePrefab(New(ammoName, ammoLib.transform));
            KBullet proj = bullet.AddComponent<KBullet>();
            proj.m_rndTracerClr = false;
            proj.m_hitInfo = bullet.AddComponent<KOnBulletHitInfo>();
            bullets[ammoName] = bullet;
        }
        ammoLib.m_prefabs = new List<GameObject>(bullets.Values).ToArray();
        _gameMgr.m_ammoPrefabLibrary = ammoLib;
        KPrefabLibrary hitLib = Widget<KPrefabLibrary>("HitLibrary", _gameMgr.transform);
        hitLib.m_prefabLibraryName = "mtl_concrete";
        hitLib.m_prefabs = new GameObject[] { EngineHost.MakePrefab(New("HitEffect", hitLib.transform)) };

        // units: BadBoy fires the ammo the player owns, the defensive cannon and the HQ are the AI's; the
        // cannon reaches less far than BadBoy, which holds at its own reach to fight it
        KPrefabLibrary unitLib = Widget<KPrefabLibrary>("UnitLibrary", _gameMgr.transform);
        unitLib.m_prefabLibraryName = "Units";
        List<GameObject> unitPrefabs = new List<GameObject>();
        foreach (KInitUnitParam unit in dbUserInfo.m_initUnitList)
        {
            if (unit.m_unitName == "BadBoy")
            {
                // The arguments are price, produce period, health, speed, detect range and repair
                // speed. BadBoy costs 300, takes 3 s, has 300 health, moves at 10, detects at 80
                // and strikes at 60.
                UnitData(unit, 300, 3f, 300, 10f, 80, 5);
                foreach (KInitAmmoParam ammo in unit.m_ammoList)
                {
                    // Every ammo BadBoy lists gets a reload time of 1 s, whatever the list holds.
                    ammo.m_reloadTime = 1f;
                }
                unit.m_prefab = UnitPrefab(unit, unitLib.transform, true, bullets, 60f);
            }
            else if (unit.m_unitName == "Cannon")
            {
                // The Cannon costs 500, takes 1 s, has 600 health, does not move, detects at 70
                // and strikes at 50. At a range of 50 to 60 BadBoy can hit it without being hit
                // back.
                UnitData(unit, 500, 1f, 600, 0f, 70, 5);
                // The Cannon's machine gun is added here rather than taken from the database list.
                // It does 30 damage every 1 s, and m_hasDBAmmo is false.
                unit.m_ammoList.Add(FreeAmmo("MG12_7", 30, 1f));
                unit.m_prefab = UnitPrefab(unit, unitLib.transform, false, bullets, 50f);
            }
            else if (unit.m_unitName == "FieldHQ")
            {
                // The HQ has no bullets, so UnitPrefab gives it no detection sphere and no
                // launcher, and its weapon list stays empty. The strike range of 0 is never read.
                UnitData(unit, 1000, 1f, 2000, 0f, 0, 5);
                unit.m_prefab = UnitPrefab(unit, unitLib.transform, false, null, 0f);
            }
            // A unit named other than these three is added with whatever m_prefab it already held.
            unitPrefabs.Add(unit.m_prefab);
        }
        unitLib.m_prefabs = unitPrefabs.ToArray();
        // AP12_7 needs rank 1 and HEAT25 needs rank 3. MG12_7 has no entry here.
        dbUserInfo.m_ammoRequireList = new KAmmoRequire[] { AmmoRequire("AP12_7", 1), AmmoRequire("HEAT25", 3) };

        // single-player panel: the map, the number of AI players and their difficulty (the popup's index is
        // KCombatState's difficulty level, 0 to 3)
        Transform single = entry.m_singlePlayerPanel.transform;
        for (int i = 0; i != m_mapIDs.Length; ++i)
        {
            GameObject map = New("Map" + i, single);
            map.AddComponent<KGuiInt>().m_param1 = i;
            Click(map.AddComponent<UIButton>(), "OnSelectMap");
        }
        entry.m_mapTitle = Widget<UILabel>("MapTitle", single);
        entry.m_chooseAINumPC = New("AINum", single);
        // The selection, "6", is passed apart from the items, so the popup opens on its last item.
        // It must be one of the items.
        CombatPopup("Popup", entry.m_chooseAINumPC.transform, combat.gameObject, "OnChangeAINum", "6", "1", "2", "3", "4", "5", "6");
        entry.m_chooseAINumMobile = New("AINumMobile", single);
        // "Recruit" is the initial selection, and the four items after it are difficulty levels 0
        // to 3.
        combat.m_difficultyLevelPopup = CombatPopup("Difficulty", single, combat.gameObject, "OnChangeAIDifficulty", "Recruit", "Recruit", "Regular", "Veteran", "Elite");
        // the promotion a match's experience may bring, shown back on the main screen
        entry.m_guiPromotion = Widget<KGuiPromotion>("Promotion", entry.m_ui.transform);
        Button<UIButton>("CloseBtn", entry.m_guiPromotion.transform, "HideUpgradeRankUI");
        Fill(entry.m_guiPromotion, entry.m_guiPromotion.transform);

        // the combat screen: top bar, fire controls, the factory panel (KGuiCombatUser)
        combat.m_uiTopPanel = New("Top", ui);
        Button<UIButton>("SettingBtn", combat.m_uiTopPanel.transform, "OnOpenSettingPanel");
        Button<UIButton>("RecordBtn", combat.m_uiTopPanel.transform, "OnOpenRecord");
        Button<UIButton>("StoreBtn", combat.m_uiTopPanel.transform, "OnOpenStorePanel");
        Button<UIButton>("HelpBtn", combat.m_uiTopPanel.transform, "OnOpenHelpPanel");
        Button<UIButton>("MainUIBtn", combat.m_uiTopPanel.transform, "OnOpenMainUIInCombat");
        combat.m_guiCutdownClock = Widget<KGuiCutdownClock>("Clock", combat.m_uiTopPanel.transform);
        combat.m_guiCutdownClock.m_clockLabel = combat.m_guiCutdownClock.gameObject.AddComponent<UILabel>();
        combat.m_guiCutdownClock.m_cutdownTimer = combat.m_cutdownTimer;
        entry.m_uiBackToBattlefieldBtn = Button<UIButton>("BackToCombatBtn", entry.m_ui.transform, "OnCloseMainUIInCombat").gameObject;

        combat.m_uiCombatHUD = New("HUD", ui);
        Transform hud = combat.m_uiCombatHUD.transform;
        Button<UIButton>("FireBtn", hud, "OnManualFire");
        Button<UIButton>("ChangeTargetBtn", hud, "OnChangeTarget");
        Button<UIButton>("ChangeWeaponBtn", hud, "OnChangeWeapon");
        Button<UIButton>("CamDistBtn", hud, "OnCamDistChange");
        Button<UIButton>("SwitchUnitParamBtn", hud, "OnSwitchUnitParam");

        KGuiCombatUser user = Widget<KGuiCombatUser>("CombatUser", ui);
        combat.m_guiCombatUser = user;
        combat.m_uiCombatUser = user.gameObject;
        user.m_factoryPanel = New("Factory", user.transform);
        Transform factory = user.m_factoryPanel.transform;
        user.m_initFactoryTab = Tab(user.m_factoryTabMgr = Widget<KGuiTabManager>("FactoryTabs", factory), "AssultTab");
        user.m_initUnitBKTab = Tab(user.m_unitBKTabMgr = Widget<KGuiTabManager>("UnitBKTabs", factory), "UnitTab");
        foreach (KInitUnitParam unit in dbUserInfo.m_initUnitList)
        {
            // A unit of type eUnsortUnit gets no buy button in the factory.
            if (unit.m_eUnitType == KInitUnitParam.EUnitType.eUnsortUnit)
            {
                continue;
            }
            // Each buy entry carries the unit's name in its KGuiString, so the name is the key
            // OnSelectUnit receives.
            KGuiUnitBuyInfo buyInfo = Widget<KGuiUnitBuyInfo>(unit.m_unitName, factory);
            buyInfo.gameObject.AddComponent<KGuiString>().m_param1 = unit.m_unitName;
            Click(buyInfo.gameObject.AddComponent<UIButton>(), "OnSelectUnit");
            buyInfo.m_labelUnitName = Widget<UILabel>("Name", buyInfo.transform);
            buyInfo.m_labelUnitName.text = unit.m_unitName;
            buyInfo.m_unitAttrPanel = UnitAttrPanel("unitAttrPanel", buyInfo.transform);
            Fill(buyInfo, buyInfo.transform);
            buyInfo.m_unitAttrPanel.gameObject.SetActive(false);
            user.m_unitStatus.Add(buyInfo);
        }
        user.m_btnPurchase = New("PurchaseBtn", factory);
        user.m_msgParam = user.m_btnPurchase.AddComponent<KGuiString>();
        Click(user.m_btnPurchase.AddComponent<UIButton>(), "PreorderUnitByUser");
        user.m_btnUnlockUnit = Button<UIButton>("UnlockBtn", factory, "OpenPurchaseUnitPanel").gameObject;
        // The factory starts hidden, and the tutorial's Produce step turns it on.
        user.m_factoryPanel.SetActive(false);
        // one unit purchase panel, the main screen's, which the combat screen shows too
        user.m_guiUnitPurchasePanel = entry.m_guiUnitPurchasePanel;
        user.m_guiMyUnitParam = UnitParam("guiMyUnitParam", user.transform);
        user.m_guiEnemyUnitParam = UnitParam("guiEnemyUnitParam", user.transform);
        Fill(user, user.transform);
        user.m_guiEnemyUnitParam.gameObject.SetActive(false);
        user.m_guiRespawnUnit.gameObject.SetActive(false);

        BuildCombatTutorial(_gameMgr, user);

        // head infos over the units and the resource buildings' bars
        KGuiHUD guiHUD = Widget<KGuiHUD>("UnitHUD", ui);
        guiHUD.m_headInfoPrefab = EngineHost.MakePrefab(New("HeadInfoPrefab", guiHUD.transform));
        Fill(guiHUD.m_headInfoPrefab.AddComponent<KGuiHeadInfo>(), guiHUD.m_headInfoPrefab.transform);
        guiHUD.m_resourceBuildingInfoPrefab = EngineHost.MakePrefab(New("ResourceBuildingInfoPrefab", guiHUD.transform));
        Fill(guiHUD.m_resourceBuildingInfoPrefab.AddComponent<KGuiResourceBuilding>(), guiHUD.m_resourceBuildingInfoPrefab.transform);
        Fill(guiHUD, guiHUD.transform);
        combat.m_guiReload = Widget<KGuiReload>("Reload", ui);
        combat.m_guiReload.m_destroyWhenFollowTargetIsNull = false;
        Fill(combat.m_guiReload, combat.m_guiReload.transform);
        combat.m_hitMarker = New("HitMarker", ui).AddComponent<KHitMarker>();
        combat.m_hitMarker.gameObject.AddComponent<Animation>();
        combat.m_hitMarker.m_animClip = new AnimationClip();

        // scoreboard: 20 rows, each with a button that asks that player for friendship; after the match
        // it leads back to the report or out of the match
        KGuiRecordManager recMgr = Widget<KGuiRecordManager>("Record", ui);
        combat.m_recMgr = recMgr;
        combat.m_uiRecord = recMgr.gameObject;
        recMgr.m_records = new KGuiPlayerRecord[20];
        for (int i = 0; i != recMgr.m_records.Length; ++i)
        {
            KGuiPlayerRecord record = Widget<KGuiPlayerRecord>("Row" + i, recMgr.transform);
            record.m_addFriendBtn = New("AddFriendBtn", record.transform);
            record.m_guiInt = record.m_addFriendBtn.AddComponent<KGuiInt>();
            Click(record.m_addFriendBtn.AddComponent<UIButton>(), "CombatRequestFriend");
            Fill(record, record.transform);
            recMgr.m_records[i] = record;
        }
        recMgr.m_close = Button<UIButton>("CloseBtn", recMgr.transform, "OnCloseRecord").gameObject;
        Button<UIButton>("ReportBtn", recMgr.transform, "OnShowCombatReport");
        Button<UIButton>("QuitBtn", recMgr.transform, "QuitCombatScene");
        Fill(recMgr, recMgr.transform);
        recMgr.gameObject.SetActive(false);

        // the report at the end: see the scoreboard, go back to the main screen
        combat.m_combatReport = Widget<KGuiCombatReport>("Report", ui);
        Button<UIButton>("LastRecordBtn", combat.m_combatReport.transform, "OnShowLastRecord");
        Button<UIButton>("QuitBtn", combat.m_combatReport.transform, "QuitCombatScene");
        Fill(combat.m_combatReport, combat.m_combatReport.transform);
        combat.m_combatReport.gameObject.SetActive(false);

        // chat: typed text or a canned statement, to the team or to all
        combat.m_guiChatBtn = Button<UIButton>("ChatBtn", ui, "OnOpenCombatChatPanel").gameObject;
        combat.m_headupChatLabel = Widget<UILabel>("HeadupChat", ui);
        KGuiChatPanel chat = Widget<KGuiChatPanel>("Chat", ui);
        combat.m_guiChatPanel = chat;
        chat.m_chatLabelList = new UILabel[5];
        for (int i = 0; i != chat.m_chatLabelList.Length; ++i)
        {
            chat.m_chatLabelList[i] = Widget<UILabel>("Line" + i, chat.transform);
        }
        chat.m_inputLabel = Input("Input", chat.transform);
        Button<UIButton>("TeamBtn", chat.transform, "OnChatToTeam");
        Button<UIButton>("AllBtn", chat.transform, "OnChatToAll");
        Button<UIButton>("StatementBtn", chat.transform, "OnOpenStatementPanel");
        Button<UIButton>("CloseBtn", chat.transform, "OnCloseCombatChatPanel");
        chat.gameObject.SetActive(false);
        KGuiStatementPanel statement = Widget<KGuiStatementPanel>("Statement", ui);
        combat.m_guiSatementPanel = statement;
        // A statement's position in this array is the index its KGuiInt holds for
        // OnClickStatement. Reordering the array changes what each index means.
        string[] statements = { "Attack!", "Defend the base!", "Help!" };
        statement.m_guiStatementItemList = new KGuiStatementItem[statements.Length];
        for (int i = 0; i != statements.Length; ++i)
        {
            KGuiStatementItem item = Widget<KGuiStatementItem>("Statement" + i, statement.transform);
            item.gameObject.AddComponent<KGuiInt>().m_param1 = i;
            Click(item.gameObject.AddComponent<UIButton>(), "OnClickStatement");
            item.m_statementLabel = Widget<UILabel>("Label", item.transform);
            item.m_statementLabel.text = statements[i];
            Fill(item, item.transform);
            statement.m_guiStatementItemList[i] = item;
        }
        Button<UIButton>("SelectBtn", statement.transform, "OnSelectStatement");
        Button<UIButton>("CloseBtn", statement.transform, "OnCloseStatementPanel");
        statement.gameObject.SetActive(false);
    }

    /// <summary>
    /// The combat tutorial of a new account (KEntryState starts it until eFinishCombatTutorial is
    /// set): a hint on the main screen loads "3sceneTutorial"; there the factory opens, the player
    /// produces BadBoy (its ammo topped up: AP, and enough HEAT to outlast the targets' repair), the
    /// enemy cannons, then the enemy HQ, become targets, and the tutorial is finished when the HQ falls.
    /// </summary>
    static void BuildCombatTutorial(KGameManager _gameMgr, KGuiCombatUser _user)
    {
        KGuiTutorialPanel tutorial = Widget<KGuiTutorialPanel>("CombatTutorial", _gameMgr.transform);
        tutorial.gameObject.SetActive(false);
        tutorial.m_tutorialChannel = "CombatTutorial";
        tutorial.m_eFinishTutorial = KDBUserInfo.ETutorial.eFinishCombatTutorial;
        tutorial.m_firstStepName = "Welcome";
        tutorial.m_stepPC = New("PC", tutorial.transform);
        // PC and mobile share one step root, so both get the same steps.
        tutorial.m_stepMobile = tutorial.m_stepPC;
        _gameMgr.m_entryState.m_combatTutorialPanel = tutorial;

        KGuiTutorialStep welcome = TutorialStep(tutorial, "Welcome");
        GameObject hint = New("Hint", tutorial.transform);
        hint.SetActive(false);
        Widget<UILabel>("Label", hint.transform).text = "Your first battle: destroy the enemy HQ.";
        Button<UIButton>("StartBtn", hint.transform, "OnLoadCombatTutorialScene");
        KTutorialWaitForMsg waitForMap = TutorialCheck<KTutorialWaitForMsg>(tutorial, "WaitForMap");
        waitForMap.m_tutorialChannel = tutorial.m_tutorialChannel;
        waitForMap.m_listenMsg = "CombatTutorialStart";
        waitForMap.m_deactGO = hint;
        // These step names must match the step objects' names exactly. The chain runs Welcome,
        // Produce, Attack, DestroyHQ.
        waitForMap.m_enterStepName = "Produce";
        // The hint and its waiter are turned on together and off together. The waiter also turns
        // the hint off once CombatTutorialStart arrives.
        welcome.m_beginActGOList = new GameObject[] { hint, waitForMap.gameObject };
        welcome.m_endDeactGOList = new GameObject[] { hint, waitForMap.gameObject };

        KGuiTutorialStep produce = TutorialStep(tutorial, "Produce");
        KTutorialCheckAmmo ammo = TutorialCheck<KTutorialCheckAmmo>(tutorial, "Ammo");
        ammo.m_requestAAI = new KRequestAddAmmoItem[] { new KRequestAddAmmoItem(), new KRequestAddAmmoItem() };
        // the HEAT that the tutorial needs first: the chain stops at an item already in stock
        ammo.m_requestAAI[0].m_ammoName = "HEAT25";
        // HEAT25 is checked first, against 400, and AP12_7 against 100.
        ammo.m_requestAAI[0].m_checkNum = 400;
        ammo.m_requestAAI[1].m_ammoName = "AP12_7";
        ammo.m_requestAAI[1].m_checkNum = 100;
        KTutorialCheckProductUnit product = TutorialCheck<KTutorialCheckProductUnit>(tutorial, "Product");
        product.m_tutorialChannel = tutorial.m_tutorialChannel;
        product.m_unitTypeName = "BadBoy";
        product.m_nextStepName = "Attack";
        // Produce turns on the factory panel and the purchase button, which are otherwise off, and
        // leaves them on when it ends.
        produce.m_beginActGOList = new GameObject[] { _user.m_factoryPanel, _user.m_btnPurchase, ammo.gameObject, product.gameObject };
        produce.m_endDeactGOList = new GameObject[] { ammo.gameObject, product.gameObject };

        KGuiTutorialStep attack = TutorialStep(tutorial, "Attack");
        KTutorialCheckEnemyUnitDead cannons = TutorialCheck<KTutorialCheckEnemyUnitDead>(tutorial, "Cannons");
        cannons.m_tutorialChannel = tutorial.m_tutorialChannel;
        cannons.m_enemyPrefabName = "Cannon";
        // Faction index 1, the second entry of m_diplomaticRelations.
        cannons.m_facID = 1;
        cannons.m_nextStepName = "DestroyHQ";
        KTutorialModifyHealth health = TutorialCheck<KTutorialModifyHealth>(tutorial, "Health");
        // The health changer begins with Attack and is not turned off when Attack ends. It stays
        // on through DestroyHQ and is turned off only at its end.
        health.m_health = 300;
        attack.m_beginMsg0ItemList = new KMsg0Item[] { TutorialMsg("InitTutorialCombatLogic"), TutorialMsg("TurnOnAllEnemyCannonLockFlag") };
        attack.m_beginActGOList = new GameObject[] { cannons.gameObject, health.gameObject };
        attack.m_endDeactGOList = new GameObject[] { cannons.gameObject };

        KGuiTutorialStep destroyHQ = TutorialStep(tutorial, "DestroyHQ");
        KTutorialCheckEnemyUnitDead hq = TutorialCheck<KTutorialCheckEnemyUnitDead>(tutorial, "HQ");
        hq.m_tutorialChannel = tutorial.m_tutorialChannel;
        hq.m_enemyPrefabName = "FieldHQ";
        hq.m_facID = 1;
        // No step is named "-1", so this check leads to no further step.
        hq.m_nextStepName = "-1";
        destroyHQ.m_beginMsg0ItemList = new KMsg0Item[] { TutorialMsg("TurnOnEnemyHQLockFlag") };
        destroyHQ.m_beginActGOList = new GameObject[] { hq.gameObject };
        destroyHQ.m_endDeactGOList = new GameObject[] { hq.gameObject, health.gameObject };
        // The steps are filled only once all of their lists are set.
        foreach (KGuiTutorialStep step in new KGuiTutorialStep[] { welcome, produce, attack, destroyHQ })
        {
            Fill(step, step.transform);
        }
        Fill(tutorial, tutorial.transform);
    }

    /// <summary>
    /// A unit's name, icon and health, and its stats in the panel that OnSwitchUnitParam shows or hides.
    /// </summary>
    static KGuiUnitParam UnitParam(string _name, Transform _parent)
    {
        KGuiUnitParam param = Widget<KGuiUnitParam>(_name, _parent);
        param.m_paramPanel = New("paramPanel", param.transform);
        Fill(param, param.transform);
        // This loop runs after Fill, since these six labels are not assigned in this method. A
        // null label throws at the reparenting.
        foreach (UILabel label in new UILabel[] { param.m_detectRangeLabel, param.m_hitRateLabel, param.m_reloadSpeedLabel, param.m_armorLabel, param.m_repairSpeedLabel, param.m_speedLabel })
        {
            label.transform.parent = param.m_paramPanel.transform;
        }
        return param;
    }

    static KGuiTutorialStep TutorialStep(KGuiTutorialPanel _tutorial, string _name)
    {
        KGuiTutorialStep step = Widget<KGuiTutorialStep>(_name, _tutorial.m_stepPC.transform);
        step.m_gtp = _tutorial;
        return step;
    }

    // what a step shows or checks: beside the steps (which stay inactive), off until the step begins
    static T TutorialCheck<T>(KGuiTutorialPanel _tutorial, string _name) where T : Component
    {
        GameObject go = New(_name, _tutorial.transform);
        go.SetActive(false);
        T check = go.AddComponent<T>();
        Fill(check, go.transform);
        return check;
    }

    static KMsg0Item TutorialMsg(string _msg)
    {
        KMsg0Item item = new KMsg0Item();
        item.m_msg = _msg;
        return item;
    }

    static void UnitData(KInitUnitParam _unit, int _price, float _producePeriod, int _health, float _speed, int _detectRange, int _repairSpeed)
    {
        _unit.m_price = _price;
        _unit.m_producePeroid = _producePeriod;
        _unit.m_health = _health;
        _unit.m_speed = _speed;
        _unit.m_detectRange = _detectRange;
        _unit.m_repairSpeed = _repairSpeed;
    }

    static KInitAmmoParam FreeAmmo(string _ammoName, int _damage, float _reloadTime)
    {
        KInitAmmoParam ammo = new KInitAmmoParam();
        ammo.m_ammoName = _ammoName;
        ammo.m_damage = _damage;
        ammo.m_reloadTime = _reloadTime;
        ammo.m_hasDBAmmo = false;
        return ammo;
    }

    static KAmmoRequire AmmoRequire(string _ammoName, int _rankLevel)
    {
        KAmmoRequire require = new KAmmoRequire();
        require.m_ammoName = _ammoName;
        require.m_requireRankLevel = _rankLevel;
        return require;
    }

    static UIPopupList CombatPopup(string _name, Transform _parent, GameObject _receiver, string _function, string _selection, params string[] _items)
    {
        UIPopupList popup = Widget<UIPopupList>(_name, _parent);
        popup.items.AddRange(_items);
        popup.selection = _selection;
        popup.eventReceiver = _receiver;
        popup.functionName = _function;
        return popup;
    }

    /// <summary>
    /// A unit as the match creates it: the root (KUnit, navigation, health, fire control, AI tasks),
    /// its detection sphere, its body collider and, when it has ammo, a launcher firing it.
    /// </summary>
    static GameObject UnitPrefab(KInitUnitParam _param, Transform _parent, bool _mobile, Dictionary<string, GameObject> _bullets, float _strikeRange)
    {
        GameObject go = EngineHost.MakePrefab(New(_param.m_unitName, _parent));
        go.AddComponent<GameClient.NetworkView>();
        KUnit unit = go.AddComponent<KUnit>();
        unit.m_flagTrans = New("Flag", go.transform).transform;
        unit.m_lockTrans = New("Lock", go.transform).transform;
        // The lock marker sits 4 units above the root.
        unit.m_lockTrans.localPosition = new Vector3(0f, 4f, 0f);
        unit.m_isFixedUnit = !_mobile;
        if (_mobile)
        {
            // Only mobile units get a NavMeshAgent, which stops 2 units short of its destination.
            go.AddComponent<NavMeshAgent>().stoppingDistance = 2f;
            go.AddComponent<KNavCptLand>();
        }
        else
        {
            go.AddComponent<KNavCptFix>();
        }
        go.AddComponent<KHealthCpt>().m_damageEffects = new KDamageEffect[0];

        if (_bullets != null)
        {
            GameObject detectGO = UnitPart("Detect", go.transform);
            // Only units with ammo get a detection sphere. It is a trigger on the ignore-raycast
            // layer.
            detectGO.layer = m_ignoreRaycastLayer;
            detectGO.AddComponent<SphereCollider>().isTrigger = true;
            KDetectCptAutoSelect detect = detectGO.AddComponent<KDetectCptAutoSelect>();
            detect.m_eyeTrans = detectGO.transform;
        }
        GameObject body = UnitPart("Body", go.transform);
        // The body sphere has a radius of 3 on a mobile unit and 5 on a fixed one.
        body.AddComponent<SphereCollider>().radius = _mobile ? 3f : 5f;
        body.AddComponent<KUnitCollider>().m_canAim = true;

        KFireControlCpt fireCtl = go.AddComponent<KFireControlCpt>();
        fireCtl.m_weaponList = new KWeapon[0];
        if (_bullets != null)
        {
            GameObject launcherGO = UnitPart("Launcher", go.transform);
            KLauncherLOS launcher = launcherGO.AddComponent<KLauncherLOS>();
            launcher.m_mainLaunchTrans = New("Muzzle", launcherGO.transform).transform;
            launcher.m_strikeRange = _strikeRange;
            // A tolerated angle of 180 degrees lets the launcher fire in any direction from the
            // muzzle.
            launcher.m_tolerateFireAngle = 180f;
            launcher.m_rotAxisLOSList = new KRotAxisLOS[0];
            launcher.m_rotAxisNLOSList = new KRotAxisNLOS[0];
            launcher.m_ignoreColliders = new Collider[0];
            launcher.m_muzzleFlashList = new KMuzzleFlash[0];
            // There is one ammo slot per entry of the unit's ammo list, in the same order. Each
            // slot starts with 1000 rounds, fires at 300, and does the listed damage.
            launcher.m_ammoList = new KAmmoInfo[_param.m_ammoList.Count];
            for (int i = 0; i != launcher.m_ammoList.Length; ++i)
            {
                KAmmoInfo ammo = new KAmmoInfo();
                ammo.m_ammo = new KInstantiateInfo();
                // The bullet prefab is looked up by the ammo's name. A name that is not a key of
                // _bullets throws KeyNotFoundException, so every unit ammo must be AP12_7, HEAT25
                // or MG12_7.
                ammo.m_ammo.m_prefabGO = _bullets[_param.m_ammoList[i].m_ammoName];
                ammo.m_ammo.m_transList = new Transform[] { launcher.m_mainLaunchTrans };
                ammo.m_fireEffectList = new KInstantiateInfo[0];
                ammo.m_ammoCnt = 1000;
                ammo.m_decHealth = _param.m_ammoList[i].m_damage;
                ammo.m_ejectSpd = 300f;
                ammo.m_useAimLineTrans = true;
                ammo.m_syncAmmo = true;
                launcher.m_ammoList[i] = ammo;
            }
            fireCtl.m_weaponList = new KWeapon[] { launcher };
        }

        // AI: aiming and firing run side by side; guard or engage, then the commander's capture or
        // assault, a node further along, which engaging holds back and resumes when it ends
        KAITaskMgrCpt taskMgr = go.AddComponent<KAITaskMgrCpt>();
        GameObject parallelGO = New("Tasks", go.transform);
        KAITaskNodeParalle parallel = parallelGO.AddComponent<KAITaskNodeParalle>();
        // Both tasks start running. The parallel node is the root, and its m_nextTN leads to the
        // guard or engage selector.
        parallel.m_tasks = new KAITask[] { AITask<KAITaskAiming>(parallelGO, "taskAiming", true), AITask<KAITaskFire>(parallelGO, "taskFire", true) };
        GameObject selectorGO = New("Selector", parallelGO.transform);
        KAITaskNodeSelector selector = selectorGO.AddComponent<KAITaskNodeSelector>();
        KAITask guard = AITask<KAITaskGuard>(selectorGO, "taskGuard", true);
        selector.m_tasks = new KAITask[] { guard, AITask<KAITaskEngage>(selectorGO, "taskEngage", false) };
        // Guard is both the default task and the current one, and engage starts stopped.
        selector.m_defaultSelectTask = guard;
        selector.m_curSelectTask = guard;
        GameObject cmdSelectorGO = New("CommanderTasks", selectorGO.transform);
        KAITaskNodeSelector cmdSelector = cmdSelectorGO.AddComponent<KAITaskNodeSelector>();
        // Capture and assault both start stopped, with no default set.
        cmdSelector.m_tasks = new KAITask[] { AITask<KAITaskCapture>(cmdSelectorGO, "taskCapture", false), AITask<KAITaskAssult>(cmdSelectorGO, "taskAssult", false) };
        parallel.m_nextTN = selector;
        selector.m_nextTN = cmdSelector;
        taskMgr.m_rootTN = parallel;
        return go;
    }

    static GameObject UnitPart(string _name, Transform _parent)
    {
        GameObject go = New(_name, _parent);
        // Every part sits 1.5 units above the unit's root and carries its own NetworkView.
        go.transform.localPosition = new Vector3(0f, 1.5f, 0f);
        go.AddComponent<GameClient.NetworkView>();
        return go;
    }

    static T AITask<T>(GameObject _go, string _taskName, bool _isRunning) where T : KAITask
    {
        T task = _go.AddComponent<T>();
        task.m_taskName = _taskName;
        task.m_isRunning = _isRunning;
        return task;
    }
}
