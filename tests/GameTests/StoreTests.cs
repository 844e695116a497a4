using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The garage (a unit's stats, equipment, paid slots, renting a unit) and the store, driven through the buttons
// of the main screen, against the server stand-in: a new guest with the newbie gift (10000 ore, 8 gold).
public class StoreTests : IDisposable
{
    const string m_ui = "KGameManager/EntryState/UI/";
    const string m_slots = m_ui + "UnitPropertyTabs/Slots/";
    const string m_store = "KGameManager/Store/";
    const string m_rent = "KGameManager/UnitPurchase/Panel";
    private GameSession m_session = new GameSession();
    private KGameManager m_gameMgr;
    private KDBUserInfo m_user;

    public StoreTests()
    {
        m_gameMgr = m_session.m_gameMgr;
    }

    public void Dispose()
    {
        m_session.Dispose();
    }

    // Logs in a new guest and waits for the gift; _startGold is the gold the server gives a new account.
    void Login(int _startGold = 0)
    {
        // This is set before login because the server reads startgold when it creates the account.
        // The default of 0 leaves exactly the gift's 8 gold.
        m_session.m_data.m_settings["startgold"] = _startGold;
        m_session.LoginAsGuest();
        m_user = m_gameMgr.m_dbUserInfo;
        // The gift is 10000 ore and 8 gold on top of any start gold, e.g. 100 + 8 = 108.
        Assert.True(GameSession.RunUntil(() => m_user.m_ore == 10000 && m_user.m_gold == _startGold + 8));
    }

    // The server's record of the logged-in account.
    KServerAccount Account()
    {
        // The server's private account table is read by its field name through reflection and is
        // keyed by user id. Renaming the field makes GetField return null.
        FieldInfo f = typeof(KGameServer).GetField("m_accounts", BindingFlags.NonPublic | BindingFlags.Instance);
        return ((Dictionary<string, KServerAccount>)f.GetValue(m_session.m_server))[m_user.m_userID];
    }

    GameObject Find(string _path)
    {
        return EngineHost.Find(_path);
    }

    string Text(string _path)
    {
        return Find(_path).GetComponent<UILabel>().text;
    }

    string Sprite(string _path)
    {
        return Find(_path).GetComponent<UISprite>().spriteName;
    }

    void Click(string _path)
    {
        // Do answers "clicked <path>" only when the click took effect. A control that takes no
        // click answers "disabled <path>".
        Assert.Equal("clicked " + _path, m_session.Do("click " + _path));
    }

    void Type(string _path, string _text)
    {
        Assert.Equal("typed " + _path, m_session.Do("type " + _path + " " + _text));
    }

    [Fact]
    public void InspectingAUnitShowsItsSlotsStatsAndLock()
    {
        Login();
        Click(m_ui + "FactoryTabs/BadBoy");

        Assert.False(Find(m_ui + "FactoryTabs").activeSelf);
        Assert.True(Find(m_ui + "UnitPropertyTabs").activeSelf);
        // slot 0 comes with the first rank, slot 1 with the second; slot 6 is paid
        Assert.Equal("slot_unlock", Sprite(m_slots + "Slot0/slotSprite"));
        Assert.Equal("slot_lock", Sprite(m_slots + "Slot1/slotSprite"));
        Assert.True(Find(m_slots + "Slot1/rankLabel").GetComponent<UILabel>().enabled);
        Assert.True(Find(m_slots + "Slot6/BuySlotBtn").activeSelf);
        // a slot locked by rank or not bought takes no click
        Assert.Equal("disabled " + m_slots + "Slot1", m_session.Do("click " + m_slots + "Slot1"));
        Assert.Equal("disabled " + m_slots + "Slot8", m_session.Do("click " + m_slots + "Slot8"));
        Assert.Equal("+0%", Text(m_ui + "UnitPropertyTabs/Params/labelArmorRate"));
        Assert.NotEqual("", Text(m_ui + "UnitPropertyTabs/Attr/unitDesc"));
        Assert.Equal("star_half", Sprite(m_ui + "UnitPropertyTabs/Attr/speedStar/Star4"));
        Click(m_ui + "UnitPropertyTabs/SwitchUnitParamBtn");
        Assert.False(Find(m_ui + "UnitPropertyTabs/Params").activeSelf);
        Assert.Equal("ammo_HEAT25", Sprite(m_ui + "UnitPropertyTabs/Ammo/Ammo1/ammoIcon"));
        // a new user's unit is locked: its rent panel opens with the 7-day price
        Assert.True(Find(m_rent).activeSelf);
        // The 7-day rent is 5 gold. The 30-day rent, checked elsewhere, is 15.
        Assert.Equal("5", Text(m_rent + "/costGoldLabel"));

        Click(m_ui + "UnitPropertyTabs/BackBtn");
        Assert.True(Find(m_ui + "FactoryTabs").activeSelf);
        Assert.False(Find(m_rent).activeSelf);
    }

    [Fact]
    public void MountingAndUnmountingEquipmentOnASlot()
    {
        Login();
        // ESA (T1) researched at the lab, whose time ran out with no request since; CA (T2) not
        KServerTemplate lab = m_session.m_data.GetTemplateByName("BattleLab");
        Account().m_buildings[1000] = new KServerBuilding { m_kid = 1000, m_template = lab, m_level = lab.GetLevel(1), m_status = "S", m_productID = "T1", m_taskTime = 300 };
        // The client's research state is set here as well as the server's building, since the
        // panel reads the client side.
        m_user.GetTechnology("ESA").m_eResearchState = KDBTechnology.EResearchState.eAlreadyResearch;
        Click(m_ui + "FactoryTabs/BadBoy");
        Click(m_slots + "Slot0");
        Assert.True(Find(m_ui + "Equipment/ESA/MountBtn").activeSelf);
        Assert.False(Find(m_ui + "Equipment/CA/MountBtn").activeSelf);
        Assert.True(Find(m_ui + "Equipment/CA/requireLabel").activeSelf);

        Click(m_ui + "Equipment/ESA/MountBtn");
        Assert.True(GameSession.RunUntil(() => Sprite(m_slots + "Slot0/slotSprite") == "cpt_ESA"));
        // The server keeps mounted equipment keyed by "unit|slot index" and stores the product id,
        // not the tech name.
        Assert.Equal("T1", Account().m_mounted["BadBoy|0"]);
        Assert.Equal("ESA", m_user.GetUnitByName("BadBoy").m_slots[0].m_techName);
        // With ESA mounted, the armor bonus reads +5%.
        Assert.Equal("+5%", Text(m_ui + "guiUnitBonus/bonusArmor"));

        // The unmount button is waited for, since it appears only after the mount has been
        // applied.
        Assert.True(GameSession.RunUntil(() => Find(m_ui + "Equipment/ESA/UnmountBtn").activeSelf));
        Click(m_ui + "Equipment/ESA/UnmountBtn");
        Assert.True(GameSession.RunUntil(() => Sprite(m_slots + "Slot0/slotSprite") == "slot_unlock"));
        Assert.Empty(Account().m_mounted);
        Assert.Null(m_user.GetUnitByName("BadBoy").m_slots[0]);
        Click(m_ui + "Equipment/CloseBtn");
        Assert.False(Find(m_ui + "Equipment").activeSelf);
    }

    [Fact]
    public void BuyingAPaidSlotCosts50Gold()
    {
        Login(100);
        Click(m_ui + "FactoryTabs/BadBoy");
        Click(m_slots + "Slot6/BuySlotBtn");
        Click("KGameManager/HintService/Question/YesBtn");

        Assert.True(GameSession.RunUntil(() => !Find(m_slots + "Slot6/BuySlotBtn").activeSelf));
        Assert.Equal("slot_unlock", Sprite(m_slots + "Slot6/slotSprite"));
        Assert.Equal(1, m_user.GetUnitByName("BadBoy").m_paySlot[0]);
        // 100 start gold + 8 gift − 50 for the slot = 58.
        Assert.Equal("58", Text(m_ui + "Top/Gold"));
        Assert.Equal(58, Account().m_gold);
        // Slot 6 is recorded on the server with levels 7.
        Assert.Equal(7, Account().m_paidSlots.Find(p => p.buildingid == "BadBoy").levels);
    }

    [Fact]
    public void RentingALockedUnitFor7Days()
    {
        Login();
        Click(m_ui + "FactoryTabs/BadBoy");
        Click(m_rent + "/Days/Day30");
        Assert.Equal("15", Text(m_rent + "/costGoldLabel"));
        Click(m_rent + "/Days/Day7");
        Click(m_rent + "/BuyBtn");
        Click("KGameManager/HintService/Question/YesBtn");

        Assert.True(GameSession.RunUntil(() => Find("KGameManager/HintService/Hint").activeSelf));
        KDBUnit unit = m_user.GetUnitByName("BadBoy");
        Assert.Equal(KDBUnit.ELockType.eUnlockByTime, unit.m_eLockType);
        Assert.Equal(7 * 24 * 3600f, unit.m_unlockTimer.m_fInterval);
        // 8 gold − 5 for seven days = 3.
        Assert.Equal("3", Text(m_ui + "Top/Gold"));
        Assert.True(Find(m_ui + "FactoryTabs/BadBoy/Lock/unlockByTimeGO").activeSelf);
        KServerAccount account = Account();
        Assert.Equal(3, account.m_gold);
        // The expiry is set about seven days after the rent. The time the test has run since then
        // keeps it just under 7.0.
        Assert.InRange((account.m_units["BadBoy"] - DateTime.UtcNow).TotalDays, 6.9, 7.0);
        // the gift of ammunition: minimum load × 100 of each of the unit's ammo
        Assert.True(GameSession.RunUntil(() => account.GetAmmo("A1") == 100 && account.GetAmmo("A3") == 100));
        Assert.Equal(100, m_user.GetAmmo("AP12_7").m_quantity);

        Click("KGameManager/HintService/Hint/OkBtn");
        Assert.False(Find(m_rent).activeSelf);
    }

    [Fact]
    public void WithoutEnoughGoldASlotIsRefusedAndTheRentOffersGold()
    {
        Login();
        Click(m_ui + "FactoryTabs/BadBoy");
        Click(m_slots + "Slot6/BuySlotBtn");
        // Without enough gold the error shows at once, and no question is asked.
        Assert.True(Find("KGameManager/HintService/Error").activeSelf);
        Assert.False(Find("KGameManager/HintService/Question").activeSelf);
        Click("KGameManager/HintService/Error/OkBtn");

        // 30 days cost 15 gold, more than the 8 there are: the buy button gives way to the gold page of the store
        Click(m_rent + "/Days/Day30");
        Assert.True(GameSession.RunUntil(() => !Find(m_rent + "/BuyBtn").activeSelf));
        Assert.True(Find(m_rent + "/RechargeBtn").activeSelf);
        Click(m_rent + "/RechargeBtn");
        Assert.True(Find(m_store + "GoldPage").activeInHierarchy);
        // A refused slot and an unpaid rent change nothing on the server.
        Assert.Equal(8, Account().m_gold);
        Assert.Empty(Account().m_paidSlots);
        Assert.Empty(Account().m_units);
    }

    [Fact]
    public void OpeningTheStoreFromTheMainScreenAUnitsAmmoAndTheBase()
    {
        Login();
        Click(m_ui + "Bottom/StoreBtn");
        // TrimEnd drops the trailing slash to name the store panel itself.
        Assert.True(Find(m_store.TrimEnd('/')).activeSelf);
        Assert.False(Find(m_ui + "Bottom").activeSelf);
        Assert.Equal("10000", Text(m_store + "MiscPage/OreCnt"));
        Click(m_store + "CloseBtn");
        Assert.False(Find(m_store.TrimEnd('/')).activeSelf);
        Assert.True(Find(m_ui + "Bottom").activeSelf);

        Click(m_ui + "FactoryTabs/BadBoy");
        Click(m_ui + "UnitPropertyTabs/Ammo/Ammo1");
        Assert.True(Find(m_store + "ArmoryPage/AmmoInfo").activeInHierarchy);
        Assert.Equal("ammo_HEAT25", Sprite(m_store + "ArmoryPage/AmmoInfo/ammoSprite"));
        Assert.Equal("-600", Text(m_store + "ArmoryPage/AmmoInfo/oreConsumeCntLabel"));
        Click(m_store + "CloseBtn");

        Click(m_ui + "Bottom/ConstructionBtn");
        GameSession.RunUntil(() => m_gameMgr.m_actGameState == m_gameMgr.m_constructState && m_gameMgr.m_constructState.m_strategyCam != null);
        Click("KGameManager/ConstructState/UI/Bottom/StoreBtn");
        Assert.True(Find(m_store.TrimEnd('/')).activeSelf);
        Assert.False(Find("KGameManager/ConstructState/UI/Bottom").activeSelf);
    }

    [Fact]
    public void BuyingAmmunitionWithOre()
    {
        Login();
        Click(m_ui + "Bottom/StoreBtn");
        Click(m_store + "HeadTabs/ArmoryTab");
        Click(m_store + "ArmoryPage/Page0/AP12_7");
        // half the slider: 5 batches of 50 rounds, each for 2 ore × the buy ratio 100
        Type(m_store + "ArmoryPage/AmmoInfo/Slider", "0.5");
        Assert.Equal("+250", Text(m_store + "ArmoryPage/AmmoInfo/buyAmmoCntLabel"));
        Assert.Equal("-1000", Text(m_store + "ArmoryPage/AmmoInfo/oreConsumeCntLabel"));
        Click(m_store + "ArmoryPage/AmmoInfo/BuyBtn");

        // 10000 − 1000 ore = 9000.
        Assert.True(GameSession.RunUntil(() => m_user.m_ore == 9000));
        Assert.Equal(250, m_user.GetAmmo("AP12_7").m_quantity);
        Assert.Equal("250", Text(m_store + "ArmoryPage/Page0/AP12_7/labelQuantity"));
        Assert.Equal("9000", Text(m_ui + "Top/Ore"));
        Assert.Equal(9000, Account().m_ore);
        // Rounds bought as AP12_7 are counted on the server under A1.
        Assert.Equal(250, Account().GetAmmo("A1"));
    }

    // Opens the store's ore and cards page at the tab, sets the item's slider and buys.
    void BuyMiscItem(string _tab, string _item, string _slider)
    {
        Click(m_ui + "Bottom/StoreBtn");
        Click(m_store + "HeadTabs/MiscTab");
        Click(m_store + "MiscPage/" + _tab);
        Type(m_store + "MiscPage/MiscFrame/" + _item + "/Slider", _slider);
        Click(m_store + "MiscPage/MiscFrame/" + _item + "/BuyBtn");
    }

    [Fact]
    public void BuyingOreWithGold()
    {
        Login();
        // 10 × 3000 ore would cost 10 gold of the 8 there are: nothing is asked of the server
        BuyMiscItem("OreTab", "OreItem", "0.1");
        Assert.Equal("-10", Text(m_store + "MiscPage/MiscFrame/CostGold"));
        // The static request flag stays false, which shows no purchase was sent.
        Assert.False(KDBUserInfo.m_isSendingRequest);
        Assert.Equal(8, Account().m_gold);

        // 0.05 on the slider buys 5 × 3000 = 15000 ore for 5 gold, so ore becomes 10000 + 15000 =
        // 25000 and gold becomes 8 − 5 = 3.
        Type(m_store + "MiscPage/MiscFrame/OreItem/Slider", "0.05");
        Click(m_store + "MiscPage/MiscFrame/OreItem/BuyBtn");
        Assert.True(GameSession.RunUntil(() => m_user.m_ore == 25000));
        Assert.Equal(3, m_user.m_gold);
        Assert.Equal("25000", Text(m_ui + "Top/Ore"));
        Assert.Equal("3", Text(m_ui + "Top/Gold"));
        Assert.Equal(25000, Account().m_ore);
        Assert.Equal(3, Account().m_gold);
    }

    [Fact]
    public void BuyingSinglePlayerCardsWithGold()
    {
        Login();
        // 0.3 on the slider buys 3 cards at one gold each, so gold goes from 8 to 5.
        BuyMiscItem("SpCardTab", "SpCardItem", "0.3");
        Assert.True(GameSession.RunUntil(() => m_user.m_spCardNum == 3));
        Assert.Equal("3", Text(m_store + "MiscPage/SpCardCnt"));
        Assert.Equal("5", Text(m_ui + "Top/Gold"));
        Assert.Equal(3, Account().m_buyNums);
        Assert.Equal(5, Account().m_gold);
    }

    [Fact]
    public void BuyingDoubleExperienceCardsWithGold()
    {
        Login();
        // 0.2 on the slider buys 2 cards at one gold each, so gold goes from 8 to 6.
        BuyMiscItem("Exp2Tab", "Exp2Item", "0.2");
        Assert.True(GameSession.RunUntil(() => m_user.m_exp2Num == 2));
        Assert.Equal("2", Text(m_store + "MiscPage/Exp2Cnt"));
        Assert.Equal("6", Text(m_ui + "Top/Gold"));
        Assert.Equal(2, Account().m_doubleNum);
        Assert.Equal(6, Account().m_gold);
    }

    [Fact]
    public void BuyingGoldWithMoneyDoesNothing()
    {
        Login();
        Click(m_ui + "Bottom/StoreBtn");
        Click(m_store + "HeadTabs/GoldTab");
        Click(m_store + "GoldPage/Gold0");
        // After half a second, gold is unchanged on both sides, no busy panel is up and the store
        // stays open.
        m_session.Do("wait 0.5");

        Assert.Equal(8, m_user.m_gold);
        Assert.Equal(8, Account().m_gold);
        Assert.False(Find("KGameManager/HintService/Busy").activeSelf);
        Assert.True(Find(m_store.TrimEnd('/')).activeSelf);
    }
}
