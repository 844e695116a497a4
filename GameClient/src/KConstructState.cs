/*
 * Runs the base-building screen as a game state: the player places new buildings, selects existing
 * ones and opens panels to upgrade, research, produce, shop or read help. InitState subscribes one
 * handler per named message, so UI buttons and network replies reach these methods only through
 * message names, and OnDestroy drops every one of them. Most actions follow a request-then-reply
 * pattern: a handler sets the static KDBUserInfo.m_isSendingRequest gate and shows a busy hint,
 * and the matching "...Invoke" handler clears them and applies the result to the local records and
 * HUD. Placement state lives in m_curPlaceBuilding, and every panel and speed-up action works on
 * m_curSelectBuilding.
 */
using UnityEngine;
using System.Collections.Generic;
using ElnoRa;

public class KConstructState : KGameState
{
    /// <summary>
    /// m_curPlaceBuilding is the preview being placed; it is set in OnPrepareForBuild and stays set
    /// until the server reply or a cancel. m_curSelectBuilding is the building that every panel,
    /// upgrade, research, production and speed-up call acts on. While m_ignoreClickFlag is true,
    /// OnClick ignores clicks, so clicks on an open panel do not change the selection underneath.
    /// </summary>
    public KStrategyCam m_strategyCam; public UISprite m_rankIcon; public UILabel m_rankLabel; public UILabel m_oreLabel; public UILabel m_goldLabel; public KBuilding m_curPlaceBuilding; public KBuilding m_curSelectBuilding; public bool m_ignoreClickFlag = false;
    private KMsgHandler0 m_msgOnEnterEntry; 
    /// <summary>
    /// m_curDBBuildingTpl is stored by OnSelectBuildingItem and read by OnPrepareForBuild to choose
    /// which prefab to spawn.
    /// </summary>
    public KGuiBuildingPanel m_buildingPanel; private KMsgHandler0 m_msgOnOpenBuildingPanel; private KMsgHandler1<string> m_msgOnSelectBuildingItem; private KMsgHandler0 m_msgOnPrepareForBuild; private KDBBuildingTemplate m_curDBBuildingTpl;
    private KMsgHandler2<DBBuildingCore, bool> m_msgOnRequestPutBuildingInfoInvoke; 
    /// <summary>
    /// These panel groups are shown and hidden together by nearly every open and close handler
    /// below, so a new HUD group must be added to each of those lists.
    /// </summary>
    public GameObject m_centerPanel, m_bottomLeftPanel, m_bottomRightPanel, m_topLeftPanel, m_hudPanel, m_bottomPanel, m_leftPanel, m_rightPanel; public GameObject m_constructionBarPrefab; public Transform m_constructionBarParentTrans; public KGuiBuildingOrder m_buildingOrder; 
    public KGuiBuildingMenu m_buildingMenu; public LayerMask m_buildingTriggerLayerMask; private KMsgHandler0 m_msgOnOpenBuildingInfoPanel; private KMsgHandler0 m_msgOnCloseBuildingInfoPanel; public KGuiBuildingInfoPanel m_buildingInfoPanel;
    private KMsgHandler0 m_msgOnOpenBuildingUpgradePanel; private KMsgHandler0 m_msgOnCloseBuildingUpgradePanel; public KGuiBuildingUpgradePanel m_buildingUpgradePanel; private KMsgHandler2<DBGradeTree, bool> m_msgOnFindBuildingInfobyNextLevelInvoke; private KMsgHandler0 m_msgOnUpgradeBuilding; private KMsgHandler1<bool> m_msgOnUpdateNextLevelInvoke;
    /// <summary>
    /// m_curSelectTech is set by OnSelectTech and must still point at the same tech when
    /// OnProductSkillInvoke runs, because that reply reads its time and costs.
    /// </summary>
    private KMsgHandler0 m_msgOnOpenBuildingResearchPanel; private KMsgHandler0 m_msgOnCloseBuildingResearchPanel; public KGuiBuildingResearchPanel m_buildingResearchPanel; private KDBTechnology m_curSelectTech; private KMsgHandler1<string> m_msgOnSelectTech; private KMsgHandler0 m_msgOnResearchTech; private KMsgHandler2<List<DBSkillInfo>, bool> m_msgFindProductSkillInvoke; private KMsgHandler1<bool> m_msgOnProductSkillInvoke;
    /// <summary>
    /// m_curSelectAmmo is set by OnSelectProduct and read again in OnProductAmmoInvoke for the
    /// timer and the ore and power deduction.
    /// </summary>
    private KMsgHandler0 m_msgOnOpenBuildingProductionPanel; private KMsgHandler0 m_msgOnCloseBuildingProductionPanel; public KGuiBuildingProductionPanel m_buildingProductionPanel; private KDBAmmo m_curSelectAmmo; private KMsgHandler1<string> m_msgOnSelectProduct; private KMsgHandler0 m_msgOnProduceOreOrPower; private KMsgHandler2<bool, bool> m_msgOnProduceOreOrPowerInvoke; private KMsgHandler2<List<DBAmmoInfo>, bool> m_msgFindProductAmmoInvoke; private KMsgHandler0 m_msgOnProduceAmmo; private KMsgHandler1<bool> m_msgOnProductAmmoInvoke;
    public KGuiStore m_guiStore; private KMsgHandler0 m_msgOnOpenStorePanel; private KMsgHandler0 m_msgOnCloseStorePanel;
    private KMsgHandler0 m_msgOnConfirmBuild; private KMsgHandler0 m_msgOnCancelBuild; private KMsgHandler0 m_msgOnCCWBuild; private KMsgHandler0 m_msgOnCWBuild; public KGuiHelp m_guiHelpPanel; private KMsgHandler0 m_msgOnOpenHelpPanel; private KMsgHandler0 m_msgOnCloseHelpPanel;
    private KMsgHandler0 m_msgUpdateResource; private KMsgHandler1<string> m_msgMoveToBuilding; public GameObject m_hintClickBuildingTutorial, m_hintClickBuildingTutorialMobile;
    
    /// <summary>
    /// Holds the step to run once a missing level record has arrived from the server. There is a
    /// single slot, so a later query overwrites the pending step.
    /// </summary>
    private delegate void QueryLevelCallBack();
    private QueryLevelCallBack m_queryLevelCallBack; private KMsgHandler0 m_msgFinishUpgrade, m_msgFinishResearch, m_msgFinishProduce;
    private KMsgHandler1<bool> m_msgSpeedUpInvoke;
    /// <summary>
    /// m_eSpeedupType is recorded when a paid speed-up is sent, and SpeedUpInvoke uses it to pick
    /// which timer to advance. m_speedupCostGold is the gold both checked before sending and
    /// deducted on success.
    /// </summary>
    public KConstructState.ESpeedUpType m_eSpeedupType = ESpeedUpType.eSpeedupNone; public int m_speedupCostGold = 0;
    public enum ESpeedUpType : int { eSpeedupNone = 0, eSpeedupResearch, eSpeedupUpgrade, eSpeedupProduction }

    public KGuiTabManager m_factoryTabMgr;
    public KGuiTab m_hqTab;
    /// <summary>
    /// True only while the store was opened through OpenStoreWithGoldPage, so OnCloseStorePanel
    /// restores the centre panel instead of the full HUD.
    /// </summary>
    private bool m_isOpenStoreWithGoldPage = false;
      
    /// <summary>
    /// Scene buildings keyed by template building name. OnSceneLoaded binds a user building record
    /// only when its name has an entry here.
    /// </summary>
    public Dictionary<string, KBuilding> m_mapBaseBuilding = new Dictionary<string, KBuilding>();

    /// <summary>
    /// Each handler is subscribed under a message name equal to its method name. The one exception
    /// is UpdateResourceUI, which listens to "UpdateResource".
    /// </summary>
    public override void InitState()
    {
        base.InitState();
        // OnEnterEntry is the only handler whose connection follows the component's enabled state.
        // It starts disconnected if the state begins disabled, and OnEnable and OnDisable toggle
        // it afterwards.
        m_msgOnEnterEntry = new KMsgHandler0(OnEnterEntry); m_msgOnEnterEntry.SubscribeMsg("OnEnterEntry"); if (!base.enabled) { m_msgOnEnterEntry.SetConnectFlag(false); }
        m_msgOnOpenBuildingPanel = new KMsgHandler0(OnOpenBuildingPanel); m_msgOnOpenBuildingPanel.SubscribeMsg("OnOpenBuildingPanel");
        m_msgOnSelectBuildingItem = new KMsgHandler1<string>(OnSelectBuildingItem); m_msgOnSelectBuildingItem.SubscribeMsg("OnSelectBuildingItem");
        m_msgOnPrepareForBuild = new KMsgHandler0(OnPrepareForBuild); m_msgOnPrepareForBuild.SubscribeMsg("OnPrepareForBuild");
        m_msgOnConfirmBuild = new KMsgHandler0(OnConfirmBuild); m_msgOnConfirmBuild.SubscribeMsg("OnConfirmBuild");
        m_msgOnCancelBuild = new KMsgHandler0(OnCancelBuild); m_msgOnCancelBuild.SubscribeMsg("OnCancelBuild");
        m_msgOnCCWBuild = new KMsgHandler0(OnCCWBuild); m_msgOnCCWBuild.SubscribeMsg("OnCCWBuild");
        m_msgOnCWBuild = new KMsgHandler0(OnCWBuild); m_msgOnCWBuild.SubscribeMsg("OnCWBuild");
        m_msgOnRequestPutBuildingInfoInvoke = new KMsgHandler2<DBBuildingCore, bool>(OnRequestPutBuildingInfoInvoke); m_msgOnRequestPutBuildingInfoInvoke.SubscribeMsg("OnRequestPutBuildingInfoInvoke");
        
        m_msgOnOpenBuildingInfoPanel = new KMsgHandler0(OnOpenBuildingInfoPanel); m_msgOnOpenBuildingInfoPanel.SubscribeMsg("OnOpenBuildingInfoPanel");
        m_msgOnCloseBuildingInfoPanel = new KMsgHandler0(OnCloseBuildingInfoPanel); m_msgOnCloseBuildingInfoPanel.SubscribeMsg("OnCloseBuildingInfoPanel");
        m_msgOnOpenBuildingUpgradePanel = new KMsgHandler0(OnOpenBuildingUpgradePanel); m_msgOnOpenBuildingUpgradePanel.SubscribeMsg("OnOpenBuildingUpgradePanel");
        m_msgOnCloseBuildingUpgradePanel = new KMsgHandler0(OnCloseBuildingUpgradePanel); m_msgOnCloseBuildingUpgradePanel.SubscribeMsg("OnCloseBuildingUpgradePanel");
        m_msgOnFindBuildingInfobyNextLevelInvoke = new KMsgHandler2<DBGradeTree, bool>(OnFindBuildingInfobyNextLevelInvoke); m_msgOnFindBuildingInfobyNextLevelInvoke.SubscribeMsg("OnFindBuildingInfobyNextLevelInvoke");
        m_msgOnUpgradeBuilding = new KMsgHandler0(OnUpgradeBuilding); m_msgOnUpgradeBuilding.SubscribeMsg("OnUpgradeBuilding");
        m_msgOnUpdateNextLevelInvoke = new KMsgHandler1<bool>(OnUpdateNextLevelInvoke); m_msgOnUpdateNextLevelInvoke.SubscribeMsg("OnUpdateNextLevelInvoke");
        m_msgOnOpenBuildingResearchPanel = new KMsgHandler0(OnOpenBuildingResearchPanel); m_msgOnOpenBuildingResearchPanel.SubscribeMsg("OnOpenBuildingResearchPanel");
        m_msgOnCloseBuildingResearchPanel = new KMsgHandler0(OnCloseBuildingResearchPanel); m_msgOnCloseBuildingResearchPanel.SubscribeMsg("OnCloseBuildingResearchPanel");
        m_msgOnOpenBuildingProductionPanel = new KMsgHandler0(OnOpenBuildingProductionPanel); m_msgOnOpenBuildingProductionPanel.SubscribeMsg("OnOpenBuildingProductionPanel");
        m_msgOnCloseBuildingProductionPanel = new KMsgHandler0(OnCloseBuildingProductionPanel); m_msgOnCloseBuildingProductionPanel.SubscribeMsg("OnCloseBuildingProductionPanel");
        m_msgOnProduceOreOrPower = new KMsgHandler0(OnProduceOreOrPower); m_msgOnProduceOreOrPower.SubscribeMsg("OnProduceOreOrPower");
        m_msgOnProduceOreOrPowerInvoke = new KMsgHandler2<bool, bool>(OnProduceOreOrPowerInvoke); m_msgOnProduceOreOrPowerInvoke.SubscribeMsg("OnProduceOreOrPowerInvoke");
        m_msgFindProductSkillInvoke = new KMsgHandler2<List<DBSkillInfo>, bool>(OnFindProductSkillInvoke); m_msgFindProductSkillInvoke.SubscribeMsg("OnFindProductSkillInvoke");
        m_msgOnSelectTech = new KMsgHandler1<string>(OnSelectTech); m_msgOnSelectTech.SubscribeMsg("OnSelectTech");
        m_msgOnResearchTech = new KMsgHandler0(OnResearchTech); m_msgOnResearchTech.SubscribeMsg("OnResearchTech");
        m_msgOnProductSkillInvoke = new KMsgHandler1<bool>(OnProductSkillInvoke); m_msgOnProductSkillInvoke.SubscribeMsg("OnProductSkillInvoke");
        m_msgOnSelectProduct = new KMsgHandler1<string>(OnSelectProduct); m_msgOnSelectProduct.SubscribeMsg("OnSelectProduct");
        m_msgFindProductAmmoInvoke = new KMsgHandler2<List<DBAmmoInfo>, bool>(OnFindProductAmmoInvoke); m_msgFindProductAmmoInvoke.SubscribeMsg("OnFindProductAmmoInvoke");
        m_msgOnProduceAmmo = new KMsgHandler0(OnProduceAmmo); m_msgOnProduceAmmo.SubscribeMsg("OnProduceAmmo");
        m_msgOnProductAmmoInvoke = new KMsgHandler1<bool>(OnProductAmmoInvoke); m_msgOnProductAmmoInvoke.SubscribeMsg("OnProductAmmoInvoke");
        m_msgOnOpenStorePanel = new KMsgHandler0(OnOpenStorePanel);  m_msgOnOpenStorePanel.SubscribeMsg("OnOpenStorePanel");
        m_msgOnCloseStorePanel = new KMsgHandler0(OnCloseStorePanel);  m_msgOnCloseStorePanel.SubscribeMsg("OnCloseStorePanel");
        m_msgOnOpenHelpPanel = new KMsgHandler0(OnOpenHelpPanel); m_msgOnOpenHelpPanel.SubscribeMsg("OnOpenHelpPanel");
        m_msgOnCloseHelpPanel = new KMsgHandler0(OnCloseHelpPanel); m_msgOnCloseHelpPanel.SubscribeMsg("OnCloseHelpPanel");
        m_msgUpdateResource = new KMsgHandler0(UpdateResourceUI); m_msgUpdateResource.SubscribeMsg("UpdateResource");
        m_msgMoveToBuilding = new KMsgHandler1<string>(MoveToBuilding); m_msgMoveToBuilding.SubscribeMsg("MoveToBuilding");
        m_msgSpeedUpInvoke = new KMsgHandler1<bool>(SpeedUpInvoke); m_msgSpeedUpInvoke.SubscribeMsg("SpeedUpInvoke");
        m_msgFinishUpgrade = new KMsgHandler0(FinishUpgrade); m_msgFinishUpgrade.SubscribeMsg("FinishUpgrade");
        m_msgFinishResearch = new KMsgHandler0(FinishResearch); m_msgFinishResearch.SubscribeMsg("FinishResearch");
        m_msgFinishProduce = new KMsgHandler0(FinishProduce); m_msgFinishProduce.SubscribeMsg("FinishProduce");
    }
    /// <summary>
    /// Every handler created in InitState is unsubscribed here. Any new subscription needs a
    /// matching line, or the message manager keeps a handler for a destroyed object.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        KMessageManager.UnSubscribeMsg(m_msgOnEnterEntry); 
        KMessageManager.UnSubscribeMsg(m_msgOnOpenBuildingPanel); KMessageManager.UnSubscribeMsg(m_msgOnSelectBuildingItem); KMessageManager.UnSubscribeMsg(m_msgOnPrepareForBuild);
        KMessageManager.UnSubscribeMsg(m_msgOnConfirmBuild); KMessageManager.UnSubscribeMsg(m_msgOnCancelBuild); KMessageManager.UnSubscribeMsg(m_msgOnCCWBuild); KMessageManager.UnSubscribeMsg(m_msgOnCWBuild);
        KMessageManager.UnSubscribeMsg(m_msgOnRequestPutBuildingInfoInvoke); 
        KMessageManager.UnSubscribeMsg(m_msgOnOpenBuildingInfoPanel); KMessageManager.UnSubscribeMsg(m_msgOnCloseBuildingInfoPanel); KMessageManager.UnSubscribeMsg(m_msgOnOpenBuildingUpgradePanel); KMessageManager.UnSubscribeMsg(m_msgOnCloseBuildingUpgradePanel); KMessageManager.UnSubscribeMsg(m_msgOnFindBuildingInfobyNextLevelInvoke); KMessageManager.UnSubscribeMsg(m_msgOnUpgradeBuilding); KMessageManager.UnSubscribeMsg(m_msgOnUpdateNextLevelInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenBuildingResearchPanel); KMessageManager.UnSubscribeMsg(m_msgOnCloseBuildingResearchPanel); KMessageManager.UnSubscribeMsg(m_msgOnSelectTech); KMessageManager.UnSubscribeMsg(m_msgOnResearchTech); KMessageManager.UnSubscribeMsg(m_msgFindProductSkillInvoke); KMessageManager.UnSubscribeMsg(m_msgOnProductSkillInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenBuildingProductionPanel); KMessageManager.UnSubscribeMsg(m_msgOnCloseBuildingProductionPanel); KMessageManager.UnSubscribeMsg(m_msgOnProduceOreOrPower); KMessageManager.UnSubscribeMsg(m_msgOnProduceOreOrPowerInvoke); KMessageManager.UnSubscribeMsg(m_msgOnSelectProduct); KMessageManager.UnSubscribeMsg(m_msgFindProductAmmoInvoke); KMessageManager.UnSubscribeMsg(m_msgOnProduceAmmo); KMessageManager.UnSubscribeMsg(m_msgOnProductAmmoInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenStorePanel); KMessageManager.UnSubscribeMsg(m_msgOnCloseStorePanel);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenHelpPanel); KMessageManager.UnSubscribeMsg(m_msgOnCloseHelpPanel);
        KMessageManager.UnSubscribeMsg(m_msgUpdateResource); KMessageManager.UnSubscribeMsg(m_msgMoveToBuilding);
        KMessageManager.UnSubscribeMsg(m_msgSpeedUpInvoke); KMessageManager.UnSubscribeMsg(m_msgFinishUpgrade); KMessageManager.UnSubscribeMsg(m_msgFinishResearch); KMessageManager.UnSubscribeMsg(m_msgFinishProduce);
    }
    protected override void OnEnable()
    {
        base.OnEnable(); 
        m_msgOnEnterEntry.SetConnectFlag(true);
    }
    protected override void OnDisable()
    {
        base.OnDisable(); 
        m_msgOnEnterEntry.SetConnectFlag(false);
    }
    /// <summary>
    /// With mouse input, the scroll wheel rotates the preview by the raw axis delta. With touch
    /// input, only the CCW and CW messages rotate it.
    /// </summary>
    protected override void Update()
    {
        base.Update(); 
        if (!m_gameMgr.m_playerSetting.m_useTouch && m_curPlaceBuilding != null)
        {
            float delta = Input.GetAxis("Mouse ScrollWheel");
            if (delta != 0) { m_curPlaceBuilding.Rotation(delta); }
        }
    }
    /// <summary>
    /// Works in two modes. With no preview, a click selects a building or clears the selection;
    /// with a preview, it moves the preview to the clicked ground point.
    /// </summary>
    protected override void OnClick()
    {
        if (m_ignoreClickFlag) { return; }
        // UICamera.lastTouchPosition is used for both mouse and touch, and the ray is cast from
        // the strategy camera rather than Camera.main.
        Ray ray = m_strategyCam.m_cam.ScreenPointToRay(new Vector3(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y, 0));
        if (m_curPlaceBuilding == null)
        {
            RaycastHit hit = new RaycastHit(); 
            // Only the building trigger layers are tested here. The hit collider sits on a child
            // object, so the KBuilding is looked up on its parent.
            bool isCollider = Physics.Raycast(ray, out hit, float.PositiveInfinity, m_buildingTriggerLayerMask.value);
            if (isCollider)
            {
                Transform parent = hit.collider.transform.parent;
                if (parent == null) { return; }
                KBuilding clickedBuilding = parent.GetComponent<KBuilding>(); 
                // Destroyed buildings cannot be selected, and the previous selection is kept.
                if (clickedBuilding == null || clickedBuilding.m_dbBuilding.m_eState == KDBBuilding.EState.eDestroyed) { return; }
                m_curSelectBuilding = clickedBuilding;
                m_buildingMenu.SetBuilding(m_curSelectBuilding); 
            }
            else 
            {   // clear menu if mouse click off screen or building
                // A click that hits no building trigger clears the menu and the selection.
                m_buildingMenu.Reset(); m_curSelectBuilding = null;
            }
        }
        else
        {
            RaycastHit hit = new RaycastHit(); 
            // While placing, the ray is tested against the game manager's ground hit mask. A click
            // that misses leaves the preview where it was.
            bool isCollider = Physics.Raycast(ray, out hit, float.PositiveInfinity, KGameManager.Get().m_hitLayerMask.value);
            if (isCollider)
            {   // check object hit         
                m_curPlaceBuilding.m_selfTrans.position = hit.point; 
            }      
        }
    }
    /// <summary>
    /// Copies rank text, rank icon, ore and gold from the user record into the HUD labels. Power is
    /// not shown here.
    /// </summary>
    public void SyncDatabaseUserInfo()
    {
        m_rankLabel.text = m_dbUserInfo.GetRankLocalizeID();
        m_rankIcon.spriteName = m_dbUserInfo.GetRankSpriteID();
        UpdateResourceUI();
    }
    /// <summary>
    /// Also called directly through the "UpdateResource" message, so other code can refresh the ore
    /// and gold labels after changing the record.
    /// </summary>
    public void UpdateResourceUI() { m_oreLabel.text = m_dbUserInfo.m_ore.ToString(); m_goldLabel.text = m_dbUserInfo.m_gold.ToString(); }
    /// <summary>
    /// Resets the screen to its default layout each time the state is entered: the HUD groups are
    /// shown, every building panel and the help panel are hidden, the click gate and store mode
    /// flag are cleared, and the HQ tab is selected.
    /// </summary>
    public override void BeginState()
    {
        base.BeginState();
        m_hudPanel.SetActive(true);
        m_buildingMenu.gameObject.SetActive(true); m_buildingOrder.gameObject.SetActive(false); m_bottomPanel.SetActive(true);
        m_leftPanel.SetActive(true); m_rightPanel.SetActive(true); m_bottomLeftPanel.SetActive(true);  m_bottomRightPanel.SetActive(true); 
        m_guiHelpPanel.gameObject.SetActive(false);
        m_topLeftPanel.SetActive(true); m_buildingInfoPanel.gameObject.SetActive(false); m_buildingPanel.gameObject.SetActive(false); m_buildingProductionPanel.gameObject.SetActive(false); m_buildingResearchPanel.gameObject.SetActive(false); m_buildingUpgradePanel.gameObject.SetActive(false);
        SyncDatabaseUserInfo(); m_buildingMenu.Reset();  m_ignoreClickFlag = false;
        m_isOpenStoreWithGoldPage = false;
        m_factoryTabMgr.ActiveTab(m_hqTab);
    }
    public override void EndState()
    {
        base.EndState(); m_buildingMenu.Reset();
    }
    /// <summary>
    /// Switches to the construction state and then binds each saved building record to its scene
    /// object. A record whose template name has no entry in m_mapBaseBuilding gets no bar and no
    /// InitState.
    /// </summary>
    public void OnSceneLoaded()
    {
        m_gameMgr.ChangeGameState(KGameState.EGameState.eConstructState);
        m_hintService.ShowBusy(false);
        foreach (KDBBuilding building in m_dbUserInfo.m_buildingList)
        {
            KBuilding kBuilding;
            if(m_mapBaseBuilding.TryGetValue(building.m_dbBuildingTpl.m_buildingName,out kBuilding))
            {
                // Each bound building gets its own progress bar, parented under the shared bar
                // container before it is bound, so the bar exists when InitState runs.
                GameObject barObj = (GameObject)Instantiate(m_constructionBarPrefab, Vector3.zero, Quaternion.identity);
                barObj.transform.parent = m_constructionBarParentTrans;
                kBuilding.BindConstructionBar(barObj.GetComponent<KGuiConstructionBar>());
                kBuilding.InitState(building);
            }
        }
    }
    /// <summary>
    /// Does nothing unless this state is enabled. Otherwise it clears the busy hint and switches to
    /// the entry state.
    /// </summary>
    protected override void OnTargetSceneLoaded()
    {
        if (!base.enabled) { return; }
        m_hintService.ShowBusy(false); m_gameMgr.ChangeGameState(KGameState.EGameState.eEntryState);
    }
    /// <summary>
    /// Starts loading the main scene asynchronously. The busy hint stays until OnTargetSceneLoaded
    /// clears it.
    /// </summary>
    private void OnEnterEntry()
    {
        Application.LoadLevelAsync("1mainScene");
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForLoadScene);
    }
    /// <summary>
    /// Opening the build catalogue clears the selection and hides every HUD group, so only the
    /// catalogue panel is visible.
    /// </summary>
    private void OnOpenBuildingPanel()
    {
        m_buildingMenu.Reset(); m_curSelectBuilding = null;
        m_bottomPanel.SetActive(false); m_leftPanel.SetActive(false); m_rightPanel.SetActive(false); m_bottomLeftPanel.SetActive(false); m_bottomRightPanel.SetActive(false); m_hudPanel.SetActive(false); m_topLeftPanel.SetActive(false);
        m_buildingPanel.gameObject.SetActive(true);
    }
    private void OnSelectBuildingItem(string _buildingName)
    {
        m_curDBBuildingTpl = m_dbUserInfo.GetBuildingTemplate(_buildingName);
        m_buildingPanel.ShowBuildingInfo(m_curDBBuildingTpl);
    }
    /// <summary>
    /// Spawns the preview where the screen centre meets the ground. Integer division picks the
    /// centre pixel, for example a width of 1365 gives 682. The preview is renamed to the prefab's
    /// name, dropping Unity's "(Clone)" suffix, because OnConfirmBuild and
    /// OnRequestPutBuildingInfoInvoke use that name as the template key. The camera is locked so
    /// drags move the preview, not the view.
    /// </summary>
    private void OnPrepareForBuild()
    {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3((float)(Screen.width / 2), (float)(Screen.height / 2), 0)); 
        RaycastHit hit = new RaycastHit();        
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, KGameManager.Get().m_hitLayerMask.value))
        {
            GameObject buildingPrefab = m_gameMgr.QueryPrefab(m_curDBBuildingTpl.m_buildingName); 
            GameObject newBuilding = Instantiate(buildingPrefab, hit.point, Quaternion.identity) as GameObject;
            newBuilding.name = buildingPrefab.name;
            m_curPlaceBuilding = newBuilding.GetComponent<KBuilding>();
 
            m_buildingOrder.gameObject.SetActive(true); 
            m_buildingOrder.m_followTargetTrans = m_curPlaceBuilding.m_selfTrans;
            m_strategyCam.SetMoveFlag(false);
        }
        else
        {
            // With no ground under the screen centre, nothing is spawned and the HUD hidden by
            // OnOpenBuildingPanel is restored.
            m_bottomPanel.SetActive(true); m_leftPanel.SetActive(true); m_rightPanel.SetActive(true); m_bottomLeftPanel.SetActive(true); m_bottomRightPanel.SetActive(true); m_hudPanel.SetActive(true); m_topLeftPanel.SetActive(true);
        }
        // Runs on both paths, so the catalogue closes even when placement fails.
        HideBuildPanel();
    }
    /// <summary>
    /// Shows the construction bar container again alongside hiding the catalogue.
    /// </summary>
    private void HideBuildPanel()
    {
        m_constructionBarParentTrans.gameObject.SetActive(true); m_buildingPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// Sends the placement only when the preview's collider list is empty; otherwise the message
    /// changes nothing and placement continues. m_curPlaceBuilding is kept so the server reply can
    /// finish the record.
    /// </summary>
    private void OnConfirmBuild()
    {
        if (m_curPlaceBuilding.m_colliders.Count == 0)
        {
            // The dictionary indexer depends on the preview name set in OnPrepareForBuild matching
            // a template key exactly, and it throws if no such key exists.
            KDBBuildingTemplate tpl = m_dbUserInfo.m_mapBuildingTemplate[m_curPlaceBuilding.name];
            int startLevelID = tpl.GetStartLevel().m_levelID;
            Vector3 pos = m_curPlaceBuilding.m_selfTrans.position;

            // Sends the world position, the yaw and the start level's ID. The reply arrives as
            // OnRequestPutBuildingInfoInvoke.
            GameClient.NetworkHelper.PutBuildingInfo(pos.x, pos.y, pos.z, m_curPlaceBuilding.m_selfTrans.localEulerAngles.y, startLevelID);
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);

            m_buildingOrder.gameObject.SetActive(false); 
            m_bottomPanel.SetActive(true); m_leftPanel.SetActive(true); m_rightPanel.SetActive(true); m_bottomLeftPanel.SetActive(true); m_bottomRightPanel.SetActive(true); m_topLeftPanel.SetActive(true); 
        }
    }
    /// <summary>
    /// Server acknowledgement for a placed building. On success, the local building record is
    /// created from the still-pending m_curPlaceBuilding plus the server IDs, construction starts,
    /// and start-level ore and power are deducted. The camera is unlocked in both outcomes. On
    /// failure, the placement is cancelled and the preview object is removed.
    /// </summary>
    private void OnRequestPutBuildingInfoInvoke(DBBuildingCore _bc, bool _isOK)
    {
        m_hintService.ShowBusy(false); m_strategyCam.SetMoveFlag(true);
        if (_isOK)
        {
            // The server supplies the building ID, product ID, total power and user ID. Position,
            // yaw, template and start level come from the local preview.
            KDBBuildingTemplate tpl = m_dbUserInfo.GetBuildingTemplate(m_curPlaceBuilding.name); // apply changes to local database
            KDBBuilding building = m_dbUserInfo.CreateDBBuilding(tpl.m_buildingName);
            building.m_dbBuildingTpl = tpl;
            building.m_pos = m_curPlaceBuilding.m_selfTrans.localPosition;
            building.m_angleY = m_curPlaceBuilding.m_selfTrans.localEulerAngles.y;
            building.m_buildingID = _bc.kid;
            building.m_curLevelIdx = tpl.m_startLevelIdx;
            building.m_eState = KDBBuilding.EState.eUnderConstruction;
            building.m_productID = _bc.productid;
            building.m_totalPower = _bc.powerall;
            building.m_userID = _bc.userid;
            m_curPlaceBuilding.m_dbBuilding = building;
            building.m_building = m_curPlaceBuilding;
            // An HQ record is also stored as the user's HQ reference in addition to going into the
            // building list.
            if (building.m_dbBuildingTpl.m_buildingName == "HQ")
            {
                m_dbUserInfo.m_dbHQBuilding = building;
            }
            m_dbUserInfo.m_buildingList.Add(building);

            // The bar must be bound before BeginConstruction so the construction timer has a bar
            // to display on.
            GameObject barObj = (GameObject)Instantiate(m_constructionBarPrefab, Vector3.zero, Quaternion.identity);
            barObj.transform.parent = m_constructionBarParentTrans;
            m_curPlaceBuilding.BindConstructionBar(barObj.GetComponent<KGuiConstructionBar>());
            m_curPlaceBuilding.BeginConstruction(tpl.GetStartLevel().m_costTime); 
            // The preview reference is cleared before the costs are deducted, so Update and
            // OnClick stop moving this building. The ore and power costs are those of the start
            // level; for example, with 500 ore and a cost of 120, the HUD then shows 380.
            m_curPlaceBuilding = null;
            m_dbUserInfo.m_ore -= tpl.GetStartLevel().m_costOre;  m_dbUserInfo.m_power -= tpl.GetStartLevel().m_costPower;
            SyncDatabaseUserInfo();
        }
        else
        {
            m_hintService.ShowError("OnRequestPutBuildingInfoInvoke() - error");
            OnCancelBuild();
        }
    }
    /// <summary>
    /// Lets the building run its own cancel step before its GameObject is destroyed, then unlocks
    /// the camera and restores the HUD groups. The failed-reply path uses this too, so it expects
    /// m_curPlaceBuilding to be set.
    /// </summary>
    private void OnCancelBuild()
    {
        m_curPlaceBuilding.OnCancelBuild(); 
        Destroy(m_curPlaceBuilding.gameObject); m_curPlaceBuilding = null; m_strategyCam.SetMoveFlag(true);
        m_buildingOrder.gameObject.SetActive(false); 
        m_bottomPanel.SetActive(true); m_leftPanel.SetActive(true); m_rightPanel.SetActive(true); m_bottomLeftPanel.SetActive(true); m_bottomRightPanel.SetActive(true);  m_topLeftPanel.SetActive(true); 
    }
    /// <summary>
    /// Each button press rotates the preview by a fixed 5 units, counter-clockwise negative and
    /// clockwise positive.
    /// </summary>
    private void OnCCWBuild() { m_curPlaceBuilding.Rotation(-5.0f); }
    private void OnCWBuild() { m_curPlaceBuilding.Rotation(5.0f); }
    /// <summary>
    /// A lost connection drops any pending hints, shows the interruption error, loads the "Empty"
    /// scene and returns to the login state.
    /// </summary>
    protected override void OnDisconnectedFromNetwork()
    {
        m_hintService.Reset(); m_hintService.ShowError(KLocalizeManager.EMsgID.eConnectionInterrupt); 
        Application.LoadLevelAsync("Empty"); m_gameMgr.ChangeGameState(KGameState.EGameState.eLoginState);
    }
 
    /// <summary>
    /// Sets m_ignoreClickFlag before showing the info panel. OnCloseBuildingInfoPanel clears it, so
    /// world clicks resume only after the panel is closed.
    /// </summary>
    private void OnOpenBuildingInfoPanel()
    {
        m_ignoreClickFlag = true;
        m_buildingInfoPanel.gameObject.SetActive(true); m_buildingInfoPanel.BindingBuildingInfo(m_curSelectBuilding);
        m_bottomRightPanel.SetActive(false); m_bottomPanel.SetActive(false); m_leftPanel.SetActive(false); m_rightPanel.SetActive(false); m_bottomLeftPanel.SetActive(false); m_topLeftPanel.SetActive(false); m_hudPanel.SetActive(false);
        m_buildingMenu.Reset();
    }
    private void OnCloseBuildingInfoPanel() 
    { 
        m_ignoreClickFlag = false;
        m_bottomRightPanel.SetActive(true); m_bottomPanel.SetActive(true); m_leftPanel.SetActive(true); m_rightPanel.SetActive(true); m_bottomLeftPanel.SetActive(true); m_topLeftPanel.SetActive(true); m_hudPanel.SetActive(true);
        m_buildingInfoPanel.gameObject.SetActive(false); 
    }
    /// <summary>
    /// Opens the upgrade panel only after both the current and the next level records exist
    /// locally, fetching each missing one in turn. For example, at level index 2 of 5 with both
    /// records missing, it queries index 2, and the reply runs the current-level step. That step
    /// queries GetNextLevelIndex, and the second reply opens the panel.
    /// </summary>
    public void OnOpenBuildingUpgradePanel()
    {
        m_ignoreClickFlag = true;
        
        if (m_curSelectBuilding.m_dbBuilding.GetCurrentLevel() == null)
        {
            GameClient.NetworkHelper.FindBuildingInfobyNextLevel(
                        m_curSelectBuilding.m_dbBuilding.GetBuildingTemplateID(), m_curSelectBuilding.m_dbBuilding.m_curLevelIdx);
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
            // The continuation is stored here and run by OnFindBuildingInfobyNextLevelInvoke when
            // the level record arrives.
            m_queryLevelCallBack = OnOpenBuildingUpgradePanelQueryCurrentLevelReady;
        }
        else
        {
            OnOpenBuildingUpgradePanelQueryCurrentLevelReady();
        }
    }
    private void OnOpenBuildingUpgradePanelQueryCurrentLevelReady()
    {
        // At the top level (current index equals total levels), no next level is fetched and the
        // panel opens at once.
        if (m_curSelectBuilding.m_dbBuilding.m_curLevelIdx != m_curSelectBuilding.m_dbBuilding.m_dbBuildingTpl.m_totalLevels)
        {
            if (m_curSelectBuilding.m_dbBuilding.GetNextLevel() != null)
            {
                OnOpenBuildingUpgradePanelQueryNextLevelReady();
            }
            else
            {
                GameClient.NetworkHelper.FindBuildingInfobyNextLevel(
                                    m_curSelectBuilding.m_dbBuilding.GetBuildingTemplateID(), m_curSelectBuilding.m_dbBuilding.GetNextLevelIndex());
                m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
                m_queryLevelCallBack = OnOpenBuildingUpgradePanelQueryNextLevelReady;
            }
        }
        else
        {
            OnOpenBuildingUpgradePanelQueryNextLevelReady();
        }
    }
    /// <summary>
    /// Final step of the upgrade chain: binds the panel to the selected building and hides the HUD
    /// groups.
    /// </summary>
    private void OnOpenBuildingUpgradePanelQueryNextLevelReady()
    {
        m_buildingUpgradePanel.gameObject.SetActive(true); m_buildingUpgradePanel.BindingBuildingInfo(m_curSelectBuilding);
        m_bottomRightPanel.SetActive(false); m_bottomPanel.SetActive(false); m_leftPanel.SetActive(false); m_rightPanel.SetActive(false); m_bottomLeftPanel.SetActive(false); m_topLeftPanel.SetActive(false); m_hudPanel.SetActive(false);
        m_buildingMenu.Reset();
    }
    private void OnCloseBuildingUpgradePanel() 
    { 
        m_ignoreClickFlag = false;
        m_bottomRightPanel.SetActive(true); m_bottomPanel.SetActive(true); m_leftPanel.SetActive(true); m_rightPanel.SetActive(true); m_bottomLeftPanel.SetActive(true); m_topLeftPanel.SetActive(true); m_hudPanel.SetActive(true);
        m_buildingUpgradePanel.gameObject.SetActive(false); 
    }
    /// <summary>
    /// Converts a server level record into a KDBLevel and adds it to the template's level map under
    /// its level index. Note the field mapping: parentid becomes the next level ID and experience
    /// becomes the production time. Dictionary.Add throws if that index is already present, which
    /// the callers avoid by querying only levels that were reported missing.
    /// </summary>
    private void OnFindBuildingInfobyNextLevelInvoke(DBGradeTree _gt, bool _isOK)
    {
        m_hintService.ShowBusy(false);
        if (_isOK)
        {
            KDBLevel level = new KDBLevel();
            level.m_levelID = _gt.treeid; level.m_nextLevelID = _gt.parentid; level.m_levelIdx = _gt.levels; level.m_efficiency = _gt.efficiency;
            level.m_costOre = _gt.mineral; level.m_costPower = _gt.power; level.m_costTime = _gt.costtime; level.m_productTime = _gt.experience;
            m_curSelectBuilding.m_dbBuilding.m_dbBuildingTpl.m_mapLevel.Add(level.m_levelIdx, level);
            // Resumes whichever open sequence stored the callback, either the upgrade chain or the
            // production panel.
            m_queryLevelCallBack();
        }
        else
        {
            // On failure the chain stops without running the callback, and clicks on the map are
            // re-enabled.
            m_ignoreClickFlag = false;
            m_hintService.ShowError("OnFindBuildingInfobyNextLevelInvoke() - error");
        }
    }
    /// <summary>
    /// Sends the upgrade only if no other request is pending and the player can afford the next
    /// level. For example, 300 ore with a cost of 250 passes, but 40 power against a cost of 50
    /// fails and only logs. Costs are not deducted until the reply.
    /// </summary>
    private void OnUpgradeBuilding()
    {
        if (KDBUserInfo.m_isSendingRequest) { return; }
        KDBLevel nextLevel = m_curSelectBuilding.m_dbBuilding.GetNextLevel();
        if (m_dbUserInfo.m_ore >= nextLevel.m_costOre && m_dbUserInfo.m_power >= nextLevel.m_costPower)
        {
            KDBUserInfo.m_isSendingRequest = true; 
            GameClient.NetworkHelper.UpdateNextLevel(m_curSelectBuilding.m_dbBuilding.m_buildingID, nextLevel.m_levelID);
        }
        else
        {
            Debug.Log("OnUpgradeBuilding() ------not enough resource!!!");
        }
    }
    /// <summary>
    /// Clears the request gate on both outcomes. On success it deducts the next level's costs,
    /// starts the upgrade timer with that level's time and refreshes the open panel.
    /// </summary>
    private void OnUpdateNextLevelInvoke(bool _isOK)
    {
        KDBUserInfo.m_isSendingRequest = false;
        if (_isOK)
        {
            KDBLevel nextLevel = m_curSelectBuilding.m_dbBuilding.GetNextLevel();
            m_dbUserInfo.m_ore -= nextLevel.m_costOre; m_dbUserInfo.m_power -= nextLevel.m_costPower; SyncDatabaseUserInfo();
            m_curSelectBuilding.BeginUpgrade(nextLevel.m_costTime);
            m_buildingUpgradePanel.UpdateBindingBuildingInfo();
        }
        else
        {
            m_hintService.ShowError("OnUpdateNextLevelInvoke() - error");
        }
    }
    /// <summary>
    /// Clears the previous tech choice so that a research request needs a fresh selection in this
    /// panel.
    /// </summary>
    private void OnOpenBuildingResearchPanel()
    {
        m_curSelectTech = null; m_ignoreClickFlag = true;
        m_buildingResearchPanel.gameObject.SetActive(true); m_buildingResearchPanel.BindingBuildingInfo(m_curSelectBuilding);
        m_bottomRightPanel.SetActive(false); m_bottomPanel.SetActive(false); m_leftPanel.SetActive(false); m_rightPanel.SetActive(false); m_bottomLeftPanel.SetActive(false); m_topLeftPanel.SetActive(false); m_hudPanel.SetActive(false);
        m_buildingMenu.Reset();
    }
    private void OnCloseBuildingResearchPanel()
    {
        m_ignoreClickFlag = false;
        m_bottomRightPanel.SetActive(true); m_bottomPanel.SetActive(true); m_leftPanel.SetActive(true); m_rightPanel.SetActive(true); m_bottomLeftPanel.SetActive(true); m_topLeftPanel.SetActive(true); m_hudPanel.SetActive(true);
        m_buildingResearchPanel.gameObject.SetActive(false); 
    }
    private void OnFindProductSkillInvoke(List<DBSkillInfo> _dbSkillInfoList, bool _isOK)
    {
    }
    private void OnSelectTech(string _techName)
    {
        m_curSelectTech = m_dbUserInfo.GetTechnology(_techName);
        m_buildingResearchPanel.ShowTechInfo(m_curSelectTech);
    }
    /// <summary>
    /// Sends the tech chosen through OnSelectTech for the selected building. Resources are deducted
    /// only in OnProductSkillInvoke.
    /// </summary>
    private void OnResearchTech()
    {
        if (KDBUserInfo.m_isSendingRequest) { return; }
        KDBUserInfo.m_isSendingRequest = true;
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        GameClient.NetworkHelper.ProductSkill(m_curSelectTech.m_techID, m_curSelectBuilding.m_dbBuilding.m_buildingID);
    }
    /// <summary>
    /// On success it starts the research timer with the tech's cost time and deducts its ore and
    /// power. It then calls UpdateResourceUI rather than SyncDatabaseUserInfo, so the rank labels
    /// are not refreshed.
    /// </summary>
    private void OnProductSkillInvoke(bool _isOK)
    {
        KDBUserInfo.m_isSendingRequest = false; 
        m_hintService.ShowBusy(false);
        if (_isOK)
        {
            m_curSelectBuilding.BeginResearch(m_curSelectTech.m_costTime, m_curSelectTech); m_buildingResearchPanel.UpdateLastTechInfo();
            m_dbUserInfo.m_ore -= m_curSelectTech.m_costOre; m_dbUserInfo.m_power -= m_curSelectTech.m_costPower; UpdateResourceUI();
        }
        else
        {
            m_hintService.ShowError("OnProductSkillInvoke() - error");
        }
    }
    /// <summary>
    /// The production panel needs only the current level, because production reads that level's
    /// production time and efficiency. The missing record is fetched first, with
    /// OnQueryCurrentLevelReady as the continuation.
    /// </summary>
    private void OnOpenBuildingProductionPanel()
    {
        m_curSelectAmmo = null;
        if (m_curSelectBuilding.m_dbBuilding.GetCurrentLevel() == null)
        {
            GameClient.NetworkHelper.FindBuildingInfobyNextLevel(
                        m_curSelectBuilding.m_dbBuilding.GetBuildingTemplateID(), m_curSelectBuilding.m_dbBuilding.m_curLevelIdx);
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
            m_queryLevelCallBack = OnQueryCurrentLevelReady;
        }
        else
        {
            OnQueryCurrentLevelReady();
        }
    }
    /// <summary>
    /// Clicks on the world are ignored from here until OnCloseBuildingProductionPanel runs. While
    /// the level query is pending, clicks still reach OnClick.
    /// </summary>
    private void OnQueryCurrentLevelReady()
    {
        m_ignoreClickFlag = true;
        m_buildingProductionPanel.gameObject.SetActive(true); m_buildingProductionPanel.BindingBuildingInfo(m_curSelectBuilding);
        m_bottomRightPanel.SetActive(false); m_bottomPanel.SetActive(false); m_leftPanel.SetActive(false); m_rightPanel.SetActive(false); m_bottomLeftPanel.SetActive(false); m_topLeftPanel.SetActive(false); m_hudPanel.SetActive(false);
        m_buildingMenu.Reset();
    }
    private void OnCloseBuildingProductionPanel()
    {
        m_ignoreClickFlag = false;
        m_bottomRightPanel.SetActive(true); m_bottomPanel.SetActive(true); m_leftPanel.SetActive(true); m_rightPanel.SetActive(true); m_bottomLeftPanel.SetActive(true); m_topLeftPanel.SetActive(true); m_hudPanel.SetActive(true);
        m_buildingProductionPanel.gameObject.SetActive(false); 
    }
    private void OnSelectProduct(string _productName)
    {
        m_curSelectAmmo = m_dbUserInfo.GetAmmo(_productName);
        m_buildingProductionPanel.ShowProductInfo(m_curSelectAmmo);
    }
    private void OnFindProductAmmoInvoke(List<DBAmmoInfo> _dbAmmoInfoList, bool _isOK)
    {
    }
    /// <summary>
    /// Sends the building ID and template ID. The reply's _isOre flag tells
    /// OnProduceOreOrPowerInvoke whether ore or power was started.
    /// </summary>
    private void OnProduceOreOrPower()
    {
        if (KDBUserInfo.m_isSendingRequest) { return; }
        KDBUserInfo.m_isSendingRequest = true;
        long buildingID = m_curSelectBuilding.m_dbBuilding.m_buildingID;
        string buildingTemplateID = m_curSelectBuilding.m_dbBuilding.m_dbBuildingTpl.m_buildingTemplateID;
        GameClient.NetworkHelper.ProductOreOrPower(buildingID, buildingTemplateID);
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
    }
    /// <summary>
    /// On success it starts the matching timer with the current level's production time and
    /// refreshes the refinery or power plant subpanel. No resources are deducted here.
    /// </summary>
    private void OnProduceOreOrPowerInvoke(bool _isOre, bool _isOK)
    {
        KDBUserInfo.m_isSendingRequest = false; 
        m_hintService.ShowBusy(false);
        if (_isOK)
        {
            KDBLevel level = m_curSelectBuilding.m_dbBuilding.GetCurrentLevel();
            if (_isOre)
            {
                m_curSelectBuilding.BeginProduceOre(level.m_productTime);
                m_buildingProductionPanel.m_guiRefineryPanel.UpdateRefineryPanel(m_curSelectBuilding.m_dbBuilding);
            }
            else
            {
                m_curSelectBuilding.BeginProducePower(level.m_productTime);
                m_buildingProductionPanel.m_guiPowerPlantPanel.UpdatePowerPlantPanel(m_curSelectBuilding.m_dbBuilding);
            }
        }
        else
        {
            m_hintService.ShowError("OnProduceOreOrPowerInvoke() - error");
        }
    }
    /// <summary>
    /// Uses the ammo chosen through OnSelectProduct and the selected building. Costs are applied
    /// only when the reply succeeds.
    /// </summary>
    private void OnProduceAmmo()
    {
        if (KDBUserInfo.m_isSendingRequest) { return; }
        KDBUserInfo.m_isSendingRequest = true;
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        GameClient.NetworkHelper.ProductAmmo(m_curSelectAmmo.m_ammoID, m_curSelectBuilding.m_dbBuilding.m_buildingID);
    }
    /// <summary>
    /// The per-unit ammo costs are multiplied by the current level's efficiency. For example, an
    /// ore cost of 20 at efficiency 3 deducts 60 ore.
    /// </summary>
    private void OnProductAmmoInvoke(bool _isOK)
    {
        KDBUserInfo.m_isSendingRequest = false; 
        m_hintService.ShowBusy(false);
        if (_isOK)
        {
            m_curSelectBuilding.BeginProduceAmmo(m_curSelectAmmo.m_costTime, m_curSelectAmmo); m_buildingProductionPanel.UpdateLastProductInfo();
            int efficiency = m_curSelectBuilding.m_dbBuilding.GetCurrentLevel().m_efficiency;
            m_dbUserInfo.m_ore -= m_curSelectAmmo.m_costOre * efficiency; m_dbUserInfo.m_power -= m_curSelectAmmo.m_costPower * efficiency; UpdateResourceUI();
        }
        else
        {
            m_hintService.ShowError("OnProductAmmoInvoke() - error");
        }
    }
    /// <summary>
    /// Opens the store in normal mode: clears the selection, hides every HUD group and clears the
    /// gold-page flag so that closing restores the full HUD.
    /// </summary>
    private void OnOpenStorePanel()
    {    
        if (!base.enabled) { return; }
        m_buildingMenu.Reset(); m_curSelectBuilding = null;
        m_guiStore.gameObject.SetActive(true); m_guiStore.InitGuiStore();
        m_bottomPanel.SetActive(false); m_leftPanel.SetActive(false); m_rightPanel.SetActive(false); m_bottomLeftPanel.SetActive(false); m_bottomRightPanel.SetActive(false); m_hudPanel.SetActive(false); m_topLeftPanel.SetActive(false); 
        m_isOpenStoreWithGoldPage = false;
    }
    /// <summary>
    /// Reached when a speed-up costs more gold than the player has. It hides only the centre panel
    /// and opens the store on its gold page, leaving the other panels as they were.
    /// </summary>
    private void OpenStoreWithGoldPage()
    {
        if (!base.enabled) { return; }
        m_buildingMenu.Reset(); m_curSelectBuilding = null;
        m_guiStore.gameObject.SetActive(true); m_guiStore.InitGuiStoreWithGoldPage();
        m_centerPanel.SetActive(false);
        m_isOpenStoreWithGoldPage = true;
    }
    
    /// <summary>
    /// Restores whichever layout the store's opening path hid: only the centre panel for the gold
    /// page, otherwise all HUD groups.
    /// </summary>
    private void OnCloseStorePanel()
    {
        if (!base.enabled) { return; }
        m_guiStore.gameObject.SetActive(false); 
        if (m_isOpenStoreWithGoldPage)
        {
            m_centerPanel.SetActive(true);
        }
        else
        {
            m_bottomPanel.SetActive(true); m_leftPanel.SetActive(true); m_rightPanel.SetActive(true); m_bottomLeftPanel.SetActive(true); m_bottomRightPanel.SetActive(true); m_hudPanel.SetActive(true); m_topLeftPanel.SetActive(true); 
        }
    }
    /// <summary>
    /// Clears the selection and hides all HUD groups while help is shown. OnCloseHelpPanel restores
    /// them, and both do nothing while this state is disabled.
    /// </summary>
    private void OnOpenHelpPanel()
    {
        if (!base.enabled) { return; }
        m_buildingMenu.Reset(); m_curSelectBuilding = null;
        m_guiHelpPanel.gameObject.SetActive(true);
        m_bottomPanel.SetActive(false); m_leftPanel.SetActive(false); m_rightPanel.SetActive(false); m_bottomLeftPanel.SetActive(false); m_bottomRightPanel.SetActive(false); m_topLeftPanel.SetActive(false); m_hudPanel.SetActive(false); 
    }
    private void OnCloseHelpPanel()
    {
        if (!base.enabled) { return; }
        m_guiHelpPanel.gameObject.SetActive(false); 
        m_bottomPanel.SetActive(true); m_leftPanel.SetActive(true); m_rightPanel.SetActive(true); m_bottomLeftPanel.SetActive(true); m_bottomRightPanel.SetActive(true); m_topLeftPanel.SetActive(true); m_hudPanel.SetActive(true); 
    }
    /// <summary>
    /// Clears the menu and selection before the strategy camera travels to the named building, so
    /// no panel keeps acting on the old selection.
    /// </summary>
    public void MoveToBuilding(string _buildingName) { m_buildingMenu.Reset(); m_curSelectBuilding = null; m_strategyCam.MoveToBuilding(_buildingName); }
    /// <summary>
    /// Reply to a paid speed-up of any kind. On success it deducts m_speedupCostGold and advances
    /// the timer chosen by m_eSpeedupType on the selected building. A failed reply only clears the
    /// request gate and busy hint.
    /// </summary>
    private void SpeedUpInvoke(bool _isOK)
    {
        KDBUserInfo.m_isSendingRequest = false; 
        m_hintService.ShowBusy(false);
        if (_isOK)
        {
            // Each advanced timer is set to its interval minus 0.1, so it finishes shortly after.
            // For example, an interval of 300 gives an elapsed value of 299.9.
            float finalElps = 0.1f;
            switch (m_eSpeedupType)
            {
                case ESpeedUpType.eSpeedupProduction:
                    m_dbUserInfo.ModifyGold(-m_speedupCostGold);
                    // Production speed-up moves the timer of what the building produces.
                    switch (m_curSelectBuilding.m_dbBuilding.m_eState)
                    {
                        case KDBBuilding.EState.eProducingAmmo:
                            m_curSelectBuilding.m_dbBuilding.m_produceAmmoTimer.m_fElps = m_curSelectBuilding.m_dbBuilding.m_produceAmmoTimer.m_fInterval - finalElps;
                            break;
                        case KDBBuilding.EState.eProducingOre:
                            m_curSelectBuilding.m_dbBuilding.m_produceOreTimer.m_fElps = m_curSelectBuilding.m_dbBuilding.m_produceOreTimer.m_fInterval - finalElps;
                            break;
                        case KDBBuilding.EState.eProducingPower:
                            m_curSelectBuilding.m_dbBuilding.m_producePowerTimer.m_fElps = m_curSelectBuilding.m_dbBuilding.m_producePowerTimer.m_fInterval - finalElps;
                            break;
                    }
                    break;
                case ESpeedUpType.eSpeedupResearch:
                    m_dbUserInfo.ModifyGold(-m_speedupCostGold); 
                    m_curSelectBuilding.m_dbBuilding.m_researchTimer.m_fElps = m_curSelectBuilding.m_dbBuilding.m_researchTimer.m_fInterval - finalElps;
                    break;
                case ESpeedUpType.eSpeedupUpgrade:
                    m_dbUserInfo.ModifyGold(-m_speedupCostGold);
                    m_curSelectBuilding.m_dbBuilding.m_upgradeTimer.m_fElps = m_curSelectBuilding.m_dbBuilding.m_upgradeTimer.m_fInterval - finalElps;
                    break;
            }
        }
    }
    /// <summary>
    /// Three outcomes: a pending request ignores the call, too little gold opens the store's gold
    /// page, and otherwise the paid speed-up is sent. For example, 30 gold against a cost of 50
    /// opens the store. The type is recorded so that SpeedUpInvoke advances the upgrade timer.
    /// </summary>
    public void FinishUpgrade()
    {
        if (KDBUserInfo.m_isSendingRequest) { return; }
        else if (m_dbUserInfo.m_gold < m_speedupCostGold)
        {
            OpenStoreWithGoldPage();
        }
        else
        {
            KDBUserInfo.m_isSendingRequest = true;
            GameClient.NetworkHelper.SpeedUpPaid(m_curSelectBuilding.m_dbBuilding.m_buildingID, m_speedupCostGold);
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
            m_eSpeedupType = ESpeedUpType.eSpeedupUpgrade;
        }
       
    }
    /// <summary>
    /// Same gate, gold check and request as FinishUpgrade, but it records the research type so the
    /// reply advances the research timer.
    /// </summary>
    public void FinishResearch()
    {
        if (KDBUserInfo.m_isSendingRequest) { return; }
        else if (m_dbUserInfo.m_gold < m_speedupCostGold)
        {
            OpenStoreWithGoldPage();
        }
        else
        {
            KDBUserInfo.m_isSendingRequest = true;
            GameClient.NetworkHelper.SpeedUpPaid(m_curSelectBuilding.m_dbBuilding.m_buildingID, m_speedupCostGold);
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
            m_eSpeedupType = ESpeedUpType.eSpeedupResearch;
        }
    }
    /// <summary>
    /// Same gate, gold check and request as FinishUpgrade, but it records the production type so
    /// the reply advances the active production timer.
    /// </summary>
    public void FinishProduce()
    {
        if (KDBUserInfo.m_isSendingRequest) { return; }
        else if (m_dbUserInfo.m_gold < m_speedupCostGold)
        {
            OpenStoreWithGoldPage();
        }
        else
        {
            KDBUserInfo.m_isSendingRequest = true; 
            GameClient.NetworkHelper.SpeedUpPaid(m_curSelectBuilding.m_dbBuilding.m_buildingID, m_speedupCostGold); 
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
            m_eSpeedupType = ESpeedUpType.eSpeedupProduction;
        }
    }
}
