using UnityEngine;

/// <summary>
/// The garage of the main screen (a unit's stats, equipment slots, ammo, renting a locked unit)
/// and the store (gold, ore, cards and ammunition).
/// </summary>
public static partial class KSceneBuilder
{
    /// <summary>
    /// Expects _gameMgr to have DBUserInfo/BadBoy and Store children carrying the named components.
    /// Find and GetComponent results are used without a null check, so a missing child throws here.
    /// </summary>
    static partial void BuildStoreUI(KGameManager _gameMgr)
    {
        KEntryState entry = _gameMgr.m_entryState;
        Transform ui = entry.m_ui.transform;

        // the unit: its rent price and ammunition
        KInitUnitParam badBoy = _gameMgr.transform.Find("DBUserInfo/BadBoy").GetComponent<KInitUnitParam>();
        badBoy.m_costGold = 5;
        badBoy.m_unitDesc = "A light assault vehicle: fast and lightly armoured, with a heavy machine gun and an anti-tank gun.";
        badBoy.m_originCountry = "USA";
        // Ratings go in half steps and stay within the five stars UnitAttrPanel builds. 4.5 is the
        // highest set here.
        badBoy.m_armorStarLevel = 2f;
        badBoy.m_speedStarLevel = 4.5f;
        badBoy.m_antiArmorStarLevel = 3f;
        badBoy.m_antiAirStarLevel = 1f;
        badBoy.m_fireRangeStarLevel = 2.5f;
        // m_ammoList must be filled before any widget is built. The Ammo rows of the unit's
        // properties and the HandselAmmo rows of the rent panel both take their length from its
        // count, which is two here.
        foreach (string ammoName in new string[] { "AP12_7", "HEAT25" })
        {
            KInitAmmoParam ammo = new KInitAmmoParam();
            ammo.m_ammoName = ammoName;
            ammo.m_minLoad = 1;
            badBoy.m_ammoList.Add(ammo);
        }

        // unit group: a button per unit, with its lock
        GameObject unitBtn = New(badBoy.m_unitName, entry.m_uiFactoryTabMgr.transform);
        unitBtn.AddComponent<KGuiString>().m_param1 = badBoy.m_unitName;
        Click(unitBtn.AddComponent<UIButton>(), "OnInspectVehicle");
        KGuiUnitLockItem lockItem = Widget<KGuiUnitLockItem>("Lock", unitBtn.transform);
        lockItem.m_unitName = badBoy.m_unitName;
        Fill(lockItem, lockItem.transform);
        // Only this one unit gets a button, so the lock list holds exactly one item.
        entry.m_guiUnitLockList = new KGuiUnitLockItem[] { lockItem };

        // the unit's properties: slots, stats, ammo
        Transform props = entry.m_uiUnitPropertyTabMgr.transform;
        Button<UIButton>("BackBtn", props, "OnBackToUnitGrp");
        entry.m_guiCptSlotList = Widget<KGuiCptSlotList>("Slots", props);
        // Twelve slots, Slot0 to Slot11. The loop bound below must match this array length.
        entry.m_guiCptSlotList.m_guiSlot = new KGuiSlot[12];
        for (int i = 0; i != 12; ++i)
        {
            KGuiSlot slot = Widget<KGuiSlot>("Slot" + i, entry.m_guiCptSlotList.transform);
            slot.gameObject.AddComponent<KGuiInt>().m_param1 = i;
            // the slot list locks a slot by disabling the collider its clicks come through
            slot.m_btnCollider = slot.gameObject.AddComponent<Collider>();
            Click(slot.gameObject.AddComponent<UIButton>(), "OnOpenEquipmentPanel");
            slot.m_slotName = "Slot" + i;
            slot.m_spriteLock = "slot_lock";
            slot.m_spriteUnlock = "slot_unlock";
            // Slots 0 to 5 keep the slot type the widget starts with. Only 6 to 11 become paid
            // slots with a buy button.
            if (i >= 6)
            {
                // paid slots; the buy button carries the slot's number counted from 1
                slot.m_eSlotType = KGuiSlot.ESlotType.ePaySlot;
                slot.m_buySlotBtn = New("BuySlotBtn", slot.transform);
                // The slot's own KGuiInt carries i from 0, while this button carries i + 1. For
                // example, Slot6 gives 7 and Slot11 gives 12.
                slot.m_buySlotBtn.AddComponent<KGuiInt>().m_param1 = i + 1;
                Click(slot.m_buySlotBtn.AddComponent<UIButton>(), "OnBuySlot");
            }
            // Fill runs after the buy button is created under the slot, so that child already
            // exists when the slot is filled.
            Fill(slot, slot.transform);
            entry.m_guiCptSlotList.m_guiSlot[i] = slot;
        }
        Fill(entry.m_guiCptSlotList, entry.m_guiCptSlotList.transform);
        entry.m_guiUnitParamPanel = Widget<KGuiUnitParamPanel>("Params", props);
        Fill(entry.m_guiUnitParamPanel, entry.m_guiUnitParamPanel.transform);
        entry.m_guiUnitAttrPanel = UnitAttrPanel("Attr", props);
        // the switch shows or hides the stats, leaving the description and stars
        KGuiUnitParam paramSwitch = Widget<KGuiUnitParam>("ParamSwitch", props);
        paramSwitch.m_paramPanel = entry.m_guiUnitParamPanel.gameObject;
        Fill(paramSwitch, paramSwitch.transform);
        Button<UIButton>("SwitchUnitParamBtn", props, "OnSwitchUnitParam");
        entry.m_guiAmmoList = Widget<KGuiAmmoList>("Ammo", props);
        entry.m_guiAmmoList.m_guiUnitAmmoItemList = new KGuiUnitAmmoItem[badBoy.m_ammoList.Count];
        for (int i = 0; i != badBoy.m_ammoList.Count; ++i)
        {
            KGuiUnitAmmoItem item = Widget<KGuiUnitAmmoItem>("Ammo" + i, entry.m_guiAmmoList.transform);
            item.m_ammoNameParam = item.gameObject.AddComponent<KGuiString>();
            item.m_btn = Click(item.gameObject.AddComponent<UIButton>(), "OnOpenStorePanelWithAmmoName");
            Fill(item, item.transform);
            entry.m_guiAmmoList.m_guiUnitAmmoItemList[i] = item;
        }
        Fill(entry.m_guiAmmoList, entry.m_guiAmmoList.transform);
        entry.m_uiUnitPropertyTabMgr.gameObject.SetActive(false);

        // equipment panel: an item per technology
        entry.m_equipmentPanel = New("Equipment", ui);
        // One item per entry of m_techNames. The name is also the icon suffix, so each technology
        // needs a sprite named cpt_ followed by its name.
        entry.m_guiEquipments = new KGuiEquipment[m_techNames.Length];
        for (int i = 0; i != m_techNames.Length; ++i)
        {
            KGuiEquipment equip = Widget<KGuiEquipment>(m_techNames[i], entry.m_equipmentPanel.transform);
            equip.m_equipName = m_techNames[i];
            equip.m_btnMount = BaseButton("MountBtn", equip.transform, "OnMountComponent", equip.m_equipName);
            equip.m_btnUnmount = BaseButton("UnmountBtn", equip.transform, "OnUnmountComponent", equip.m_equipName);
            Fill(equip, equip.transform);
            // m_equipIcon and m_equipLabel are not assigned here before Fill, so these two lines
            // must stay after it.
            equip.m_equipIcon.spriteName = "cpt_" + m_techNames[i];
            equip.m_equipLabel.text = m_techNames[i];
            entry.m_guiEquipments[i] = equip;
        }
        Button<UIButton>("CloseBtn", entry.m_equipmentPanel.transform, "OnCloseEquipmentPanel");
        entry.m_equipmentPanel.SetActive(false);

        // renting a locked unit: beside the states' UIs, as the main screen and combat both open it
        KGuiUnitPurchasePanel purchase = Widget<KGuiUnitPurchasePanel>("UnitPurchase", _gameMgr.transform);
        entry.m_guiUnitPurchasePanel = purchase;
        purchase.m_uiGO = New("Panel", purchase.transform);
        Transform panel = purchase.m_uiGO.transform;
        purchase.m_tabMgr = Widget<KGuiTabManager>("Days", panel);
        // The handler names are built from the day count. Every entry needs a matching
        // OnClick<days>Day handler, for example OnClick30Day.
        foreach (int days in new int[] { 7, 30, 90, 180, 360 })
        {
            KGuiTab tab = Tab(purchase.m_tabMgr, "Day" + days);
            Click(tab, "OnClick" + days + "Day");
            // Only the first pass sets the default, so the 7-day tab is the default one.
            if (purchase.m_defaultTab == null)
            {
                purchase.m_defaultTab = tab;
            }
        }
        purchase.m_btnPurchaseUnit = Button<UIButton>("BuyBtn", panel, "OnBuyUnit").gameObject;
        purchase.m_btnRechargeGold = Button<UIButton>("RechargeBtn", panel, "OpenStoreWithGoldPage").gameObject;
        Button<UIButton>("CloseBtn", panel, "OnCloseUnitPurchasePanel");
        // One pair of labels per ammo type of the unit, named HandselAmmo0 and HandselCnt0, then
        // HandselAmmo1 and HandselCnt1.
        purchase.m_guiUnitHandselAmmoList = new KGuiUnitHandselAmmoItem[badBoy.m_ammoList.Count];
        for (int i = 0; i != badBoy.m_ammoList.Count; ++i)
        {
            purchase.m_guiUnitHandselAmmoList[i] = new KGuiUnitHandselAmmoItem();
            purchase.m_guiUnitHandselAmmoList[i].m_ammoNameLabel = Widget<UILabel>("HandselAmmo" + i, panel);
            purchase.m_guiUnitHandselAmmoList[i].m_handselCntLabel = Widget<UILabel>("HandselCnt" + i, panel);
        }
        Fill(purchase, panel);
        // Only the inner panel is hidden. The KGuiUnitPurchasePanel object itself stays active.
        purchase.m_uiGO.SetActive(false);

        BuildStore(_gameMgr.transform.Find("Store").GetComponent<KGuiStore>());
    }

    /// <summary>
    /// The tab managers are created first because every Tab call below needs its manager.
    /// </summary>
    static void BuildStore(KGuiStore _store)
    {
        Transform t = _store.transform;
        _store.m_hudText = Widget<HUDText>("HUDText", t);
        _store.m_headTabMgr = Widget<KGuiTabManager>("HeadTabs", t);
        _store.m_ammoTabMgr = Widget<KGuiTabManager>("ItemTabs", t);
        // head tabs: gold, ore and cards, armory (EShopTabType.eHeArmory)
        GameObject goldPage = New("GoldPage", t);
        GameObject miscPage = New("MiscPage", t);
        GameObject armoryPage = New("ArmoryPage", t);
        // Tab i shows page i through m_activeGOList, so this order must stay aligned with the
        // pages array: gold, misc, then armory.
        _store.m_headBtnList = new KGuiTab[] { Tab(_store.m_headTabMgr, "GoldTab"), Tab(_store.m_headTabMgr, "MiscTab"), Tab(_store.m_headTabMgr, "ArmoryTab") };
        GameObject[] pages = { goldPage, miscPage, armoryPage };
        for (int i = 0; i != pages.Length; ++i)
        {
            _store.m_headBtnList[i].m_activeGOList = new GameObject[] { pages[i] };
            pages[i].SetActive(false);
        }

        // gold for real money
        int[] goldCounts = { 10, 60, 130 };
        _store.m_guiBuyGoldItemList = new KGuiBuyGoldItem[goldCounts.Length];
        for (int i = 0; i != goldCounts.Length; ++i)
        {
            KGuiBuyGoldItem gold = Widget<KGuiBuyGoldItem>("Gold" + i, goldPage.transform);
            // The button carries the position i, not the gold count.
            gold.gameObject.AddComponent<KGuiInt>().m_param1 = i;
            Click(gold.gameObject.AddComponent<UIButton>(), "OnPurchaseGold");
            Fill(gold, gold.transform);
            // m_goldCountLabel is not assigned here before Fill, so this line must follow it.
            gold.m_goldCountLabel.text = goldCounts[i].ToString();
            // Integer division turns 10, 60 and 130 gold into 1, 6 and 13. A count that is not a
            // multiple of ten rounds down, so 15 would give 1.
            gold.m_dollar = goldCounts[i] / 10;
            _store.m_guiBuyGoldItemList[i] = gold;
        }

        // ore, single-player cards and double-experience cards for gold
        _store.m_oreTab = StoreTab("OreTab", miscPage.transform, _store.m_ammoTabMgr, "OnSelectOreItem");
        _store.m_spCardTab = StoreTab("SpCardTab", miscPage.transform, _store.m_ammoTabMgr, "OnSelectSpCardItem");
        // Unlike the ore and card tabs, this tab is not kept on the store.
        StoreTab("Exp2Tab", miscPage.transform, _store.m_ammoTabMgr, "OnSelectExp2Item");
        _store.m_oreCntLabel = Widget<UILabel>("OreCnt", miscPage.transform);
        _store.m_spCardCntLabel = Widget<UILabel>("SpCardCnt", miscPage.transform);
        _store.m_exp2CntLabel = Widget<UILabel>("Exp2Cnt", miscPage.transform);
        _store.m_miscFrameGO = New("MiscFrame", miscPage.transform);
        Transform frame = _store.m_miscFrameGO.transform;
        _store.m_itemCntLabel = Widget<UILabel>("ItemCnt", frame);
        _store.m_costGoldLabel = Widget<UILabel>("CostGold", frame);
        _store.m_oreItemGO = New("OreItem", frame);
        // The three sliders share the name Slider and differ only by parent. Each one sends its
        // own message to the store's object.
        _store.m_buyOreSlider = Slider("Slider", _store.m_oreItemGO.transform, _store.gameObject, "OnOreSliderChange");
        Button<UIButton>("BuyBtn", _store.m_oreItemGO.transform, "OnRequestBuyOreItem");
        _store.m_spCardItemGO = New("SpCardItem", frame);
        _store.m_buySpCardSlider = Slider("Slider", _store.m_spCardItemGO.transform, _store.gameObject, "OnSpCardSliderChange");
        Button<UIButton>("BuyBtn", _store.m_spCardItemGO.transform, "OnRequestBuySpCardItem");
        _store.m_exp2ItemGO = New("Exp2Item", frame);
        _store.m_buyExp2Slider = Slider("Slider", _store.m_exp2ItemGO.transform, _store.gameObject, "OnExp2SliderChange");
        Button<UIButton>("BuyBtn", _store.m_exp2ItemGO.transform, "OnRequestBuyExp2Item");
        _store.m_miscFrameGO.SetActive(false);

        // ammunition for ore
        GameObject ammoPage = New("Page0", armoryPage.transform);
        _store.m_heArmoryPageList = new GameObject[] { ammoPage };
        _store.m_guiBuyAmmoItemList = new KGuiBuyAmmoItem[m_ammoNames.Length];
        for (int i = 0; i != m_ammoNames.Length; ++i)
        {
            // Because the message is OnSelectAmmoItem, StoreTab puts a KGuiString holding the ammo
            // name on this tab.
            KGuiTab tab = StoreTab(m_ammoNames[i], ammoPage.transform, _store.m_ammoTabMgr, "OnSelectAmmoItem");
            KGuiBuyAmmoItem item = tab.gameObject.AddComponent<KGuiBuyAmmoItem>();
            item.m_ammoName = m_ammoNames[i];
            item.m_ammoTabBtn = tab;
            item.m_tabIdx = (int)Res.EShopTabType.eHeArmory;
            // m_heArmoryPageList holds only Page0, so every ammo item is on page 0.
            item.m_pageIdx = 0;
            Fill(item, item.transform);
            // m_ammoSprite and m_ammoInfo are not assigned here before Fill, so these lines must
            // follow it.
            item.m_ammoSprite.spriteName = "ammo_" + m_ammoNames[i];
            item.m_ammoInfo.SetActive(false);
            _store.m_guiBuyAmmoItemList[i] = item;
        }
        _store.m_ammoInfoGO = New("AmmoInfo", armoryPage.transform);
        Transform info = _store.m_ammoInfoGO.transform;
        _store.m_ammoCountSlider = Slider("Slider", info, _store.gameObject, "OnSliderChange");
        _store.m_buyBtnGO = Button<UIButton>("BuyBtn", info, "OnBuyAmmoItem").gameObject;
        // The store is filled from the AmmoInfo subtree, and only after its slider and buy button
        // exist there.
        Fill(_store, info);
        _store.m_ammoInfoGO.SetActive(false);
    }

    /// <summary>
    /// A store item: a tab of _tabMgr whose click also emits _msg (with the item's name when the
    /// message is OnSelectAmmoItem).
    /// </summary>
    static KGuiTab StoreTab(string _name, Transform _parent, KGuiTabManager _tabMgr, string _msg)
    {
        KGuiTab tab = Widget<KGuiTab>(_name, _parent);
        tab.m_tabMgr = _tabMgr;
        // Whether the tab gets the name parameter depends on this exact message string. A renamed
        // message would lose it.
        if (_msg == "OnSelectAmmoItem")
        {
            tab.gameObject.AddComponent<KGuiString>().m_param1 = _name;
        }
        Click(tab.gameObject.AddComponent<UIButton>(), _msg);
        Fill(tab, tab.transform);
        return tab;
    }

    /// <summary>
    /// A unit's description, origin and star ratings, each of five stars.
    /// </summary>
    static KGuiUnitAttrPanel UnitAttrPanel(string _name, Transform _parent)
    {
        KGuiUnitAttrPanel attr = Widget<KGuiUnitAttrPanel>(_name, _parent);
        Fill(attr, attr.transform);
        // The five star managers are not assigned here before Fill, so this loop must follow it.
        foreach (KGuiStarManager stars in new KGuiStarManager[] { attr.m_armorStar, attr.m_speedStar, attr.m_antiArmorStar, attr.m_antiAir, attr.m_fireRangeStar })
        {
            stars.m_fullStarSpriteName = "star_full";
            stars.m_halfStarSpriteName = "star_half";
            stars.m_emptyStarSpriteName = "star_empty";
            stars.m_starSprites = new UISprite[5];
            for (int i = 0; i != stars.m_starSprites.Length; ++i)
            {
                stars.m_starSprites[i] = Widget<UISprite>("Star" + i, stars.transform);
            }
        }
        return attr;
    }
}
