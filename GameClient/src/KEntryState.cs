using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using GameClient;
using ElnoRa;

/// <summary>
/// Main lobby game state. It owns the lobby panels and reacts to named messages subscribed in
/// InitState. Most open/close pairs hide or restore the same set of main widgets.
/// </summary>
public class KEntryState : KGameState
{
    /// <summary>
    /// Update calls this timer every frame, and the equipment panel is refreshed only when it fires
    /// while m_needUpdateEquipmentPanel is set.
    /// </summary>
    KTimer m_updateTimer = new KTimer(0.5f);

    KMsgHandler0 m_msgOnEnterRoom;
    KMsgHandler0 m_msgOnEnterConstruction;

    public UISprite m_headIconSprite;
    public UILabel m_nameLabel;
    public UILabel m_rankLabel;
    public UISprite m_rankIcon;
    public UILabel m_oreLabel;
    public UILabel m_goldLabel;
    public UILabel m_expCurrentLabel;
    public UILabel m_expRequireLabel;
    public UISlider m_expSlider;

    public UIInput m_uiInput;
    public GameObject m_btnModifyAccount;
    public GameObject m_modifyAccountFlag;
    public UILabel m_renameLabel;
    public UILabel m_password1Label;
    public UILabel m_password2Label;
    KMsgHandler0 m_msgOnRenameUser;
    KMsgHandler0 m_msgCreateUserSucceed;
    KMsgHandler0 m_msgCreateUserFailed;
    KMsgHandler0 m_msgOnModifyAccount;

    KMsgHandler1<string> m_msgOnInspectVehicle;
    KMsgHandler1<string> m_msgOnOpenStorePanelWithAmmoName;
    KMsgHandler0 m_msgOnBackToUnitGrp;
    public KGuiAmmoList m_guiAmmoList;

    public KGuiCptSlotList m_guiCptSlotList;

    public KGuiTabManager m_uiFactoryTabMgr;
    public KGuiTab m_defaultFactoryTab;
    public KGuiTabManager m_uiUnitTabMgr;
    public KGuiTab m_defaultUnitTab;
    public KGuiTabManager m_uiUnitPropertyTabMgr;
    public KGuiTab m_defaultUnitPropertyTab;

    private KDBUnit m_curDBUnit;

    private int m_curSlot;
    public bool m_needUpdateEquipmentPanel = false;
    KMsgHandler1<int> m_msgOnOpenEquipmentPanel;
    KMsgHandler0 m_msgOnCloseEquipmentPanel;
    public GameObject m_equipmentPanel;
    public GameObject m_bottomPanel;
    public GameObject m_topPanel;
    public GameObject m_uiHUD;
    public GameObject m_uiBackToBattlefieldBtn;
    public KGuiMiniRoomInfo m_guiMiniRoom;
    public GameObject m_leftPanel;
    public GameObject m_rightPanel;

    KMsgHandler1<string> m_msgOnMountComponent;
    KMsgHandler1<string> m_msgOnUnmountComponent;
    KMsgHandler0 m_msgOnPutOnComponent;
    KMsgHandler0 m_msgOnTakeOffComponent;
    private KDBTechnology m_curDBTech;

    //用于查找某个Equipment
    private Dictionary<string, KGuiEquipment> m_mapGuiEquipment = new Dictionary<string, KGuiEquipment>();
    /// <summary>
    /// Indexed by slot ID, 0 to 11. An entry is null when nothing is mounted in that slot.
    /// </summary>
    private KGuiEquipment[] m_guiCurPutOnEquip = new KGuiEquipment[12];

    public KGuiEquipment[] m_guiEquipments;
    public KGuiUnitBonus m_guiUnitBonus;
    public GameObject m_guiHUDBtn;
    public KGuiStore m_guiStore;
    KMsgHandler0 m_msgOnOpenStorePanel;
    KMsgHandler0 m_msgOpenStoreWithGoldPage;
    KMsgHandler0 m_msgOnCloseStorePanel;

    KMsgHandler0 m_msgOnOpenSettingPanel;
    KMsgHandler0 m_msgOnCloseSettingPanel;

    public GameObject m_profilesPanel;

    KMsgHandler0 m_msgOnOpenProfilesPanel;
    KMsgHandler0 m_msgOnCloseProfilesPanel;

    public KGuiIconItem[] m_guiIconItemGrp;
    public UISprite m_selectHeadIcon;

    KMsgHandler1<int> m_msgOnSelectHeadIcon;
    /// <summary>
    /// A 1-based icon number. Entry i of m_guiIconItemGrp stands for icon i + 1, and sprite names
    /// are "headIcon" plus this number.
    /// </summary>
    private int m_curSelectHeadIconIdx = 0;
    KMsgHandler0 m_msgOnChangeHeadIcon;
    KMsgHandler1<bool> m_msgOnChangeHeadIconInvoke;

    //from Unit Property Sub State
    public KGuiUnitParamPanel m_guiUnitParamPanel;
    public KGuiUnitAttrPanel m_guiUnitAttrPanel;

    //from Promotion Sub State
    KMsgHandler0 m_msgUpdateResource;
    KMsgHandler1<bool> m_msgUpgradeRank;
    KMsgHandler0 m_msgHideUpgradeRankUI;
    public KGuiPromotion m_guiPromotion;

    public bool m_needShowUpgradeRankUI = false;

    public GameObject m_combatModePanel;

    KMsgHandler0 m_msgOnOpenCombatModePanel;
    KMsgHandler0 m_msgOnCloseCombatModePanel;

    public GameObject m_singlePlayerPanel;

    KMsgHandler2<int, bool> m_msgGetSingleInvoke;
    KMsgHandler0 m_msgOnOpenSinglePlayerPanel;
    KMsgHandler0 m_msgOnCloseSinglePlayerPanel;
    KMsgHandler0 m_msgOnStartSinglePlayerBattle;
    KMsgHandler0 m_msgOnLoadSinglePlayerCombatScene;

    public KGuiFriendCombatPanel m_friendCombatPanel;
    KMsgHandler0 m_msgOnOpenFriendCombatPanel;
    KMsgHandler0 m_msgOnCloseFriendCombatPanel;
    KMsgHandler0 m_msgSubscribeMasterInvoke;
    KMsgHandler1<int> m_msgOnCloseFriendCombatPanelFromRoom;

    //from Entry Map Sub State
    public KMapItem[] m_mapList;
    public int m_selectSinglePlayerMapIdx = 0;
    public int m_selectMultiPlayerMapIdx = 0;
    public string[] m_gameModeList;
    public int m_selGameModeIdx = 0;

    public KGuiTabManager m_mapListTabMgr;
    public KGuiTab m_defaultMapTab;
    KMsgHandler1<int> m_msgOnSelectMap;
    public UILabel m_mapTitle;

    public UISprite m_multiPlayerMapIcon;
    public UISprite m_multiPlayerMapName;
    public UISprite m_multiPlayerGameMode;

    public UISprite m_friendPlayerMapIcon;
    public UISprite m_friendPlayerMapName;
    public UISprite m_friendPlayerGameMode;

    public KGuiLeaderboardPanel m_guiLeaderboardPanel;
    KMsgHandler0 m_msgOnOpenLeaderboardPanel;
    KMsgHandler0 m_msgOnCloseLeaderboardPanel;
    KMsgHandler1<bool> m_msgOnFindRankInfoInvoke;

    public KGuiMailPanel m_guiMailPanel;
    KMsgHandler0 m_msgOnOpenMailPanel;
    KMsgHandler0 m_msgOnCloseMailPanel;
    KMsgHandler1<bool> m_msgOnReadIncomingMailDone;

    public KGuiHelp m_guiHelpPanel;
    KMsgHandler0 m_msgOnOpenHelpPanel;
    KMsgHandler0 m_msgOnCloseHelpPanel;

    KMsgHandler0 m_msgLoginOut;
    bool m_isLogOut = false;

    public KGuiLotteryPanel m_guiLotteryPanel;
    KMsgHandler0 m_msgOnOpenLotteryPanel;
    KMsgHandler0 m_msgOnCloseLotteryPanel;

    public GameObject m_chooseAINumPC;
    public GameObject m_chooseAINumMobile;

    public KGuiMsgHint m_mailNumHint;
    public KGuiMsgHint m_worldChatNumHint;
    public KGuiMsgHint m_personChatNumHint;

    public KGuiUnitLockItem[] m_guiUnitLockList;
    public KGuiUnitPurchasePanel m_guiUnitPurchasePanel;
    KMsgHandler0 m_msgOnCloseUnitPurchasePanel;

    public KGuiTabManager m_bottomTabMgr;
    public KGuiTab m_unitTab;

    public KGuiWorldChatPanel m_guiWorldChatPanel;
    public KGuiRelationPanel m_guiRelationPanel;

    KMsgHandler1<DBResponseMessage> m_msgOnLoginSucceed;

    bool m_isGiveGold = false;
    bool m_isGiveOre = false;
    /// <summary>
    /// Sizes of the one-time gifts sent in BeginState: 8 gold and 10000 ore.
    /// </summary>
    int m_giveGold = 8;
    int m_giveOre = 10000;
    KMsgHandler1<bool> m_msgAddOreOrCoinsInvoke;

    public KGuiTutorialPanel m_combatTutorialPanel;
    public GameObject m_constructTutorialGO;
    public GameObject m_entryTutorialGO;

    KMsgHandler1<NetworkDisconnection> m_msgOnDisconnectedFromServer2;
    KMsgHandler0 m_msgOnDisconnectedFromNoServer;

    public KGuiMultiPlayerPanel m_guiMultiPlayerPanel;
    KMsgHandler0 m_msgOnOpenMultiPlayerPanel;
    KMsgHandler1<int> m_msgOnCloseMultiPlayerPanel;

    KMsgHandler0 m_msgSwitchMainUIFromMP;
    KMsgHandler0 m_msgSwitchMainUIFromFC;

    KMsgHandler0 m_msgOnLoadCombatTutorialScene;

    /// <summary>
    /// Set by OnOpenMultiPlayerPanel and OnOpenFriendCombatPanel to record which room list was
    /// opened last.
    /// </summary>
    public enum ERoomInfo : int
    {
        eNone_Room = 0,
        eMP_Room,
        eFC_Room,
    }

    public ERoomInfo m_eRoomInfo = ERoomInfo.eNone_Room;

    /// <summary>
    /// Init the state.
    /// </summary> 
    public override void InitState()
    {
        base.InitState();

        m_msgOnEnterRoom = new KMsgHandler0(this.OnEnterRoom);
        m_msgOnEnterRoom.SubscribeMsg("OnEnterRoom");

        m_msgOnEnterConstruction = new KMsgHandler0(this.OnEnterConstruction);
        m_msgOnEnterConstruction.SubscribeMsg("OnEnterConstruction");

        m_msgOnRenameUser = new KMsgHandler0(this.OnRenameUser);
        m_msgOnRenameUser.SubscribeMsg("OnRenameUser");

        m_msgCreateUserSucceed = new KMsgHandler0(this.CreateUserSucceed);
        m_msgCreateUserSucceed.SubscribeMsg("CreateUserSucceed");

        m_msgCreateUserFailed = new KMsgHandler0(this.CreateUserFailed);
        m_msgCreateUserFailed.SubscribeMsg("CreateUserFailed");

        m_msgOnModifyAccount = new KMsgHandler0(this.OnModifyAccount);
        m_msgOnModifyAccount.SubscribeMsg("OnModifyAccount");

        m_msgOnInspectVehicle = new KMsgHandler1<string>(this.OnInspectVehicle);
        m_msgOnInspectVehicle.SubscribeMsg("OnInspectVehicle");

        m_msgOnOpenStorePanelWithAmmoName = new KMsgHandler1<string>(this.OnOpenStorePanelWithAmmoName);
        m_msgOnOpenStorePanelWithAmmoName.SubscribeMsg("OnOpenStorePanelWithAmmoName");

        m_msgOnBackToUnitGrp = new KMsgHandler0(this.OnBackToUnitGrp);
        m_msgOnBackToUnitGrp.SubscribeMsg("OnBackToUnitGrp");

        m_msgOnOpenEquipmentPanel = new KMsgHandler1<int>(this.OnOpenEquipmentPanel);
        m_msgOnOpenEquipmentPanel.SubscribeMsg("OnOpenEquipmentPanel");

        m_msgOnCloseEquipmentPanel = new KMsgHandler0(this.OnCloseEquipmentPanel);
        m_msgOnCloseEquipmentPanel.SubscribeMsg("OnCloseEquipmentPanel");

        m_msgOnMountComponent = new KMsgHandler1<string>(this.OnMountComponent);
        m_msgOnMountComponent.SubscribeMsg("OnMountComponent");

        m_msgOnUnmountComponent = new KMsgHandler1<string>(this.OnUnmountComponent);
        m_msgOnUnmountComponent.SubscribeMsg("OnUnmountComponent");

        m_msgOnPutOnComponent = new KMsgHandler0(this.OnPutOnComponent);
        m_msgOnPutOnComponent.SubscribeMsg("OnPutOnComponent");

        m_msgOnTakeOffComponent = new KMsgHandler0(this.OnTakeOffComponent);
        m_msgOnTakeOffComponent.SubscribeMsg("OnTakeOffComponent");

        // Dictionary.Add throws ArgumentException on a repeated key, so every KGuiEquipment in
        // m_guiEquipments needs a distinct m_equipName. The array must be assigned before
        // InitState runs.
        for (int i = 0; i != m_guiEquipments.Length; ++i)
        {
            m_mapGuiEquipment.Add(m_guiEquipments[i].m_equipName, m_guiEquipments[i]);
        }

        m_msgOnOpenStorePanel = new KMsgHandler0(this.OnOpenStorePanel);
        m_msgOnOpenStorePanel.SubscribeMsg("OnOpenStorePanel");

        m_msgOpenStoreWithGoldPage = new KMsgHandler0(this.OpenStoreWithGoldPage);
        m_msgOpenStoreWithGoldPage.SubscribeMsg("OpenStoreWithGoldPage");

        m_msgOnCloseStorePanel = new KMsgHandler0(this.OnCloseStorePanel);
        m_msgOnCloseStorePanel.SubscribeMsg("OnCloseStorePanel");

        m_msgOnOpenSettingPanel = new KMsgHandler0(this.OnOpenSettingPanel);
        m_msgOnOpenSettingPanel.SubscribeMsg("OnOpenSettingPanel");

        m_msgOnCloseSettingPanel = new KMsgHandler0(this.OnCloseSettingPanel);
        m_msgOnCloseSettingPanel.SubscribeMsg("OnCloseSettingPanel");

        m_msgOnOpenProfilesPanel = new KMsgHandler0(this.OnOpenProfilesPanel);
        m_msgOnOpenProfilesPanel.SubscribeMsg("OnOpenProfilesPanel");

        m_msgOnCloseProfilesPanel = new KMsgHandler0(this.OnCloseProfilesPanel);
        m_msgOnCloseProfilesPanel.SubscribeMsg("OnCloseProfilesPanel");

        m_msgOnSelectHeadIcon = new KMsgHandler1<int>(this.OnSelectHeadIcon);
        m_msgOnSelectHeadIcon.SubscribeMsg("OnSelectHeadIcon");

        m_msgOnChangeHeadIcon = new KMsgHandler0(this.OnChangeHeadIcon);
        m_msgOnChangeHeadIcon.SubscribeMsg("OnChangeHeadIcon");

        m_msgOnChangeHeadIconInvoke = new KMsgHandler1<bool>(this.OnChangeHeadIconInvoke);
        m_msgOnChangeHeadIconInvoke.SubscribeMsg("OnChangeHeadIconInvoke");

        m_msgUpdateResource = new KMsgHandler0(this.UpdateResource);
        m_msgUpdateResource.SubscribeMsg("UpdateResource");

        m_msgUpgradeRank = new KMsgHandler1<bool>(this.UpgradeRank);
        m_msgUpgradeRank.SubscribeMsg("UpgradeRank");

        m_msgHideUpgradeRankUI = new KMsgHandler0(this.HideUpgradeRankUI);
        m_msgHideUpgradeRankUI.SubscribeMsg("HideUpgradeRankUI");

        m_msgOnOpenCombatModePanel = new KMsgHandler0(this.OnOpenCombatModePanel);
        m_msgOnOpenCombatModePanel.SubscribeMsg("OnOpenCombatModePanel");

        m_msgOnCloseCombatModePanel = new KMsgHandler0(this.OnCloseCombatModePanel);
        m_msgOnCloseCombatModePanel.SubscribeMsg("OnCloseCombatModePanel");

        m_msgOnOpenSinglePlayerPanel = new KMsgHandler0(this.OnOpenSinglePlayerPanel);
        m_msgOnOpenSinglePlayerPanel.SubscribeMsg("OnOpenSinglePlayerPanel");

        m_msgGetSingleInvoke = new KMsgHandler2<int, bool>(this.GetSingleInvoke);
        m_msgGetSingleInvoke.SubscribeMsg("GetSingleInvoke");

        m_msgOnCloseSinglePlayerPanel = new KMsgHandler0(this.OnCloseSinglePlayerPanel);
        m_msgOnCloseSinglePlayerPanel.SubscribeMsg("OnCloseSinglePlayerPanel");

        m_msgOnStartSinglePlayerBattle = new KMsgHandler0(this.OnStartSinglePlayerBattle);
        m_msgOnStartSinglePlayerBattle.SubscribeMsg("OnStartSinglePlayerBattle");

        m_msgOnLoadSinglePlayerCombatScene = new KMsgHandler0(this.OnLoadSinglePlayerCombatScene);
        // Subscribed under "InitCombatScene", not under the handler's own name.
        m_msgOnLoadSinglePlayerCombatScene.SubscribeMsg("InitCombatScene");

        m_msgOnOpenLeaderboardPanel = new KMsgHandler0(this.OnOpenLeaderboardPanel);
        m_msgOnOpenLeaderboardPanel.SubscribeMsg("OnOpenLeaderboardPanel");

        m_msgOnCloseLeaderboardPanel = new KMsgHandler0(this.OnCloseLeaderboardPanel);
        m_msgOnCloseLeaderboardPanel.SubscribeMsg("OnCloseLeaderboardPanel");

        m_msgOnOpenMailPanel = new KMsgHandler0(this.OnOpenMessagePanel);
        m_msgOnOpenMailPanel.SubscribeMsg("OnOpenMailPanel");

        m_msgOnCloseMailPanel = new KMsgHandler0(this.OnCloseMessagePanel);
        m_msgOnCloseMailPanel.SubscribeMsg("OnCloseMailPanel");

        // Subscribed under "OnReadSystemMessageDone"; the field name does not match this message.
        m_msgOnReadIncomingMailDone = new KMsgHandler1<bool>(this.OnReadSystemMessageDone);
        m_msgOnReadIncomingMailDone.SubscribeMsg("OnReadSystemMessageDone");

        m_msgOnFindRankInfoInvoke = new KMsgHandler1<bool>(this.OnFindRankInfoInvoke);
        m_msgOnFindRankInfoInvoke.SubscribeMsg("OnFindRankInfoInvoke");

        m_msgOnOpenHelpPanel = new KMsgHandler0(this.OnOpenHelpPanel);
        m_msgOnOpenHelpPanel.SubscribeMsg("OnOpenHelpPanel");

        m_msgOnCloseHelpPanel = new KMsgHandler0(this.OnCloseHelpPanel);
        m_msgOnCloseHelpPanel.SubscribeMsg("OnCloseHelpPanel");

        m_msgLoginOut = new KMsgHandler0(this.LoginOut);
        m_msgLoginOut.SubscribeMsg("LoginOut");

        m_msgOnOpenLotteryPanel = new KMsgHandler0(this.OnOpenLotteryPanel);
        m_msgOnOpenLotteryPanel.SubscribeMsg("OnOpenLotteryPanel");

        m_msgOnCloseLotteryPanel = new KMsgHandler0(this.OnCloseLotteryPanel);
        m_msgOnCloseLotteryPanel.SubscribeMsg("OnCloseLotteryPanel");

        m_msgOnOpenFriendCombatPanel = new KMsgHandler0(this.OnOpenFriendCombatPanel);
        m_msgOnOpenFriendCombatPanel.SubscribeMsg("OnOpenFriendCombatPanel");

        m_msgOnCloseFriendCombatPanel = new KMsgHandler0(this.OnCloseFriendCombatPanel);
        m_msgOnCloseFriendCombatPanel.SubscribeMsg("OnCloseFriendCombatPanel");

        m_msgSubscribeMasterInvoke = new KMsgHandler0(this.SubscribeMasterInvoke);
        m_msgSubscribeMasterInvoke.SubscribeMsg("SubscribeMasterInvoke");

        m_msgOnCloseFriendCombatPanelFromRoom = new KMsgHandler1<int>(this.OnCloseFriendCombatPanelFromRoom);
        m_msgOnCloseFriendCombatPanelFromRoom.SubscribeMsg("OnCloseFriendCombatPanelFromRoom");

        m_msgOnCloseUnitPurchasePanel = new KMsgHandler0(this.OnCloseUnitPurchasePanel);
        m_msgOnCloseUnitPurchasePanel.SubscribeMsg("OnCloseUnitPurchasePanel");

        m_msgOnSelectMap = new KMsgHandler1<int>(this.OnSelectMap);
        m_msgOnSelectMap.SubscribeMsg("OnSelectMap");

        m_msgAddOreOrCoinsInvoke = new KMsgHandler1<bool>(this.AddOreOrCoinsInvoke);
        m_msgAddOreOrCoinsInvoke.SubscribeMsg("AddOreOrCoinsInvoke");

        m_msgOnLoginSucceed = new KMsgHandler1<DBResponseMessage>(this.OnLoginSucceed);
        m_msgOnLoginSucceed.SubscribeMsg("OnLoginSucceed");

        m_msgOnDisconnectedFromServer2 = new KMsgHandler1<NetworkDisconnection>(this.OnDisconnectedFromServer2);
        m_msgOnDisconnectedFromServer2.SubscribeMsg("OnDisconnectedFromServer2");

        m_msgOnDisconnectedFromNoServer = new KMsgHandler0(this.OnDisconnectedFromNoServer);
        m_msgOnDisconnectedFromNoServer.SubscribeMsg("OnDisconnectedFromNoServer");

        m_msgOnOpenMultiPlayerPanel = new KMsgHandler0(this.OnOpenMultiPlayerPanel);
        m_msgOnOpenMultiPlayerPanel.SubscribeMsg("OnOpenMultiPlayerPanel");

        m_msgOnCloseMultiPlayerPanel = new KMsgHandler1<int>(this.OnCloseMultiPlayerPanel);
        m_msgOnCloseMultiPlayerPanel.SubscribeMsg("OnCloseMultiPlayerPanel");

        m_msgSwitchMainUIFromMP = new KMsgHandler0(this.SwitchMainUIFromMP);
        m_msgSwitchMainUIFromMP.SubscribeMsg("SwitchMainUIFromMP");

        m_msgSwitchMainUIFromFC = new KMsgHandler0(this.SwitchMainUIFromFC);
        m_msgSwitchMainUIFromFC.SubscribeMsg("SwitchMainUIFromFC");

        m_msgOnLoadCombatTutorialScene = new KMsgHandler0(this.OnLoadCombatTutorialScene);
        m_msgOnLoadCombatTutorialScene.SubscribeMsg("OnLoadCombatTutorialScene");
    }

    /// <summary>
    /// Every handler subscribed in InitState is unsubscribed here. A handler added there without a
    /// matching line here stays registered after this object is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        KMessageManager.UnSubscribeMsg(m_msgOnEnterRoom);
        KMessageManager.UnSubscribeMsg(m_msgOnEnterConstruction);
        KMessageManager.UnSubscribeMsg(m_msgOnRenameUser);
        KMessageManager.UnSubscribeMsg(m_msgCreateUserSucceed);
        KMessageManager.UnSubscribeMsg(m_msgCreateUserFailed);
        KMessageManager.UnSubscribeMsg(m_msgOnModifyAccount);
        KMessageManager.UnSubscribeMsg(m_msgOnInspectVehicle);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenStorePanelWithAmmoName);
        KMessageManager.UnSubscribeMsg(m_msgOnBackToUnitGrp);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenEquipmentPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseEquipmentPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnMountComponent);
        KMessageManager.UnSubscribeMsg(m_msgOnUnmountComponent);
        KMessageManager.UnSubscribeMsg(m_msgOnPutOnComponent);
        KMessageManager.UnSubscribeMsg(m_msgOnTakeOffComponent);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenStorePanel);
        KMessageManager.UnSubscribeMsg(m_msgOpenStoreWithGoldPage);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseStorePanel);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenSettingPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseSettingPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenProfilesPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseProfilesPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnSelectHeadIcon);
        KMessageManager.UnSubscribeMsg(m_msgOnChangeHeadIcon);
        KMessageManager.UnSubscribeMsg(m_msgOnChangeHeadIconInvoke);
        KMessageManager.UnSubscribeMsg(m_msgUpdateResource);
        KMessageManager.UnSubscribeMsg(m_msgUpgradeRank);
        KMessageManager.UnSubscribeMsg(m_msgHideUpgradeRankUI);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenCombatModePanel);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseCombatModePanel);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenSinglePlayerPanel);
        KMessageManager.UnSubscribeMsg(m_msgGetSingleInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseSinglePlayerPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnStartSinglePlayerBattle);
        KMessageManager.UnSubscribeMsg(m_msgOnLoadSinglePlayerCombatScene);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenLeaderboardPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseLeaderboardPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenMailPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseMailPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnReadIncomingMailDone);
        KMessageManager.UnSubscribeMsg(m_msgOnFindRankInfoInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenHelpPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseHelpPanel);
        KMessageManager.UnSubscribeMsg(m_msgLoginOut);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenLotteryPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseLotteryPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenFriendCombatPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseFriendCombatPanel);
        KMessageManager.UnSubscribeMsg(m_msgSubscribeMasterInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseFriendCombatPanelFromRoom);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseUnitPurchasePanel);
        KMessageManager.UnSubscribeMsg(m_msgOnSelectMap);
        KMessageManager.UnSubscribeMsg(m_msgAddOreOrCoinsInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnLoginSucceed);
        KMessageManager.UnSubscribeMsg(m_msgOnDisconnectedFromServer2);
        KMessageManager.UnSubscribeMsg(m_msgOnDisconnectedFromNoServer);
        KMessageManager.UnSubscribeMsg(m_msgOnOpenMultiPlayerPanel);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseMultiPlayerPanel);
        KMessageManager.UnSubscribeMsg(m_msgSwitchMainUIFromMP);
        KMessageManager.UnSubscribeMsg(m_msgSwitchMainUIFromFC);
        KMessageManager.UnSubscribeMsg(m_msgOnLoadCombatTutorialScene);
    }

    /// <summary>
    /// Begin State.
    /// </summary> 
    public override void BeginState()
    {
        base.BeginState();

        // Clears the static request gate when the state begins, so a mount or unmount left pending
        // in an earlier visit cannot block new ones.
        KDBUserInfo.m_isSendingRequest = false;
        m_topPanel.SetActive(true);
        m_uiHUD.SetActive(true);
        m_guiMiniRoom.gameObject.SetActive(false);
        m_uiBackToBattlefieldBtn.SetActive(false);
        m_combatModePanel.SetActive(false);
        m_equipmentPanel.SetActive(false);
        m_guiHelpPanel.gameObject.SetActive(false);
        m_guiHUDBtn.SetActive(true);
        m_guiLeaderboardPanel.gameObject.SetActive(false);
        m_guiUnitPurchasePanel.gameObject.SetActive(true);
        m_leftPanel.SetActive(true);
        m_rightPanel.SetActive(true);
        m_guiMailPanel.gameObject.SetActive(false);
        m_guiPromotion.gameObject.SetActive(false);
        m_singlePlayerPanel.SetActive(false);
        m_guiMultiPlayerPanel.gameObject.SetActive(false);
        m_friendCombatPanel.gameObject.SetActive(false);
        m_bottomPanel.SetActive(true);

        if (m_bottomTabMgr.m_curTab != m_unitTab)
        {
            m_bottomTabMgr.ActiveTab(m_unitTab);
        }

        //1 world chat && person chat
        m_guiWorldChatPanel.InitWorldChatPanel();

        m_isLogOut = false;

        // If the unit property view was left open, return to the unit group before the default
        // tabs are activated.
        if (!m_uiFactoryTabMgr.gameObject.activeSelf)
        {
            OnBackToUnitGrp();
        }

        // The unit named "BadBoy" is bound on entry. The result is used without a null check, so
        // that name must exist in the user's unit list.
        m_curDBUnit = m_dbUserInfo.GetUnitByName("BadBoy");
        // Final parameters depend on the user's rank, so they are recomputed before the attribute
        // panel is bound.
        m_curDBUnit.UpdateFinalParameter(m_dbUserInfo.GetRank(m_dbUserInfo.m_rank));
        m_guiUnitAttrPanel.OnBindUnit(m_curDBUnit);

        m_uiFactoryTabMgr.ActiveTab(m_defaultFactoryTab);
        m_uiUnitTabMgr.ActiveTab(m_defaultUnitTab);

        //PlayerInfo
        m_headIconSprite.spriteName = "headIcon" + m_dbUserInfo.m_headIconIdx.ToString();
        m_nameLabel.text = m_dbUserInfo.m_userName;
        m_rankLabel.text = KLocalizeManager.GetLocalizeText("eRank_" + m_dbUserInfo.m_rank);
        m_rankIcon.spriteName = m_dbUserInfo.GetRankSpriteID();

        KDBRank userRank = m_dbUserInfo.GetUserRank();
        KDBRank userNextRank = m_dbUserInfo.GetUserNextRank();

        m_expCurrentLabel.text = m_dbUserInfo.m_exp.ToString();
        // Progress is measured within the current rank band. With a current rank requirement of
        // 100, a next rank requirement of 300 and 160 exp, this gives (160 - 100) / (300 - 100) =
        // 0.3. The float casts keep integer division from rounding that to 0.
        if (userNextRank != null)
        {
            m_expRequireLabel.text = userNextRank.m_requireExp.ToString();
            int needForNext = m_dbUserInfo.m_exp - userRank.m_requireExp;
            int allForNext = userNextRank.m_requireExp - userRank.m_requireExp;
            m_expSlider.sliderValue = (float)needForNext / (float)allForNext;
        }
        else
        {
            m_expRequireLabel.text = userRank.m_requireExp.ToString();
            m_expSlider.sliderValue = 1f;
        }

        m_goldLabel.text = m_dbUserInfo.m_gold.ToString();
        m_oreLabel.text = m_dbUserInfo.m_ore.ToString();

        if (m_gameMgr.m_playerSetting.m_isMobile == true)
        {
            m_chooseAINumMobile.SetActive(true);
            m_chooseAINumPC.SetActive(false);
        }
        else
        {
            m_chooseAINumMobile.SetActive(false);
            m_chooseAINumPC.SetActive(true);
        }

        //UpdateGuiUnitLockInfo
        UpdateGuiUnitLockInfo();

        // Ore and gold grants are one-time gifts tied to tutorial flags. Each unfinished flag
        // sends its own request and sets its pending flag. AddOreOrCoinsInvoke credits one grant
        // per successful reply.
        if (m_dbUserInfo.IsFinishTutorial(KDBUserInfo.ETutorial.eGiveOre) == false)
        {
            NetworkHelper.AddOreOrCoins(m_giveOre, 0);
            m_isGiveOre = true;
        }

        if (m_dbUserInfo.IsFinishTutorial(KDBUserInfo.ETutorial.eGiveGold) == false)
        {
            NetworkHelper.AddOreOrCoins(0, m_giveGold);
            m_isGiveGold = true;
        }

        // At most one tutorial starts per BeginState, in the order combat, construction, entry. A
        // later one begins only once the earlier flags are finished.
        if (m_dbUserInfo.IsFinishTutorial(KDBUserInfo.ETutorial.eFinishCombatTutorial) == false)
        {
            // Double touch is switched off in the player settings before the combat tutorial
            // starts.
            m_gameMgr.m_playerSetting.m_useDoubleTouch = false;
            OnStartCombatTutorial();
        }
        else if (m_dbUserInfo.IsFinishTutorial(KDBUserInfo.ETutorial.eFinishConstructTutorial) == false)
        {
            OnStartConstructTutorial();
        }
        else if (m_dbUserInfo.IsFinishTutorial(KDBUserInfo.ETutorial.eFinishEntryTutorial) == false)
        {
            OnStartEntryTutorial();
        }
    }

    public override void EndState()
    {
        base.EndState();
        // Panels that BeginState does not reset are hidden when the state ends.
        m_guiUnitPurchasePanel.m_uiGO.SetActive(false);
        m_guiMailPanel.gameObject.SetActive(false);
        m_guiHelpPanel.gameObject.SetActive(false);
        m_guiStore.gameObject.SetActive(false);
    }
    
    private void OnStartCombatTutorial()
    {
        m_gameMgr.m_combatState.m_ePlayMode = KCombatState.EPlayMode.eTutorialMode;

        OnCloseSinglePlayerPanel();
        OnCloseCombatModePanel();

        // 连网，只是为了发送战斗结束告诉服务器
        Network.PVEConnect();

        m_combatTutorialPanel.gameObject.SetActive(true);
        m_combatTutorialPanel.Reset();
    }

    private void OnLoadCombatTutorialScene()
    {
        Application.LoadLevelAsync("3sceneTutorial");
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForLoadScene);
    }

    private void OnStartConstructTutorial()
    {
        m_constructTutorialGO.SetActive(true);
    }

    private void OnStartEntryTutorial()
    {
        m_entryTutorialGO.SetActive(true);
    }

    protected override void Update()
    {
        // Picks up a rank promotion flagged by UpgradeRank; ShowUpgradeRankUI clears the flag, so
        // it is shown once.
        if (m_needShowUpgradeRankUI)
        {
            ShowUpgradeRankUI();
        }
        if (m_updateTimer.Update())
        {
            if (m_needUpdateEquipmentPanel)
            {
                UpdateEquipmentPanel();
            }
        }
    }
    
    private void OnEnterConstruction()
    {
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForLoadScene);

        // The construct state's base-building map is emptied before its scene loads.
        // OnTargetSceneLoaded then hands over to the construct state.
        KGameManager.Get().m_constructState.m_mapBaseBuilding.Clear();
        Application.LoadLevelAsync("2construction");
    }

    private void OnEnterRoom()
    {
        int nTotalEngageCnt = m_dbUserInfo.m_victoryCnt + m_dbUserInfo.m_defeatCnt;
        // Rooms need at least 3 finished battles, counting victories and defeats.
        // OnOpenMultiPlayerPanel applies the same limit.
        if (nTotalEngageCnt < 3)
        {
            m_hintService.ShowHUDHint(KLocalizeManager.EMsgID.eDesc_RequireEngageCount, Color.red);
        }
        else
        {
            OnCloseCombatModePanel();
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForUpdateRoomInfo);
            Network.AutoConnect();
            m_gameMgr.ChangeGameState(KGameState.EGameState.eRoomState);
        }
    }

    protected override void OnDisconnectedFromNetwork()
    {
        // Any network loss from this state leads to the "Empty" scene and the login state. The
        // error dialog is skipped only when LoginOut set m_isLogOut, and the flag is cleared for
        // the next session.
        Application.LoadLevelAsync("Empty");

        m_gameMgr.ChangeGameState(KGameState.EGameState.eLoginState);
        m_hintService.Reset();
        if (m_isLogOut == true)
        {
            m_isLogOut = false;
        }
        else
        {
            m_hintService.ShowError(KLocalizeManager.EMsgID.eConnectionInterrupt);
        }
    }

    private void OnDisconnectedFromNoServer()
    {
        // Handlers stay subscribed from InitState until OnDestroy, so they also receive messages
        // while another state is active. The enabled check ignores those messages.
        if (enabled == false)
        {
            return;
        }

        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
        m_gameMgr.m_combatState.EndState();
    }

    private void OnDisconnectedFromServer2(NetworkDisconnection _info)
    {
        if (enabled == false)
        {
            return;
        }

        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);

        // The mini room view is returned to the room UI before the panels below are closed.
        if (m_guiMiniRoom.gameObject.activeSelf == true)
        {
            m_guiMiniRoom.ReturnToRoomUI();
        }

        // If both panels are open, the friend combat panel wins and the multiplayer panel is left
        // as is. The argument 0 marks the close as not manual, which lets a client see the
        // lost-host error.
        if (m_friendCombatPanel.gameObject.activeSelf == true)
        {
            OnCloseFriendCombatPanelFromRoom(0);
            return;
        }
        if (m_guiMultiPlayerPanel.gameObject.activeSelf == true)
        {
            OnCloseMultiPlayerPanel(0);
            return;
        }
    }

    private void OnModifyAccount()
    {
        if (!m_modifyAccountFlag.activeSelf)
        {
            m_hintService.AddStackGameObject(m_profilesPanel);

            // Renaming an already named account costs 50 gold. The balance is only checked here;
            // the deduction happens in CreateUserSucceed after the server accepts.
            if (m_dbUserInfo.m_gold >= 50)
            {
                // The hint service calls back by method name on m_callBackGO. These strings must
                // match method names on this object, so renaming OnModifyAccountYes or
                // OnModifyAccountNo breaks the dialog.
                m_hintService.m_callBackGO = this.gameObject;
                m_hintService.m_yesCallBack = "OnModifyAccountYes";
                m_hintService.m_noCallBack = "OnModifyAccountNo";
                m_hintService.ShowQuestion(KLocalizeManager.EMsgID.eDesc_QuestModifyAccount);
            }
            else
            {
                m_hintService.ShowHint(KLocalizeManager.EMsgID.eDesc_NotEnough50GoldToRename);
            }
        }
        else
        {
            // A second press while edit mode is on cancels it: the input is locked and the name
            // label greyed again.
            m_uiInput.enabled = false;
            m_renameLabel.color = Color.grey;
            m_modifyAccountFlag.SetActive(false);
        }
    }

    private void OnModifyAccountYes()
    {
        m_modifyAccountFlag.SetActive(true);
        m_uiInput.enabled = true;
        m_renameLabel.color = Color.white;
    }

    private void OnModifyAccountNo()
    {
    }

    private void OnRenameUser()
    {
        // Checks run in this order: empty name, unchanged name while editing, password shorter
        // than 6 characters, then mismatched confirmation. Only the first failure is reported.
        if (m_renameLabel.text == string.Empty)
        {
            m_hintService.AddStackGameObject(m_profilesPanel);
            m_hintService.ShowError(KLocalizeManager.EMsgID.eNullUserName);
            return;
        }
        if ((m_modifyAccountFlag.activeSelf == true) && (m_renameLabel.text == m_dbUserInfo.m_userName))
        {
            m_hintService.AddStackGameObject(m_profilesPanel);
            m_hintService.ShowError(KLocalizeManager.EMsgID.eSameUserName);
            return;
        }

        if (m_password1Label.text.Length < 6)
        {
            m_hintService.AddStackGameObject(m_profilesPanel);
            m_hintService.ShowError(KLocalizeManager.EMsgID.ePasswordRequire6Char);
            return;
        }

        if (m_password2Label.text != m_password1Label.text)
        {
            m_hintService.AddStackGameObject(m_profilesPanel);
            m_hintService.ShowError(KLocalizeManager.EMsgID.eInconsistentPassword);
            return;
        }

        // An account without a name gets a free create. A named account keeping its name also uses
        // the free call, which changes only the password. Only a changed name goes through the
        // paid call.
        if(m_dbUserInfo.m_hasName == false)
        {
            NetworkHelper.CreateUserInfo(m_renameLabel.text, m_password1Label.text);
        }
        else
        {
            if (m_renameLabel.text == m_dbUserInfo.m_userName)
            {
                NetworkHelper.CreateUserInfo(m_renameLabel.text, m_password1Label.text);
            }
            else
            {
                NetworkHelper.CreateUserInfoForPaid(m_renameLabel.text, m_password1Label.text);
            }
        }        
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
    }

    private void CreateUserSucceed()
    {
        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);

        // With the modify flag on, OnRenameUser has already rejected an unchanged name, so this
        // branch is the paid rename and takes the 50 gold.
        if (m_dbUserInfo.m_hasName == true && m_modifyAccountFlag.activeSelf)
        {
            m_dbUserInfo.ModifyGold(-50);

            m_modifyAccountFlag.SetActive(false);
            m_uiInput.enabled = false;
            m_renameLabel.color = Color.grey;
        }

        // First-time naming: mark the account as named and show the modify button so later renames
        // go through the paid path.
        if (m_dbUserInfo.m_hasName == false)
        {
            m_dbUserInfo.SetHasNameState(true);

            m_btnModifyAccount.SetActive(true);
            m_modifyAccountFlag.SetActive(false);
            m_uiInput.enabled = false;
            m_renameLabel.color = Color.grey;
        }

        m_dbUserInfo.m_userName = m_renameLabel.text;
        m_dbUserInfo.UpdateGuidInfo();

        m_nameLabel.text = m_renameLabel.text;

        // Name and password are stored URL-escaped under "LastLoginName" and "Password". Code that
        // reads these keys has to unescape them.
        PlayerPrefs.SetString("LastLoginName", WWW.EscapeURL(m_renameLabel.text));
        PlayerPrefs.SetString("Password", WWW.EscapeURL(m_password1Label.text));
        m_hintService.AddStackGameObject(m_profilesPanel);
        m_hintService.ShowHint(KLocalizeManager.EMsgID.eModifyUserNameOK);
        // Password fields are cleared after every reply, success or failure.
        m_password1Label.text = string.Empty;
        m_password2Label.text = string.Empty;
    }

    private void CreateUserFailed()
    {
        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
        m_hintService.AddStackGameObject(m_profilesPanel);
        m_hintService.ShowError(KLocalizeManager.EMsgID.eUserNameAlreadyExist);
        m_password1Label.text = string.Empty;
        m_password2Label.text = string.Empty;
    }

    private void OnInspectVehicle(string _vehicleName)
    {
        KMsg1 vehicleMsg = new KMsg1("ShowVehicle", _vehicleName);
        vehicleMsg.Emit(-1, true);

        m_curDBUnit = m_dbUserInfo.GetUnitByName(_vehicleName);
        // A locked unit still has its properties shown; the purchase panel is simply opened on
        // top.
        if (m_curDBUnit.m_eLockType == KDBUnit.ELockType.eLock)
        {
            m_guiUnitPurchasePanel.BindUnit(m_curDBUnit);
            m_guiUnitPurchasePanel.m_uiGO.SetActive(true);
        }

        m_curDBUnit.UpdateFinalParameter(m_dbUserInfo.GetRank(m_dbUserInfo.m_rank));

        m_guiUnitAttrPanel.OnBindUnit(m_curDBUnit);
        m_guiUnitParamPanel.ShowUnitParam(m_curDBUnit);

        KDBRank curRank = m_dbUserInfo.GetUserRank();
        m_guiCptSlotList.UpdateAllCptSlotUI(m_dbUserInfo, curRank, m_curDBUnit, m_mapGuiEquipment);

        m_guiAmmoList.UpdateUnitAmmoListUI(m_curDBUnit);
        // Equipment parameters are refreshed before the bonus panel reads them.
        m_curDBUnit.UpdateEquipmentParameter();
        m_guiUnitBonus.UpdateUnitBonus(m_curDBUnit);

        m_uiFactoryTabMgr.m_curTab.ShowAllActiveGO(false);
        m_uiFactoryTabMgr.gameObject.SetActive(false);
        m_uiUnitPropertyTabMgr.gameObject.SetActive(true);
        // The first visit opens the default property tab. Later visits re-show whichever tab was
        // current.
        if (m_uiUnitPropertyTabMgr.m_curTab == null)
        {
            m_uiUnitPropertyTabMgr.ActiveTab(m_defaultUnitPropertyTab);
        }
        else
        {
            m_uiUnitPropertyTabMgr.ShowCurTab(true);
        }

        //end of Unit Property Sub State

        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
    }

    private void OnBackToUnitGrp()
    {
        //Unit Property Sub State
        m_uiUnitPropertyTabMgr.gameObject.SetActive(false);
        m_uiUnitPropertyTabMgr.ShowCurTab(false);

        m_uiFactoryTabMgr.m_curTab.ShowAllActiveGO(true);
        m_uiFactoryTabMgr.gameObject.SetActive(true);

        m_guiUnitPurchasePanel.m_uiGO.SetActive(false);
    }

    //component sub state

    private void OnOpenEquipmentPanel(int _slotID)
    {
        m_needUpdateEquipmentPanel = true;
        m_curSlot = _slotID;
        m_bottomPanel.SetActive(false);
        m_equipmentPanel.SetActive(true);
        m_guiHUDBtn.SetActive(false);
        m_guiUnitPurchasePanel.gameObject.SetActive(false);
        m_leftPanel.SetActive(false);
        m_rightPanel.SetActive(false);

        // m_slots and m_guiCurPutOnEquip are both indexed by slot ID. m_guiCurPutOnEquip has 12
        // entries, so _slotID must be 0 to 11.
        KDBTechnology equipment = m_curDBUnit.m_slots[_slotID];
        if (equipment != null)
        {
            //当前装备
            m_guiCurPutOnEquip[_slotID] = m_mapGuiEquipment[equipment.m_techName];
        }
        else
        {
            m_guiCurPutOnEquip[_slotID] = null;
        }

        //1 显示所有装备
        //1.1 判断能否装备，即单位能否匹配当前匹配
        //1.2 单位如果拥有此装备
        for (int i = 0; i != m_guiEquipments.Length; ++i)
        {
            bool canEquip = true;
            KGuiEquipment guiEquipment = m_guiEquipments[i];
            KDBTechnology dbEquipment = m_dbUserInfo.GetTechnology(guiEquipment.m_equipName);

            // Each equipment ends in one of four states: not matching the unit, owned and
            // unmounted, mounted in this slot, or mounted in another slot. Only the owned states
            // keep a white icon; the rest are dimmed to 0.2 grey.
            if (dbEquipment.CanMatchUnit(m_curDBUnit.m_unitID) == false)
            {
                guiEquipment.ShowNotMatchUnitLabel();
                canEquip = false;
            }
            else if (m_curDBUnit.HasEquipment(guiEquipment.m_equipName))
            {
                int onSlotID = m_curDBUnit.GetPutOnSlotID(guiEquipment.m_equipName);
                // -1 from GetPutOnSlotID means the unit owns the equipment but it sits in no slot.
                if (onSlotID == -1)
                {
                    guiEquipment.ShowMountBotton();
                }
                else if (onSlotID == _slotID)
                {
                    guiEquipment.ShowUnmountBotton();
                }
                else
                {
                    guiEquipment.ShowOtherMountLabel();
                }
            }
            else
            {
                //单位没有此装备
                guiEquipment.ShowRequireLabel();
                canEquip = false;
            }

            if (canEquip == true)
            {
                guiEquipment.m_equipIcon.color = Color.white;
            }
            else
            {
                guiEquipment.m_equipIcon.color = new Color(0.2f, 0.2f, 0.2f, 1f);
            }
        }

        m_guiUnitBonus.m_unitIcon.spriteName = m_curDBUnit.m_unitName;
        m_guiUnitBonus.m_unitNameLabel.text = m_curDBUnit.m_unitName;
    }

    /// <summary>
    /// Applies the same rules as the loop in OnOpenEquipmentPanel, against m_curSlot. A change to
    /// one loop has to be made in the other.
    /// </summary>
    private void UpdateEquipmentPanel()
    {
        //1 显示所有装备
        //1.1 判断能否装备，即单位能否匹配当前匹配
        //1.2 单位如果拥有此装备
        for (int i = 0; i != m_guiEquipments.Length; ++i)
        {
            bool canEquip = true;
            KGuiEquipment guiEquipment = m_guiEquipments[i];
            KDBTechnology dbEquipment = m_dbUserInfo.GetTechnology(guiEquipment.m_equipName);

            if (dbEquipment.CanMatchUnit(m_curDBUnit.m_unitID) == false)
            {
                guiEquipment.ShowNotMatchUnitLabel();
                canEquip = false;
            }
            else if (m_curDBUnit.HasEquipment(guiEquipment.m_equipName))
            {
                int onSlotID = m_curDBUnit.GetPutOnSlotID(guiEquipment.m_equipName);
                if (onSlotID == -1)
                {
                    guiEquipment.ShowMountBotton();
                }
                else if (onSlotID == m_curSlot)
                {
                    guiEquipment.ShowUnmountBotton();
                }
                else
                {
                    guiEquipment.ShowOtherMountLabel();
                }
            }
            else
            {
                //单位没有此装备
                guiEquipment.ShowRequireLabel();
                canEquip = false;
            }

            if (canEquip == true)
            {
                guiEquipment.m_equipIcon.color = Color.white;
            }
            else
            {
                guiEquipment.m_equipIcon.color = new Color(0.2f, 0.2f, 0.2f, 1f);
            }
        }
    }

    private void OnCloseEquipmentPanel()
    {
        m_needUpdateEquipmentPanel = false;
        m_equipmentPanel.SetActive(false);
        m_bottomPanel.SetActive(true);
        m_guiHUDBtn.SetActive(true);
        m_guiUnitPurchasePanel.gameObject.SetActive(true);
        m_leftPanel.SetActive(true);
        m_rightPanel.SetActive(true);

        m_curDBUnit.UpdateFinalParameter(m_dbUserInfo.GetRank(m_dbUserInfo.m_rank));
        m_guiUnitParamPanel.ShowUnitParam(m_curDBUnit);
    }

    private void OnMountComponent(string _cptName)
    {
        // Mount and unmount share the static KDBUserInfo.m_isSendingRequest as a
        // one-request-at-a-time gate. A second click while a reply is pending is dropped. The flag
        // is cleared only by OnPutOnComponent, OnTakeOffComponent or BeginState.
        if (KDBUserInfo.m_isSendingRequest == true)
            return;
        KDBUserInfo.m_isSendingRequest = true;

        // m_curDBTech and m_curSlot are read back by OnPutOnComponent when the reply arrives, so
        // they must not change while a request is pending. The gate above keeps them stable.
        m_curDBTech = m_dbUserInfo.GetTechnology(_cptName);
        NetworkHelper.ClothingSkill(m_curDBUnit.m_unitID, m_curDBTech.m_techID, m_curSlot);
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        // Periodic refresh of the equipment panel is paused until the reply handler turns it back
        // on. Otherwise a refresh could redraw the buttons from unit data that the reply has not
        // yet updated.
        m_needUpdateEquipmentPanel = false;
    }

    private void OnPutOnComponent()
    {
        KDBUserInfo.m_isSendingRequest = false;

        // A slot holds at most one equipment. The item already in this slot goes back to a mount
        // button and is taken off the unit before the new one is put on.
        if (m_guiCurPutOnEquip[m_curSlot] != null)
        {
            m_guiCurPutOnEquip[m_curSlot].ShowMountBotton();
            m_curDBUnit.TakeOffEquipment(m_guiCurPutOnEquip[m_curSlot].m_equipName, m_curSlot);
        }

        // Throws KeyNotFoundException if the tech name is not the m_equipName of some entry in
        // m_guiEquipments.
        m_guiCurPutOnEquip[m_curSlot] = m_mapGuiEquipment[m_curDBTech.m_techName];
        m_guiCurPutOnEquip[m_curSlot].m_okSprite.SetActive(true);
        m_guiCptSlotList.UpdateCptSlotUI(m_curSlot, m_guiCurPutOnEquip[m_curSlot]);

        m_curDBUnit.PutOnEquipment(m_curDBTech.m_techName, m_curSlot);
        m_guiUnitBonus.UpdateUnitBonus(m_curDBUnit);

        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
        // Resetting the timer makes the next periodic refresh wait a full interval after this
        // reply instead of firing at once.
        m_updateTimer.Reset();
        m_needUpdateEquipmentPanel = true;
    }

    private void OnUnmountComponent(string _cptName)
    {
        if (KDBUserInfo.m_isSendingRequest == true)
            return;
        KDBUserInfo.m_isSendingRequest = true;

        m_curDBTech = m_dbUserInfo.GetTechnology(_cptName);
        NetworkHelper.NOClothingSkill(m_curDBUnit.m_unitID, m_curDBTech.m_techID, m_curSlot);
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        m_needUpdateEquipmentPanel = false;
    }

    private void OnTakeOffComponent()
    {
        // Clears the gate set by OnUnmountComponent. The reply is applied to m_curSlot and
        // m_curDBTech as they were when the request was sent.
        KDBUserInfo.m_isSendingRequest = false;

        // The slot may already be empty on the GUI side, so only a present entry has its ok sprite
        // hidden.
        if (m_guiCurPutOnEquip[m_curSlot] != null)
        {
            m_guiCurPutOnEquip[m_curSlot].m_okSprite.SetActive(false);
        }
        m_guiCurPutOnEquip[m_curSlot] = null;

        m_guiCptSlotList.ResetCptSlotUI(m_curSlot);
        m_curDBUnit.TakeOffEquipment(m_curDBTech.m_techName, m_curSlot);
        m_guiUnitBonus.UpdateUnitBonus(m_curDBUnit);

        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
        m_updateTimer.Reset();
        m_needUpdateEquipmentPanel = true;
    }

    //Store
    private void PrepareForOpenStorePanel()
    {
        m_guiHUDBtn.SetActive(false);
        m_bottomPanel.SetActive(false);
        m_guiUnitPurchasePanel.gameObject.SetActive(false);
        m_leftPanel.SetActive(false);
        m_rightPanel.SetActive(false);
    }

    private void OnOpenStorePanel()
    {
        // Store messages are ignored while m_ui is inactive.
        if (!m_ui.activeSelf)
        {
            return;
        }
        PrepareForOpenStorePanel();
        m_guiStore.gameObject.SetActive(true);

        m_guiStore.InitGuiStore();

    }

    private void OnOpenStorePanelWithOre()
    {
        if (!m_ui.activeSelf)
        {
            return;
        }
        PrepareForOpenStorePanel();
        m_guiStore.gameObject.SetActive(true);

        m_guiStore.InitGuiStoreWithOre();
    }

    private void OnOpenStorePanelWithSpCard()
    {
        if (!m_ui.activeSelf)
        {
            return;
        }
        PrepareForOpenStorePanel();
        m_guiStore.gameObject.SetActive(true);

        m_guiStore.InitGuiStoreWithSpCard();
    }

    public void OpenStoreWithGoldPage()
    {
        if (!m_ui.activeSelf)
        {
            return;
        }
        PrepareForOpenStorePanel();
        m_guiStore.gameObject.SetActive(true);

        m_guiStore.InitGuiStoreWithGoldPage();
    }

    private void OnOpenStorePanelWithAmmoName(string _ammoName)
    {
        if (!m_ui.activeSelf)
        {
            return;
        }
        PrepareForOpenStorePanel();
        m_guiStore.gameObject.SetActive(true);

        m_guiStore.InitGuiStore(_ammoName);
    }

    private void OnCloseStorePanel()
    {
        if (!m_ui.activeSelf)
        {
            return;
        }
        m_guiStore.gameObject.SetActive(false);
        m_bottomPanel.SetActive(true);
        m_guiUnitPurchasePanel.gameObject.SetActive(true);
        m_leftPanel.SetActive(true);
        m_rightPanel.SetActive(true);
        m_guiHUDBtn.SetActive(true);
    }

    //setting sub state

    private void OnOpenSettingPanel()
    {
        // Setting messages are ignored while this state is disabled.
        if (this.enabled == false)
        {
            return;
        }

        m_topPanel.SetActive(false);
        m_gameMgr.m_playerSetting.ShowUI();

        m_bottomPanel.SetActive(false);
        m_guiUnitPurchasePanel.gameObject.SetActive(false);
        m_leftPanel.SetActive(false);
        m_rightPanel.SetActive(false);
    }

    private void OnCloseSettingPanel()
    {
        if (this.enabled == false)
        {
            return;
        }

        m_gameMgr.m_playerSetting.HideUI();

        m_bottomPanel.SetActive(true);
        m_guiUnitPurchasePanel.gameObject.SetActive(true);
        m_leftPanel.SetActive(true);
        m_rightPanel.SetActive(true);
        m_topPanel.SetActive(true);
    }

    //profiles sub state

    private void OnOpenProfilesPanel()
    {
        m_profilesPanel.SetActive(true);

        m_bottomPanel.SetActive(false);
        m_guiUnitPurchasePanel.gameObject.SetActive(false);
        m_leftPanel.SetActive(false);
        m_rightPanel.SetActive(false);
        m_guiHUDBtn.SetActive(false);

        m_password1Label.text = string.Empty;
        m_password2Label.text = string.Empty;

        if (m_dbUserInfo.m_hasName == true)
        {
            m_uiInput.enabled = false;
            m_renameLabel.text = m_dbUserInfo.m_userName;
            m_renameLabel.color = Color.grey;
            m_btnModifyAccount.SetActive(true);
            m_modifyAccountFlag.SetActive(false);
        }
        else
        {
            m_uiInput.enabled = true;
            m_renameLabel.text = string.Empty;
            m_renameLabel.color = Color.white;
            m_btnModifyAccount.SetActive(false);
        }

        m_selectHeadIcon.spriteName = "headIcon" + m_dbUserInfo.m_headIconIdx.ToString();
        m_curSelectHeadIconIdx = m_dbUserInfo.m_headIconIdx;
        for (int i = 0; i != m_guiIconItemGrp.Length; ++i)
        {
            // Example: with m_headIconIdx 3, entry 2 gets the selected frame "txk2" and all others
            // "txk1".
            if (i == (m_dbUserInfo.m_headIconIdx - 1))
                m_guiIconItemGrp[i].m_iconBK.spriteName = "txk2";
            else
                m_guiIconItemGrp[i].m_iconBK.spriteName = "txk1";
        }
    }

    private void OnCloseProfilesPanel()
    {
        m_profilesPanel.SetActive(false);
        m_bottomPanel.SetActive(true);
        m_guiUnitPurchasePanel.gameObject.SetActive(true);
        m_leftPanel.SetActive(true);
        m_rightPanel.SetActive(true);
        m_guiHUDBtn.SetActive(true);
    }

    private void OnSelectHeadIcon(int _selectIdx)
    {
        // Reselecting the current icon does nothing. Otherwise the old entry loses its highlight
        // before the new one gets it.
        if (m_curSelectHeadIconIdx == _selectIdx)
            return;

        m_guiIconItemGrp[m_curSelectHeadIconIdx - 1].m_iconBK.spriteName = "txk1";
        m_guiIconItemGrp[_selectIdx - 1].m_iconBK.spriteName = "txk2";
        m_curSelectHeadIconIdx = _selectIdx;
        m_selectHeadIcon.spriteName = "headIcon" + _selectIdx.ToString();
    }

    private void OnChangeHeadIcon()
    {
        // A request is sent only when the selection differs from the saved icon. The user data
        // changes only in OnChangeHeadIconInvoke.
        if (m_curSelectHeadIconIdx != m_dbUserInfo.m_headIconIdx)
        {
            NetworkHelper.ModifyImage(m_curSelectHeadIconIdx.ToString());
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        }
    }

    private void OnChangeHeadIconInvoke(bool _isOK)
    {
        m_hintService.ShowBusy (false, KLocalizeManager.EMsgID.eInvalidID);

        // The stored index and the top bar icon change only when the server reports success.
        if (_isOK)
        {
            m_dbUserInfo.m_headIconIdx = m_curSelectHeadIconIdx;
            m_headIconSprite.spriteName = "headIcon" + m_curSelectHeadIconIdx.ToString();
        }
        else
        {
            m_hintService.ShowError("change head icon  -- failed");
        }
    }

    //Promote Sub State

    private void UpdateResource()
    {
        m_oreLabel.text = m_dbUserInfo.m_ore.ToString();
        m_goldLabel.text = m_dbUserInfo.m_gold.ToString();
    }

    private void UpgradeRank(bool _isUpgrade)
    {
        if (!_isUpgrade)
        {
            return;
        }

        // The next rank becomes the current one. Because m_rank is changed, the second
        // GetUserNextRank returns the rank after that, and the slider is recomputed over the new
        // band.
        KDBRank userNextRank = m_dbUserInfo.GetUserNextRank();

        if (userNextRank != null)
        {
            m_dbUserInfo.m_rank = userNextRank.m_rankName;
            m_rankLabel.text = KLocalizeManager.GetLocalizeText("eRank_" + m_dbUserInfo.m_rank);
            m_rankIcon.spriteName = m_dbUserInfo.GetRankSpriteID();

            KDBRank userRank = m_dbUserInfo.GetUserRank();
            KDBRank userNextNextRank = m_dbUserInfo.GetUserNextRank();

            m_expCurrentLabel.text = m_dbUserInfo.m_exp.ToString();
            if (userNextNextRank != null)
            {
                m_expRequireLabel.text = userNextNextRank.m_requireExp.ToString();
                int needForNext = m_dbUserInfo.m_exp - userRank.m_requireExp;
                int allForNext = userNextNextRank.m_requireExp - userRank.m_requireExp;
                m_expSlider.sliderValue = (float)needForNext / (float)allForNext;
            }
            else
            {
                m_expRequireLabel.text = userRank.m_requireExp.ToString();
                m_expSlider.sliderValue = 1f;
            }

            m_oreLabel.text = m_dbUserInfo.m_ore.ToString();

            m_guiPromotion.OnUpdatePromotion(userNextRank);
            // Showing the promotion UI is deferred to the next Update through this flag.
            m_needShowUpgradeRankUI = true;
        }
    }

    private void ShowUpgradeRankUI()
    {
        m_guiPromotion.gameObject.SetActive(true);
        m_bottomPanel.SetActive(false);
        m_guiHUDBtn.SetActive(false);
        m_guiUnitPurchasePanel.gameObject.SetActive(false);
        m_leftPanel.SetActive(false);
        m_rightPanel.SetActive(false);

        m_needShowUpgradeRankUI = false;
    }

    private void HideUpgradeRankUI()
    {
        m_guiPromotion.gameObject.SetActive(false);
        m_bottomPanel.SetActive(true);
        m_guiHUDBtn.SetActive(true);
        m_guiUnitPurchasePanel.gameObject.SetActive(true);
        m_leftPanel.SetActive(true);
        m_rightPanel.SetActive(true);
    }

    protected override void OnTargetSceneLoaded()
    {
        if (this.enabled == false)
        {
            return;
        }
        m_gameMgr.m_constructState.OnSceneLoaded();
    }

    private void OnOpenCombatModePanel()
    {
        m_combatModePanel.SetActive(true);
        m_bottomPanel.SetActive(false);
        m_guiHUDBtn.SetActive(false);
        m_guiUnitPurchasePanel.gameObject.SetActive(false);
        m_leftPanel.SetActive(false);
        m_rightPanel.SetActive(false);
    }

    private void OnCloseCombatModePanel()
    {
        m_combatModePanel.SetActive(false);
        m_bottomPanel.SetActive(true);
        m_guiHUDBtn.SetActive(true);
        m_guiUnitPurchasePanel.gameObject.SetActive(true);
        m_leftPanel.SetActive(true);
        m_rightPanel.SetActive(true);
    }

    private void OnOpenSinglePlayerPanel()
    {
        NetworkHelper.GetSingle();
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
    }

    private void GetSingleInvoke(int _freeCnt, bool _isOK)
    {
        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);

        if (_isOK == true)
        {
            m_dbUserInfo.m_freeSpNum = _freeCnt;

            m_hintService.AddStackGameObject(m_combatModePanel);
            m_hintService.m_callBackGO = this.gameObject;
            
            // Free single-player counts are offered first, then owned cards. With neither, the
            // dialog offers to open the store on the card page. Each message is first text + count
            // + second text.
            if (m_dbUserInfo.m_freeSpNum > 0)
            {
                string spcardDesc1 = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_QuestSpCombat1);
                string spcardDesc2 = m_dbUserInfo.m_freeSpNum.ToString();
                string spcardDesc3 = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_QuestSpCombat2);
                string spcardDesc = spcardDesc1 + spcardDesc2 + spcardDesc3;

                m_hintService.m_yesCallBack = "ConfirmOpenSinglePlayerPanel";
                m_hintService.m_noCallBack = "CancelOpenSinglePlayerPanel";
                m_hintService.ShowQuestion(spcardDesc);
            }
            else if (m_dbUserInfo.m_spCardNum > 0)
            {
                string spcardDesc1 = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_QuestUseSpCard1);
                string spcardDesc2 = m_dbUserInfo.m_spCardNum.ToString();
                string spcardDesc3 = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_QuestUseSpCard2);
                string spcardDesc = spcardDesc1 + spcardDesc2 + spcardDesc3;

                m_hintService.m_yesCallBack = "ConfirmOpenSinglePlayerPanel";
                m_hintService.m_noCallBack = "CancelOpenSinglePlayerPanel";
                m_hintService.ShowQuestion(spcardDesc);
            }
            else
            {
                m_hintService.m_yesCallBack = "ConfirmBuySpCard";
                m_hintService.m_noCallBack = "CancelOpenSinglePlayerPanel";
                m_hintService.ShowQuestion(KLocalizeManager.EMsgID.eDesc_QuestNotEnoughSpCard);
            }
        }
        else
        {
            Debug.Log("CheckSingleInvoke() - failed");
        }
    }

    private void ConfirmOpenSinglePlayerPanel()
    {
        m_combatModePanel.SetActive(false);
        m_singlePlayerPanel.SetActive(true);
        if (m_mapListTabMgr.m_curTab == null)
        {
            m_mapListTabMgr.ActiveTab(m_defaultMapTab);
        }
    }

    private void ConfirmBuySpCard()
    {
        OnCloseCombatModePanel();
        OnOpenStorePanelWithSpCard();
    }

    private void CancelOpenSinglePlayerPanel()
    {

    }

    /// <summary>
    /// Closing single-player mode returns to the combat mode panel, not to the lobby.
    /// </summary>
    private void OnCloseSinglePlayerPanel()
    {
        m_singlePlayerPanel.SetActive(false);
        m_combatModePanel.SetActive(true);
    }

    private void OnStartSinglePlayerBattle()
    {
        m_gameMgr.m_combatState.m_ePlayMode = KCombatState.EPlayMode.eSinglePlayerMode;

        OnCloseSinglePlayerPanel();
        OnCloseCombatModePanel();

        // 连网，只是为了发送战斗结束告诉服务器
        Network.PVEConnect();

        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForLoadScene);
        // The scene is the one chosen through OnSelectMap. Its "InitCombatScene" message reaches
        // OnLoadSinglePlayerCombatScene, which clears the busy hint and switches to combat.
        Application.LoadLevelAsync(m_mapList[m_selectSinglePlayerMapIdx].m_mapID);
    }

    private void OnLoadSinglePlayerCombatScene()
    {
        if (this.enabled == false)
        {
            return;
        }
        Debug.Log("OnLoadSinglePlayerCombatScene");
        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
        m_gameMgr.ChangeGameState(KGameState.EGameState.eCombatState);
    }

    private void OnOpenLeaderboardPanel()
    {
        EnableOrginalUI(false);
        m_topPanel.SetActive(false);
        // The leaderboard is requested only the first time. Later openings go straight to the
        // reply handler and use the data already held.
        if (m_dbUserInfo.m_downLoadLeaderboard == false)
        {
            NetworkHelper.FindRankInfo();
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        }
        else
        {
            OnFindRankInfoInvoke(true);
        }
    }

    private void OnFindRankInfoInvoke(bool _isOK)
    {
        // _isOK is not consulted. Any reply marks the leaderboard as downloaded and opens the
        // panel.
        m_dbUserInfo.m_downLoadLeaderboard = true;
        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
        m_guiLeaderboardPanel.ShowLeaderboardPanel();
        m_guiLeaderboardPanel.gameObject.SetActive(true);
    }

    private void OnCloseLeaderboardPanel()
    {
        // Closing leaderboard, mail, help or lottery resets the bottom tabs before restoring the
        // main widgets.
        m_bottomTabMgr.ResetTab();
        EnableOrginalUI(true);
        m_topPanel.SetActive(true);
        m_guiLeaderboardPanel.HideLeaderboardPanel();
    }

    private void OnOpenMessagePanel()
    {
        // The server is asked only when there is new mail. Otherwise the panel opens as if a
        // successful reply had arrived.
        if (m_dbUserInfo.m_newMailNum != 0)
        {
            NetworkHelper.ReadSystemMessage();
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        }
        else
        {
            OnReadSystemMessageDone(true);
        }
    }

    private void OnReadSystemMessageDone(bool _isOK)
    {
        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
        if (_isOK)
        {
            EnableOrginalUI(false);
            m_topPanel.SetActive(false);
            m_guiMailPanel.gameObject.SetActive(true);
            m_guiMailPanel.UpdateUI(0);
            // The new-mail count is cleared only after a successful read.
            m_dbUserInfo.m_newMailNum = 0;
        }
        else
        {
            m_hintService.ShowError(KLocalizeManager.EMsgID.eReadSystemMessageError);
        }
    }

    private void OnCloseMessagePanel()
    {
        m_bottomTabMgr.ResetTab();
        EnableOrginalUI(true);
        m_topPanel.SetActive(true);
        m_guiMailPanel.gameObject.SetActive(false);
        m_mailNumHint.ShowMsgHint(m_dbUserInfo.GetUnReadMailNum());
    }

    private void AddStackOrginalUI()
    {
        m_hintService.AddStackGameObject(m_topPanel);
        m_hintService.AddStackGameObject(m_bottomPanel);
        m_hintService.AddStackGameObject(m_guiHUDBtn);
        m_hintService.AddStackGameObject(m_leftPanel);
        m_hintService.AddStackGameObject(m_rightPanel);
        m_hintService.AddStackGameObject(m_guiUnitPurchasePanel.gameObject);
    }

    /// <summary>
    /// Toggles the five main widgets. m_topPanel is handled separately by each caller.
    /// </summary>
    private void EnableOrginalUI(bool _enable)
    {
        m_bottomPanel.SetActive(_enable);
        m_guiHUDBtn.SetActive(_enable);
        m_guiUnitPurchasePanel.gameObject.SetActive(_enable);
        m_leftPanel.SetActive(_enable);
        m_rightPanel.SetActive(_enable);
    }

    private void OnOpenHelpPanel()
    {
        if (!m_ui.activeSelf)
        {
            return;
        }

        m_guiHelpPanel.gameObject.SetActive(true);
        m_topPanel.SetActive(false);
        EnableOrginalUI(false);
    }

    private void OnCloseHelpPanel()
    {
        if (!m_ui.activeSelf)
        {
            return;
        }

        m_bottomTabMgr.ResetTab();
        m_guiHelpPanel.gameObject.SetActive(false);
        m_topPanel.SetActive(true);
        EnableOrginalUI(true);
    }

    private void LoginOut()
    {
        // The logout flag must be set before Network.Disconnect so that OnDisconnectedFromNetwork
        // treats the disconnect as a logout rather than an error.
        m_isLogOut = true;
        OnCloseSettingPanel();
        Network.Disconnect();
        // Network.Disconnect runs first, then the calling thread blocks for 500 ms, then
        // NetworkHelper.Close runs. The UI does not update during the wait.
        Thread.Sleep(500);
        NetworkHelper.Close();
    }

    private void OnOpenLotteryPanel()
    {
        m_guiLotteryPanel.Reset();
        m_guiLotteryPanel.gameObject.SetActive(true);

        // A flag of 1 shows the free daily draw text; any other value shows the draw-again text.
        if (m_dbUserInfo.m_freeLotteryFlag == 1)
        {
            m_guiLotteryPanel.m_resetBtnDescLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_GainFreeLotteryPerDay);
        }
        else
        {
            m_guiLotteryPanel.m_resetBtnDescLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_LotteryAgain);
        }
        EnableOrginalUI(false);
    }

    private void OnCloseLotteryPanel()
    {
        m_bottomTabMgr.ResetTab();
        m_guiLotteryPanel.gameObject.SetActive(false);
        EnableOrginalUI(true);
    }

    private void OnCloseUnitPurchasePanel()
    {
        // Ignored unless the entry state is the active game state.
        if (m_gameMgr.m_actGameState == m_gameMgr.m_entryState)
        {
            m_guiUnitPurchasePanel.m_uiGO.SetActive(false);
        }
    }

    //Map
    public void RandomSelectMultiplayerMap()
    {
        // Range with int bounds excludes the upper bound, so the index is 0 to Length - 1.
        // m_mapList must not be empty.
        m_selectMultiPlayerMapIdx = UnityEngine.Random.Range(0, m_mapList.Length);
    }

    public void UpdateMultiPlayerMapUI(KCombatState.EPlayMode _ePlayMode)
    {
        // Play modes not listed leave both sets of sprites unchanged.
        switch (_ePlayMode)
        {
            case KCombatState.EPlayMode.eMultiPlayerMode:
                m_multiPlayerMapIcon.spriteName = m_mapList[m_selectMultiPlayerMapIdx].m_iconName;
                m_multiPlayerMapName.spriteName = m_mapList[m_selectMultiPlayerMapIdx].m_iconName;
                m_multiPlayerGameMode.spriteName = m_gameModeList[m_selGameModeIdx];
                break;

            case KCombatState.EPlayMode.eFriendAgainstMode:
            case KCombatState.EPlayMode.eFriendCooperationMode:
            case KCombatState.EPlayMode.eFriendChallengeMode:
                m_friendPlayerMapIcon.spriteName = m_mapList[m_selectMultiPlayerMapIdx].m_iconName;
                m_friendPlayerMapName.spriteName = m_mapList[m_selectMultiPlayerMapIdx].m_iconName;
                m_friendPlayerGameMode.spriteName = m_gameModeList[m_selGameModeIdx];
                break;
        }
    }

    public KMapItem GetSelectMultiPlayerMap()
    {
        return m_mapList[m_selectMultiPlayerMapIdx];
    }

    private void OnSelectMap(int _idx)
    {
        m_selectSinglePlayerMapIdx = _idx;
        m_mapTitle.text = KLocalizeManager.GetLocalizeText("eMap_" + m_mapList[m_selectSinglePlayerMapIdx].m_mapName);
    }

    /// <summary>
    /// Update Gui Unit Lock Information
    /// </summary>
    public void UpdateGuiUnitLockInfo()
    {
        for (int i = 0; i != m_guiUnitLockList.Length; ++i)
        {
            KDBUnit dbUnit = m_dbUserInfo.GetUnitByName(m_guiUnitLockList[i].m_unitName);
            m_guiUnitLockList[i].m_dbUnit = dbUnit;

            // Lock types other than these three leave the item as it was.
            switch (dbUnit.m_eLockType)
            {
                case KDBUnit.ELockType.eLock:

                    m_guiUnitLockList[i].ShowLockUI();
                    m_guiUnitLockList[i].m_costGold.text = dbUnit.m_costGold.ToString();
                    break;

                case KDBUnit.ELockType.eUnlockForever:

                    m_guiUnitLockList[i].HideGuiLockItem();
                    break;

                case KDBUnit.ELockType.eUnlockByTime:
                    m_guiUnitLockList[i].ShowUnlockTimer();
                    break;
            }
        }
    }

    public void AddOreOrCoinsInvoke(bool _isOK)
    {
        if (!_isOK)
        {
            return;
        }

        // One grant is credited per successful reply, gold before ore. When both were requested in
        // BeginState, the first reply credits 8 gold and the second 10000 ore.
        if (m_isGiveGold == true)
        {
            Debug.Log("give gold : " + m_giveGold);
            m_dbUserInfo.ModifyGold(m_giveGold);
            m_dbUserInfo.FinishTutorial(KDBUserInfo.ETutorial.eGiveGold);
            m_isGiveGold = false;
        }
        else if (m_isGiveOre == true)
        {
            Debug.Log("give ore : " + m_giveOre);
            m_dbUserInfo.ModifyOre(m_giveOre);
            m_dbUserInfo.FinishTutorial(KDBUserInfo.ETutorial.eGiveOre);
            m_isGiveOre = false;
        }
    }

    private void OnLoginSucceed(DBResponseMessage _responseMsg)
    {
        m_guiRelationPanel.InitRelationPanel();
    }

    private void OnOpenFriendCombatPanel()
    {
        m_eRoomInfo = ERoomInfo.eFC_Room;
        // Online and offline friends both count. With none, a red HUD hint is shown and nothing is
        // requested.
        int nTotalFriends = m_dbUserInfo.m_dbOnlineFriendList.Count + m_dbUserInfo.m_dbOfflineFriendList.Count;
        if (nTotalFriends > 0)
        {
            NetworkHelper.SubscribeMaster();
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        }
        else
        {
            m_hintService.ShowHUDHint(KLocalizeManager.EMsgID.eDesc_RequireFriend, Color.red);
        }
    }

    private void SubscribeMasterInvoke()
    {
        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
        m_friendCombatPanel.InitRoomList();
        m_friendCombatPanel.gameObject.SetActive(true);
        m_combatModePanel.SetActive(false);
        m_topPanel.SetActive(false);
    }

    private void OnCloseFriendCombatPanel()
    {
        m_friendCombatPanel.gameObject.SetActive(false);
        m_combatModePanel.SetActive(true);
        m_topPanel.SetActive(true);
        NetworkHelper.UnSubscribeMaster();
    }

    private void OnCloseFriendCombatPanelFromRoom(int _isManualClose)
    {
        // A manual close passes 1. Any other value with this client not being the server shows the
        // lost-host error.
        if (m_gameMgr.m_combatState.m_isServer == false && _isManualClose == 0)
        {
            m_hintService.ShowError(KLocalizeManager.EMsgID.eLostConnectToHostServer);
        }

        // The combat state is ended and the cached room list cleared before the panel closes and
        // the master subscription is dropped.
        m_gameMgr.m_combatState.EndState();
        //Clear Server list
        m_dbUserInfo.m_roomList.Clear();
        OnCloseFriendCombatPanel();
    }

    private void OnOpenMultiPlayerPanel()
    {
        m_eRoomInfo = ERoomInfo.eMP_Room;

        //check engage count
        int nTotalEngageCnt = m_dbUserInfo.m_victoryCnt + m_dbUserInfo.m_defeatCnt;
        if (nTotalEngageCnt < 3)
        {
            m_hintService.ShowHUDHint(KLocalizeManager.EMsgID.eDesc_RequireEngageCount, Color.red);
        }
        else
        {
            m_guiMultiPlayerPanel.InitRoomState();
            m_guiMultiPlayerPanel.gameObject.SetActive(true);
            m_combatModePanel.SetActive(false);
            m_topPanel.SetActive(false);
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForUpdateRoomInfo);
            Network.AutoConnect();
        }
    }

    public void OnCloseMultiPlayerPanel(int _isManualClose)
    {
        if (m_gameMgr.m_combatState.m_isServer == false && _isManualClose == 0)
        {
            m_hintService.ShowError(KLocalizeManager.EMsgID.eLostConnectToHostServer);
        }

        m_guiMultiPlayerPanel.gameObject.SetActive(false);
        m_combatModePanel.SetActive(true);
        m_topPanel.SetActive(true);
        // The combat state is ended after the panel is hidden. A client closing without the manual
        // flag has already been shown the error.
        m_gameMgr.m_combatState.EndState();
    }

    private void SwitchMainUIFromMP()
    {
        m_guiMiniRoom.ShowMiniRoomInfo();
    }

    private void SwitchMainUIFromFC()
    {
        m_guiMiniRoom.ShowMiniRoomInfo();
    }

    /// <summary>
    /// Used while a battle is running. The lobby UI is shown without the HUD and with the
    /// back-to-battlefield button, and every sub panel starts closed.
    /// </summary>
    public void OnOpenMainUIInCombat()
    {
        m_ui.SetActive(true);
        m_topPanel.SetActive(true);

        m_uiHUD.SetActive(false);
        m_guiMiniRoom.gameObject.SetActive(false);
        m_combatModePanel.SetActive(false);
        m_guiHelpPanel.gameObject.SetActive(false);
        m_guiHUDBtn.SetActive(false);
        m_guiLeaderboardPanel.gameObject.SetActive(false);
        m_guiUnitPurchasePanel.gameObject.SetActive(false);
        m_guiMailPanel.gameObject.SetActive(false);
        m_guiPromotion.gameObject.SetActive(false);
        m_singlePlayerPanel.SetActive(false);
        m_guiMultiPlayerPanel.gameObject.SetActive(false);
        m_friendCombatPanel.gameObject.SetActive(false);
        m_bottomPanel.SetActive(true);
        m_guiLotteryPanel.gameObject.SetActive(false);
        m_equipmentPanel.SetActive(false);
        m_guiStore.gameObject.SetActive(false);
        m_uiBackToBattlefieldBtn.SetActive(true);
    }

    /// <summary>
    /// Restores the unit tab and the HUD before hiding m_ui, so the next opening starts on the unit
    /// tab.
    /// </summary>
    public void OnCloseMainUIInCombat()
    {
        m_bottomTabMgr.ActiveTab(m_unitTab);
        m_uiBackToBattlefieldBtn.SetActive(false);
        m_uiHUD.SetActive(true);
        m_guiStore.gameObject.SetActive(false);
        m_ui.SetActive(false);
    }
}
