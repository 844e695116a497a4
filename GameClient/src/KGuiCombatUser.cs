using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// KGuiCombatUser。
/// </summary>
public class KGuiCombatUser : MonoBehaviour
{
    //---------------------------------------------------------------
    // 界面控件。
    //---------------------------------------------------------------

    public GameObject           m_playerInfoGO = null;
    public KGuiTabManager       m_factoryTabMgr = null;
    public KGuiTab              m_initFactoryTab = null;
    
    public KGuiTabManager       m_unitBKTabMgr = null;
    public KGuiTab              m_initUnitBKTab = null;

    public KGuiFirstUseUnitPanel m_firstUseUnitPanel = null;
    public GameObject           m_factoryPanel = null;

    public GameObject           m_hintUserOptionMobile = null;

    // ---------- 火控 ----------
    public GameObject m_fireControl = null;
    public GameObject m_centerFireControl = null;
    public GameObject m_leftFireControl = null;
    public GameObject m_rightFireControl = null;

    public GameObject m_hudPanel = null;
    public GameObject m_unitInfoPanel = null;

    public KGuiUnitParam m_guiMyUnitParam = null;
    public KGuiUnitParam m_guiEnemyUnitParam = null;

    public UILabel      m_moneyLabel = null;
    public KGuiRespawnUnit m_guiRespawnUnit = null;

    private KMsgHandler1<KPlayerInfo> m_msgSyncPlayerInfo = null;
    private KPlayerInfo m_pi = null;

    public UILabel      m_labelAmmo = null;
    public UILabel      m_labelAmmoCnt = null;
    public UISprite[]   m_iconAmmoList = null;

    private KMsgHandler2<string, string> m_msgSyncCurrentAmmoName = null;

    public UISlicedSprite   m_rank = null;
    public UILabel          m_labelArmorRate = null;
    public UILabel          m_labelArmorValue = null;
    public UILabel          m_labelSpeedRate = null;
    public UILabel          m_labelSpeedValue = null;
    public UILabel          m_labelReloadRate = null;
    public UILabel          m_labelHitRate = null;
    public UILabel          m_labelDetectRate = null;
    public UILabel          m_labelDetectValue = null;
    public UILabel          m_labelRepairRate = null;
    public UILabel          m_labelRepairValue = null;
    public UILabel          m_labelLaserSightCpt = null;
    public UILabel          m_labelLaserInterceptorCpt = null;
    public UILabel          m_labelPlasmaStealthCpt = null;
    /// <summary>
    /// Each entry's unit-name label text becomes its map key. It must equal the name GetUnitByName
    /// accepts, and two entries with the same text make Dictionary.Add throw.
    /// </summary>
    public List<KGuiUnitBuyInfo>  m_unitStatus = new List<KGuiUnitBuyInfo>();
    private Dictionary<string, KGuiUnitBuyInfo>  m_mapGuiUnitStatus = new Dictionary<string, KGuiUnitBuyInfo>();
    /// <summary>
    /// Throttles the purchase-state refresh in Update, so it does not run every frame.
    /// </summary>
    private KTimer              m_updateGuiUnitStatus = new KTimer(0.1f);
    private bool                m_needUpdateGuiUnitStatus = false;
    public string               m_curSelectUnit = null;
    
    public KGuiString           m_msgParam = null;
    private KMsgHandler1<string>    m_msgOnSelectUnit = null;
    
    public GameObject           m_btnUnlockUnit = null;
    public GameObject           m_btnPurchase = null;
    public GameObject           m_notEnoughMoney = null;
    public GameObject           m_notEnoughAmmo = null;

    public UILabel[]            m_unitPriceLabel = null;
    public UILabel              m_timeConsumeLabel = null;
    public KGuiCombatAmmoItem[] m_guiAmmoItemList = null;
    public KGuiUnitLockItem[]   m_guiUnitLockList = null;

    /// <summary>
    /// This list is rebuilt by Reset. The factory panel hides these objects on open and shows them
    /// again on close.
    /// </summary>
    private List<GameObject> m_disableUIList = new List<GameObject>();

    private KMsgHandler0    m_msgOpenPurchaseUnitPanel = null;
    private KMsgHandler0    m_msgOnClosePurchaseUnitPanel = null;
    public KGuiUnitPurchasePanel m_guiUnitPurchasePanel = null;

    public GameObject       m_contactHint = null;
    public UILabel          m_msgHintLabel = null;

    //---------------------------------------------------------------
    // 定时器。
    //---------------------------------------------------------------

    private KTimer m_timer = new KTimer( 0.1f );
    private KTimer m_rankTimer = new KTimer( 3.0f );

    //---------------------------------------------------------------
    // 方法。
    //---------------------------------------------------------------

    //------------------------------ 初始化/清除 ------------------------------

    private void Awake()
    {
        m_msgSyncPlayerInfo = new KMsgHandler1<KPlayerInfo>( SetGuiPlayerInfo );
        m_msgSyncPlayerInfo.SubscribeMsg( "SetGuiPlayerInfo", -1 );

        m_msgSyncCurrentAmmoName = new KMsgHandler2<string, string>( SyncCurrentAmmoName );
        m_msgSyncCurrentAmmoName.SubscribeMsg( "SyncCurrentAmmoName", -1 );

        m_msgOnSelectUnit = new KMsgHandler1<string>( OnSelectUnit );
        m_msgOnSelectUnit.SubscribeMsg( "OnSelectUnit", -1 );

        m_msgOpenPurchaseUnitPanel = new KMsgHandler0( OpenPurchaseUnitPanel );
        m_msgOpenPurchaseUnitPanel.SubscribeMsg( "OpenPurchaseUnitPanel", -1 );

        m_msgOnClosePurchaseUnitPanel = new KMsgHandler0( OnCloseUnitPurchasePanel );
        m_msgOnClosePurchaseUnitPanel.SubscribeMsg( "OnCloseUnitPurchasePanel", -1 );

        m_firstUseUnitPanel.InitFirstUseUnitPanel();

        for( int i = 0; i != m_unitStatus.Count; ++i )
        {
            m_mapGuiUnitStatus.Add( m_unitStatus[i].m_labelUnitName.text, m_unitStatus[i] );
        }
    }

    private void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg( m_msgSyncPlayerInfo );
        KMessageManager.UnSubscribeMsg( m_msgSyncCurrentAmmoName );
        KMessageManager.UnSubscribeMsg( m_msgOnSelectUnit );
        KMessageManager.UnSubscribeMsg( m_msgOpenPurchaseUnitPanel );
        KMessageManager.UnSubscribeMsg( m_msgOnClosePurchaseUnitPanel );
    }
    
    //------------------------------ 回调函数 ------------------------------


    private void OnEnable()
    {
        // When the factory or purchase panel is already open, the combat HUD stays hidden so it is
        // not drawn on top of them.
        if( m_factoryPanel.activeSelf || m_guiUnitPurchasePanel.m_uiGO.activeSelf )
        {
            KGameManager.Get().m_combatState.m_uiCombatHUD.SetActive(false);
        }
        if( m_guiUnitPurchasePanel.m_uiGO.activeSelf )
        {
            KGameManager.Get().m_combatState.m_guiResPanel.SetActive(true);
        }

        KGameManager mgr = KGameManager.Get();
        // The mobile option hint is shown once. It is marked finished right away, so later enables
        // skip it.
        if( mgr.m_combatState.m_ePlayMode != KCombatState.EPlayMode.eSinglePlayerMode &&
            mgr.m_playerSetting.m_isMobile && 
            !mgr.m_dbUserInfo.IsFinishTutorial( KDBUserInfo.ETutorial.eIntroUserOptionMobile ) )
        {
            m_hintUserOptionMobile.SetActive(true);
            mgr.m_dbUserInfo.FinishTutorial( KDBUserInfo.ETutorial.eIntroUserOptionMobile );
        }

        m_guiUnitPurchasePanel.gameObject.SetActive(true);
        UpdateGuiUnitLockInfo();
    }

    private void OnDisable()
    {
        m_guiUnitPurchasePanel.gameObject.SetActive(false);
    }

    public void UpdateGuiUnitLockInfo()
    {
        for( int i = 0; i != m_guiUnitLockList.Length; ++i )
        {
            KDBUnit unit = KGameManager.Get().m_dbUserInfo.GetUnitByName( m_guiUnitLockList[i].m_unitName );
            m_guiUnitLockList[i].m_dbUnit = unit;
            // A lock type not listed here leaves the item as it was. m_dbUnit is still updated.
            switch( unit.m_eLockType )
            {
                case KDBUnit.ELockType.eLock:
                    m_guiUnitLockList[i].ShowLockUI();
                    m_guiUnitLockList[i].m_costGold.text = unit.m_costGold.ToString();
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

    private void SetGuiPlayerInfo( KPlayerInfo _pi )
    {
        m_pi = _pi;

        m_guiMyUnitParam.UpdateUnitParam( _pi.m_unit );
    }


    //------------------------------ 方法 ------------------------------

    public void SyncCurrentAmmoName( string _ammoType, string _ammoName )
    {
        m_labelAmmo.text = KLocalizeManager.GetLocalizeAmmoText( _ammoName );

        for( int i = 0; i != m_iconAmmoList.Length; ++i )
        {
            m_iconAmmoList[i].spriteName = "ammo_" + _ammoType;
        }

        UpdateAmmoCount();
    }

    void Update()
    {
        // -------- 查询消息系统未读 --------
        KDBUserInfo ui = KGameManager.Get().m_dbUserInfo;
        // The contact badge shows the sum of four unread counters and is hidden only when all four
        // are zero.
        int hintNum = ui.m_onlinePersonChatInfo + ui.m_unReadChatNum + ui.m_waitApproveNum + ui.m_newWorldChatNum;
        m_msgHintLabel.text = hintNum.ToString();
        if( hintNum == 0 )
        {
            m_contactHint.SetActive(false);
        }
        else
        {
            m_contactHint.SetActive(true);
        }

        // -------- 刷新坦克购买状态 --------
        if( m_needUpdateGuiUnitStatus && m_updateGuiUnitStatus.Update() )
        {
            foreach( var kv in m_mapGuiUnitStatus )
            {
                KDBUnit unit = KGameManager.Get().m_dbUserInfo.GetUnitByName( kv.Key );
                if( unit.m_eLockType == KDBUnit.ELockType.eLock )
                {
                    kv.Value.m_ePurchaseState = KGuiUnitBuyInfo.EPurchaseState.eNeedUnlock;
                }
                else
                {
                    int money= unit.m_price;
                    // A price equal to the money on hand counts as affordable.
                    if(  money > KGameManager.Get().m_combatState.m_localPI.m_money )
                    {
                        kv.Value.m_ePurchaseState = KGuiUnitBuyInfo.EPurchaseState.eNotEnoughMoney;
                    }
                    else
                    {
                        // This stays true only if every ammo slot needs buying and has less than
                        // its minimum load. A slot with no m_dbAmmo, or with enough stock, clears
                        // it. A unit with an empty ammo list counts as short of ammo.
                        bool bNotEnoughAmmo = true;
                        for( int i = 0; i != unit.m_unitAmmoList.Count; ++i )
                        {
                            KDBUnitAmmo unitAmmo = unit.m_unitAmmoList[i];
                            if( unitAmmo.m_dbAmmo == null )
                            {
                                bNotEnoughAmmo = false;
                            }
                            else if( unitAmmo.m_minLoad <= unitAmmo.m_dbAmmo.m_quantity  )
                            {
                                bNotEnoughAmmo = false;
                            }
                        }

                        if( bNotEnoughAmmo )
                        {
                            kv.Value.m_ePurchaseState = KGuiUnitBuyInfo.EPurchaseState.eNotEnoughAmmo;
                        }
                        else 
                        {
                            kv.Value.m_ePurchaseState = KGuiUnitBuyInfo.EPurchaseState.eCanPurchase;
                        }
                    }
                }
            }

            // 刷新选中坦克状态。
            if( m_curSelectUnit != string.Empty )
            {
                KDBUnit dbUnit = KGameManager.Get().m_dbUserInfo.GetUnitByName( m_curSelectUnit );
                KCombatState cs = KGameManager.Get().m_combatState;

                m_timeConsumeLabel.text = cs.GetUnitProduceTime( dbUnit, cs.m_localPI ).ToString("F1");

                for( int i = 0; i != m_guiAmmoItemList.Length; ++i )
                {
                    if( i >= dbUnit.m_unitAmmoList.Count )
                    {
                        m_guiAmmoItemList[i].gameObject.SetActive( false );
                    }
                    else
                    {
                        m_guiAmmoItemList[i].gameObject.SetActive( true );
                        if( dbUnit.m_unitAmmoList[i].m_dbAmmo == null )
                        {
                            m_guiAmmoItemList[i].ShowNoNeedBuy();
                        }
                        else
                        {
                            m_guiAmmoItemList[i].ShowBuyBtn();
                        }

                        m_guiAmmoItemList[i].m_ammoName.m_param1 = dbUnit.m_unitAmmoList[i].m_ammoName;
                        m_guiAmmoItemList[i].m_ammoNameLabel.text = KLocalizeManager.GetLocalizeAmmoText( dbUnit.m_unitAmmoList[i].m_ammoName );

                        if( dbUnit.m_unitAmmoList[i].m_dbAmmo == null )
                        {
                            m_guiAmmoItemList[i].m_ammoDamageLabel.text = dbUnit.m_unitAmmoList[i].m_damage.ToString();
                            m_guiAmmoItemList[i].m_ammoCountLabel.text = dbUnit.m_unitAmmoList[i].m_minLoad.ToString();
                        }
                        else
                        {
                            m_guiAmmoItemList[i].m_ammoDamageLabel.text = dbUnit.m_unitAmmoList[i].m_dbAmmo.m_damage.ToString();
                            m_guiAmmoItemList[i].m_ammoCountLabel.text = dbUnit.m_unitAmmoList[i].m_dbAmmo.m_quantity.ToString();
                        }
                    }
                }

                // m_curSelectUnit has to be a key taken from the unit-status labels, or this
                // lookup throws.
                KGuiUnitBuyInfo guiUnitInfo = m_mapGuiUnitStatus[m_curSelectUnit];
                switch( guiUnitInfo.m_ePurchaseState )
                {
                    case KGuiUnitBuyInfo.EPurchaseState.eNeedUnlock:
                        m_btnUnlockUnit.SetActive( true );
                        m_btnPurchase.SetActive( false );
                        m_notEnoughAmmo.SetActive( false );
                        m_notEnoughMoney.SetActive( false );
                        break;
                    case KGuiUnitBuyInfo.EPurchaseState.eCanPurchase:
                        m_btnUnlockUnit.SetActive( false );
                        m_btnPurchase.SetActive( true );
                        m_notEnoughAmmo.SetActive( false );
                        m_notEnoughMoney.SetActive( false );
                        break;
                    case KGuiUnitBuyInfo.EPurchaseState.eNotEnoughAmmo:
                        m_btnUnlockUnit.SetActive( false );
                        m_btnPurchase.SetActive( false );
                        m_notEnoughAmmo.SetActive( true );
                        m_notEnoughMoney.SetActive( false );
                        break;
                    case KGuiUnitBuyInfo.EPurchaseState.eNotEnoughMoney:
                        m_btnUnlockUnit.SetActive( false );
                        m_btnPurchase.SetActive( false );
                        m_notEnoughAmmo.SetActive( false );
                        m_notEnoughMoney.SetActive( true );
                        break;
                }

            }
        }
        
        // Money and rank wait for the first SetGuiPlayerInfo message. The purchase refresh above
        // does not.
        if( m_pi == null )
        {
            return;
        }

        if( m_timer.Update() )
        {
            m_moneyLabel.text = m_pi.m_money.ToString();
        }

        if( m_rankTimer.Update() )
        {
            Rank();
        }
        
    }

    private void Rank()
    {
        // Only eMobileUnit players are ranked. They are grouped by score + kills - deaths, so 100
        // score with 3 kills and 2 deaths gives 101.
        KPlayerInfo[] pis = KGameManager.Get().m_playerListTrans.GetComponentsInChildren<KPlayerInfo>();

        SortedDictionary<int, List<KPlayerInfo>> sd = new SortedDictionary<int, List<KPlayerInfo>>();

        int allEROLE_PLAYERCount = 0;
        for( int i = 0; i != pis.Length; ++i )
        {
            KPlayerInfo p = pis[i];
            if( p.m_ePlayerRole != KPlayerInfo.EPlayerRole.eMobileUnit )
            {
                continue;
            }

            int order = p.m_score + p.m_killCnt - p.m_deadCnt;
            List<KPlayerInfo> sp;
            if( sd.TryGetValue( order, out sp ) )
            {
                sp.Add( p );
                allEROLE_PLAYERCount++;
            }
            else
            {
                sp = new List<KPlayerInfo>();
                sp.Add( p );
                allEROLE_PLAYERCount++;
                sd.Add( order, sp );
            }
        }

        // The SortedDictionary ascends, so the highest group gets r = 1 and ties share a rank.
        // Example: values 5, 5, 9 give 2 groups. Both 5s get r = 2 and the 9 gets r = 1.
        int rank = 0;
        int newOrder = sd.Count;
        int oldOrder = 0;
        foreach( var x in sd )
        {
            List<KPlayerInfo> plotList = x.Value;
            foreach( KPlayerInfo plot in plotList )
            {
                rank += 1;

                int r = newOrder - oldOrder;
                if( plot == KGameManager.Get().m_combatState.m_localPI )
                {
                    // The sprite name is built from r, so one "blackNum_" sprite must exist per
                    // possible rank.
                    m_rank.spriteName = "blackNum_" + r.ToString();
                    return;
                }
            }
            oldOrder += 1;
        }
    }

    //---------------------------------------------------------------
    // 方法。
    // (1) 重置。
    //---------------------------------------------------------------

    /// <summary>
    /// FireControl。
    /// </summary>

    public void SetFireControlUI( bool _useDoubleTouch )
    {
        if( _useDoubleTouch )
        {
            m_centerFireControl.SetActive( false );
            m_leftFireControl.SetActive( true );
            m_rightFireControl.SetActive( true );
        }
        else
        {
            m_centerFireControl.SetActive( true );
            m_leftFireControl.SetActive( false );
            m_rightFireControl.SetActive( false );
        }
    }

    public void Reset()
    {
        // Clearing first keeps repeated Reset calls from adding the same objects again.
        m_disableUIList.Clear();

        KGuiPlayerSetting ps = KGameManager.Get().m_playerSetting;
        // Fire control is listed only when touch UI is on. Otherwise closing the factory panel
        // would show controls the player turned off.
        if( ps.m_showTouchUI )
        {
            m_fireControl.SetActive(true);
            m_disableUIList.Add( m_fireControl );
            m_disableUIList.Add( m_unitInfoPanel );
            m_disableUIList.Add( m_hudPanel );
        }
        else
        {
            m_fireControl.SetActive(false);
            m_disableUIList.Add( m_unitInfoPanel );
            m_disableUIList.Add( m_hudPanel );
        }
        
        m_guiMyUnitParam.Reset();
        m_guiEnemyUnitParam.gameObject.SetActive( false );

        // These are the start-of-match defaults. The money label is overwritten by m_timer once
        // m_pi is set.
        m_moneyLabel.text = "3000";
        for( int i = 0; i != m_iconAmmoList.Length; ++i )
        {
            // This matches the "ammo_" + type naming in SyncCurrentAmmoName, e.g. type "ap12.7".
            m_iconAmmoList[i].spriteName = "ammo_ap12.7";
        }
        m_labelAmmo.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_None );
        m_labelAmmoCnt.text = "0"  + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Round );
        m_rank.spriteName = "blackNum_1";

        m_factoryTabMgr.ActiveTab( m_initFactoryTab );
        // A status entry labelled "BadBoy" has to exist in m_mapGuiUnitStatus.
        OnSelectUnit( "BadBoy" );
        m_unitBKTabMgr.ActiveTab( m_initUnitBKTab );
    }

    public void OnUpdateSelectUnit()
    {
        if( m_curSelectUnit.Length != 0 )
        {
            OnSelectUnit( m_curSelectUnit );
        }
    }

    private void OnSelectUnit( string _selectUnitName )
    {
        // The previous unit's attribute panel is hidden before the selection changes, so only one
        // is visible.
        if( m_curSelectUnit.Length != 0 )
        {
            m_mapGuiUnitStatus[ m_curSelectUnit ].m_unitAttrPanel.gameObject.SetActive( false );
        }

        m_curSelectUnit= _selectUnitName;

        KDBUnit unit = KGameManager.Get().m_dbUserInfo.GetUnitByName( m_curSelectUnit );

        m_msgParam.m_param1 = unit.m_unitName;

        KCombatState cs = KGameManager.Get().m_combatState;
        m_timeConsumeLabel.text = cs.GetUnitProduceTime( unit, cs.m_localPI ).ToString("F1");

        m_labelArmorRate.text = "+" + unit.m_totalBonusArmor.ToString() + "%";
        // Base value scaled by the bonus percentage. Health 500 with +20% armor shows "600.0".
        m_labelArmorValue.text = (unit.m_health * ( 1f + unit.m_totalBonusArmor * 0.01f )).ToString("f1");

        m_labelSpeedRate.text = "+" + unit.m_totalBonusSpeed.ToString() + "%";
        m_labelSpeedValue.text = (unit.m_speed * ( 1f + unit.m_totalBonusSpeed * 0.01f )).ToString("f1");

        m_labelReloadRate.text = "+" + unit.m_totalBonusReloadSpeed.ToString() + "%";

        m_labelHitRate.text = "+" + unit.m_totalBonusHitRate.ToString() + "%";

        m_labelDetectRate.text = "+" + unit.m_totalBonusDetectRange.ToString() + "%";
        m_labelDetectValue.text = (unit.m_detectRange * ( 1f + unit.m_totalBonusDetectRange * 0.01f )).ToString("f1");

        m_labelRepairRate.text = "+" + unit.m_totalRepairSpeed.ToString() + "%";
        m_labelRepairValue.text = (unit.m_repairSpeed * ( 1f + unit.m_totalRepairSpeed * 0.01f )).ToString("f1");


        // Each mounted part is one bit of m_mountFlag. Any bit set shows the part as installed.
        if( ( unit.m_mountFlag & (int)KDBUnit.EMountFlag.eMountLaserSightCpt ) != 0 )
        {
            m_labelLaserSightCpt.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Install );
        }
        else
        {
            m_labelLaserSightCpt.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_None );
        }

        if( ( unit.m_mountFlag & (int)KDBUnit.EMountFlag.eMoustLaserInterceptorCpt ) != 0 )
        {
            m_labelLaserInterceptorCpt.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Install );
        }
        else
        {
            m_labelLaserInterceptorCpt.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_None );
        }

        if( ( unit.m_mountFlag & (int)KDBUnit.EMountFlag.eMountPlasmaStealthCpt ) != 0 )
        {
            m_labelPlasmaStealthCpt.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Install );
        }
        else
        {
            m_labelPlasmaStealthCpt.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_None );
        }

        for( int i = 0; i != m_guiAmmoItemList.Length; ++i )
        {
            if( i >= unit.m_unitAmmoList.Count )
            {
                m_guiAmmoItemList[i].gameObject.SetActive( false );
            }
            else
            {
                m_guiAmmoItemList[i].gameObject.SetActive( true );
                if( unit.m_unitAmmoList[i].m_dbAmmo == null )
                {
                    m_guiAmmoItemList[i].ShowNoNeedBuy();
                }
                else
                {
                    m_guiAmmoItemList[i].ShowBuyBtn();
                }

                m_guiAmmoItemList[i].m_ammoName.m_param1 = unit.m_unitAmmoList[i].m_ammoName;
                m_guiAmmoItemList[i].m_ammoNameLabel.text = KLocalizeManager.GetLocalizeAmmoText( unit.m_unitAmmoList[i].m_ammoName );
                
                if( unit.m_unitAmmoList[i].m_dbAmmo == null )
                {
                    m_guiAmmoItemList[i].m_ammoDamageLabel.text = unit.m_unitAmmoList[i].m_damage.ToString();
                    m_guiAmmoItemList[i].m_ammoCountLabel.text = unit.m_unitAmmoList[i].m_minLoad.ToString();
                }
                else
                {
                    m_guiAmmoItemList[i].m_ammoDamageLabel.text = unit.m_unitAmmoList[i].m_dbAmmo.m_damage.ToString();
                    m_guiAmmoItemList[i].m_ammoCountLabel.text = unit.m_unitAmmoList[i].m_dbAmmo.m_quantity.ToString();
                }
            }
        }

        // The button states read the state last computed in Update, which may be up to one timer
        // tick old.
        KGuiUnitBuyInfo guiUnitInfo = m_mapGuiUnitStatus[m_curSelectUnit];
        guiUnitInfo.ShowUnitAttr();

        switch( guiUnitInfo.m_ePurchaseState )
        {
            case KGuiUnitBuyInfo.EPurchaseState.eNeedUnlock:
                m_btnUnlockUnit.SetActive( true );
                m_btnPurchase.SetActive( false );
                m_notEnoughAmmo.SetActive( false );
                m_notEnoughMoney.SetActive( false );
                break;
            case KGuiUnitBuyInfo.EPurchaseState.eCanPurchase:
                m_btnUnlockUnit.SetActive( false );
                m_btnPurchase.SetActive( true );
                m_notEnoughAmmo.SetActive( false );
                m_notEnoughMoney.SetActive( false );
                break;
            case KGuiUnitBuyInfo.EPurchaseState.eNotEnoughAmmo:
                m_btnUnlockUnit.SetActive( false );
                m_btnPurchase.SetActive( false );
                m_notEnoughAmmo.SetActive( true );
                m_notEnoughMoney.SetActive( false );
                break;
            case KGuiUnitBuyInfo.EPurchaseState.eNotEnoughMoney:
                m_btnUnlockUnit.SetActive( false );
                m_btnPurchase.SetActive( false );
                m_notEnoughAmmo.SetActive( false );
                m_notEnoughMoney.SetActive( true );
                break;
        }
    }

    public void OnOpenFactoryPanel()
    {
        // The selection is refreshed before the panel is shown, so the attributes are current.
        OnUpdateSelectUnit();
        m_factoryPanel.SetActive( true );

        // The purchase buttons stay hidden until the first throttled refresh in Update sets them
        // from the new state.
        m_btnPurchase.SetActive( false );
        m_notEnoughAmmo.SetActive( false );
        m_notEnoughMoney.SetActive( false );

        m_needUpdateGuiUnitStatus = true;

        m_firstUseUnitPanel.gameObject.SetActive( false );
        for( int i = 0; i != m_disableUIList.Count; ++i )
        {
            m_disableUIList[i].SetActive( false );
        }
    }

    public void OnCloseFactoryPanel()
    {
        m_factoryPanel.SetActive( false );
        m_needUpdateGuiUnitStatus = false;
        for( int i = 0; i != m_disableUIList.Count; ++i )
        {
            m_disableUIList[i].SetActive( true );
        }
    }

    public void UpdateAmmoCount()
    {
        KUnit nearPlayer = KGameManager.Get().m_combatState.m_localPI.m_unit;
        if ( nearPlayer != null )
        {
            m_labelAmmoCnt.text = nearPlayer.m_fireCtlSysCpt.GetCurrentAmmoCount().ToString() + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Round );
        }
    }

    private void OpenPurchaseUnitPanel()
    {
        m_factoryPanel.SetActive( false );

        // The purchase panel is bound to whichever unit is selected in the factory when the
        // message arrives.
        KDBUnit unit = KGameManager.Get().m_dbUserInfo.GetUnitByName( m_curSelectUnit );
        m_guiUnitPurchasePanel.BindUnit( unit );
        m_guiUnitPurchasePanel.m_uiGO.SetActive( true );
        m_playerInfoGO.SetActive( false );
        KGameManager.Get().m_combatState.m_guiResPanel.SetActive( true );
    }

    private void OnCloseUnitPurchasePanel()
    {
        // A close arriving outside combat is ignored, so it cannot reopen the factory panel there.
        if( KGameManager.Get().m_actGameState == KGameManager.Get().m_combatState )
        {
            m_factoryPanel.SetActive( true );

            m_guiUnitPurchasePanel.m_uiGO.SetActive( false );
            m_playerInfoGO.SetActive( true );
            KGameManager.Get().m_combatState.m_guiResPanel.SetActive( false );

            // Unlock states are reread, since a purchase or unlock may have changed them while the
            // panel was open.
            UpdateGuiUnitLockInfo();
        }
    }
}
