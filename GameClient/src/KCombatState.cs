using System;
using System.Collections.Generic;
using UnityEngine;
using GameClient;

public class KCombatState : KGameState
{
  /// <summary>
  /// Play modes travel over the network as int in SyncPlayerInfo, so every peer must use the same
  /// member order.
  /// </summary>
  public enum EPlayMode
  {
    eTutorialMode,
    eSinglePlayerMode,
    eMultiPlayerMode,

    eFriendAgainstMode,
    eFriendCooperationMode,
    eFriendChallengeMode,
  }


  // owener
  public string m_hostName = string.Empty;

  // for store
  public GameObject m_guiResPanel;
  public KGuiStore m_guiStore;
  private KMsgHandler0 m_msgOnOpenStorePanel;
  private KMsgHandler0 m_msgOpenStoreWithGoldPage;
  private KMsgHandler0 m_msgOnCloseStorePanel;
  private KMsgHandler1<string> m_msgOnOpenStorePanelWithAmmoName;
  private KMsgHandler0 m_msgOnOpenSettingPanel;
  private KMsgHandler0 m_msgOnCloseSettingPanel;

  // for ui
  public GameObject m_uiControl;
  public GameObject m_uiCombatHUD;
  public GameObject m_uiCombatUser;
  public GameObject m_uiRecord;

  public KGuiCombatUser m_guiCombatUser;
  public KGuiRecordManager m_recMgr;
  public KGuiCombatReport m_combatReport;
  public KGuiReload m_guiReload;
  public KGuiKillInfoPanel m_guiKillInfoPanel;

  public GameObject m_guiChatBtn;
  public KGuiChatPanel m_guiChatPanel;
  public KGuiStatementPanel m_guiSatementPanel;

  public GameObject m_uiTopPanel;

  private KMsgHandler0 m_msgOpenChatPanel;
  private KMsgHandler0 m_msgCloseChatPanel;
  private KMsgHandler0 m_msgOpenStatementPanel;
  private KMsgHandler0 m_msgCloseStatementPanel;

  private KMsgHandler0 m_msgOpenRecord;
  private KMsgHandler0 m_msgCloseRecord;
  private KMsgHandler0 m_msgEndCombatScene;
  private KMsgHandler0 m_msgEndCombatSceneBaseOnTime;
  private KMsgHandler0 m_msgShowCombatReport;
  private KMsgHandler0 m_msgShowLastRecord;  
  private KMsgHandler0 m_msgQuitCombatScene;
  private KMsgHandler3<string, int, bool> m_rpcSyncCombatChat;

  public UILabel m_headupChatLabel;


  public KGuiHelp m_guiHelpPanel;
  private KMsgHandler0 m_msgOnOpenHelpPanel;
  private KMsgHandler0 m_msgOnCloseHelpPanel;
  private KMsgHandler0 m_msgOnOpenMainUIInCombat;
  private KMsgHandler0 m_msgOnCloseMainUIInCombat;


  public Transform m_selfTrans;
  private GameClient.NetworkView m_nv;
  public KRTSCamera m_rtsCam;
  public bool m_isServer = false;
  public GameObject m_playerInfoPrefab;
  public KPlayerInfo m_localPI = null;
  public bool m_loadCombatScene = false;
  public bool m_startCombat = false;
  public KHitMarker m_hitMarker;
  public KDebugDetectTarget m_debugDetectTarget;

  public int m_fac0TeamSize = 0;
  public int m_fac1TeamSize = 0;

  public List<string> m_enemyAIName;
  private List<string> m_enemyAINameList;
  public List<string> m_friendAIName;
  private List<string> m_friendAINameList;

  public List<string> m_fac0AIList = new List<string>();
  public List<string> m_fac1AIList = new List<string>();
  /// <summary>
  /// Guids of players that have not yet reported their combat scene as loaded. The server starts
  /// combat only once this is empty.
  /// </summary>
  private List<string> m_unreadyNP = new List<string>();
  /// <summary>
  /// Interval between AI spawns on the server, one per faction each tick.
  /// </summary>
  public KTimer m_aiConnectTimer = new KTimer(3.0f);
  private bool m_generateHQ = true;

  /// <summary>
  /// Indexed [faction, slot]: mobile units use their factory slot 0-4 and defensive units their
  /// defensive slot.
  /// </summary>
  public Transform[,] m_respawnTrans = new Transform[2, 5];
  public Transform[,] m_defensiveTrans = new Transform[2, 5];
  public Transform[,] m_hqBuildingTrans = new Transform[2, 1];

  private KMsgHandler1<string> m_msgPreorderUnitByUser;
  private KMsgHandler0 m_onManualFire;
  private KMsgHandler0 m_onChangeTarget;
  private KMsgHandler0 m_onChangeWeapon;
  private KMsgHandler1<GameClient.NetworkPlayer> m_rpcNotifySceneReady;
  private KMsgHandler0 m_rpcStartCombat;
  private KMsgHandler0 m_rpcSyncHideStructure;
  private KMsgHandler4<int, int, int, string> m_rpcSyncPlayerInfo;
  private KMsgHandler4<string, Vector3, Quaternion, GameClient.NetworkViewID[]> m_rpcSyncNetworkInstantiate;
  private KMsgHandler0 m_rpcSyncEndCombatSceneBaseOnTime;

  // for master registed
  private KMsgHandler0 m_msgOnRegistedMasterServer;
  private KMsgHandler1<GameClient.NetworkPlayer> m_msgOnPlayerConnectedToServer;
  private KMsgHandler1<GameClient.NetworkPlayer> m_msgOnPlayerDisconnectedToServer;
  private KMsgHandler1<GameClient.NetworkDisconnection> m_msgOnDisconnectedFromServer2;

  private KMsgHandler1<string> m_rpcSyncOnPlayerDisconnectedToServer;
  // my PI sync to others
  private KMsgHandler7<GameClient.NetworkViewID[], int, string, string, int, int, int> m_rpcSyncCreatePlayerInfo;
  // others PI sync to me
  private KMsgHandler13<Vector3, Quaternion, GameClient.NetworkViewID[], GameClient.NetworkViewID, string, int, int, float, float, float, float, float, float> m_rpcSyncCreatePlayerUnit;
  private KMsgHandler1<string> m_rpcNotifyOnPlayerConnection;

  public bool m_combatOver = false;
  public bool m_hasShowCombatReport = false;
  /// <summary>
  /// Delay after combat ends before the report opens on its own.
  /// </summary>
  private KTimer m_endTimer = new KTimer(15.0f);
  public int m_failureFaction = -1;   // 0, 1

  /// <summary>
  /// Match length, 15 minutes. BeginState sets the same 900 s interval again.
  /// </summary>
  public KTimer m_cutdownTimer = new KTimer(15.0f * 60.0f);
  public KGuiCutdownClock m_guiCutdownClock;

  public float m_totalProduct = 0.0f;
  public float m_fac0OwnProduct = 0.0f;
  public float m_fac1OwnProduct = 0.0f;

  public EPlayMode m_ePlayMode = EPlayMode.eMultiPlayerMode;
  public UIPopupList m_difficultyLevelPopup;
  public int m_difficultyLevel = 0;

  public int m_maxTeamSize = 6;				// included self
  public bool m_autoBalanceWithAI = true;

  public List<string> m_guidList = new List<string>();
  public List<KPlayerInfo> m_playerInfoList = new List<KPlayerInfo>();
  public List<KUnit> m_unitList = new List<KUnit>();
  /// <summary>
  /// Owner guids whose human player info has already been built from SyncCreatePlayerInfo.
  /// </summary>
  public HashSet<string> m_initPlayerGuid = new HashSet<string>();

  /// <summary>
  /// Keyed by price and sorted ascending, so ChooseUnitByAI can stop at the first unaffordable
  /// price.
  /// </summary>
  private SortedDictionary<int, List<KInitUnitParam>> m_assultUnitPrices = new SortedDictionary<int, List<KInitUnitParam>>();
  private SortedDictionary<int, List<KInitUnitParam>> m_artilleryUnitPrices = new SortedDictionary<int, List<KInitUnitParam>>();
  private SortedDictionary<int, List<KInitUnitParam>> m_aircraftUnitPrices = new SortedDictionary<int, List<KInitUnitParam>>();
  private SortedDictionary<int, List<KInitUnitParam>> m_defensiveUnitPrices = new SortedDictionary<int, List<KInitUnitParam>>();
  private SortedDictionary<int, List<KInitUnitParam>> m_hqUnitPrices = new SortedDictionary<int, List<KInitUnitParam>>();




  private int m_testIdx = 0;
  private KMsgHandler2<int, int> m_msgTestPing;


  private int m_preIdx = 0;
  private int m_totalMS = 0;

  /// <summary>
  /// Ticks are 100 ns, so dividing by 10000 gives milliseconds. The average divides the running
  /// total by _testIdx, so indices are expected to start at 1 and rise by one per call. A gap is
  /// only logged.
  /// </summary>
  private void TestPing(int _testIdx, int _pingStart)
  {
    int figure = (int)(DateTime.UtcNow.Ticks - _pingStart) / 10000;
    m_totalMS += figure;
    int avgQuality = m_totalMS / _testIdx;

    m_gameMgr.m_gameStatistic.m_pingIdx = _testIdx;
    m_gameMgr.m_gameStatistic.m_ping = figure;
    m_gameMgr.m_gameStatistic.m_avgPing = avgQuality;

    int subIdx = _testIdx - m_preIdx;
    if (subIdx != 1)
    {
      Debug.LogError("TestPing::  rpc idx error!!!");
    }
    m_preIdx = _testIdx;
  }


  public override void InitState()
  {
    base.InitState();


    m_selfTrans = transform;
    m_gameMgr.m_combatState = this;
    m_nv = GetComponent<GameClient.NetworkView>();


    m_msgOnOpenStorePanel = new KMsgHandler0(OnOpenStorePanel);
    m_msgOnOpenStorePanel.SubscribeMsg("OnOpenStorePanel");

    m_msgOnOpenStorePanelWithAmmoName = new KMsgHandler1<string>(OnOpenStorePanelWithAmmoName);
    m_msgOnOpenStorePanelWithAmmoName.SubscribeMsg("OnOpenStorePanelWithAmmoName");

    m_msgOpenStoreWithGoldPage = new KMsgHandler0(OpenStoreWithGoldPage);
    m_msgOpenStoreWithGoldPage.SubscribeMsg("OpenStoreWithGoldPage");

    m_msgOnCloseStorePanel = new KMsgHandler0(OnCloseStorePanel);
    m_msgOnCloseStorePanel.SubscribeMsg("OnCloseStorePanel");

    m_msgOnOpenSettingPanel = new KMsgHandler0(OnOpenSettingPanel);
    m_msgOnOpenSettingPanel.SubscribeMsg("OnOpenSettingPanel");

    m_msgOnCloseSettingPanel = new KMsgHandler0(OnCloseSettingPanel);
    m_msgOnCloseSettingPanel.SubscribeMsg("OnCloseSettingPanel");

    m_msgOpenRecord = new KMsgHandler0(OnOpenRecord);
    m_msgOpenRecord.SubscribeMsg("OnOpenRecord");

    m_msgOpenChatPanel = new KMsgHandler0(OnOpenChatPanel);
    m_msgOpenChatPanel.SubscribeMsg("OnOpenCombatChatPanel");
    m_msgCloseChatPanel = new KMsgHandler0(OnCloseChatPanel);
    m_msgCloseChatPanel.SubscribeMsg("OnCloseCombatChatPanel");
    m_msgOpenStatementPanel = new KMsgHandler0(OnOpenStatementPanel);
    m_msgOpenStatementPanel.SubscribeMsg("OnOpenStatementPanel");
    m_msgCloseStatementPanel = new KMsgHandler0(OnCloseStatementPanel);
    m_msgCloseStatementPanel.SubscribeMsg("OnCloseStatementPanel");

    m_rpcSyncCombatChat = new KMsgHandler3<string, int, bool>(SyncCombatChat);
    m_rpcSyncCombatChat.SubscribeMsg("SyncCombatChat", gameObject);

    m_msgCloseRecord = new KMsgHandler0(OnCloseRecord);
    m_msgCloseRecord.SubscribeMsg("OnCloseRecord");

    m_msgEndCombatScene = new KMsgHandler0(EndCombatScene);
    m_msgEndCombatScene.SubscribeMsg("EndCombatScene");

    m_msgEndCombatSceneBaseOnTime = new KMsgHandler0(EndCombatSceneBaseOnTime);
    m_msgEndCombatSceneBaseOnTime.SubscribeMsg("EndCombatSceneBaseOnTime");

    m_msgShowCombatReport = new KMsgHandler0(OnShowCombatReport);
    m_msgShowCombatReport.SubscribeMsg("OnShowCombatReport");

    m_msgShowLastRecord = new KMsgHandler0(OnShowLastRecord);
    m_msgShowLastRecord.SubscribeMsg("OnShowLastRecord");

    m_msgQuitCombatScene = new KMsgHandler0(OnQuitCombatScene);
    m_msgQuitCombatScene.SubscribeMsg("QuitCombatScene");

    m_msgOnOpenHelpPanel = new KMsgHandler0(OnOpenHelpPanel);
    m_msgOnOpenHelpPanel.SubscribeMsg("OnOpenHelpPanel");

    m_msgOnCloseHelpPanel = new KMsgHandler0(OnCloseHelpPanel);
    m_msgOnCloseHelpPanel.SubscribeMsg("OnCloseHelpPanel");

    m_msgOnOpenMainUIInCombat = new KMsgHandler0(OnOpenMainUIInCombat);
    m_msgOnOpenMainUIInCombat.SubscribeMsg("OnOpenMainUIInCombat");

    m_msgOnCloseMainUIInCombat = new KMsgHandler0(OnCloseMainUIInCombat);
    m_msgOnCloseMainUIInCombat.SubscribeMsg("OnCloseMainUIInCombat");

    // Buckets the init units by price for ChooseUnitByAI. Factory slots 0-4 are mobile units split
    // by type, slot 5 is defensive and slot 6 is HQ. Any other slot, or a mobile unit of another
    // type, is left out. Units with the same price share one list.
    for (int i = 0; i != m_dbUserInfo.m_initUnitList.Count; ++i)
    {
      KInitUnitParam unitParam = m_dbUserInfo.m_initUnitList[i];

      switch (unitParam.m_factorySlot)
      {
        case 0:
        case 1:
        case 2:
        case 3:
        case 4:
          int unitPrice = unitParam.m_price;

          switch (unitParam.m_eUnitType)
          {
            case KInitUnitParam.EUnitType.eAssultUnit:
              List<KInitUnitParam> assultParamList;
              if (m_assultUnitPrices.TryGetValue(unitPrice, out assultParamList))
              {
                assultParamList.Add(unitParam);
              }
              else
              {
                assultParamList = new List<KInitUnitParam>();
                assultParamList.Add(unitParam);
                m_assultUnitPrices.Add(unitPrice, assultParamList);
              }
              break;
            case KInitUnitParam.EUnitType.eArtilleryUnit:
              if (m_artilleryUnitPrices.TryGetValue(unitPrice, out assultParamList))
              {
                assultParamList.Add(unitParam);
              }
              else
              {
                assultParamList = new List<KInitUnitParam>();
                assultParamList.Add(unitParam);
                m_artilleryUnitPrices.Add(unitPrice, assultParamList);
              }
              break;
            case KInitUnitParam.EUnitType.eAircraftUnit:
              if (m_aircraftUnitPrices.TryGetValue(unitPrice, out assultParamList))
              {
                assultParamList.Add(unitParam);
              }
              else
              {
                assultParamList = new List<KInitUnitParam>();
                assultParamList.Add(unitParam);
                m_aircraftUnitPrices.Add(unitPrice, assultParamList);
              }
              break;
          }
          break;
        case 5:
          int defensivePrice = unitParam.m_price;

          List<KInitUnitParam> defensiveParamList;
          if (m_defensiveUnitPrices.TryGetValue(defensivePrice, out defensiveParamList))
          {
            defensiveParamList.Add(unitParam);
          }
          else
          {
            defensiveParamList = new List<KInitUnitParam>();
            defensiveParamList.Add(unitParam);
            m_defensiveUnitPrices.Add(defensivePrice, defensiveParamList);
          }
          break;
        case 6:
          int hqPrice = unitParam.m_price;

          List<KInitUnitParam> hqParamList;
          if (m_hqUnitPrices.TryGetValue(hqPrice, out hqParamList))
          {
            hqParamList.Add(unitParam);
          }
          else
          {
            hqParamList = new List<KInitUnitParam>();
            hqParamList.Add(unitParam);
            m_hqUnitPrices.Add(hqPrice, hqParamList);
          }
          break;
      }
    }

    m_onManualFire = new KMsgHandler0(OnManualFire);
    m_onManualFire.SubscribeMsg("OnManualFire");
    m_onChangeTarget = new KMsgHandler0(OnChangeTarget);
    m_onChangeTarget.SubscribeMsg("OnChangeTarget");
    m_onChangeWeapon = new KMsgHandler0(OnChangeWeapon);
    m_onChangeWeapon.SubscribeMsg("OnChangeWeapon");

    m_msgPreorderUnitByUser = new KMsgHandler1<string>(PreorderUnitByUser);
    m_msgPreorderUnitByUser.SubscribeMsg("PreorderUnitByUser");

    m_msgTestPing = new KMsgHandler2<int, int>(TestPing);
    m_msgTestPing.SubscribeMsg("TestPing", gameObject);
    m_rpcNotifySceneReady = new KMsgHandler1<GameClient.NetworkPlayer>(NotifySceneReady);
    m_rpcNotifySceneReady.SubscribeMsg("NotifySceneReady", gameObject);
    m_rpcStartCombat = new KMsgHandler0(StartCombat);
    m_rpcStartCombat.SubscribeMsg("StartCombat", gameObject);
    m_rpcSyncHideStructure = new KMsgHandler0(SyncHideStructure);
    m_rpcSyncHideStructure.SubscribeMsg("SyncHideStructure", gameObject);
    m_rpcSyncPlayerInfo = new KMsgHandler4<int, int, int, string>(SyncPlayerInfo);
    m_rpcSyncPlayerInfo.SubscribeMsg("SyncPlayerInfo", gameObject);
    m_rpcSyncEndCombatSceneBaseOnTime = new KMsgHandler0(SyncEndCombatSceneBaseOnTime);
    m_rpcSyncEndCombatSceneBaseOnTime.SubscribeMsg("SyncEndCombatSceneBaseOnTime", gameObject);

    m_msgOnRegistedMasterServer = new KMsgHandler0(OnRegistedMasterServer);
    m_msgOnRegistedMasterServer.SubscribeMsg("OnRegistedMasterServer");

    m_msgOnPlayerConnectedToServer = new KMsgHandler1<GameClient.NetworkPlayer>(OnPlayerConnectedToServer);
    m_msgOnPlayerConnectedToServer.SubscribeMsg("OnPlayerConnectedToServer");

    m_msgOnPlayerDisconnectedToServer = new KMsgHandler1<GameClient.NetworkPlayer>(OnPlayerDisconnectedToServer);
    m_msgOnPlayerDisconnectedToServer.SubscribeMsg("OnPlayerDisconnectedToServer");

    m_msgOnDisconnectedFromServer2 = new KMsgHandler1<GameClient.NetworkDisconnection>(OnDisconnectedFromServer2);
    m_msgOnDisconnectedFromServer2.SubscribeMsg("OnDisconnectedFromServer2");

    m_rpcSyncCreatePlayerInfo = new KMsgHandler7<GameClient.NetworkViewID[], int, string, string, int, int, int>(SyncCreatePlayerInfo);
    m_rpcSyncCreatePlayerInfo.SubscribeMsg("SyncCreatePlayerInfo", gameObject);
    
    m_rpcSyncCreatePlayerUnit = new KMsgHandler13<Vector3, Quaternion, GameClient.NetworkViewID[], GameClient.NetworkViewID, string, int, int, float, float, float, float, float, float>(SyncCreatePlayerUnit);
    m_rpcSyncCreatePlayerUnit.SubscribeMsg("SyncCreatePlayerUnit", gameObject);

    m_rpcNotifyOnPlayerConnection = new KMsgHandler1<string>(NotifyOnPlayerConnection);
    m_rpcNotifyOnPlayerConnection.SubscribeMsg("NotifyOnPlayerConnection", gameObject);
   
    m_rpcSyncOnPlayerDisconnectedToServer = new KMsgHandler1<string>(SyncOnPlayerDisconnectedToServer);
    m_rpcSyncOnPlayerDisconnectedToServer.SubscribeMsg("SyncOnPlayerDisconnectedToServer", gameObject);
  }


  protected override void OnDestroy()
  {
    base.OnDestroy();


    KMessageManager.UnSubscribeMsg(m_msgOnOpenStorePanel);
    KMessageManager.UnSubscribeMsg(m_msgOnOpenStorePanelWithAmmoName);
    KMessageManager.UnSubscribeMsg(m_msgOpenStoreWithGoldPage);
    KMessageManager.UnSubscribeMsg(m_msgOnCloseStorePanel);
    KMessageManager.UnSubscribeMsg(m_msgOnOpenSettingPanel);
    KMessageManager.UnSubscribeMsg(m_msgOnCloseSettingPanel);
    KMessageManager.UnSubscribeMsg(m_msgOpenRecord);
    KMessageManager.UnSubscribeMsg(m_msgCloseRecord);

    KMessageManager.UnSubscribeMsg(m_msgOpenChatPanel);
    KMessageManager.UnSubscribeMsg(m_msgCloseChatPanel);
    KMessageManager.UnSubscribeMsg(m_msgOpenStatementPanel);
    KMessageManager.UnSubscribeMsg(m_msgCloseStatementPanel);
    KMessageManager.UnSubscribeMsg(m_rpcSyncCombatChat);

    KMessageManager.UnSubscribeMsg(m_msgEndCombatScene);
    KMessageManager.UnSubscribeMsg(m_msgEndCombatSceneBaseOnTime);
    KMessageManager.UnSubscribeMsg(m_msgShowLastRecord);

    KMessageManager.UnSubscribeMsg(m_msgQuitCombatScene);
    KMessageManager.UnSubscribeMsg(m_msgOnOpenHelpPanel);
    KMessageManager.UnSubscribeMsg(m_msgOnCloseHelpPanel);

    KMessageManager.UnSubscribeMsg(m_msgOnOpenMainUIInCombat);
    KMessageManager.UnSubscribeMsg(m_msgOnCloseMainUIInCombat);

    KMessageManager.UnSubscribeMsg(m_onManualFire);
    KMessageManager.UnSubscribeMsg(m_onChangeTarget);
    KMessageManager.UnSubscribeMsg(m_onChangeWeapon);
    KMessageManager.UnSubscribeMsg(m_msgPreorderUnitByUser);

    KMessageManager.UnSubscribeMsg(m_rpcNotifySceneReady);
    KMessageManager.UnSubscribeMsg(m_rpcStartCombat);
    KMessageManager.UnSubscribeMsg(m_rpcSyncHideStructure);
    KMessageManager.UnSubscribeMsg(m_rpcSyncPlayerInfo);
    KMessageManager.UnSubscribeMsg(m_rpcSyncNetworkInstantiate);

    KMessageManager.UnSubscribeMsg(m_msgOnRegistedMasterServer);
    KMessageManager.UnSubscribeMsg(m_msgOnPlayerConnectedToServer);
    KMessageManager.UnSubscribeMsg(m_msgOnPlayerDisconnectedToServer);
    KMessageManager.UnSubscribeMsg(m_msgOnDisconnectedFromServer2);
    KMessageManager.UnSubscribeMsg(m_rpcSyncCreatePlayerInfo);
    KMessageManager.UnSubscribeMsg(m_rpcSyncCreatePlayerUnit);
    KMessageManager.UnSubscribeMsg(m_rpcNotifyOnPlayerConnection);
    KMessageManager.UnSubscribeMsg(m_rpcSyncOnPlayerDisconnectedToServer);
    KMessageManager.UnSubscribeMsg(m_rpcSyncEndCombatSceneBaseOnTime);
  }


  /// <summary>
  /// Production time for a unit. Each faction's own share of the total product shortens its build
  /// time. The fixed 5% of the period always applies, and only the other 95% is scaled by (1 -
  /// ownShare). Example: period 20, own 30 of total 100 gives 20 * (0.05 + 0.95 * 0.7) = 14.3 s.
  /// </summary>
  public float GetUnitProduceTime(KDBUnit _dbUnit, KPlayerInfo _pi)
  {
    float aiSlowDownRatio = 1.0f;
    if (m_ePlayMode == EPlayMode.eSinglePlayerMode && _pi.m_isAI)
    {
      // training time
      float trainTime = 60.0f;
      if (m_difficultyLevel > 0)
      {
        // professional, revise time
        trainTime = 180.0f;
      }

      // In single player only, the AI of the faction that owns less product is slowed by a ratio.
      // The ratio grows with time since the level loaded and is clamped to 1..60. The leading
      // faction keeps a ratio of 1, and equal shares slow nobody.
      if (m_fac0OwnProduct != m_fac1OwnProduct)
      {
        if (m_fac0OwnProduct > m_fac1OwnProduct)
        {
          if (_pi.m_facID == 0)
          {
            aiSlowDownRatio = 1.0f;
          }
          else
          {
            // Example: trainTime 60 and 300 s into the level gives a ratio of 5, so production
            // takes five times as long. Before 60 s the clamp keeps the ratio at 1.
            aiSlowDownRatio = Mathf.Clamp(Time.timeSinceLevelLoad / trainTime, 1.0f, 60.0f);
          }
        }
        else if (m_fac1OwnProduct > m_fac0OwnProduct)
        {
          if (_pi.m_facID == 1)
          {
            aiSlowDownRatio = 1.0f;
          }
          else
          {
            aiSlowDownRatio = Mathf.Clamp(Time.timeSinceLevelLoad / trainTime, 1.0f, 60.0f);
          }
        }
      }
    }

    // A faction ID other than 0 or 1 leaves factor at 0, so the time falls to the fixed 5% of the
    // period.
    float factor = 0.0f;
    if (_pi.m_facID == 0)
    {
      factor = (1.0f - m_fac0OwnProduct / m_totalProduct);
    }
    if (_pi.m_facID == 1)
    {
      factor = (1.0f - m_fac1OwnProduct / m_totalProduct);
    }

    float usedTime = (_dbUnit.m_producePeroid * 0.05f + _dbUnit.m_producePeroid * 0.95f * factor) * aiSlowDownRatio;

    return usedTime;
  }

  // ==== store panel handling ====
  private void OnOpenStorePanel()
  {
    if (!m_ui.activeSelf)
    {
      return;
    }

    // With no unit, or a current ammo with no database entry, the store opens on its default page.
    // Otherwise it opens on the current ammo.
    if (m_localPI.m_unit == null)
    {
      // open store for the first time, there is no unit's weapon info
      m_guiStore.gameObject.SetActive(true);
      m_guiStore.InitGuiStore();
      m_uiCombatUser.SetActive(false);
      m_uiCombatHUD.SetActive(false);
      m_uiTopPanel.SetActive(false);
      m_guiResPanel.SetActive(true);
    }
    else
    {
      string ammoName = m_localPI.m_unit.m_fireCtlSysCpt.GetCurrentAmmoName();
      KDBUnitAmmo unitAmmo = m_localPI.m_unit.m_dbUnit.GetUnitAmmo(ammoName);
      // check the ammo of unit is null or not
      if (unitAmmo.m_dbAmmo == null)
      {
        // open store for the first time, there is no unit's weapon info
        m_guiStore.gameObject.SetActive(true);
        m_guiStore.InitGuiStore();
        m_uiCombatUser.SetActive(false);
        m_uiCombatHUD.SetActive(false);
        m_uiTopPanel.SetActive(false);
        m_guiResPanel.SetActive(true);
      }
      else
      {
        OnOpenStorePanelWithAmmoName(ammoName);
      }
    }
  }

  public void OpenStoreWithGoldPage()
  {
    if (!m_ui.activeSelf)
    {
      return;
    }

    m_guiStore.gameObject.SetActive(true);
    m_guiStore.InitGuiStoreWithGoldPage();
    m_uiCombatUser.SetActive(false);
    m_uiCombatHUD.SetActive(false);
    m_uiTopPanel.SetActive(false);
    m_guiResPanel.SetActive(true);
  }

  private void OnOpenStorePanelWithAmmoName(string _ammoName)
  {
    if (!m_ui.activeSelf)
    {
      return;
    }

    m_guiStore.gameObject.SetActive(true);
    m_guiStore.InitGuiStore(_ammoName);
    m_uiCombatUser.SetActive(false);
    m_uiCombatHUD.SetActive(false);
    m_uiTopPanel.SetActive(false);
    m_guiResPanel.SetActive(true);
  }

  private void OnCloseStorePanel()
  {
    if (!m_ui.activeSelf)
    {
      return;
    }

    m_guiResPanel.SetActive(false);
    m_guiStore.gameObject.SetActive(false);
    m_uiCombatHUD.SetActive(true);
    m_uiCombatUser.SetActive(true);
    m_uiTopPanel.SetActive(true);
    m_guiCombatUser.OnUpdateSelectUnit();
  }

  // ==== setting panel handling ====
  void OnOpenSettingPanel()
  {
    m_uiCombatHUD.SetActive(false);
    m_uiCombatUser.SetActive(false);
    m_uiTopPanel.SetActive(false);
    m_gameMgr.m_playerSetting.ShowUI();
  }

  void OnCloseSettingPanel()
  {
    m_uiCombatHUD.SetActive(true);
    m_uiCombatUser.SetActive(true);
    m_uiTopPanel.SetActive(true);
    m_gameMgr.m_playerSetting.HideUI();
  }

  // ==== record handling ====
  void OnOpenRecord()
  {
    m_uiCombatHUD.SetActive(false);
    m_uiCombatUser.SetActive(false);
    m_uiRecord.SetActive(true);
    m_uiTopPanel.SetActive(false);
  }

  void OnCloseRecord()
  {
    m_uiCombatHUD.SetActive(true);
    m_uiCombatUser.SetActive(true);
    m_uiRecord.SetActive(false);
    m_uiTopPanel.SetActive(true);
  }


  void OnOpenChatPanel()
  {
    m_uiCombatUser.SetActive(false);
    m_guiChatBtn.SetActive(false);
    m_guiChatPanel.gameObject.SetActive(true);
  }

  /// <summary>
  /// After combat is over the combat user panel stays hidden when chat closes.
  /// </summary>
  void OnCloseChatPanel()
  {
    if (!m_combatOver)
    {
      m_uiCombatUser.SetActive(true);
    }
    m_guiChatBtn.SetActive(true);
    m_guiChatPanel.gameObject.SetActive(false);
  }

  void OnOpenStatementPanel()
  {
    m_guiChatPanel.gameObject.SetActive(false);
    m_guiSatementPanel.gameObject.SetActive(true);
    m_guiSatementPanel.Reset();
  }

  void OnCloseStatementPanel()
  {
    m_guiSatementPanel.gameObject.SetActive(false);
    m_guiChatPanel.gameObject.SetActive(true);
  }

  /// <summary>
  /// Messages longer than 55 characters are cut to 55 after the name prefix. Team chat is also sent
  /// to everyone, and receivers filter it by faction.
  /// </summary>
  public void ChatToTeam(string _msg)
  {
    string msg = m_localPI.name + ":  ";
    if (_msg.Length > 55)
    {
      msg += _msg.Substring(0, 55);
    }
    else
    {
      msg += _msg;
    }
    m_nv.RPC("SyncCombatChat", RPCMode.All, msg, m_localPI.m_facID, true);
  }

  public void ChatToAll(string _msg)
  {
    string msg = m_localPI.name + ":  ";
    if (_msg.Length > 55)
    {
      msg += _msg.Substring(0, 55);
    }
    else
    {
      msg += _msg;
    }
    m_nv.RPC("SyncCombatChat", RPCMode.All, msg, m_localPI.m_facID, false);
  }

  /// <summary>
  /// Team messages from another faction are dropped. Shown messages are green from one's own
  /// faction and red otherwise.
  /// </summary>
  void SyncCombatChat(string _chat, int _faction, bool _isToTeam)
  {
    if (_isToTeam && _faction != m_localPI.m_facID)
    {
      return;
    }

    Color color = Color.red;
    if (_faction == m_localPI.m_facID)
    {
      color = Color.green;
    }

    m_headupChatLabel.text = _chat;
    m_headupChatLabel.color = color;
    m_guiChatPanel.AddChatMsg(_chat, color);
  }

  // ==== when combat over and player want to see report ====
  void OnShowCombatReport()
  {
    // The main UI is closed first so the report is shown over the combat UI, with every other
    // combat panel hidden.
    OnCloseMainUIInCombat();

    m_gameMgr.m_playerSetting.HideUI();
    m_guiStore.gameObject.SetActive(false);
    m_uiTopPanel.SetActive(false);
    m_guiSatementPanel.gameObject.SetActive(false);
    m_uiRecord.SetActive(false);
    m_uiCombatHUD.SetActive(false);
    m_uiCombatUser.SetActive(false);
    m_combatReport.gameObject.SetActive(true);
  }

  void OnShowLastRecord()
  {
    m_combatReport.gameObject.SetActive(false);
    OnOpenRecord();
    m_recMgr.ShowFinalRecord();
  }

  void OnOpenHelpPanel()
  {
    if (!m_ui.activeSelf)
    {
      return;
    }

    m_guiHelpPanel.gameObject.SetActive(true);
    m_uiCombatUser.SetActive(false);
    m_uiCombatHUD.SetActive(false);
    m_uiTopPanel.SetActive(false);
  }

  void OnCloseHelpPanel()
  {
    if (!m_ui.activeSelf)
    {
      return;
    }

    m_guiHelpPanel.gameObject.SetActive(false);
    m_uiCombatHUD.SetActive(true);
    m_uiCombatUser.SetActive(true);
    m_uiTopPanel.SetActive(true);
  }

  void OnOpenMainUIInCombat()
  {
    m_ui.SetActive(false);
    m_gameMgr.m_entryState.OnOpenMainUIInCombat();
  }

  void OnCloseMainUIInCombat()
  {
    m_gameMgr.m_entryState.OnCloseMainUIInCombat();
    m_ui.SetActive(true);
  }

  /// <summary>
  /// Tutorial and single-player matches also close their local session. Ammo use is cancelled only
  /// when leaving before any faction has lost.
  /// </summary>
  void OnQuitCombatScene()
  {
    switch (m_ePlayMode)
    {
      case EPlayMode.eTutorialMode:
      case EPlayMode.eSinglePlayerMode:
        OnCloseSettingPanel();
        GameClient.Network.PVEDisconnect();
        break;
    }

    if (m_failureFaction == -1)
    {
      m_dbUserInfo.CancelAmmoConsume();
    }

    m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForLoadScene);
    Application.LoadLevelAsync("1mainScene");
  }

  /// <summary>
  /// Only the enabled state reacts to the scene load.
  /// </summary>
  protected override void OnTargetSceneLoaded()
  {
    if (!enabled)
    {
      return;
    }

    m_gameMgr.ChangeGameState(EGameState.eEntryState);
    m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
  }


  /// <summary>
  /// Resets the combat UI and timers. The player then reports the loaded scene: the server marks
  /// itself ready directly, while clients tell the server. After that the AI rank queues for the
  /// mode are built.
  /// </summary>
  public override void BeginState()
  {
    base.BeginState();

    m_maxWaitTimer.Reset();
    m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForOtherPlayerLoadScene);

    m_recMgr.Reset();
    m_uiRecord.SetActive(false);
    m_combatReport.gameObject.SetActive(false);
    m_uiCombatUser.SetActive(true);
    m_uiCombatHUD.SetActive(true);
    m_uiTopPanel.SetActive(true);

    m_guiResPanel.SetActive(false);
    m_guiCombatUser.Reset();


    m_headupChatLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_HitTheChatButton);
    m_headupChatLabel.color = Color.white;
    m_guiChatBtn.SetActive(true);
    m_guiChatPanel.Reset();
    m_guiChatPanel.gameObject.SetActive(false);
    m_guiSatementPanel.gameObject.SetActive(false);

    m_dbUserInfo.UpdateAllUnitParameter();
    m_guiCutdownClock.m_cutdownTimer = m_cutdownTimer;
    m_cutdownTimer.m_fInterval = 900.0;
    m_cutdownTimer.Reset();
    m_endTimer.Reset();
    m_loadCombatScene = true;

    if (GameClient.Network.isServer)
    {
      m_unreadyNP.Remove(GameClient.Network.player.guid);
    }
    else
    {
      m_nv.RPC("NotifySceneReady", RPCMode.Server, GameClient.Network.player);
    }

    // prepare ai rank
    m_fac0AIList.Clear();
    m_fac1AIList.Clear();
    // A team size of 0 means no AI is queued.
    if (m_maxTeamSize == 0)
    {
      return;
    }

    switch (m_ePlayMode)
    {
      case EPlayMode.eSinglePlayerMode:
        OnChangeAIDifficulty(m_difficultyLevelPopup.selection);
        GenerateAIRankListWithDifficulty();
        break;
      case EPlayMode.eMultiPlayerMode:
      case EPlayMode.eFriendAgainstMode:
        m_difficultyLevel = 1;
        // Versus matches split the room evenly. Example: 12 max players gives 6 per side.
        m_maxTeamSize = m_dbUserInfo.m_maxPlayer / 2;
        GenerateAIRankListWithDifficulty();
        break;
      case EPlayMode.eFriendCooperationMode:
        m_difficultyLevel = 1;
        GenerateAIRankListWithFriendCooperationMode();
        break;
      case EPlayMode.eFriendChallengeMode:
        m_difficultyLevel = 1;
        GenerateAIRankListWithFriendChallengeMode();
        break;
    }
  }

  /// <summary>
  /// Clears all per-match state so the next BeginState starts fresh. DestroyImmediate removes the
  /// player info objects before the next state looks for them.
  /// </summary>
  public override void EndState()
  {
    base.EndState();

    m_totalProduct = 0;
    m_fac0OwnProduct = 0;
    m_fac1OwnProduct = 0;

    m_loadCombatScene = false;
    m_startCombat = false;
    m_generateHQ = true;
    m_combatOver = false;
    m_hasShowCombatReport = false;
    m_rtsCam = null;

    m_guidList.Clear();
    m_playerInfoList.Clear();
    m_initPlayerGuid.Clear();
    m_unitList.Clear();
    KPlayerInfo[] playerInfoList = m_gameMgr.m_playerListTrans.GetComponentsInChildren<KPlayerInfo>();
    for (int i = 0; i != playerInfoList.Length; ++i)
    {
      DestroyImmediate(playerInfoList[i].gameObject);
    }
    m_unreadyNP.Clear();

    m_failureFaction = -1;

    m_fac0TeamSize = 0;
    m_fac1TeamSize = 0;
    // The mode falls back to multiplayer until the next match sets it.
    m_ePlayMode = EPlayMode.eMultiPlayerMode;

    KGameManager.Get().m_networkService.Disconnect();
    m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
  }


  /// <summary>
  /// Random.Range with ints excludes the maximum, so difficulty 0-1 gives rank levels 1-5, 2 gives
  /// 6-15 and 3 gives 16-22. Any other value uses rank 1.
  /// </summary>
  private string GetRandomRankByDifficultyLevel()
  {
    int rankLevel = 1;
    switch (m_difficultyLevel)
    {
      case 0:
      case 1:
        rankLevel = UnityEngine.Random.Range(1, 6);
        break;
      case 2:
        rankLevel = UnityEngine.Random.Range(6, 16);
        break;
      case 3:
        rankLevel = UnityEngine.Random.Range(16, 23);
        break;
    }
    return m_dbUserInfo.GetRank(rankLevel).m_rankName;
  }

  /// <summary>
  /// Fills each faction up to m_maxTeamSize with random-rank AIs. Humans already on a side reduce
  /// its count, and a full side gets none.
  /// </summary>
  private void GenerateAIRankListWithDifficulty()
  {
    // if user is first step, make some help with AI
    int faction0DeficientPlayer = m_maxTeamSize - m_fac0TeamSize;
    if (faction0DeficientPlayer > 0)
    {
      for (int i = 0; i != faction0DeficientPlayer; ++i)
      {
        m_fac0AIList.Add(GetRandomRankByDifficultyLevel());
      }
    }

    int faction1DeficientPlayer = m_maxTeamSize - m_fac1TeamSize;
    if (faction1DeficientPlayer > 0)
    {
      for (int i = 0; i != faction1DeficientPlayer; ++i)
      {
        m_fac1AIList.Add(GetRandomRankByDifficultyLevel());
      }
    }
  }

  /// <summary>
  /// Counts the player infos that are not being destroyed. The opponent faction gets one AI
  /// mirroring each of their ranks, then rank-1 AIs up to the database team size. The local faction
  /// gets rank-1 helpers up to 5 minus that count.
  /// </summary>
  private void GenerateAIRankListWithFriendCooperationMode()
  {
    // if player is first step, make some help with AI
    KPlayerInfo[] playerList = m_gameMgr.m_playerListTrans.GetComponentsInChildren<KPlayerInfo>();

    List<KPlayerInfo> userList = new List<KPlayerInfo>();
    for (int i = 0; i != playerList.Length; ++i)
    {
      if (playerList[i].m_eState != KPlayerInfo.EState.eCountdownDestory)
      {
        userList.Add(playerList[i]);
      }
    }

    string aiRank = m_dbUserInfo.GetRank(1).m_rankName;
    if (m_localPI.m_facID == 0)
    {
      int i = 0;
      for (; i != userList.Count; ++i)
      {
        m_fac1AIList.Add(userList[i].m_rank);
      }
      for (; i < m_dbUserInfo.m_maxTeamSize; ++i)
      {
        m_fac1AIList.Add(aiRank);
      }

      // Example: 2 players and a team size of 6 give the opponent 2 mirrored AIs plus 4 rank-1
      // AIs, and give the local side 3 helpers.
      int deficientAI = 5 - userList.Count;
      if (deficientAI > 0)
      {
        for (int j = 0; j != deficientAI; ++j)
        {
          m_fac0AIList.Add(aiRank);
        }
      }
    }

    if (m_localPI.m_facID == 1)
    {
      int i = 0;
      for (; i != userList.Count; ++i)
      {
        m_fac0AIList.Add(userList[i].m_rank);
      }
      for (; i < m_dbUserInfo.m_maxTeamSize; ++i)
      {
        m_fac0AIList.Add(aiRank);
      }

      int deficientAI = 5 - userList.Count;
      if (deficientAI > 0)
      {
        for (int j = 0; j != deficientAI; ++j)
        {
          m_fac1AIList.Add(aiRank);
        }
      }
    }
  }

  /// <summary>
  /// The opposing side is six AIs at rank 22, the top of the hardest range. The local side is
  /// filled up to six with rank-1 helpers.
  /// </summary>
  private void GenerateAIRankListWithFriendChallengeMode()
  {
    int maxPlayer = 6;
    string userRank = m_dbUserInfo.GetRank(1).m_rankName;
    string aiRank = m_dbUserInfo.GetRank(22).m_rankName;

    if (m_localPI.m_facID == 0)
    {
      for (int i = 0; i != maxPlayer; ++i)
      {
        m_fac1AIList.Add(aiRank);
      }

      int deficientAI = maxPlayer - m_fac0TeamSize;
      if (deficientAI > 0)
      {
        for (int j = 0; j != deficientAI; ++j)
        {
          m_fac0AIList.Add(userRank);
        }
      }
    }

    if (m_localPI.m_facID == 1)
    {
      for (int i = 0; i != maxPlayer; ++i)
      {
        m_fac0AIList.Add(aiRank);
      }

      int deficientAI = maxPlayer - m_fac1TeamSize;
      if (deficientAI > 0)
      {
        for (int j = 0; j != deficientAI; ++j)
        {
          m_fac1AIList.Add(userRank);
        }
      }
    }
  }


  private void SwitchFaction()
  {
    int playerFacID = m_localPI.m_facID;

    if (playerFacID == 0)
    {
      m_localPI.SetFactionID(1);
    }
    else
    {
      m_localPI.SetFactionID(0);
    }
  }



  [RPC]
  private void NotifySceneReady(GameClient.NetworkPlayer _np)
  {
    m_unreadyNP.Remove(_np.guid);
    Debug.Log("NotifySceneReady");
  }


  /// <summary>
  /// The AI name pools are copied so that drawing names for this match leaves the configured lists
  /// untouched.
  /// </summary>
  [RPC]
  private void StartCombat()
  {
    Debug.Log("StartCombat");
    m_enemyAINameList = new List<string>(m_enemyAIName.ToArray());
    m_friendAINameList = new List<string>(m_friendAIName.ToArray());
    m_startCombat = true;
    m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
    // Tutorial mode starts without opening the factory panel.
    if (m_ePlayMode != EPlayMode.eTutorialMode)
    {
      OnOpenFactoryPanel();
    }
  }

  /// <summary>
  /// Can be called more than once. The final report and panel changes happen only on the first
  /// call.
  /// </summary>
  public void EndCombatScene()
  {
    Debug.Log("EndCombatScene");
    // disable commande AI
    KAICommanderGroup.Get().gameObject.SetActive(false);
    if (!m_combatOver)
    {
      m_combatReport.UpdateFinalReport();
      OnCloseFactoryPanel();
      m_uiCombatUser.SetActive(false);
    }
    m_combatOver = true;
  }

  public void EndCombatSceneBaseOnTime()
  {
    m_nv.RPC("SyncEndCombatSceneBaseOnTime", RPCMode.All);
  }

  /// <summary>
  /// Runs on every peer. Elapsed time is pushed to one second before the interval, so a time-out
  /// shows the report about 1 s later instead of after the full 15 s.
  /// </summary>
  [RPC]
  private void SyncEndCombatSceneBaseOnTime()
  {
    EndCombatScene();
    m_rtsCam.MoveToScoreTrans();
    m_endTimer.m_fElps = m_endTimer.m_fInterval - 1.0f;
  }

  void OnChangeAINum(string _aiNum)
  {
    m_maxTeamSize = int.Parse(_aiNum);
  }

  /// <summary>
  /// The difficulty is the index of the selected popup item. It is left unchanged if the text
  /// matches no item.
  /// </summary>
  void OnChangeAIDifficulty(string _level)
  {
    for (int i = 0; i != m_difficultyLevelPopup.items.Count; ++i)
    {
      if (m_difficultyLevelPopup.items[i] == _level)
      {
        m_difficultyLevel = i;
        return;
      }
    }
  }

  /// <summary>
  /// Combat runs for the countdown time, after which only the server ends it for everyone. After
  /// the end, the report opens once m_endTimer elapses.
  /// </summary>
  protected override void Update()
  {
    if (m_startCombat)
    {
      if (!m_combatOver)
      {
        if (m_cutdownTimer.UpdateClamp())
        {
          if (GameClient.Network.isServer)
          {
            EndCombatSceneBaseOnTime();
          }
        }
      }
      else
      {
        if (!m_hasShowCombatReport)
        {
          if (m_endTimer.Update())
          {
            OnShowCombatReport();
            m_hasShowCombatReport = true;
          }
        }
      }
    }

    if (GameClient.Network.isServer)
    {
      OnServerUpdate();
    }

    if (m_localPI != null && m_rtsCam != null)
    {
      if (m_failureFaction == -1)
      {
        OnPlayerOperation();
      }
    }
  }

  private KTimer m_maxWaitTimer = new KTimer(20.0f);

  /// <summary>
  /// Server-only flow. Before combat it waits for every player to report the scene as loaded. After
  /// combat starts it spawns queued AI players and, once, the defenses and HQs.
  /// </summary>
  private void OnServerUpdate()
  {
    if (!m_loadCombatScene)
    {
      return;
    }


    if (!m_startCombat)
    {
      // StartCombat goes to everyone, the server included. m_startCombat is set only when that RPC
      // runs here.
      if (m_unreadyNP.Count == 0)
      {
        m_nv.RPC("StartCombat", RPCMode.All);
      }

      // After the wait timer expires, players that still have not reported ready are dropped as if
      // they had disconnected.
      if (m_maxWaitTimer.Update())
      {
        string[] unreadys = m_unreadyNP.ToArray();
        for (int i = 0; i != unreadys.Length; ++i)
        {
          OnPlayerDisconnectedToServer(unreadys[i]);
        }
      }
    }
    else
    {
      KDBUnit unitParam = null;

      // create ai unit
      if (m_aiConnectTimer.Update())
      {
        // Each timer tick spawns at most one AI per faction from the front of its queue, so a
        // queue of five takes about 15 s at the 3 s interval.
        if (m_fac1AIList.Count != 0)
        {
          KPlayerInfo pi = CreatePlayerInfo(GameClient.Network.player, m_fac1AIList[0], 1, true, KPlayerInfo.EPlayerRole.eMobileUnit);
          unitParam = ChooseUnitByAI(pi);
          pi.SetPreorderUnit(unitParam);
          m_fac1AIList.RemoveAt(0);

          // add new comer to regime
          if (m_ePlayMode == EPlayMode.eFriendCooperationMode || m_ePlayMode == EPlayMode.eFriendChallengeMode)
          {
            // In friend cooperation and challenge modes, AIs on the faction opposite the host's
            // player are also added to that faction's commander.
            if (m_localPI.m_facID != pi.m_facID)
            {
              KAICommanderGroup.Get().m_cmders[pi.m_facID].m_aiMobilePI.Add(pi);
            }
          }
        }
        
        if (m_fac0AIList.Count != 0)
        {
          KPlayerInfo pi = CreatePlayerInfo(GameClient.Network.player, m_fac0AIList[0], 0, true, KPlayerInfo.EPlayerRole.eMobileUnit);
          unitParam = ChooseUnitByAI(pi);
          pi.SetPreorderUnit(unitParam);
          m_fac0AIList.RemoveAt(0);

          // add new comer to regime
          if (m_ePlayMode == EPlayMode.eFriendCooperationMode || m_ePlayMode == EPlayMode.eFriendChallengeMode)
          {
            if (m_localPI.m_facID != pi.m_facID)
            {
              KAICommanderGroup.Get().m_cmders[pi.m_facID].m_aiMobilePI.Add(pi);
            }
          }
        }
      }
      
      // generate hq and defensive
      if (m_generateHQ)
      {
        // Runs once per combat (m_generateHQ is reset in EndState). Defensive slots fill in order
        // and stop at the first empty transform.
        string rank = m_dbUserInfo.GetRank(1).m_rankName;

        KDBUnit unit = m_dbUserInfo.GetUnitByName("Cannon");
        for (int i = 0; i != m_defensiveTrans.GetLength(1); ++i)
        {
          Transform subTrans = m_defensiveTrans[0, i];
          if (subTrans == null)
          {
            break;
          }

          KPlayerInfo pi = CreatePlayerInfo(GameClient.Network.player, rank, 0, true, KPlayerInfo.EPlayerRole.eDefensiveUnit);
          pi.m_defensiveSlot = i;
          // Money equal to the cannon price caps which defensive tier ChooseUnitByAI can afford.
          // The same applies to the HQ with the FieldHQ price.
          pi.m_money = unit.m_price;
          pi.m_canBuyUnit = false;
          unitParam = ChooseUnitByAI(pi);
          pi.SetPreorderUnit(unitParam);
        }
        
        for (int i = 0; i != m_defensiveTrans.GetLength(1); ++i)
        {
          Transform subTrans = m_defensiveTrans[1, i];
          if (subTrans == null)
          {
            break;
          }

          KPlayerInfo pi = CreatePlayerInfo(GameClient.Network.player, rank, 1, true, KPlayerInfo.EPlayerRole.eDefensiveUnit);
          pi.m_defensiveSlot = i;
          pi.m_money = unit.m_price;
          pi.m_canBuyUnit = false;
          unitParam = ChooseUnitByAI(pi);
          pi.SetPreorderUnit(unitParam);
        }

        unit = m_dbUserInfo.GetUnitByName("FieldHQ");
        KPlayerInfo pi1 = CreatePlayerInfo(GameClient.Network.player, rank, 0, true, KPlayerInfo.EPlayerRole.eHQUnit);
        pi1.m_money = unit.m_price;
        pi1.m_canBuyUnit = false;
        unitParam = ChooseUnitByAI(pi1);
        pi1.SetPreorderUnit(unitParam);


        pi1 = CreatePlayerInfo(GameClient.Network.player, rank, 1, true, KPlayerInfo.EPlayerRole.eHQUnit);
        pi1.m_money = unit.m_price;
        pi1.m_canBuyUnit = false;
        unitParam = ChooseUnitByAI(pi1);
        pi1.SetPreorderUnit(unitParam);

        // The flag is cleared before the broadcast so the structures are generated only once.
        m_generateHQ = false;
        m_nv.RPC("SyncHideStructure", RPCMode.All);
      }
    }
  }

  [RPC]
  private void SyncHideStructure()
  {
    KMsg msg = new KMsg("HideStructure");
    msg.Emit(-1, true);
  }


  private void OnPlayerOperation()
  {
    if (m_gameMgr.m_playerSetting.m_useKeyBoard)
    {
      if (Input.GetKeyDown(KeyCode.A))
      {
        m_rtsCam.OnRotCamCCW(true);
      }
      if (Input.GetKeyUp(KeyCode.A))
      {
        m_rtsCam.OnRotCamCCW(false);
      }
      if (Input.GetKeyDown(KeyCode.D))
      {
        m_rtsCam.OnRotCamCW(true);
      }
      if (Input.GetKeyUp(KeyCode.D))
      {
        m_rtsCam.OnRotCamCW(false);
      }
      if (Input.GetKeyDown(KeyCode.E))
      {
        OnChangeTarget();
      }
      //for change weapon
      if (Input.GetKeyDown(KeyCode.Q))
      {
        OnChangeWeapon();
      }
      if (Input.GetKeyDown(KeyCode.Mouse1))
      {
        OnManualFire();
      }


      // The scroll delta is scaled by 50 to give the camera zoom step.
      float axis = Input.GetAxis("Mouse ScrollWheel") * 50.0f;
      if (axis != 0)
      {
        m_rtsCam.OnCamZoom(axis);
      }
    }
  }

  /// <summary>
  /// Clicks are ignored once a faction has lost, before combat starts, and for the right mouse
  /// button (touch ID -2 in NGUI), which fires manually instead.
  /// </summary>
  protected override void OnClick()
  {
    if (m_failureFaction != -1)
    {
      return;
    }
    if (!m_startCombat || UICamera.currentTouchID == -2)
    {
      return;
    }

    if (m_gameMgr.m_playerSetting.m_useTouch)
    {
      if (Input.touchCount == 0)
      {
        return;
      }
      // A touch that slid past the threshold is treated as a camera drag, not a tap. The threshold
      // is compared against the squared distance.
      if (m_rtsCam.m_touchTotalDelta.sqrMagnitude >= m_rtsCam.m_slideThreshold)
      {          
        return;
      }
      Ray ray = m_rtsCam.m_cam.ScreenPointToRay(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y));
      OnUserInput(ray);
    }
    else
    {
      Ray ray = m_rtsCam.m_cam.ScreenPointToRay(Input.mousePosition);
      OnUserInput(ray);
    }
  }

  /// <summary>
  /// Clicking an enemy unit's collider selects it as the target. Any other hit, including an allied
  /// unit, moves the unit there. There is no effect while the unit is missing or counting down to
  /// destruction.
  /// </summary>
  private void OnUserInput(Ray _ray)
  {
    if (m_localPI.m_unit == null
      || m_localPI.m_unit.m_eUnitState == KUnit.EUnitState.eCountdownDestory)
    {
      return;
    }

    RaycastHit hitInfo = new RaycastHit();
    if (Physics.Raycast(_ray, out hitInfo, Mathf.Infinity, KGameManager.Get().m_hitLayerMask))
    {
      KUnitCollider kuc = hitInfo.collider.GetComponent<KUnitCollider>();
      if (kuc != null && kuc.m_unit.m_pi.m_facID != m_localPI.m_facID)
      {
        // hit enemy
        m_localPI.m_unit.m_detectCpt.OnUserSelectTarget(kuc.m_unit);
      }
      else
      {
        // hit ground
        m_hitMarker.ShowMarker(hitInfo.point);
        m_localPI.m_unit.m_navCpt.SetDestination(hitInfo.point);
      }
    }
  }

  /// <summary>
  /// Host setup. The host counts itself in the team sizes and in the ready and guid lists like any
  /// joined player.
  /// </summary>
  private void OnRegistedMasterServer()
  {
    int facID = GeneratePlayerFaction(true);
    if (facID == 0)
    {
      m_fac0TeamSize++;
    }
    if (facID == 1)
    {
      m_fac1TeamSize++;
    }

    m_localPI = CreatePlayerInfo(GameClient.Network.player, m_gameMgr.m_dbUserInfo.m_rank, facID);

    m_unreadyNP.Add(GameClient.Network.player.guid);
    m_guidList.Add(GameClient.Network.player.guid);

    m_isServer = true;
    m_hostName = m_dbUserInfo.m_userName;

    switch (m_ePlayMode)
    {
      case EPlayMode.eMultiPlayerMode:
        m_gameMgr.m_entryState.RandomSelectMultiplayerMap();
        m_gameMgr.m_entryState.UpdateMultiPlayerMapUI(m_ePlayMode);
        break;
      case EPlayMode.eFriendAgainstMode:
      case EPlayMode.eFriendCooperationMode:
      case EPlayMode.eFriendChallengeMode:
        m_gameMgr.m_entryState.UpdateMultiPlayerMapUI(m_ePlayMode);
        // The menu index maps 0 to against, 1 to cooperation and 2 to challenge. SyncPlayerInfo
        // uses the same mapping in reverse.
        if (m_gameMgr.m_entryState.m_selGameModeIdx == 0)
        {
          m_ePlayMode = EPlayMode.eFriendAgainstMode;
        }
        else if (m_gameMgr.m_entryState.m_selGameModeIdx == 1)
        {
          m_ePlayMode = EPlayMode.eFriendCooperationMode;
        }
        else if (m_gameMgr.m_entryState.m_selGameModeIdx == 2)
        {
          m_ePlayMode = EPlayMode.eFriendChallengeMode;
        }
        break;
    }
  }

  /// <summary>
  /// Server side of a join. Joins are rejected once combat has started or the match is full.
  /// </summary>
  private void OnPlayerConnectedToServer(GameClient.NetworkPlayer _player)
  {
    bool accept = true;
    if (m_startCombat)
    {
      GameClient.Network.DisconnectForClient(_player.guid);
      accept = false;
    }
    else
    {
      int playerCount = m_fac0TeamSize + m_fac1TeamSize;
      switch (m_ePlayMode)
      {
        case EPlayMode.eMultiPlayerMode:
        case EPlayMode.eFriendAgainstMode:
          if (playerCount >= m_dbUserInfo.m_maxPlayer)
          {
            GameClient.Network.DisconnectForClient(_player.guid);
            accept = false;
          }
          break;
        // In friend cooperation and challenge modes all humans share one side, so the cap is the
        // team size, not the total player count.
        case EPlayMode.eFriendCooperationMode:
        case EPlayMode.eFriendChallengeMode:
          if (playerCount >= m_dbUserInfo.m_maxTeamSize)
          {
            GameClient.Network.DisconnectForClient(_player.guid);
            accept = false;
          }
          break;
      }
    }

    if (!accept)
    {
      Debug.Log("OnPlayerConnectedToServer() - reject:   " + _player.guid);
      return;
    }

    Debug.Log("OnPlayerConnectedToServer() - accept:  " + _player.guid);
    // Drops any earlier entries for the same guid, and tells every peer to forget it, before the
    // player is re-added.
    ClearPlayerInfo(_player.guid);

    // Existing players, host included, are told about the newcomer before it is added to the list.
    // The newcomer therefore never gets a request to send itself its own info.
    for (int i = 0; i != m_guidList.Count; ++i)
    {
      m_nv.RPC("NotifyOnPlayerConnection", new GameClient.NetworkPlayer(m_guidList[i]), _player.guid);
    }

    m_guidList.Add(_player.guid);
    m_unreadyNP.Add(_player.guid);

    int facID = GeneratePlayerFaction(false);
    if (facID == 0)
    {
      ++m_fac0TeamSize;
    }
    if (facID == 1)
    {
      ++m_fac1TeamSize;
    }

    // Tells the new client its faction, the map, the play mode (as int) and the host name.
    m_nv.RPC("SyncPlayerInfo", _player, facID, m_gameMgr.m_entryState.m_selectMultiPlayerMapIdx, (int)m_ePlayMode, m_hostName);
  }

  /// <summary>
  /// The host's faction is random except in tutorial mode, where it is 0. Joining players go to the
  /// smaller side in versus modes, with ties going to 0. In friend cooperation and challenge modes
  /// they join the host's faction.
  /// </summary>
  private int GeneratePlayerFaction(bool _determineServerFaction)
  {
    // team selection    0, 1
    int facID = 0;

    if (_determineServerFaction)
    {
      switch (m_ePlayMode)
      {
        case EPlayMode.eTutorialMode:
          facID = 0;
          break;
        case EPlayMode.eSinglePlayerMode:
        case EPlayMode.eMultiPlayerMode:
        case EPlayMode.eFriendAgainstMode:
        case EPlayMode.eFriendCooperationMode:
        case EPlayMode.eFriendChallengeMode:
          facID = UnityEngine.Random.Range(0, 2);
          break;
      }
    }
    else
    {
      switch (m_ePlayMode)
      {
        case EPlayMode.eMultiPlayerMode:
        case EPlayMode.eFriendAgainstMode:
          if (m_fac0TeamSize > m_fac1TeamSize)
          {
            facID = 1;
          }
          if (m_fac0TeamSize <= m_fac1TeamSize)
          {
            facID = 0;
          }
          break;
        case EPlayMode.eFriendCooperationMode:
        case EPlayMode.eFriendChallengeMode:
          facID = m_localPI.m_facID;
          break;
      }
    }

    return facID;
  }

  /// <summary>
  /// Client side of a join. The host's mode and map are applied before the local player info is
  /// created.
  /// </summary>
  [RPC]
  private void SyncPlayerInfo(int _playerFac, int _mapIdx, int _playMode, string _hostName)
  {
    m_isServer = false;
    m_hostName = _hostName;

    m_gameMgr.m_entryState.m_selectMultiPlayerMapIdx = _mapIdx;
    
    m_ePlayMode = (EPlayMode)_playMode;
    switch (m_ePlayMode)
    {
      case EPlayMode.eFriendAgainstMode:
        m_gameMgr.m_entryState.m_selGameModeIdx = 0;
        break;
      case EPlayMode.eFriendCooperationMode:
        m_gameMgr.m_entryState.m_selGameModeIdx = 1;
        break;
      case EPlayMode.eFriendChallengeMode:
        m_gameMgr.m_entryState.m_selGameModeIdx = 2;
        break;
    }
    m_gameMgr.m_entryState.UpdateMultiPlayerMapUI(m_ePlayMode);

    m_localPI = CreatePlayerInfo(GameClient.Network.player, m_gameMgr.m_dbUserInfo.m_rank, _playerFac);   // normal for multiplayer mode

    Debug.Log("SyncPlayerInfo() - " + m_localPI.name);
  }

  /// <summary>
  /// Forgets a player on the server. The guid is removed from the lists, all peers are told, and
  /// the player's infos and units are deactivated, with team sizes reduced per info owned by that
  /// guid.
  /// </summary>
  private void ClearPlayerInfo(string _guid)
  {
    m_guidList.Remove(_guid);
    m_unreadyNP.Remove(_guid);

    m_nv.RPC("SyncOnPlayerDisconnectedToServer", RPCMode.All, _guid);

    // The loops run over snapshot arrays, not over the lists themselves.
    KPlayerInfo[] pis = m_playerInfoList.ToArray();
    for (int i = 0; i != pis.Length; ++i)
    {
      if (pis[i].m_nv.viewID.owner_guid == _guid)
      {
        if (pis[i].m_facID == 0)
        {
          m_fac0TeamSize--;
        }
        if (pis[i].m_facID == 1)
        {
          m_fac1TeamSize--;
        }
        pis[i].DeactivePlayerInfo();
      }
    }

    KUnit[] unitList = m_unitList.ToArray();
    for (int i = 0; i != unitList.Length; ++i)
    {
      if (unitList[i].m_nv.viewID.owner_guid == _guid)
      {
        unitList[i].DeactiveUnit();
      }
    }
  }

  private void OnPlayerDisconnectedToServer(GameClient.NetworkPlayer _player)
  {
    ClearPlayerInfo(_player.guid);
    Debug.Log("OnPlayerDisconnected() ---------------------------- " + _player.guid);
  }

  private void OnPlayerDisconnectedToServer(string _guid)
  {
    ClearPlayerInfo(_guid);
    Debug.Log("OnPlayerDisconnected() ---------------------------- " + _guid);
  }

  /// <summary>
  /// Clearing the guid lets a later SyncCreatePlayerInfo for the same owner build a player info
  /// again.
  /// </summary>
  [RPC]
  private void SyncOnPlayerDisconnectedToServer(string _guid)
  {
    m_initPlayerGuid.Remove(_guid);
  }

  /// <summary>
  /// Only a client still mid-match leaves the scene and shows the lost-host error. The host, or a
  /// client whose match already has a losing faction, ignores this.
  /// </summary>
  private void OnDisconnectedFromServer2(GameClient.NetworkDisconnection _info)
  {
    if (!enabled)
    {
      return;
    }

    if (!m_isServer && m_failureFaction == -1)
    {
      OnQuitCombatScene();
      m_hintService.ShowError(KLocalizeManager.EMsgID.eLostConnectToHostServer);
    }
  }

  protected override void OnDisconnectedFromNetwork()
  {
    m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
    m_hintService.ShowError(KLocalizeManager.EMsgID.eConnectionInterrupt);
    Application.LoadLevelAsync("Empty");
    m_gameMgr.ChangeGameState(EGameState.eLoginState);
  }



  public KPlayerInfo CreateAIPlayerInfo(int _playerFac)
  {
    string rankName = m_dbUserInfo.GetRank(1).m_rankName;
    KPlayerInfo pi = CreatePlayerInfo(GameClient.Network.player, rankName, _playerFac, true, KPlayerInfo.EPlayerRole.eMobileUnit);
    return pi;
  }

  /// <summary>
  /// Sets the AI's money to exactly the unit price before respawning, whatever it held. Example:
  /// money 500, price 300 passes -200.
  /// </summary>
  public KUnit CreateAIUnit(KPlayerInfo _pi, string _unitName)
  {
    KDBUnit dbUnit = m_dbUserInfo.GetUnitByName(_unitName);

    _pi.ModifyMoney(dbUnit.m_price - _pi.m_money, false);

    KUnit unit = _pi.RespawnUnitImmediately(dbUnit);

    return unit;
  }


  /// <summary>
  /// Allocate the game object.
  /// </summary>
  /// <param name="_goPrefab"> the allocated object reference</param>
  /// <param name="_pos">the position of object</param>
  /// <param name="_qt">the orientation</param>
  /// <param name="_go">the allocated object</param>
  /// <param name="_nvis">the network ids of the object, including it inherit</param>
  public void AllocateNetworkGameObject(GameObject _goPrefab, Vector3 _pos, Quaternion _qt, out GameObject _go, out GameClient.NetworkViewID[] _nvis)
  {
    _go = (GameObject)GameObject.Instantiate(_goPrefab, _pos, _qt);

    // View IDs are allocated in GetComponentsInChildren order. Receivers assign them back in the
    // same order, so that order is part of the network contract.
    GameClient.NetworkView[] nvList = _go.GetComponentsInChildren<GameClient.NetworkView>();
    _nvis = new GameClient.NetworkViewID[nvList.Length];
    for (int i = 0; i != nvList.Length; ++i)
    {
      nvList[i].viewID = GameClient.Network.AllocateViewID();
      _nvis[i] = nvList[i].viewID;
    }
  }


  /// <summary>
  /// Creates a player info locally, then tells the other peers to create a matching copy with the
  /// same view IDs. Only the server keeps it in m_playerInfoList.
  /// </summary>
  private KPlayerInfo CreatePlayerInfo(GameClient.NetworkPlayer _np, string _rank, int _playerFac = 0, bool _isAI = false,
    KPlayerInfo.EPlayerRole _ePlayerRole = KPlayerInfo.EPlayerRole.eMobileUnit)
  {
    GameObject go;
    GameClient.NetworkViewID[] nvis;
    AllocateNetworkGameObject(m_playerInfoPrefab, Vector3.zero, Quaternion.identity, out go, out nvis);

    KPlayerInfo playerInfo = go.GetComponent<KPlayerInfo>();

    string playerName = string.Empty;
    if (_isAI)
    {
      switch (_ePlayerRole)
      {
        case KPlayerInfo.EPlayerRole.eMobileUnit:
          if (_playerFac == 0)
          {
            // AI names are drawn without replacement from the lists copied in StartCombat: faction
            // 0 uses friend names and faction 1 uses enemy names. The list must still hold a name
            // when this runs.
            int idx = UnityEngine.Random.Range(0, m_friendAINameList.Count);
            playerName = m_friendAINameList[idx];
            m_friendAINameList.RemoveAt(idx);
          }
          else
          {
            int idx = UnityEngine.Random.Range(0, m_enemyAINameList.Count);
            playerName = m_enemyAINameList[idx];
            m_enemyAINameList.RemoveAt(idx);
          }
          break;
        case KPlayerInfo.EPlayerRole.eDefensiveUnit:
          playerName = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_DefenseCannon);
          break;
        case KPlayerInfo.EPlayerRole.eHQUnit:
          playerName = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_HQ);
          break;
      }
    }
    else
    {
      playerName = m_dbUserInfo.m_userName;
    }


    // AI players always use head icon 1.
    int headIconIdx = 1;
    if (!_isAI)
    {
      headIconIdx = m_dbUserInfo.m_headIconIdx;
    }


    int aiFlag = 0;
    if (_isAI)
    {
      aiFlag = 1;
    }

    playerInfo.InitPlayerInfo((int)_ePlayerRole, _rank, playerName, headIconIdx, _playerFac, aiFlag);

    if (GameClient.Network.isServer)
    {
      m_playerInfoList.Add(playerInfo);
    }


    m_nv.RPC("SyncCreatePlayerInfo", RPCMode.Others, nvis, (int)_ePlayerRole, _rank, playerName, headIconIdx, _playerFac, aiFlag);

    return playerInfo;
  }

  /// <summary>
  /// Creates the local copy of a player info made on another peer. The owner of the first view ID
  /// identifies a human player, so a repeated human sync for the same owner is dropped. AI player
  /// infos all come from the server and are never deduplicated.
  /// </summary>
  [RPC]
  private void SyncCreatePlayerInfo(GameClient.NetworkViewID[] _nvis, int _playerRole, string _rank, string _playerName, int _headIdx, int _playerFac, int _aiFlag)
  {
    if (_nvis == null || _nvis.Length == 0)
    {
      return;
    }

    if (_aiFlag == 0 && m_initPlayerGuid.Contains(_nvis[0].owner_guid))
    {
      return;
    }

    GameObject go = (GameObject)GameObject.Instantiate(m_playerInfoPrefab, Vector3.zero, Quaternion.identity);

    GameClient.NetworkView[] nvList = go.GetComponentsInChildren<GameClient.NetworkView>();
    // View IDs are paired with views by index, up to the shorter of the two lengths.
    for (int i = 0; i < _nvis.Length && i < nvList.Length; ++i)
    {
      nvList[i].viewID = _nvis[i];
    }

    KPlayerInfo playerInfo = go.GetComponent<KPlayerInfo>();
    playerInfo.InitPlayerInfo(_playerRole, _rank, _playerName, _headIdx, _playerFac, _aiFlag);

    if (GameClient.Network.isServer)
    {
      m_playerInfoList.Add(playerInfo);
    }

    if (_aiFlag == 0)
    {
      m_initPlayerGuid.Add(_nvis[0].owner_guid);
    }
  }

  /// <summary>
  /// Runs on each peer that was already present when someone joins. That peer resends its own
  /// player info straight to the newcomer so it can build a copy.
  /// </summary>
  [RPC]
  private void NotifyOnPlayerConnection(string _guid)
  {
    GameClient.NetworkView[] nvList = m_localPI.gameObject.GetComponentsInChildren<GameClient.NetworkView>();
    GameClient.NetworkViewID[] nvis = new GameClient.NetworkViewID[nvList.Length];
    for (int i = 0; i != nvList.Length; ++i)
    {
      nvis[i] = nvList[i].viewID;
    }

    int aiFlag = 0;
    if (m_localPI.m_isAI)
    {
      aiFlag = 1;
    }
    
    m_nv.RPC("SyncCreatePlayerInfo", new GameClient.NetworkPlayer(_guid), nvis, (int)m_localPI.m_ePlayerRole, m_localPI.m_rank, m_localPI.name, m_localPI.m_headIconIdx, m_localPI.m_facID, aiFlag);
  }

  /// <summary>
  /// Spawns a unit locally and replicates it to other peers. Mobile units appear at their faction's
  /// factory-slot respawn point, defensive units at their defensive slot, and HQs at the single HQ
  /// point.
  /// </summary>
  public KUnit CreatePlayerUnit(KPlayerInfo _pi, KDBUnit _dbUnit, bool _isAI = false)
  {
    GameObject unitPrefab = null;

    unitPrefab = _dbUnit.m_prefab;
    
    Transform respawnTrans = null;
    switch (_pi.m_ePlayerRole)
    {
      case KPlayerInfo.EPlayerRole.eMobileUnit:
        respawnTrans = m_respawnTrans[_pi.m_facID, _dbUnit.m_factorySlot];
        break;
      case KPlayerInfo.EPlayerRole.eDefensiveUnit:
        respawnTrans = m_defensiveTrans[_pi.m_facID, _pi.m_defensiveSlot];
        break;
      case KPlayerInfo.EPlayerRole.eHQUnit:
        respawnTrans = m_hqBuildingTrans[_pi.m_facID, 0];
        break;
    }


    GameObject unitGo;
    GameClient.NetworkViewID[] nvis;
    AllocateNetworkGameObject(unitPrefab, respawnTrans.position, respawnTrans.rotation, out unitGo, out nvis);

    KUnit unit = unitGo.GetComponent<KUnit>();

    // initialize without data table entry params
    int mountFlag = 0;
    float totalBonusArmor = 0.0f;
    float totalBonusSpeed = 0.0f;
    float totalBonusReloadSpeed = 0.0f;
    float totalBonusHitRate = 0.0f;
    float totalBonusDetectRange = 0.0f;
    float totalRepairSpeed = 0.0f;

    // player unit
    if (!_isAI)
    {
      mountFlag = _dbUnit.m_mountFlag;
      totalBonusArmor = _dbUnit.m_totalBonusArmor;
      totalBonusSpeed = _dbUnit.m_totalBonusSpeed;
      totalBonusReloadSpeed = _dbUnit.m_totalBonusReloadSpeed;
      totalBonusHitRate = _dbUnit.m_totalBonusHitRate;
      totalBonusDetectRange = _dbUnit.m_totalBonusDetectRange;
      totalRepairSpeed = _dbUnit.m_totalRepairSpeed;
    }
    else // ai unit
    {
      KDBRank dbRank = m_dbUserInfo.GetRank(_pi.m_rank);

      // AI mobile units get technology by rank level: 8 CA armor, 10 AL reload, 12 DUA armor,
      // 16/19/21 add mount bits 1/2/4, 20 AR detect range. Example: rank level 19 gives mountFlag
      // 3 plus the CA, AL and DUA bonuses.
      switch (_pi.m_ePlayerRole)
      {
        case KPlayerInfo.EPlayerRole.eMobileUnit:	// mobile unit
          // technology
          if (dbRank.m_rankLevel >= 8)
          {
            totalBonusArmor += m_dbUserInfo.GetTechnology("CA").m_bonusArmor;
          }
          if (dbRank.m_rankLevel >= 10)
          {
            totalBonusReloadSpeed += m_dbUserInfo.GetTechnology("AL").m_bonusReloadSpeed;
          }
          if (dbRank.m_rankLevel >= 12)
          {
            totalBonusArmor += m_dbUserInfo.GetTechnology("DUA").m_bonusArmor;
          }
          if (dbRank.m_rankLevel >= 16)
          {
            mountFlag |= 1;
          }
          if (dbRank.m_rankLevel >= 19)
          {
            mountFlag |= 2;
          }
          if (dbRank.m_rankLevel >= 20)
          {
            totalBonusDetectRange += m_dbUserInfo.GetTechnology("AR").m_bonusDetectRange;
          }
          if (dbRank.m_rankLevel >= 21)
          {
            mountFlag |= 4;
          }

          // self rank bouns
          totalBonusReloadSpeed += dbRank.m_bonusReloadSpeed;
          totalBonusHitRate += dbRank.m_bonusHitRate;
          totalBonusDetectRange += dbRank.m_bonusDetectRange;
          totalRepairSpeed += dbRank.m_bonusRepairSpd;
          break;
        // Defensive AI always mounts bit 1 and takes no rank bonuses, and HQs take none at all.
        case KPlayerInfo.EPlayerRole.eDefensiveUnit:	// defensive
          mountFlag = 1;
          break;
        case KPlayerInfo.EPlayerRole.eHQUnit:	// hq
          break;
      }
    }

    unit.InitUnit(_pi.m_nv.viewID, unitPrefab.name, _isAI, mountFlag,
      totalBonusArmor, totalBonusSpeed, totalBonusReloadSpeed,
      totalBonusHitRate, totalBonusDetectRange, totalRepairSpeed);

    // Only a human player's unit is bound to the local GUI, camera, reload display and weapon
    // info.
    if (!_isAI)
    {
      KMsg1 msg1 = new KMsg1("SetGuiPlayerInfo", _pi);
      msg1.Emit(-1, true);

      m_rtsCam.m_playerUnitTrans = _pi.m_unit.transform;
      BindReloadTransform(_pi);

      //for weapon
      BindCurrentWeapon(_pi.m_unit.m_fireCtlSysCpt.GetCurrentWeapon());
      BindCurrentAmmoName(_pi.m_unit.m_fireCtlSysCpt.GetCurrentAmmoTypeName(),
        _pi.m_unit.m_fireCtlSysCpt.GetCurrentAmmoName());

      m_guiCombatUser.m_firstUseUnitPanel.ShowFirstUseHint(_dbUnit.m_unitName);
    }

    int aiFlag = 0;
    if (_isAI)
    {
      aiFlag = 1;
    }

    // Only the server tracks units and hands AI mobile units to the commander of their own
    // faction.
    if (GameClient.Network.isServer)
    {
      m_unitList.Add(unit);
      if (_isAI && _pi.m_ePlayerRole == KPlayerInfo.EPlayerRole.eMobileUnit)
      {
        KAICommanderGroup.Get().m_cmders[_pi.m_facID].RegisterUnit(unit);
      }
    }

    // The bonus values are sent as computed here, so other peers rebuild the unit with the same
    // stats instead of recomputing them from rank.
    m_nv.RPC("SyncCreatePlayerUnit", RPCMode.Others, respawnTrans.position, respawnTrans.rotation, 
      nvis, _pi.m_nv.viewID, unitPrefab.name, 
      aiFlag, mountFlag, totalBonusArmor, totalBonusSpeed, 
      totalBonusReloadSpeed, totalBonusHitRate, totalBonusDetectRange, totalRepairSpeed);
    
    return unit;
  }

  /// <summary>
  /// Rebuilds a unit created on another peer. The prefab is looked up by name, so prefab names must
  /// match on every peer. Nothing is created for an unknown name or missing view IDs.
  /// </summary>
  [RPC]
  private void SyncCreatePlayerUnit(Vector3 _pos, Quaternion _qt, GameClient.NetworkViewID[] _nvis, GameClient.NetworkViewID _viewID, string _prefabName,
    int _aiFlag, int _mountFlag, float _totalBonusArmor, float _totalBonusSpeed,
    float _totalBonusReloadSpeed, float _totalBonusHitRate, float _totalBonusDetectRange, float _totalBonusRepairSpeed)
  {
    GameObject prefab = m_gameMgr.QueryPrefab(_prefabName);
    if (prefab == null || _nvis == null)
    {
      return;
    }
    GameObject go = (GameObject)GameObject.Instantiate(prefab, _pos, _qt);
    GameClient.NetworkView[] nvList = go.GetComponentsInChildren<GameClient.NetworkView>();
    // View IDs are matched to views by child order up to the shorter length. This relies on the
    // same prefab hierarchy as on the sender.
    for (int i = 0; i < _nvis.Length && i < nvList.Length; ++i)
    {
      nvList[i].viewID = _nvis[i];
    }
    KUnit unit = go.GetComponent<KUnit>();

    bool isAI = false;
    if (_aiFlag == 1)
    {
      isAI = true;
    }

    unit.InitUnit(_viewID, _prefabName, isAI, _mountFlag,
      _totalBonusArmor, _totalBonusSpeed, _totalBonusReloadSpeed,
      _totalBonusHitRate, _totalBonusDetectRange, _totalBonusRepairSpeed);

    // The server also registers AI mobile units that were created remotely with their faction's
    // commander.
    if (GameClient.Network.isServer)
    {
      m_unitList.Add(unit);
      KPlayerInfo pm = KPlayerInfo.CovertFromNetworkViewID(_viewID);
      // add the comming AI unit to the opposite regine
      if (isAI && pm.m_ePlayerRole == KPlayerInfo.EPlayerRole.eMobileUnit)
      {
        KAICommanderGroup.Get().m_cmders[pm.m_facID].RegisterUnit(unit);
      }
    }
  }


  public void OnOpenFactoryPanel()
  {
    m_uiCombatHUD.SetActive(false);
    m_guiCombatUser.OnOpenFactoryPanel();
  }

  public void OnCloseFactoryPanel()
  {
    m_guiCombatUser.OnCloseFactoryPanel();
    m_uiCombatHUD.SetActive(true);
  }


  private void PreorderUnitByUser(string _unitName)
  {
    KDBUnit dbUnit = m_dbUserInfo.GetUnitByName(_unitName);
    m_localPI.SetPreorderUnit(dbUnit);

    m_guiCombatUser.m_guiRespawnUnit.ShowRespawnInfo(dbUnit);
    OnCloseFactoryPanel();
  }

  /// <summary>
  /// Picks the unit an AI player buys. Mobile units come from the most expensive affordable price
  /// tiers that its rank unlocks. Defensive and HQ units come from the single most expensive
  /// affordable tier. Returns null when nothing is affordable or unlocked.
  /// </summary>
  public KDBUnit ChooseUnitByAI(KPlayerInfo _pi)
  {
    KInitUnitParam dbUnitParam = null;

    int aiRankLevel = m_dbUserInfo.GetRank(_pi.m_rank).m_rankLevel;

    switch (_pi.m_ePlayerRole)
    {
      case KPlayerInfo.EPlayerRole.eMobileUnit:
        // The number of top price tiers kept per unit type. Challenge mode keeps only the single
        // most expensive one.
        int maxSelectNum = 3;
        if (m_ePlayMode == EPlayMode.eFriendChallengeMode)
        {
          maxSelectNum = 1;
        }

        // three kind of most expensive unit which ai can produce 
        List<KInitUnitParam> expensiveAssults = new List<KInitUnitParam>();
        List<KInitUnitParam> expensiveArtis = new List<KInitUnitParam>();
        List<KInitUnitParam> expensiveAircrafts = new List<KInitUnitParam>();
        // The price dictionaries are sorted ascending, so iteration stops at the first price above
        // the AI's money. Each affordable tier adds one random unlocked unit, and the oldest
        // (cheapest) entry drops once the list exceeds maxSelectNum. Example: tiers 100..400,
        // money 500, max 3 keeps picks from 200, 300 and 400.
        foreach (KeyValuePair<int, List<KInitUnitParam>> kvp in m_assultUnitPrices)
        {
          if (_pi.m_money >= kvp.Key)
          {
            List<KInitUnitParam> subParamList = new List<KInitUnitParam>();
            foreach (KInitUnitParam unitParam in kvp.Value)
            {
              if (unitParam.m_requireRankLevel <= aiRankLevel)
              {
                subParamList.Add(unitParam);
              }
            }
            if (subParamList.Count != 0)
            {
              int idx = UnityEngine.Random.Range(0, subParamList.Count);
              KInitUnitParam unit = subParamList[idx];
              if (unit.m_requireRankLevel <= aiRankLevel)
              {
                expensiveAssults.Add(unit);
                if (expensiveAssults.Count > maxSelectNum)
                {
                  expensiveAssults.RemoveAt(0);
                }
              }
            }
          }
          else
          {
            break;
          }
        }
        foreach (KeyValuePair<int, List<KInitUnitParam>> kvp in m_artilleryUnitPrices)
        {
          if (_pi.m_money >= kvp.Key)
          {
            List<KInitUnitParam> subParamList = new List<KInitUnitParam>();
            foreach (KInitUnitParam unitParam in kvp.Value)
            {
              if (unitParam.m_requireRankLevel <= aiRankLevel)
              {
                subParamList.Add(unitParam);
              }
            }
            if (subParamList.Count != 0)
            {
              int idx = UnityEngine.Random.Range(0, subParamList.Count);
              KInitUnitParam unit = subParamList[idx];
              if (unit.m_requireRankLevel <= aiRankLevel)
              {
                expensiveArtis.Add(unit);
                if (expensiveArtis.Count > maxSelectNum)
                {
                  expensiveArtis.RemoveAt(0);
                }
              }
            }
          }
          else
          {
            break;
          }
        }
        foreach (KeyValuePair<int, List<KInitUnitParam>> kvp in m_aircraftUnitPrices)
        {
          if (_pi.m_money >= kvp.Key)
          {
            List<KInitUnitParam> subParamList = new List<KInitUnitParam>();
            foreach (KInitUnitParam unitParam in kvp.Value)
            {
              if (unitParam.m_requireRankLevel <= aiRankLevel)
              {
                subParamList.Add(unitParam);
              }
            }
            if (subParamList.Count != 0)
            {
              int idx = UnityEngine.Random.Range(0, subParamList.Count);
              KInitUnitParam unit = subParamList[idx];
              if (unit.m_requireRankLevel <= aiRankLevel)
              {
                expensiveAircrafts.Add(unit);
                if (expensiveAircrafts.Count > maxSelectNum)
                {
                  expensiveAircrafts.RemoveAt(0);
                }
              }
            }
          }
          else
          {
            break;
          }
        }

        // Weighted type choice: assault gets three entries, and artillery and aircraft one each
        // only above difficulty 0. With all three present, assault is chosen 3 times in 5.
        List<int> rndList = new List<int>();
        if (expensiveAssults.Count != 0)
        {
          rndList.Add(1);
          rndList.Add(1);
          rndList.Add(1);
        }
        if (m_difficultyLevel > 0 && expensiveArtis.Count != 0)
        {
          rndList.Add(2);
        }
        if (m_difficultyLevel > 0 && expensiveAircrafts.Count != 0)
        {
          rndList.Add(3);
        }

        // Random.Range(0, 0) returns 0, and the Count check below keeps an empty list from being
        // indexed.
        int unitRndIdx = UnityEngine.Random.Range(0, rndList.Count);
        if (rndList.Count != 0)
        {
          switch (rndList[unitRndIdx])
          {
            case 1:
              int assultIdx = UnityEngine.Random.Range(0, expensiveAssults.Count);
              dbUnitParam = expensiveAssults[assultIdx];
              break;
            case 2:
              int artiIdx = UnityEngine.Random.Range(0, expensiveArtis.Count);
              dbUnitParam = expensiveArtis[artiIdx];
              break;
            case 3:
              int airIdx = UnityEngine.Random.Range(0, expensiveAircrafts.Count);
              dbUnitParam = expensiveAircrafts[airIdx];
              break;
          }
        }
        break;
      
      // Every affordable tier overwrites the previous choice, so the last affordable (most
      // expensive) tier wins, with a random unit at that price.
      case KPlayerInfo.EPlayerRole.eDefensiveUnit: 
        // random select 
        foreach (KeyValuePair<int, List<KInitUnitParam>> kvp in m_defensiveUnitPrices)
        {
          if (_pi.m_money >= kvp.Key)
          {
            int idx = UnityEngine.Random.Range(0, kvp.Value.Count);
            dbUnitParam = kvp.Value[idx];
          }
          else
          {
            break;
          }
        }
        break;
      
      case KPlayerInfo.EPlayerRole.eHQUnit:
        // random select 
        foreach (KeyValuePair<int, List<KInitUnitParam>> kvp in m_hqUnitPrices)
        {
          if (_pi.m_money >= kvp.Key)
          {
            int idx = UnityEngine.Random.Range(0, kvp.Value.Count);
            dbUnitParam = kvp.Value[idx];
          }
          else
          {
            break;
          }
        }
        break;
    }

    if (dbUnitParam == null)
    {
      return null;
    }

    KDBUnit db = m_dbUserInfo.GetUnitByName(dbUnitParam.m_unitName);

    return db;
  }


  private void OnChangeTarget()
  {
    if (m_localPI.m_unit == null)
    {
      return;
    }
    KMsg msg = new KMsg("OnChangeTarget");
    msg.Emit(m_localPI.m_unit.gameObject, true);
  }

  public void OnManualFire()
  {
    if (m_localPI.m_unit == null)
    {
      return;
    }
    m_localPI.m_unit.m_fireCtlSysCpt.ManualFire();
  }


  public void OnChangeWeapon()
  {
    if (m_localPI.m_unit == null)
    {
      return;
    }

    m_localPI.m_unit.m_fireCtlSysCpt.SelectNextWeapon();
    m_localPI.m_unit.m_uiHeadInfo.HintChangeWeapon(
      m_localPI.m_unit.m_fireCtlSysCpt.GetCurrentAmmoName());

    BindCurrentWeapon(m_localPI.m_unit.m_fireCtlSysCpt.GetCurrentWeapon());
    BindCurrentAmmoName(
      m_localPI.m_unit.m_fireCtlSysCpt.GetCurrentAmmoTypeName(),
      m_localPI.m_unit.m_fireCtlSysCpt.GetCurrentAmmoName());
  }

  private void BindReloadTransform(KPlayerInfo _pi)
  {
    m_guiReload.OnBindReloadTransform(_pi.m_unit.m_lockTrans);
  }

  private void BindCurrentWeapon(KWeapon _wpn)
  {
    m_guiReload.OnBindCurrentWeapon(_wpn);
  }

  private void BindCurrentAmmoName(string _ammoType, string _ammoName)
  {
    m_guiCombatUser.SyncCurrentAmmoName(_ammoType, _ammoName);
  }


  /// <summary>
  /// Flips the local player between faction 0 and 1. Any other faction ID is left as it is.
  /// </summary>
  private void OnSwitchFaction()
  {
    if (m_localPI == null)
    {
      return;
    }

    if (m_localPI.m_facID == 0)
    {
      m_localPI.SetFactionID(1);
    }
    else if (m_localPI.m_facID == 1)
    {
      m_localPI.SetFactionID(0);
    }
  }
}
