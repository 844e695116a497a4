using System.Collections.Generic;
using UnityEngine;
using Res;


public class KGuiStore : MonoBehaviour
{
    // REFERENCES
    public KDBUserInfo      m_dbUserInfo;
    public KHintService     m_hintService;
    
    
    // Gold Item UI
    public KGuiBuyGoldItem[]    m_guiBuyGoldItemList;

    /// <summary>
    /// m_curConsumeCnt is shared by all purchases. Ammo stores the ore cost as a positive number.
    /// Ore, SpCard and Exp2 store the gold cost as a negative number, which is passed straight to
    /// ModifyGold.
    /// </summary>
    private bool                m_isInitGoldPrice   = false;
    private KMsgHandler1<int>   m_msgOnPurchaseGold;
    int                     m_curBuyGoldIdx     = -1;
    Dictionary<string, KGuiBuyAmmoItem>
                            m_mapAmmoItem = new Dictionary<string, KGuiBuyAmmoItem>();
    KTimer                  m_updateTimer = new KTimer(1.0f);

    //==========================
    // Ammo Item UI
    // 
    public KGuiBuyAmmoItem[]    m_guiBuyAmmoItemList;
    public UILabel              m_damageLabel;
    public UISprite             m_ammoSprite;
    public UILabel              m_buyAmmoCntLabel;
    public UILabel              m_oreConsumeCntLabel;
    public UISlider             m_ammoCountSlider;
    public UILabel              m_requireTechLabel;
    public UILabel              m_requireTechDescLabel;
    public GameObject           m_buyBtnGO;
    public GameObject           m_frameLineGO;
    public GameObject           m_ammoInfoGO;
    //
    public string               m_curSelectAmmo;
    int                         m_curBuyAmmoBatch;      // how many ammo batches it requests to purchase.
    int                         m_curBuyAmmoCnt;        // how many ammo.
    int                         m_curConsumeCnt;        // how much ore will consumes.
    private KMsgHandler1<string> m_msgOnSelectAmmoItem;
    private KMsgHandler0        m_msgOnBuyAmmoItem;
    private KMsgHandler1<bool>  m_msgOnBuySomethingByOreInvoke;
    //
    void OnSelectAmmoItem(string _ammoName)
    {
        // Reset previous ammo item's UI
        if (m_curSelectAmmo.Length != 0)
        {
            // The previous name must be a key of m_mapAmmoItem, which Awake fills from
            // m_guiBuyAmmoItemList.
            KGuiBuyAmmoItem prevItem = m_mapAmmoItem[m_curSelectAmmo];
            prevItem.m_ammoInfo.SetActive(false);
        }

        m_curSelectAmmo = _ammoName;
        // OnSliderChange is called directly so the batch, count and cost are recomputed for the
        // newly selected ammo.
        m_ammoCountSlider.sliderValue = 0.0f;
        OnSliderChange(0.0f);
        UpdateSelectAmmoItem();
    }

    void UpdateSelectAmmoItem()
    {
        if (m_curSelectAmmo.Length == 0)
            return;

        KDBAmmo ammo = m_dbUserInfo.GetAmmo(m_curSelectAmmo);
        m_damageLabel.text = ammo.m_damage.ToString();
        m_ammoSprite.spriteName = "ammo_" + m_curSelectAmmo;
        
        m_frameLineGO.SetActive(true);
        m_ammoInfoGO.SetActive(true);
        KGuiBuyAmmoItem guiItem = m_mapAmmoItem[m_curSelectAmmo];
        guiItem.m_ammoInfo.SetActive(true);
        //
        m_requireTechDescLabel.gameObject.SetActive(false);
        m_requireTechLabel.gameObject.SetActive(false);
        m_buyBtnGO.SetActive(true);
    }

    void OnSliderChange(float _val)
    {
        // The slider gives 0 to 10 batches by truncation, and 0 is raised to 1. For example, 0.37
        // gives 3 batches, and both 0.0 and 0.1 give 1.
        int buyBatch = (int)(  (_val)*10.0f );    // sync with logic code.
        if(buyBatch == 0)
        {
            buyBatch = 1;
        }

        KDBAmmo ammo = m_dbUserInfo.GetAmmo(m_curSelectAmmo);

        m_curBuyAmmoBatch = buyBatch;
        // For example, a productRatio of 50, a costOre of 10, a buyRatio of 2 and 3 batches give
        // +150 rounds and -60 ore.
        m_curBuyAmmoCnt = ammo.m_productRatio * buyBatch;
        m_buyAmmoCntLabel.text = "+" + m_curBuyAmmoCnt.ToString();

        m_curConsumeCnt = ammo.m_costOre * m_dbUserInfo.m_buyRatio * buyBatch;
        m_oreConsumeCntLabel.text = "-" + m_curConsumeCnt.ToString();
        
    }

    void OnBuyAmmoItem()
    {
        // One request at a time across the store. The flag is cleared only by the matching Invoke
        // handler.
        if (KDBUserInfo.m_isSendingRequest)
            return;

        // The ore check uses the cost from the last slider change, so the selection and slider
        // must be set before buying.
        if (m_dbUserInfo.m_ore >= m_curConsumeCnt)
        {
            KDBUserInfo.m_isSendingRequest = true;
            GameClient.NetworkHelper.BuySomethingByOre(m_curBuyAmmoBatch, 
                m_dbUserInfo.GetAmmo(m_curSelectAmmo).m_ammoID);
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        }
        else
        {
            string msg = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eNotEnoughOre);
            m_hudText.Add(msg, Color.red, 1.0f);
        }
    }

    /// <summary>
    /// The invoke reads m_curSelectAmmo and m_curBuyAmmoCnt as they are now, so changing the
    /// selection while waiting credits the new selection.
    /// </summary>
    void OnBuySomethingByOreInvoke(bool _isOK)
    {
        KGameManager gameMgr = KGameManager.Get();
        gameMgr.m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);

        KDBUserInfo.m_isSendingRequest = false;

        if (_isOK)
        {
            KDBAmmo ammo = m_dbUserInfo.GetAmmo(m_curSelectAmmo);
            ammo.m_quantity += m_curBuyAmmoCnt;
            KGuiBuyAmmoItem ammoItem = m_mapAmmoItem[m_curSelectAmmo];
            ammoItem.m_labelQuantity.text = ammo.m_quantity.ToString();

            string msg = ammo.GetLocalizeText() + ":    +" + 
                 m_curBuyAmmoCnt.ToString()
                 + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Round);
            m_hudText.Add(msg, Color.red, 1.0f);

            // Ore is deducted locally only after the server reports success.
            m_dbUserInfo.ModifyOre(-m_curConsumeCnt);
            
            // Update UI.
            if(gameMgr.m_actGameState == KGameManager.Get().m_entryState)
            {
                gameMgr.m_entryState.m_guiAmmoList.RefreshUnitAmmoListUI();
            }
            else if(gameMgr.m_actGameState == KGameManager.Get().m_combatState)
            {
                // In combat, the ammo is also pushed to the live unit's fire control, but only
                // when a unit exists.
                if(gameMgr.m_combatState.m_localPI.m_unit != null)
                {
                    gameMgr.m_combatState.m_localPI.m_unit.m_fireCtlSysCpt.AddAmmo(m_curSelectAmmo, m_curBuyAmmoCnt);
                    gameMgr.m_combatState.m_guiCombatUser.UpdateAmmoCount();
                }
            }
        }
        else
        {
            string msg = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.ePurchaseAmmoFailure);
            m_hudText.Add(msg, Color.red, 1.0f);
        }
    }

    //==========================
    // Misc Item UI
    // 
    int                         m_curBuyOreCnt;
    public KGuiTab              m_oreTab;

    public GameObject           m_miscFrameGO;

    //
    // Ore
    public GameObject           m_oreItemGO;
	
    private KMsgHandler0        m_msgOnSelectOreItem;
    private KMsgHandler0        m_msgOnRequestBuyOreItem;
    private KMsgHandler1<bool>  m_msgOnBuyOreByGoldInvoke;


    void OnSelectOreItem()
    {
    	// The ore, SpCard and Exp2 pages share m_itemCntLabel and m_costGoldLabel. Each select
    	// shows its own page and resets the slider so the labels hold that item's values.
    	m_miscFrameGO.SetActive(true);
        m_oreItemGO.SetActive(true);
        m_spCardItemGO.SetActive(false);
        m_exp2ItemGO.SetActive(false);
        
        m_buyOreSlider.sliderValue = 0.0f;
        OnOreSliderChange(0.0f);
    }
    

    void OnOreSliderChange(float _val)
    {
        // Ore uses 1 to 100 batches, each giving 3000 ore for 1 gold. For example, 0.25 gives 25
        // batches, +75000 ore and -25 gold.
        int buyBatch = (int)((_val)*100.0f);          // Sync with logic code.      
        if(buyBatch == 0)
            buyBatch = 1;

        int itemCnt = buyBatch * 3000;
        int costGold = buyBatch * 1;
        m_itemCntLabel.text = "+"+itemCnt.ToString();
        m_costGoldLabel.text = "-" + costGold.ToString();
    }
    
    void OnRequestBuyOreItem()
    {
        if (KDBUserInfo.m_isSendingRequest)
        {
            return;
        }

        // The amounts are read back from the labels. "+75000" parses to 75000, and "-25" negated
        // gives a cost of 25.
        int itemCnt = int.Parse(m_itemCntLabel.text);
        int costGold = -int.Parse(m_costGoldLabel.text);

        if (m_dbUserInfo.m_gold >= costGold)
        {
            KDBUserInfo.m_isSendingRequest = true;
            m_curBuyOreCnt = itemCnt;
            // Stored negative, so ModifyGold(m_curConsumeCnt) in the invoke subtracts the cost.
            m_curConsumeCnt = -costGold;
            GameClient.NetworkHelper.BuyOreByCoins(costGold);
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        }
        else
        {
			string msg = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eNotEnoughGold);
			m_hudText.Add(msg, Color.red, 1.0f);
        }
    }

    void OnBuyOreByGoldInvoke(bool _isOK)
    {
        KDBUserInfo.m_isSendingRequest = false;

        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);

        if (_isOK)
        {
            // m_curConsumeCnt is negative here, so gold goes down by the cost. Both changes apply
            // only on success.
            m_dbUserInfo.ModifyGold(m_curConsumeCnt);
            m_dbUserInfo.ModifyOre(m_curBuyOreCnt);
			string msg = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.ePurchaseOreOK);
			m_hudText.Add(msg, Color.red, 1.0f);
        }
        else
        {
			string msg = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.ePurchaseOreFailure);
			m_hudText.Add(msg, Color.red, 1.0f);
        }
    }
    //
    // SpCards
    int                         m_curBuySpCardCnt;
    public KGuiTab              m_spCardTab;
    public GameObject           m_spCardItemGO;

    private KMsgHandler0        m_msgOnSelectSpCardItem;
    private KMsgHandler0        m_msgOnRequestBuySpCardItem;

    void OnSelectSpCardItem()
    {
		m_miscFrameGO.SetActive(true);
        m_exp2ItemGO.SetActive(false);
        m_oreItemGO.SetActive(false);
        m_spCardItemGO.SetActive(true);

        m_buySpCardSlider.sliderValue = 0.0f;
        OnSpCardSliderChange(0.0f);
    }

    void OnSpCardSliderChange(float _val)
    {
        // SpCards use 1 to 10 batches at 1 gold each. The label values feed
        // OnRequestBuySpCardItem.
        int buyBatch = (int)((_val) * 10.0f);  // sync with logic code.
        if (buyBatch == 0)
            buyBatch = 1;

        int itemCnt = buyBatch;
        int costGold = buyBatch * 1;
        m_itemCntLabel.text = "+" + itemCnt.ToString();
        m_costGoldLabel.text = "-" + costGold.ToString();
    }

    void OnRequestBuySpCardItem()
    {
        if (KDBUserInfo.m_isSendingRequest)
        {
            return;
        }

        int itemCnt = int.Parse(m_itemCntLabel.text);
        int costGold = -int.Parse(m_costGoldLabel.text);

        if (m_dbUserInfo.m_gold >= costGold)
        {
            KDBUserInfo.m_isSendingRequest = true;
            m_curBuySpCardCnt = itemCnt;
            m_curConsumeCnt = -costGold;
            // m_eBuyStuff tells the shared invoke which counter to credit. It must be set before
            // the request is sent.
            m_eBuyStuff = EBuyStuff.eSpCard;
            GameClient.NetworkHelper.BuyUnlimitsByCoins(costGold, m_curBuySpCardCnt);
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        }
        else
        {
			string msg = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eNotEnoughGold);
			m_hudText.Add(msg, Color.red, 1.0f);
        }
    }
    //
    // Exp2 Card
    int                         m_curBuyExp2Cnt;

    public GameObject           m_exp2ItemGO;

    private KMsgHandler0        m_msgOnSelectExp2Item;
    private KMsgHandler0        m_msgOnRequestBuyExp2Item;

    void OnSelectExp2Item()
    {
    	m_miscFrameGO.SetActive(true);
        m_exp2ItemGO.SetActive(true);
        m_oreItemGO.SetActive(false);
        m_spCardItemGO.SetActive(false);
        
        m_buyExp2Slider.sliderValue = 0.0f;
        OnExp2SliderChange(0.0f);
    }

    void OnExp2SliderChange(float _val)
    {
        // Exp2 cards use 1 to 10 batches at 1 gold each, the same as SpCards.
        int buyBatch = (int)((_val) * 10.0f);  // sync with logic code.
        if (buyBatch == 0)
            buyBatch = 1;

        int itemCnt = buyBatch;
        int costGold = buyBatch * 1;
        m_itemCntLabel.text = "+" + itemCnt.ToString();
        m_costGoldLabel.text = "-" + costGold.ToString();
    }

    void OnRequestBuyExp2Item()
    {
        if (KDBUserInfo.m_isSendingRequest)
        {
            return;
        }

        int itemCnt = int.Parse(m_itemCntLabel.text);
        int costGold = -int.Parse(m_costGoldLabel.text);

        if (m_dbUserInfo.m_gold >= costGold)
        {
            KDBUserInfo.m_isSendingRequest = true;
            m_curBuyExp2Cnt = itemCnt;
            m_curConsumeCnt = -costGold;
            // This shares the invoke message with SpCards, so m_eBuyStuff decides which counter is
            // credited.
            m_eBuyStuff = EBuyStuff.eExp2Card;
            GameClient.NetworkHelper.BuyRenameByCoins(costGold, m_curBuyExp2Cnt);
            m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        }
        else
        {
			string msg = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eNotEnoughGold);
			m_hudText.Add(msg, Color.red, 1.0f);
        }
    }

    private KMsgHandler1<bool>  m_msgBuyUnlimitsOrRenameByCoinsInvoke;

    public enum EBuyStuff
    {
        eNothing,
        eSpCard,
        eExp2Card,
    };

    public EBuyStuff        m_eBuyStuff;

    /// <summary>
    /// This clears the request flag for either item. With eNothing no branch runs, so nothing is
    /// credited and no message is shown.
    /// </summary>
    void BuyUnlimitsOrRenameByCoinsInvoke(bool _isOK)
    {
        KDBUserInfo.m_isSendingRequest = false;
        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);

        switch (m_eBuyStuff)
        {
            case EBuyStuff.eSpCard:
                if (_isOK)
                {
                    m_dbUserInfo.m_spCardNum += m_curBuySpCardCnt;
                    m_spCardCntLabel.text = m_dbUserInfo.m_spCardNum.ToString();
                    // m_curConsumeCnt holds the negative gold cost set by the request.
                    m_dbUserInfo.ModifyGold(m_curConsumeCnt);
					string msg = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.ePurchaseSpCardOK);
					m_hudText.Add(msg, Color.red, 1.0f);
                }
                else
                {
					string msg = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.ePurchaseSpCardFailure);
					m_hudText.Add(msg, Color.red, 1.0f);
                }
                break;
            case EBuyStuff.eExp2Card:
                if (_isOK)
                {
                    m_dbUserInfo.m_exp2Num += m_curBuyExp2Cnt;
                    m_exp2CntLabel.text = m_dbUserInfo.m_exp2Num.ToString();
                    m_dbUserInfo.ModifyGold(m_curConsumeCnt);
					string msg = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.ePurchaseExp2OK);
					m_hudText.Add(msg, Color.red, 1.0f);
                }
                else
                {
					string msg = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.ePurchaseExp2Failure);
					m_hudText.Add(msg, Color.red, 1.0f);
                }
                break;
        }
    }
    //==========================
    // Gold
    //
    public UILabel              m_oreCntLabel;
    public UILabel              m_spCardCntLabel;
    public UILabel              m_exp2CntLabel;
    public UILabel              m_itemCntLabel;
    public UILabel              m_costGoldLabel;
    //
    public UISlider             m_buyOreSlider;
    public UISlider             m_buySpCardSlider;
    public UISlider             m_buyExp2Slider;

    private KMsgHandler1<bool>  m_msgBuyGoldInvoke;

    //==========================
    // Head Gui
    //
    public KGuiTabManager       m_headTabMgr;
    public KGuiTab[]            m_headBtnList;                  // same order with eArmoryBtnType.
    public GameObject[]         m_heArmoryPageList;
    public GameObject[]         m_missileArmoryPageList;
    public KGuiTabManager       m_ammoTabMgr;

    // Other.
    public HUDText              m_hudText;

    void Awake()
    {
        // Ammo names must be unique, since Dictionary.Add throws on a duplicate key.
        for (int i = 0; i != m_guiBuyAmmoItemList.Length; i++)
        {
            m_mapAmmoItem.Add(m_guiBuyAmmoItemList[i].m_ammoName, m_guiBuyAmmoItemList[i]);
        }

        m_msgOnSelectAmmoItem = new KMsgHandler1<string>(OnSelectAmmoItem);
        m_msgOnSelectAmmoItem.SubscribeMsg("OnSelectAmmoItem");
        m_msgOnBuyAmmoItem = new KMsgHandler0(OnBuyAmmoItem);
        m_msgOnBuyAmmoItem.SubscribeMsg("OnBuyAmmoItem");
        m_msgOnBuySomethingByOreInvoke  = new KMsgHandler1<bool>(OnBuySomethingByOreInvoke);
        m_msgOnBuySomethingByOreInvoke.SubscribeMsg("OnBuySomethingByOreInvoke");
        //--
        m_msgOnRequestBuyOreItem            = new KMsgHandler0(OnRequestBuyOreItem);
        m_msgOnRequestBuyOreItem.SubscribeMsg("OnRequestBuyOreItem");
        m_msgOnBuyOreByGoldInvoke           = new KMsgHandler1<bool>(OnBuyOreByGoldInvoke);
        m_msgOnBuyOreByGoldInvoke.SubscribeMsg("OnBuyOreByGoldInvoke");
        m_msgOnSelectOreItem                = new KMsgHandler0(OnSelectOreItem);
        m_msgOnSelectOreItem.SubscribeMsg("OnSelectOreItem");
        m_msgOnSelectSpCardItem             = new KMsgHandler0(OnSelectSpCardItem);
        m_msgOnSelectSpCardItem.SubscribeMsg("OnSelectSpCardItem");
        m_msgOnRequestBuySpCardItem         = new KMsgHandler0(OnRequestBuySpCardItem);
        m_msgOnRequestBuySpCardItem.SubscribeMsg("OnRequestBuySpCardItem");
        m_msgOnSelectExp2Item               = new KMsgHandler0(OnSelectExp2Item);
        m_msgOnSelectExp2Item.SubscribeMsg("OnSelectExp2Item");
        m_msgOnRequestBuyExp2Item           = new KMsgHandler0(OnRequestBuyExp2Item);
        m_msgOnRequestBuyExp2Item.SubscribeMsg("OnRequestBuyExp2Item");
        m_msgBuyUnlimitsOrRenameByCoinsInvoke   = new KMsgHandler1<bool>(BuyUnlimitsOrRenameByCoinsInvoke);
        m_msgBuyUnlimitsOrRenameByCoinsInvoke.SubscribeMsg("BuyUnlimitsOrRenameByCoinsInvoke");
        m_msgOnPurchaseGold                 = new KMsgHandler1<int>(OnPurchaseGold);
        m_msgOnPurchaseGold.SubscribeMsg("OnPurchaseGold");
        m_msgBuyGoldInvoke                  = new KMsgHandler1<bool>(BuyGoldInvoke);
        m_msgBuyGoldInvoke.SubscribeMsg("BuyGoldInvoke");
        
    }

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgOnSelectAmmoItem);
        KMessageManager.UnSubscribeMsg(m_msgOnBuyAmmoItem);
        KMessageManager.UnSubscribeMsg(m_msgOnBuySomethingByOreInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnRequestBuyOreItem);
        KMessageManager.UnSubscribeMsg(m_msgOnBuyOreByGoldInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnSelectOreItem);
        KMessageManager.UnSubscribeMsg(m_msgOnSelectSpCardItem);
        KMessageManager.UnSubscribeMsg(m_msgOnRequestBuySpCardItem);
        KMessageManager.UnSubscribeMsg(m_msgOnSelectExp2Item);
        KMessageManager.UnSubscribeMsg(m_msgOnRequestBuyExp2Item);
        KMessageManager.UnSubscribeMsg(m_msgBuyUnlimitsOrRenameByCoinsInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnPurchaseGold);
        KMessageManager.UnSubscribeMsg(m_msgBuyGoldInvoke);
    }

    void Update()
    {
        // The timer is built with 1.0f and only runs the refresh when it fires. The refresh is
        // skipped while the ammo info panel is hidden.
        if (m_updateTimer.Update())
        {
            if (m_ammoInfoGO.activeSelf == false)
                return; //==========>

            for (int i = 0; i != m_guiBuyAmmoItemList.Length; i++)
            {
                KGuiBuyAmmoItem gui = m_guiBuyAmmoItemList[i];
                KDBAmmo ammo = m_dbUserInfo.GetAmmo(gui.m_ammoName);
                gui.m_labelQuantity.text = ammo.m_quantity.ToString();
            }

            UpdateSelectAmmoItem();
        }
    }

    //InitGuiStore
    //------------
    public void InitGuiStore()
    {
		GameClient.PurchasedManager.instance.Init();
		
        for (int i = 0; i != m_guiBuyAmmoItemList.Length; i++)
        {
            KGuiBuyAmmoItem gui = m_guiBuyAmmoItemList[i];
            KDBAmmo ammo = m_dbUserInfo.GetAmmo(gui.m_ammoName);
            gui.m_labelQuantity.text = ammo.m_quantity.ToString();

            // The price per round is computed in float. For example, a costOre of 10, a buyRatio
            // of 2 and a productRatio of 50 give 0.4. A productRatio of 0 would give Infinity or
            // NaN.
            float unitPrice = ((float)ammo.m_costOre * (float)m_dbUserInfo.m_buyRatio) / ammo.m_productRatio;
            gui.m_labelUnitPrice.text = unitPrice.ToString();
        }

        m_oreCntLabel.text = m_dbUserInfo.m_ore.ToString();
        m_spCardCntLabel.text = m_dbUserInfo.m_spCardNum.ToString();
        m_exp2CntLabel.text = m_dbUserInfo.m_exp2Num.ToString();
    }

    //InitGuiStoreWithGoldPage
    //------------
    public void InitGuiStoreWithGoldPage()
    {
		InitGuiStore();
        //
        m_headTabMgr.ActiveTab(m_headBtnList[0]);
    }

    //InitGuiStoreWithOre
    //------------
    public void InitGuiStoreWithOre()
    {
        InitGuiStore();
        //
        m_headTabMgr.ActiveTab(m_headBtnList[1]);
        m_ammoTabMgr.ActiveTab(m_oreTab);
        OnSelectOreItem();
    }

    //InitGuiStoreWithSpCard
    //------------
    public void InitGuiStoreWithSpCard()
    {
        InitGuiStore();
        //
        m_headTabMgr.ActiveTab(m_headBtnList[1]);
        m_ammoTabMgr.ActiveTab(m_spCardTab);
        OnSelectSpCardItem();
    }

    //InitGuiStore
    //------------
    public void InitGuiStore(string _ammoName)
    {
        InitGuiStore();
        //
        KGuiBuyAmmoItem ammoItem = m_mapAmmoItem[_ammoName];
        // A m_tabIdx of -1 leaves the head tab and the armory pages as they are and only switches
        // the ammo tab.
        if (ammoItem.m_tabIdx != -1)
            m_headTabMgr.ActiveTab(m_headBtnList[ammoItem.m_tabIdx]);
        m_ammoTabMgr.ActiveTab(ammoItem.m_ammoTabBtn);

        if (ammoItem.m_tabIdx != -1)
        {
            ///> Init head Armory page.
            if (ammoItem.m_tabIdx == (int)EShopTabType.eHeArmory)
            {
                // Every page except m_pageIdx is hidden, then m_pageIdx is shown. m_pageIdx must
                // be a valid index into the list.
                for (int i = 0; i != m_heArmoryPageList.Length; i++)
                {
                    if (i != ammoItem.m_pageIdx)
                    {
                        m_heArmoryPageList[i].SetActive(false);
                    }
                }
                m_heArmoryPageList[ammoItem.m_pageIdx].SetActive(true);
            }
            if (ammoItem.m_tabIdx == (int)EShopTabType.eMissileArmory)
            {
                for (int i = 0; i != m_missileArmoryPageList.Length; i++)
                {
                    if (i != ammoItem.m_pageIdx)
                    {
                        m_missileArmoryPageList[i].SetActive(false);
                    }
                }
                m_missileArmoryPageList[ammoItem.m_pageIdx].SetActive(true);
            }
        }

        OnSelectAmmoItem(_ammoName);
    }

    public void OnReceivePriceList(List<StoreKitProduct> _productList)
    {
        // Products are matched by position, so _productList must be in the same order as
        // m_guiBuyGoldItemList and at least as long, or indexing throws.
        for (int i = 0; i != m_guiBuyGoldItemList.Length; i++)
        {
            StoreKitProduct product = _productList[i];
            m_guiBuyGoldItemList[i].m_priceLabel.text = product.price + product.currencySymbol;
        }
    }

    public void PurchaseGoldFailed(string _error)
    {
    }

    public void PurchaseGoldCancelled(string _error)
    {
    }

    public void checkReceipt(string receipt)
    {
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        // m_curBuyGoldIdx must have been set by OnPurchaseGold. Its start value of -1 would throw
        // here.
        KGuiBuyGoldItem guiItem = m_guiBuyGoldItemList[m_curBuyGoldIdx];

        // The gold amount is parsed from the label text, so that label must hold a plain integer.
        GameClient.NetworkHelper.CheckReceipt(
        receipt,
        guiItem.m_dollar,
        m_curBuyGoldIdx,
        int.Parse(guiItem.m_goldCountLabel.text));
    }

    public void PurchaseGoldSuccessful()
    {
        // This routes through the network service instead of calling BuyGoldInvoke directly.
        KGameManager.Get().m_networkService.BuyGoldInvoke(true);
    }

    public void MacPurchaseGoldSuccessful()
    {
        m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        KGuiBuyGoldItem guiItem = m_guiBuyGoldItemList[m_curBuyGoldIdx];
        

        GameClient.NetworkHelper.BuyCoins(
            guiItem.m_dollar,
            m_curBuyGoldIdx,
            int.Parse(guiItem.m_goldCountLabel.text));
    }

    void BuyGoldInvoke(bool _isOK)
    {
        m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);

        if (_isOK)
        {
            // The gold credited is read from the label of the item bought last, not from the
            // server reply.
            m_dbUserInfo.ModifyGold(int.Parse(m_guiBuyGoldItemList[m_curBuyGoldIdx].m_goldCountLabel.text));
        }
        else
        {
            string msg = "BuyGoldInvoke() - failed";
            m_hudText.Add(msg, Color.red, 1.0f);
        }
    }

    void OnPurchaseGold(int _buyIdx)
    {
        // This index is reused by checkReceipt, MacPurchaseGoldSuccessful and BuyGoldInvoke. It is
        // also what PurchaseOre receives.
        m_curBuyGoldIdx = _buyIdx;
        GameClient.PurchasedManager.instance.PurchaseOre(m_curBuyGoldIdx);
    }
}
