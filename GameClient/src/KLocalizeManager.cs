using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Singleton that loads every localized string once in Awake and serves them in the language chosen
/// by m_eLanguage.
/// </summary>
public class KLocalizeManager : MonoBehaviour
{
    public enum ELanguage
    {
        eChinese,
        eEnglish
    };

    /// <summary>
    /// Lookups go by the member name, not its number, so each name here must match an ID value in
    /// the Localize table exactly; renaming a member breaks its text even if the order is kept.
    /// </summary>
    public enum EMsgID
    {
        eInvalidID = 0,
        eConnectToServerFailed,
        eConnectionInterrupt,
        eServerBusy,
        eLoginFailed,
        eRequireNewVersion,
        eLostConnectToHostServer,
        eWaitForLogin,
        eWaitForLoadScene,
        eWaitForSyncNetworkData,
        eWaitForUpdateRoomInfo,
        eReadSystemMessageError,
        eWaitForOtherPlayerLoadScene,
        eStartRoomFailure,
        eSendRequestFriendOK,
        eExistFriend,
        eSendRequestFriendError,
        eNullUserName,
        eSameUserName,
        eNullPassword,
        ePasswordRequire6Char,
        eInconsistentPassword,
        eUserNameAlreadyExist,
        eModifyUserNameOK,
        eNotEnoughOre,
        eNotEnoughGold,
        ePurchaseAmmoOK,
        ePurchaseAmmoFailure,
        ePurchaseOreOK,
        ePurchaseOreFailure,
        ePurchasePowerOK,
        ePurchasePowerFailure,
        eNoLeaderboardRecord,
        ePurchaseExp2OK,
        ePurchaseExp2Failure,
        ePurchaseSpCardOK,
        ePurchaseSpCardFailure,

        eRank_PVT,
        eRank_PFC,
        eRank_CPL,
        eRank_SGT,
        eRank_SSG,
        eRank_SFC,
        eRank_MSG,
        eRank_1SG,
        eRank_SGM,
        eRank_CSM,
        eRank_SMA,
        eRank_2LT,
        eRank_1LT,
        eRank_CPT,
        eRank_MAJ,
        eRank_LTC,
        eRank_COL,
        eRank_BG,
        eRank_MG,
        eRank_LTG,
        eRank_GEN,
        eRank_GA,

        eTech_ESA,
        eTech_CA,
        eTech_DUA,
        eTech_EMRA,
        eTech_LI,
        eTech_AF,
        eTech_AS,
        eTech_AE,
        eTech_AL,
        eTech_MS,       
        eTech_LS,       
        eTech_AR,       
        eTech_PS,       
        eTech_APFSDS,
        eTech_AATM,
        eTech_AAAM,
        eTech_AAGM,
        eTech_ATG,
        eTech_ALC,
        eTech_AEC,
        eTech_ATBM,

        eAmmo_AP12_7,
        eAmmo_AP25,
        eAmmo_AP30,
        eAmmo_APFSDS120,
        eAmmo_APFSDS125,
        eAmmo_Spike,
        eAmmo_TOW,
        eAmmo_9K113,
        eAmmo_9K119,
        eAmmo_MRM_KE,
        eAmmo_9M311,
        eAmmo_TBM,
        eAmmo_AIM_9X,
        eAmmo_AGM_114,
        eAmmo_AGM_65,
        eAmmo_HEAT25,
        eAmmo_HEAT30,
        eAmmo_HEG60,
        eAmmo_Rocket70,
        eAmmo_HEAT105,
        eAmmo_HEAT120,
        eAmmo_HEAT125,
        eAmmo_HEG155,
        eAmmo_ATG155,
        eAmmo_HER227,
        eAmmo_ATR227,
        eAmmo_Laser100,
        eAmmo_Laser150,
        eAmmo_Laser200,
        eAmmo_EMC,
        eAmmo_C4,

        eID_LightFactory,
        eID_MediumFactory,
        eID_HeavyFactory,
        eID_HelicopterFactory,
        eID_JetFactory,

        eID_DefenseCannon,
        eID_HQ,
        eID_PowerPlant,
        eID_Refinery,        
        eID_AmmoLab,
        eID_PowerLab,
        eID_DefenseLab,
        eID_BattleLab,
        eID_APFactory,
        eID_HEFactory,
        eID_MissileFactory,
        eID_EnergyFactory,
        eID_OilWell,
        eID_Government,
        eID_Church,
        eID_WareHouse,
        eID_RocketBase,

        eID_Ore,
        eID_Power,
        eID_Gold,
        eID_SpCard,
        eID_Exp2,

        eID_BadBoy,
        eID_SwordsMG,
        eID_SwordsMortar,
        eID_AssultRobot,
        eID_Stryker,
        eID_Bmp2,
        eID_T90,
        eID_M1A1,
        eID_2S6M,
        eID_PLZ05,
        eID_M270,
        eID_Destroyer,
        eID_Raider,
        eID_MQ8B,
        eID_FatBird,
        eID_F22,
        eID_AC130,
        eID_Cannon,
        eID_FieldHQ,

        eDesc_Idle,
        eDesc_UnderConstruction,
        eDesc_Upgrading,
        eDesc_Producing,
        eDesc_Researching,
        eDesc_Empty,
        eDesc_None,
        eDesc_Install,
        eDesc_HQInfo,
        eDesc_RefineryInfo,
        eDesc_PowerPlantInfo,
        eDesc_DefenseLabInfo,
        eDesc_PowerLabInfo,
        eDesc_BattleLabInfo,
        eDesc_AmmoLabInfo,
        eDesc_APFactoryInfo,
        eDesc_HEFactoryInfo,
        eDesc_MissileFactoryInfo,
        eDesc_EnergyFactoryInfo,
        eDesc_HitBonus,
        eDesc_KillBonus,
        eDesc_CaptureBonus,
        eDesc_ResourceIncome,
        eDesc_OutOfAmmo,
        eDesc_ChangeWeapon,
        eDesc_ChangeTarget,
        eDesc_LockTarget,
        eDesc_LostTarget,
        eDesc_BeenDestroyTarget,
        eDesc_ResearchInAmmoLab,
        eDesc_ResearchInPowerLab,
        eDesc_ResearchInDefenseLab,
        eDesc_ResearchInBattleLab,
        eDesc_AnonymousUser,
        eDesc_Myself,
        eDesc_NotEnoughPlayer,
        eDesc_HQUnderAttack,
        eDesc_NewUser,
        eDesc_Host,

        eDesc_HitTheChatButton,
        eDesc_LotteryFree,
        eDesc_LotteryPay,
        eDesc_LotteryFailed,
        eDesc_NotEnough2000Ore,
        eDesc_Count,
        eDesc_GainFreeLotteryPerDay,
        eDesc_LotteryAgain,
        eDesc_Level,
        eDesc_Round,
        eDesc_NoNeedPurchase,
        eDesc_BuyUnitSucceed,
        eDesc_BuyUnitFailed,
        eDesc_QuestBuyUnit,
        eDesc_QuestModifyAccount,
        eDesc_NotEnough50GoldToRename,
        eDesc_NotEnough50GoldToBuySlot,
        eDesc_QuestBuySlot,
        eDesc_QuestSpCombat1,
        eDesc_QuestSpCombat2,
        eDesc_QuestUseSpCard1,
        eDesc_QuestUseSpCard2,
        eDesc_QuestNotEnoughSpCard,
        eDesc_Present,
        eDesc_Friend,
        eDesc_RequestFriend,
        eDesc_AI,
        eDesc_QuestDelFriend,
        eDesc_DelFriendSuccess,
        eDesc_DelFriendFailure,
        eDesc_terminateFriendWithYou,
        eDesc_RequireEngageCount,
        eDesc_RequireFriend,

        /// <summary>
        /// The number in this trailing note does not match this member's position in the enum; only
        /// the name is used for lookup.
        /// </summary>
        eGameMode_MultiPlayerAgainst, // 229
        eGameMode_FriendAgainst,
        eGameMode_FriendCooperate,
        eGameMode_FriendChallenge,



        eMap_SquareIsland,
        eMap_FishingIsland,
        eMap_RocketIsland,
        none
    };

    /// <summary>
    /// Any value other than eChinese selects the English column.
    /// </summary>
    public ELanguage m_eLanguage = ELanguage.eChinese;
    /// <summary>
    /// Set in Awake and never cleared; the static getters dereference it, so calling them before
    /// this Awake has run throws.
    /// </summary>
    public static KLocalizeManager m_localizeMgr;

    Dictionary<string, KMsgItem> m_mapMsg = new Dictionary<string, KMsgItem>();

    public static KLocalizeManager Get()
    {
        return m_localizeMgr;
    }

    /// <summary>
    /// Runs before any GetLocalizeText call only if this object's Awake comes first; other scripts
    /// reading texts in their own Awake depend on that order.
    /// </summary>
    void Awake()
    {
        m_localizeMgr = this;

        SQLiteDB vDB = new SQLiteDB();
        // The database is bundled as a TextAsset and opened from memory, so no file on disk is
        // needed; a missing "LocalDB" resource makes rawDB null and the next line throws.
        TextAsset rawDB = Resources.Load("LocalDB") as TextAsset;
        MemoryStream stream = new MemoryStream(rawDB.bytes);

        vDB.OpenStream("LocalDB", stream);
        string sql = "SELECT * FROM Localize";
        SQLiteQuery query = new SQLiteQuery(vDB, sql);
        while (query.Step())
        {
            KMsgItem vMsg = new KMsgItem();
            vMsg.m_msgID = query.GetString("ID");
            vMsg.m_chn = query.GetString("CHN");
            vMsg.m_en = query.GetString("ENG");
            // Dictionary.Add throws on a repeated ID, so a duplicate row in the table aborts
            // loading and the rows after it are never read.
            m_mapMsg.Add(vMsg.m_msgID, vMsg);
        }
    }

    /// <summary>
    /// Returns the Chinese or English text for the enum member's name; an ID with no row gives a
    /// fixed placeholder string instead of null.
    /// </summary>
    public static string GetLocalizeText(EMsgID _eMsgID)
    {
        KLocalizeManager pMgr = KLocalizeManager.Get();
        KMsgItem pMsg;
        if( pMgr.m_mapMsg.TryGetValue(_eMsgID.ToString(), out pMsg) )
        {
            if (pMgr.m_eLanguage == KLocalizeManager.ELanguage.eChinese)
            {
                return pMsg.m_chn;
            }
            else
            {
                return pMsg.m_en;
            }
        }

        return "Invalid message ID !!!";
    }

    /// <summary>
    /// Same lookup with a raw key string, for IDs built at run time; an unknown key gives the same
    /// placeholder.
    /// </summary>
    public static string GetLocalizeText(string _msg)
    {
        KLocalizeManager pMgr = KLocalizeManager.Get();
        KMsgItem pMsg;
        if (pMgr.m_mapMsg.TryGetValue(_msg, out pMsg))
        {
            if (pMgr.m_eLanguage == KLocalizeManager.ELanguage.eChinese)
            {
                return pMsg.m_chn;
            }
            else
            {
                return pMsg.m_en;
            }
        }

        return "Invalid message ID !!!";
    }

    /// <summary>
    /// Builds the key by swapping '-' and '.' for '_' and adding the "eAmmo_" prefix, e.g.
    /// "AGM-114" becomes "eAmmo_AGM_114" and "AP12.7" becomes "eAmmo_AP12_7".
    /// </summary>
    public static string GetLocalizeAmmoText(string _ammoName)
    {
        string sKey = _ammoName;
        sKey = sKey.Replace('-', '_');
        sKey = sKey.Replace('.', '_');

        return GetLocalizeText("eAmmo_"+sKey);
    }
}
