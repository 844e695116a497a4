using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using GameClient;

public class KDBUserInfo : MonoBehaviour 
{
    public enum ETutorial
    {
        eNone                       =   1 << 0,
        eGiveOre                    =   1 << 6,
        eGiveGold                   =   1 << 7,
        eFinishCombatTutorial       =   1 << 8,
        eFinishConstructTutorial    =   1 << 9,
        eFinishEntryTutorial        =   1 << 10,
        eIntroOpPC                  =   1 << 11,
        eIntroOpMobile              =   1 << 12,
        eIntroUserOptionMobile      =   1 << 13,
        eFirstUseBadBoy                 = 1 << 15,
        eFirstUseSwordsMortar           = 1 << 16,
        eFirstUseStryker                = 1 << 17,
        eFirstUseT90                    = 1 << 18,
        eFirstUse2S6M                   = 1 << 19,
        eFirstUseM270                   = 1 << 20,
        eFirstUseMQ8B                   = 1 << 21,
        eFirstUseAH64D                  = 1 << 22,
        eFirstUseFatbird                = 1 << 23,
        eFirstUseF22                    = 1 << 24,
        eFirstUseAC130                  = 1 << 25,
    }

    public string m_userID = string.Empty;
    public string m_userName = "Guest";
    public string m_password = string.Empty;
    public string m_lastLoginServer = string.Empty;
    public int m_headIconIdx = 1;

    public int m_freeLotteryFlag;
    public int m_tutorialState = int.MaxValue;
    public string m_bbsURL;
    public bool m_hasName = false;

    //<ReceivePlayerInfo>
    public string m_rank = string.Empty;
    public int m_exp = 0;
    public int m_victoryCnt = 0;
    public int m_defeatCnt = 0;
    public bool m_isLongWait = false;
    public bool m_downLoadLeaderboard = false;
    public KDBLeaderBoardItem m_yesterdayLBI;
    private KTimer m_refreshLeaderboardTimer = new KTimer(24 * 3600);
    public int m_maxPlayer = 12;
    public int m_maxTeamSize = 8;
    public int m_buyRatio = 100;    
    public int m_ore = 0;
    public int m_power = 0;
    //</ReceivePlayerInfo>

    //<ASIGN_VALUE>
    public int m_aiCnt = 6;
    public int m_waitingTime = 20;

    public int m_expVictoryRatio = 250;
    public int m_expFailureRatio = 500;

    public int m_gold            = 0;
    public int m_oreRatio        = 5;
    public int m_30dayRatio      = 3;    
    public int m_90dayRatio      = 10;
    public int m_180dayRatio     = 18;
    public int m_360dayRatio     = 30;
    public int m_buySlotCost     = 50;

    public int m_freeSpNum = 0;
    public int m_spCardNum = 0;
    public int m_exp2Num = 0;

    public float m_goldPerHour = 3600f;
    public float m_percentScaleCoef = 0.01f;
    //</ASIGN_VALUE>

    //Building Template Data
    public Dictionary<string, KDBBuildingTemplate> m_mapBuildingTemplate = new Dictionary<string, KDBBuildingTemplate>();
    public KDBBuilding m_dbHQBuilding = null;   
    public List<KInitUnitParam> m_initUnitList;

    //BuildingData
    public List<KDBBuilding> m_buildingList = new List<KDBBuilding>();

    //Rank Data
    public Dictionary<string, KDBRank> m_mapRank = new Dictionary<string, KDBRank>();
    public Dictionary<int, KDBRank> m_mapRankLevel = new Dictionary<int,KDBRank>();
    public string[] m_rankSlot = new string[6];

    //Ammo Data
    public Dictionary<string, KDBAmmo> m_mapAmmo = new Dictionary<string,KDBAmmo>();
    public Dictionary<string, KDBAmmo> m_mapAmmoID = new Dictionary<string,KDBAmmo>();

    //Technology Data
    public Dictionary<string, KDBTechnology> m_mapTech = new Dictionary<string,KDBTechnology>();
    public Dictionary<string, KDBTechnology> m_mapTechID = new Dictionary<string,KDBTechnology>();

    //Unit Data
    public Dictionary<string, KDBUnit> m_mapUnitName = new Dictionary<string,KDBUnit>();
    public Dictionary<string, KDBUnit> m_mapUnitID = new Dictionary<string, KDBUnit>();

    //LeaderboardItem
    public List<KDBLeaderBoardItem> m_dbLeaderboardItemList = new List<KDBLeaderBoardItem>();

    //Mail
    public List<KDBMsg> m_dbMsgList = new List<KDBMsg>();
	public int m_newMailNum = 0;

    //GUID Info
    public Dictionary<string, KGuidInfo> m_mapGuidInfoList = new Dictionary<string, KGuidInfo>();

    //Message
    public int m_newWorldChatNum = 0;
    public int m_maxChatItem = 30;
    public List<KDBWorldChat> m_dbWorldChatList = new List<KDBWorldChat>();
    public int m_waitApproveNum = 0;
    public int m_unReadChatNum = 0;
    public int m_onlinePersonChatInfo = 0;

    public LinkedList<KDBPerson> m_dbOnlineFriendList = new LinkedList<KDBPerson>();
    public LinkedList<KDBPerson> m_dbOfflineFriendList = new LinkedList<KDBPerson>();
    private Dictionary<string, KDBPerson> m_mapFriendIDList = new Dictionary<string, KDBPerson>(); //We assume user won't change their name frequently
    private Dictionary<string, KDBPerson> m_mapFriendNameList = new Dictionary<string, KDBPerson>(); //We assume user won't change their name frequently

    public List<KDBRequestFriend> m_dbRequestFriendList = new List<KDBRequestFriend>();

    public HashSet<string> m_combatRequestFriendList = new HashSet<string>();

    //In Game
    public Dictionary<string, int> m_mapAmmoRequire = new Dictionary<string, int>();

    //Room
    public List<KDBRoom> m_roomList = new List<KDBRoom>();

    public UILabel[] m_goldLabels;
    public UILabel[] m_oreLabels;

    public UILabel[] m_cptESALabels;
    public UILabel[] m_cptCALabels;
    public UILabel[] m_cptDUALabels;
    public UILabel[] m_cptEMRALabels;

    public UILabel[] m_cptAFLabels;
    public UILabel[] m_cptASLabels;
    public UILabel[] m_cptAELabels;

    public UILabel[] m_cptALLabels;

    public UILabel[] m_cptMSLabels;

    public UILabel[] m_cptARLabels;

    public KAmmoRequire [] m_ammoRequireList;

    //Share
    public static bool m_isSendingRequest = false;

    public GameObject m_dbBuildingPrefab;
    public Transform m_dbBuildingGrp;

    private SQLiteDB m_dbUserCfg;
    void Awake()
    {
        ReadGuidInfo();
        ReadUserInfo2();
    }
    public void SetHasNameState(bool _hasName)
    {
        m_hasName = _hasName;
        if (_hasName)
        {
            PlayerPrefs.SetInt("HasName", 1);
        }
        else
        {
            PlayerPrefs.SetInt("HasName", 0);
        }
    }

    public void SetLeaderboardTimer(string _curTime)
    {
        Debug.Log(_curTime);
        // Reads the hour, minute and second from fixed character positions, so the input must be
        // laid out as "yyyy-MM-dd HH:mm:ss". For example, "2000-01-01 13:05:09" gives hour 13,
        // minute 5 and second 9. A shorter string throws ArgumentOutOfRangeException, and
        // non-digit characters make int.Parse throw FormatException.
        string s_hour = _curTime.Substring(11, 2);
        string s_min = _curTime.Substring(14, 2);
        string s_sec = _curTime.Substring(17, 2);
        int hour = int.Parse(s_hour);
        int min = int.Parse(s_min);
        int sec = int.Parse(s_sec);
        Debug.Log(_curTime + "  >>  " + hour.ToString() + ":" + min.ToString() + ":" + sec.ToString());
        // This is the number of seconds since midnight, so 13:05:09 gives 13*3600 + 5*60 + 9 =
        // 47109. It is stored as the time already elapsed on the 24-hour timer, so the timer
        // expires at the next midnight of the same clock.
        int total = hour * 3600 + min * 60 + sec;
        m_refreshLeaderboardTimer.m_fElps = total;
        // Clears the flag so the leaderboard is downloaded again. Update clears it the same way
        // each time the timer fires.
        m_downLoadLeaderboard = false;
    }
	public void AddFriendRoom(string _guid, string _name)
    {
        KDBRoom dbRoom = new KDBRoom();
        dbRoom.m_guid= _guid;
        dbRoom.m_name = _name;
        m_roomList.Add(dbRoom);
    }

    public bool RemoveFriendRoom(string _guid)
    {
        for (int roomIdx = 0; roomIdx != m_roomList.Count; ++roomIdx )
        {
            if (m_roomList[roomIdx].m_guid == _guid)
            {
                m_roomList.RemoveAt(roomIdx);
                return true;
            }
        }
        return false;
    }

    public KDBPerson GetDBPersonByGuid(string _guid)
    {
        KDBPerson dbPerson = null;
        if (m_mapFriendIDList.TryGetValue(_guid, out dbPerson))
        {
            return dbPerson;
        }
        return null;
    }

    public KDBPerson GetDBPersonByName(string _name)
    {
        KDBPerson dbPerson = null;
        if (m_mapFriendNameList.TryGetValue(_name, out dbPerson))
        {
            return dbPerson;
        }
        return null;
    }

    public void ResetPersonChatInfo()
    {
        m_onlinePersonChatInfo = 0;
        KGameManager.Get().m_entryState.m_personChatNumHint.ShowMsgHint(m_unReadChatNum + m_waitApproveNum);
    }

    public void ResetNewWorldChatNum()
    {
        m_newWorldChatNum = 0;
        KGameManager.Get().m_entryState.m_worldChatNumHint.ShowMsgHint(0);
    }

	public int GetUnReadMailNum()
	{
		int unread = 0;
		for( int i = 0; i != m_dbMsgList.Count; ++i )
		{
			if( !m_dbMsgList[i].m_isRead )
			{
				unread++;
			}
		}
		return unread;
	}

    //<Tutorial>
    public bool IsFinishTutorial(ETutorial _eTutorial)
    {
        int tutorialFlag = (int)_eTutorial;
        if ((m_tutorialState & tutorialFlag) == 0)
        {
            return false;
        }
        return true;
    }

    public void FinishTutorial(ETutorial _eTutorial)
    {
        m_tutorialState |= (int)_eTutorial;
        GameClient.NetworkHelper.ModifyNewUserStatus(m_tutorialState);
    }
    //</Tutorial>

    //<Resource>
    public void ModifyGold(int _gold)
    {
        m_gold += _gold;
        for (int i = 0; i != m_goldLabels.Length; ++i)
        {
            m_goldLabels[i].text = m_gold.ToString();
        }
    }

    public void ModifyOre(int _ore)
    {
        m_ore += _ore;
        for (int i = 0; i != m_oreLabels.Length; ++i)
        {
            m_oreLabels[i].text = m_ore.ToString();
        }
    }

    public void ModifyPower(int _power)
    {
        m_power += _power;
    }
    //</Resource>

    //<Rank>
    public KDBRank GetRankByExp(int _exp)
    {
        KDBRank curDBRank = null;
        // Walks the ranks in enumeration order and stops at the first one whose required
        // experience is above the given value. The result is only right if m_mapRank was filled in
        // ascending order of m_requireExp. A Dictionary gives no ordering promise, so this relies
        // on it returning entries in insertion order. The method returns null when the map is
        // empty or when even the first rank needs more experience than given.
        foreach (KeyValuePair<string, KDBRank> kvp in m_mapRank)
        {
            if (kvp.Value.m_requireExp <= _exp)
            {
                curDBRank = kvp.Value;
            }
            else
            {
                break;
            }
        }
        return curDBRank;
    }
    public KDBRank GetRank(string _rank)
    {
        return m_mapRank[_rank];
    }

    public KDBRank GetUserRank()
    {
        return m_mapRank[m_rank];
    }

    public int GetRankLevel(string _rank)
    {
        return m_mapRank[_rank].m_rankLevel;
    }

    public int GetUserRankLevel()
    {
        return m_mapRank[m_rank].m_rankLevel;
    }

    public KDBRank GetUserNextRank()
    {
        int rankLevel = GetUserRankLevel();
        // Rank levels are taken to run from 1 up to the number of ranks with no gaps, so the level
        // equal to m_mapRank.Count is the top rank and has no next rank. A gap in the levels would
        // make the lookup below throw KeyNotFoundException.
        if (rankLevel == m_mapRank.Count)
        {
            return null;
        }

        // The pre-increment reads the level one above the current one.
        KDBRank dbRank = m_mapRankLevel[++rankLevel]; 
        return dbRank;
    }

    public KDBRank GetRank(int _rankLevel)
    {
        return m_mapRankLevel[_rankLevel];
    }

    public string GetRankLocalizeID(KPlayerInfo _pi = null)
    {
        if (_pi == null)
        {
            return KLocalizeManager.GetLocalizeText("eRank_" + m_rank);
        }
        else 
        {
            return KLocalizeManager.GetLocalizeText("eRank_" + _pi.m_rank);
        }
    }

    public string GetRankLocalizeID(int _rankLevel)
    {
        return KLocalizeManager.GetLocalizeText("eRank_" + GetRank(_rankLevel).m_rankName);
    }

    public string GetRankLocalizeID(string _rankName)
    {
        return KLocalizeManager.GetLocalizeText("eRank_" + _rankName);
    }

    public string GetRankSpriteID(KPlayerInfo _pi = null)
    {
        if (_pi == null)
        {
            return ("rank" + (GetRank(m_rank).m_rankLevel).ToString() + "_" + m_rank);
        }
        else 
        {
            return ("rank" + (GetRank(_pi.m_rank).m_rankLevel).ToString() + "_" + _pi.m_rank);
        }
    }

    public string GetRankSpriteID(string _rankName)
    {
        KDBRank dbRank = GetRank(_rankName);
        return ("rank" + (dbRank.m_rankLevel).ToString() + "_" + dbRank.m_rankName);
    }

    public string GetRankSpriteID(int _rankLevel)
    {
        KDBRank dbRank = GetRank(_rankLevel);
        return ("rank" + (dbRank.m_rankLevel).ToString() + "_" + dbRank.m_rankName);
    }
    //</Rank>

    //<Building>
    public KDBBuildingTemplate GetBuildingTemplate(string _buildingName)
    {
        return m_mapBuildingTemplate[_buildingName];
    }

    public KDBBuilding GetBuilding(string _buildingName)
    {
        for (int i = 0; i != m_buildingList.Count; ++i)
        {
            if (m_buildingList[i].m_dbBuildingTpl.m_buildingName == _buildingName)
            {
                return m_buildingList[i];
            }
        }
        return null;
    }
    //</Building>

    //<Ammo>
    public KDBAmmo GetAmmo( 
        string _ammoName)
    {
        KDBAmmo dbAmmo = null;
        m_mapAmmo.TryGetValue(_ammoName, out dbAmmo);
        return dbAmmo;
    }

    public KDBAmmo GetAmmoByID(string _ammoID)
    {
        return m_mapAmmoID[_ammoID];
    }
    //</Ammo>

    //<Tech>
    public KDBTechnology GetTechnology(string _techName)
    {
        return m_mapTech[_techName];
    }

    public KDBTechnology GetTechnologyByID(string _techID)
    {
        return m_mapTechID[_techID];
    }    
    //</Tech>

    //<Unit>
    public KDBUnit GetUnitByName(string _unitName)
    {
        KDBUnit dbUnit = null;
        m_mapUnitName.TryGetValue(_unitName, out dbUnit);
        return dbUnit;
    }

    public KDBUnit GetUnitByID(string _unitID)
    {
        KDBUnit dbUnit = null;
        m_mapUnitID.TryGetValue(_unitID, out dbUnit);
        return dbUnit;
    }
    //</Unit>

    public bool RegisterFriend(KDBPerson _dbPerson)
    {
        // Only the ID is checked for duplicates. If a different ID arrives with a name already
        // present, m_mapFriendNameList.Add throws ArgumentException after the ID map has already
        // been updated, and the two maps no longer match.
        if (!m_mapFriendIDList.ContainsKey(_dbPerson.m_id))
        {
            m_mapFriendIDList.Add(_dbPerson.m_id, _dbPerson);
            m_mapFriendNameList.Add(_dbPerson.m_name, _dbPerson);
            return true;
        }
        Debug.Log("Exist Friend : " + _dbPerson.m_name);
        return false;
    }

    public KDBPerson UnRegisterFriend(string _guid)
    {
        KDBPerson dbPerson = null;
        if (m_mapFriendIDList.TryGetValue(_guid, out dbPerson))
        {
            m_mapFriendIDList.Remove(_guid);
            // The name map is keyed by the name held at registration time. If m_name changes while
            // the person is registered, this removal misses the entry.
            m_mapFriendNameList.Remove(dbPerson.m_name);

            m_combatRequestFriendList.Remove(dbPerson.m_name);
            
            // The person is removed from whichever list matches IsOnline right now. If the online
            // state changed without the person being moved between lists, they stay in the other
            // list.
            if (dbPerson.IsOnline)
            {
                m_dbOnlineFriendList.Remove(dbPerson);
            }
            else
            {
                m_dbOfflineFriendList.Remove(dbPerson);
            }
            return dbPerson;
        }
        return null;
    }

    public void Clear()
    {
        m_isSendingRequest = false;
        m_mapBuildingTemplate.Clear();
        m_mapRank.Clear();
        m_mapRankLevel.Clear();
        m_mapAmmo.Clear();
        m_mapAmmoID.Clear();
        m_mapTech.Clear();
        m_mapTechID.Clear();
        m_mapUnitName.Clear();
        m_mapUnitID.Clear();

        //Save File when User Login
        if (m_userName != string.Empty)
        {
            Debug.Log("SaveGuidAndUserInfo");
            SaveGuidAndUserInfo();
        }

        Debug.Log("m_dbMsgList.Clear()");
        m_dbMsgList.Clear();

        m_mapAmmoRequire.Clear();

        for (int i = 0; i != m_buildingList.Count; ++i)
        {
            // Destroy is deferred until the end of the frame. The building GameObjects are still
            // alive when the list is cleared.
            Destroy(m_buildingList[i].gameObject);
        }
        m_buildingList.Clear();

        m_dbWorldChatList.Clear();

        m_dbOnlineFriendList.Clear();
        m_dbOfflineFriendList.Clear();
        m_mapFriendIDList.Clear();
        m_mapFriendNameList.Clear();
        m_dbRequestFriendList.Clear();

        m_combatRequestFriendList.Clear();

        m_waitApproveNum = 0;
        m_unReadChatNum = 0;

        m_roomList.Clear();
    }

    public void UpdateAllUnitParameter()
    {
        KDBRank dbRank = m_mapRank[m_rank];
        foreach (KeyValuePair<string, KDBUnit> kvp in m_mapUnitName)
        {
            KDBUnit dbUnit = kvp.Value;
            dbUnit.UpdateFinalParameter(dbRank);
        }

        foreach (KeyValuePair<string, KDBAmmo> kvp in m_mapAmmo)
        {
            // Resets the pending consumption of every ammo type, for example at the start of a
            // match. Quantities are left as they are.
            kvp.Value.m_consume = 0;
        }
    }

    public int GetAmmoRequireRankLevel(string _ammoName)
    {
        return m_mapAmmoRequire[_ammoName];
    }

    public void InitUserInfo()
    {
        // Every technology's m_requireLevel must be a key in m_mapRankLevel, otherwise GetRank
        // throws. This method must run only once per load: a second call adds each technology to
        // the rank lists again, and m_mapAmmoRequire.Add throws on keys that already exist. Clear
        // empties the dictionaries, but it does not empty the per-rank m_unlockTechList lists.
        foreach (KeyValuePair<string, KDBTechnology> kvp in m_mapTech)
        {
            KDBTechnology dbTech = kvp.Value;
            KDBRank dbRank = GetRank(dbTech.m_requireLevel);
            dbRank.m_unlockTechList.Add(dbTech);
        }

        for (int i = 0; i != m_ammoRequireList.Length; ++i)
        {
            m_mapAmmoRequire.Add(m_ammoRequireList[i].m_ammoName, m_ammoRequireList[i].m_requireRankLevel);
        }

        for (int i = 0; i != m_initUnitList.Count; ++i)
        {
            KInitUnitParam initParam = m_initUnitList[i];

            KDBUnit dbUnit = new KDBUnit();
            dbUnit.m_costGold = initParam.m_costGold;
            dbUnit.m_unitID = initParam.m_unitID;
            dbUnit.m_unitName = initParam.m_unitName;
            dbUnit.m_factorySlot = initParam.m_factorySlot;
            dbUnit.m_prefab = initParam.m_prefab;
            dbUnit.m_price = initParam.m_price;
            dbUnit.m_producePeroid = initParam.m_producePeroid;
            dbUnit.m_health = initParam.m_health;
            dbUnit.m_speed = initParam.m_speed;
            dbUnit.m_detectRange = initParam.m_detectRange;
            dbUnit.m_repairSpeed = initParam.m_repairSpeed;
            dbUnit.m_unitDesc = initParam.m_unitDesc;

            dbUnit.m_armorStarLevel = initParam.m_armorStarLevel;
            dbUnit.m_speedStarLevel = initParam.m_speedStarLevel;
            dbUnit.m_antiArmorStarLevel = initParam.m_antiArmorStarLevel;
            dbUnit.m_antiAirStarLevel = initParam.m_antiAirStarLevel;
            dbUnit.m_fireRangeStarLevel = initParam.m_fireRangeStarLevel;
            dbUnit.m_originCountry = initParam.m_originCountry;

            //Ammo
            for (int j = 0; j != initParam.m_ammoList.Count; ++j)
            {
                KDBUnitAmmo dbUnitAmmo = new KDBUnitAmmo();
                if (initParam.m_ammoList[j].m_hasDBAmmo)
                {
                    // GetAmmo returns null for an unknown name, so a unit can end up holding a
                    // null m_dbAmmo even when m_hasDBAmmo is set. The ammo maps must be filled
                    // before this method runs.
                    dbUnitAmmo.m_dbAmmo = GetAmmo(initParam.m_ammoList[j].m_ammoName);
                }
                else
                {
                    dbUnitAmmo.m_dbAmmo = null;
                }

                dbUnitAmmo.m_ammoName = initParam.m_ammoList[j].m_ammoName;
                dbUnitAmmo.m_minLoad = initParam.m_ammoList[j].m_minLoad; 
                dbUnitAmmo.m_damage = initParam.m_ammoList[j].m_damage;
                dbUnitAmmo.m_reloadTime = initParam.m_ammoList[j].m_reloadTime;
                dbUnitAmmo.m_eTargetType = initParam.m_ammoList[j].m_eTargetType;
                dbUnitAmmo.m_scatterCoef = initParam.m_ammoList[j].m_scatterCoef;
                dbUnitAmmo.m_targetSkyUnitScatterRatio = initParam.m_ammoList[j].m_targetSkyUnitScatterRatio;
                dbUnit.m_unitAmmoList.Add(dbUnitAmmo);
            }

            // Units with an empty ID are kept by name only and are not given a price label. A
            // repeated unit name or ID makes Add throw.
            if (initParam.m_unitID != string.Empty)
            {
                m_mapUnitID.Add(dbUnit.m_unitID, dbUnit);
            }
            m_mapUnitName.Add(dbUnit.m_unitName, dbUnit);

            if(initParam.m_unitID!=string.Empty)
            {
                // Price labels are matched by position in m_initUnitList. m_unitPriceLabel must
                // have at least as many entries as that list, and they must be in the same order.
                KGameManager.Get().m_combatState.m_guiCombatUser.m_unitPriceLabel[i].text = initParam.m_price.ToString();
            }
        }

        for (int i = 0; i != m_cptESALabels.Length; ++i)
        {
            // Each label group needs its technology key to exist. GetTechnology throws
            // KeyNotFoundException when a key is missing, even if no labels are assigned for it.
            KDBTechnology ESALabel = GetTechnology("ESA");
            m_cptESALabels[i].text = "+" + ESALabel.m_bonusArmor.ToString() + "%";
        }
        for (int i = 0; i != m_cptCALabels.Length; ++i)
        {
            KDBTechnology CALabel = GetTechnology("CA");
            m_cptCALabels[i].text = "+" + CALabel.m_bonusArmor.ToString() + "%";
        }
        for (int i = 0; i != m_cptDUALabels.Length; ++i)
        {
            KDBTechnology DUALabel = GetTechnology("DUA");
            m_cptDUALabels[i].text = "+" + DUALabel.m_bonusArmor.ToString() + "%";
        }
        for (int i = 0; i != m_cptEMRALabels.Length; ++i)
        {
            KDBTechnology EMRALabel = GetTechnology("EMRA");
            m_cptEMRALabels[i].text = "+" + EMRALabel.m_bonusArmor.ToString() + "%";
        }

        for (int i = 0; i != m_cptAFLabels.Length; ++i)
        {
            KDBTechnology AFLabel = GetTechnology("AF");
            m_cptAFLabels[i].text = "+" + AFLabel.m_bonusSpeed.ToString() + "%";
        }
        for (int i = 0; i != m_cptASLabels.Length; ++i)
        {
            KDBTechnology ASLabel = GetTechnology("AS");
            m_cptASLabels[i].text = "+" + ASLabel.m_bonusSpeed.ToString() + "%";
        }
        for (int i = 0; i != m_cptAELabels.Length; ++i)
        {
            KDBTechnology AELabel = GetTechnology("AE");
            m_cptAELabels[i].text = "+" + AELabel.m_bonusSpeed.ToString() + "%";
        }

        for (int i = 0; i != m_cptALLabels.Length; ++i)
        {
            KDBTechnology ALLabel = GetTechnology("AL");
            m_cptALLabels[i].text = "+" + ALLabel.m_bonusReloadSpeed.ToString() + "%";
        }

        for (int i = 0; i != m_cptMSLabels.Length; ++i)
        {
            KDBTechnology MSLabel = GetTechnology("MS");
            m_cptMSLabels[i].text = "+" + MSLabel.m_bonusHitRate.ToString() + "%";
        }

        for (int i = 0; i != m_cptARLabels.Length; ++i)
        {
            KDBTechnology ARLabel = GetTechnology("AR");
            m_cptARLabels[i].text = "+" + ARLabel.m_bonusDetectRange.ToString() + "%";
        }
    }

    public ElnoRa.BatchInfo[] GetFinalAmmoConsumeInfo()
    {
        List<ElnoRa.BatchInfo> batchInfoList = new List<ElnoRa.BatchInfo>();
        foreach (KeyValuePair<string, KDBAmmo> kvp in m_mapAmmo)
        {
            // Only ammo with a positive pending consumption is reported, so ammo with nothing
            // consumed sends no entry.
            if (kvp.Value.m_consume > 0)
            {
                ElnoRa.BatchInfo oneBatchInfoItem = new ElnoRa.BatchInfo();
                oneBatchInfoItem.requestcode = kvp.Value.m_ammoID;
                oneBatchInfoItem.number = kvp.Value.m_consume;
                batchInfoList.Add(oneBatchInfoItem);
            }
        }

        return batchInfoList.ToArray();
    }

    public void CancelAmmoConsume()
    {
        Debug.Log("CancelAmmoConsume");
        foreach (KeyValuePair<string, KDBAmmo> kvp in m_mapAmmo)
        {
            // Returns the pending consumption to the stock before zeroing it. This assumes
            // m_consume was deducted from m_quantity when it was recorded.
            kvp.Value.m_quantity += kvp.Value.m_consume;
            kvp.Value.m_consume = 0;
        }
    }

    public void TryAddGuidInfo()
    {
        if (!m_mapGuidInfoList.ContainsKey(m_userID))
        {
            KGuidInfo kInfo = new KGuidInfo();
            kInfo.m_guid = m_userID;
            kInfo.m_name = m_userName;
            m_mapGuidInfoList.Add(m_userID, kInfo);
        }
    }

    public void UpdateGuidInfo()
    {
        KGuidInfo kInfo;
        if (m_mapGuidInfoList.TryGetValue(m_userID, out kInfo))
        {
            kInfo.m_name = m_userName;
        }
    }

    public void ReadGuidInfo()
    {
        string path = Application.persistentDataPath + "/" + "GuidInfo";
        if (File.Exists(path))
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                BinaryReader reader = new BinaryReader(fs);
                // File layout: an Int32 count, followed by that many pairs of guid and name
                // strings in KAuxLib's UTF-8 format. A guid that appears twice, or a map that
                // already holds entries, makes Add throw. A truncated file throws
                // EndOfStreamException.
                int itemNum = reader.ReadInt32();
                for (int i = 0; i != itemNum; ++i)
                {
                    KGuidInfo kInfo = new KGuidInfo();
                    kInfo.m_guid = KAuxLib.ReadUTF8String(reader);
                    kInfo.m_name = KAuxLib.ReadUTF8String(reader);
                    m_mapGuidInfoList.Add(kInfo.m_guid, kInfo);
                }
            }
        }
    }

    private void WriteGuidInfo()
    {
        string path = Application.persistentDataPath + "/" + "GuidInfo";
        // FileMode.Create truncates the file, so the whole map is rewritten each time. The reader
        // and writer are not disposed on their own, but disposing fs at the end of the using block
        // flushes and closes the file.
        using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            BinaryWriter writer = new BinaryWriter(fs);
            writer.Write(m_mapGuidInfoList.Count);
            foreach (KeyValuePair<string, KGuidInfo> kvp in m_mapGuidInfoList)
            {
                KGuidInfo kInfo = kvp.Value;
                KAuxLib.WriteUTF8String(writer, kInfo.m_guid);
                KAuxLib.WriteUTF8String(writer, kInfo.m_name);
            }
        }
    }

    public void ReadUserInfo()
    {
        string selectServer = KGameManager.Get().m_curSelectServer.Replace(".", string.Empty);
        // The file is named after the user ID followed by the selected server with its dots
        // removed, so each account keeps a separate mail file per server. The file must exist in
        // this layout: count, then for each mail four strings, a bool, an attachment count, and
        // for each attachment three strings and an Int32. This must stay in step with
        // WriteUserInfo field for field.
        string path = Application.persistentDataPath + "/" + m_userID + selectServer;
        if (File.Exists(path))
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                BinaryReader reader = new BinaryReader(fs);

                // Mail read from the file is appended to m_dbMsgList without clearing it first, so
                // calling this twice without a Clear duplicates the mail.
                int mailNum = reader.ReadInt32();
                for (int i = 0; i != mailNum; ++i)
                {
                    KDBMsg dbMsg = new KDBMsg();
                    dbMsg.m_msgType = KAuxLib.ReadUTF8String(reader);
                    dbMsg.m_sender = KAuxLib.ReadUTF8String(reader);
                    dbMsg.m_sendDate = KAuxLib.ReadUTF8String(reader);
                    dbMsg.m_message = KAuxLib.ReadUTF8String(reader);
                    dbMsg.m_isRead = reader.ReadBoolean();

                    int attachmentCount = reader.ReadInt32();
                    for (int j = 0; j != attachmentCount; ++j)
                    {
                            KDBAttachment dbAttachment = new KDBAttachment();
                            dbAttachment.m_attachmentType = KAuxLib.ReadUTF8String(reader);
                            dbAttachment.m_ammoName = KAuxLib.ReadUTF8String(reader);
                            dbAttachment.m_desc = KAuxLib.ReadUTF8String(reader);
                            dbAttachment.m_count = reader.ReadInt32();
                            dbMsg.m_dbAttachmentList.Add(dbAttachment);
                    }

                    m_dbMsgList.Add(dbMsg);
                }
            }
        }
    }

    private void WriteUserInfo()
    {
        string selectServer = KGameManager.Get().m_curSelectServer.Replace(".", string.Empty);
        string path = Application.persistentDataPath + "/" + m_userID + selectServer;
        using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            BinaryWriter writer = new BinaryWriter(fs);

            writer.Write(m_dbMsgList.Count);
            foreach (KDBMsg dbMsg in m_dbMsgList)
            {
                KAuxLib.WriteUTF8String(writer, dbMsg.m_msgType);
                KAuxLib.WriteUTF8String(writer, dbMsg.m_sender);
                KAuxLib.WriteUTF8String(writer, dbMsg.m_sendDate);
                KAuxLib.WriteUTF8String(writer, dbMsg.m_message);
                writer.Write(dbMsg.m_isRead);

                writer.Write(dbMsg.m_dbAttachmentList.Count);
                for (int i = 0; i != dbMsg.m_dbAttachmentList.Count; ++i)
                {
                    KDBAttachment dbAttachment = dbMsg.m_dbAttachmentList[i];
                    KAuxLib.WriteUTF8String(writer, dbAttachment.m_attachmentType);
                    KAuxLib.WriteUTF8String(writer, dbAttachment.m_ammoName);
                    KAuxLib.WriteUTF8String(writer, dbAttachment.m_desc);
                    writer.Write(dbAttachment.m_count);
                }
            }
        }
    }

    private void OnApplicationQuit()
    {
        // No save is made on quitting from the login screen, because no account data is loaded
        // there.
        if (KGameManager.Get().m_actGameState == KGameManager.Get().m_loginState)
        {
            return;
        }

        SaveGuidAndUserInfo();
    }

    public void SaveGuidAndUserInfo()
    {
        // Without a user ID, WriteUserInfo would produce a file named only after the server, so
        // nothing is written.
        if (m_userID == string.Empty )
        {
            return;
        }
        WriteGuidInfo();
        WriteUserInfo();
    }

    public KDBBuilding CreateDBBuilding(string _buildingName)
    {
        GameObject dbBuildingGO = (GameObject)Instantiate(m_dbBuildingPrefab, Vector3.zero, Quaternion.identity);
        dbBuildingGO.name = _buildingName;
	    dbBuildingGO.transform.parent = m_dbBuildingGrp;
        return dbBuildingGO.GetComponent<KDBBuilding> ();
    }

    public void AddWorldChat(
        string _userName,
        string _rank,
        string _text)
    {
        KDBWorldChat dbChat = new KDBWorldChat();
        dbChat.m_userName = _userName;
        dbChat.m_rank = _rank;
        dbChat.m_text = _text;
        dbChat.m_timeStamp = System.DateTime.Now.ToString();

        m_dbWorldChatList.Add(dbChat);

        // Trims the oldest message so the list keeps at most m_maxChatItem entries, dropping one
        // item for each message added.
        if (m_dbWorldChatList.Count > m_maxChatItem)
        {
            m_dbWorldChatList.RemoveAt(0);
        }

        KMsg kMsgUpdateContent = new KMsg("UpdateWorldChatContent");
        kMsgUpdateContent.Emit(-1, true);
    }

    void Update()
    {
        //Update Unit LockTime
        using (Dictionary<string, KDBUnit>.ValueCollection.Enumerator iter = m_mapUnitName.Values.GetEnumerator())
        {
            while (iter.MoveNext())
            {
                KDBUnit dbUnit = iter.Current;
                // Only units that were unlocked for a limited time count down. When the timer
                // fires, the unit goes back to locked.
                if (dbUnit.m_eLockType == KDBUnit.ELockType.eUnlockByTime)
                {
                    if (dbUnit.m_unlockTimer.Update())
                    {
                        dbUnit.m_eLockType = KDBUnit.ELockType.eLock;
                    }
                }
            }
        }

        if (m_refreshLeaderboardTimer.Update())
        {
            m_downLoadLeaderboard = false;
        }
    }
        
    private void ReadUserInfo2()
    {
        string path = Application.persistentDataPath + "/" + "UserCfg.db";
        m_dbUserCfg = new SQLiteDB();
        // Both branches open the database, and opening creates the file when it does not exist.
        // The tables are created only on first creation, so a file that exists without these
        // tables is left as it is.
        if (File.Exists(path))
        {
            m_dbUserCfg.Open(path);
        }
        else
        {
            m_dbUserCfg.Open(path);
            string createTable;
            createTable = "CREATE TABLE \"LastLogin\" (\"LastLoginServer\"  TEXT NOT NULL,\"LastLoginGUID\"  TEXT,\"LastSelectServer\"  INTEGER NOT NULL DEFAULT 0,PRIMARY KEY (\"LastLoginServer\" ASC));";
            CreateTable(m_dbUserCfg, createTable) ;
            createTable = "CREATE TABLE \"Config\" (\"Guid_IP\"  TEXT NOT NULL,\"Name\"  TEXT,\"Password\"  TEXT,\"Resolution\"  TEXT,\"BackgroundMusicVolume\"  REAL,\"SliderH\"  REAL,\"SliderV\"  REAL,\"IsDoubleTouch\"  INTEGER,PRIMARY KEY (\"Guid_IP\"));";
            CreateTable(m_dbUserCfg, createTable);
            createTable = "CREATE TABLE \"Mail\" (\"MailID\"  INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,\"Guid_IP\"  TEXT,\"MsgType\"  TEXT,\"Sender\"  TEXT,\"SendDate\"  TEXT,\"Message\"  TEXT,\"IsRead\"  INTEGER);";
            CreateTable(m_dbUserCfg, createTable);
            createTable = "CREATE TABLE \"MailAttachment\" (\"AttachmentID\"  INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,\"MailID\"  INTEGER,\"AttachmentType\"  TEXT,\"AmmoName\"  TEXT,\"Desc\"  TEXT,\"Count\"  INTEGER);";
            CreateTable(m_dbUserCfg, createTable);
        }
    }

    private void CreateTable(SQLiteDB _db, string _createTable)
    {
        SQLiteQuery query = new SQLiteQuery(_db, _createTable);
        query.Step();
        query.Release();
    }

    private SQLiteQuery Query(SQLiteDB _db, string _query)
    {
        SQLiteQuery query = new SQLiteQuery(_db, _query);
        // Returns the query only after it has stepped to a row. When there is no row it returns
        // null, and that query object is not released here.
        if(query.Step())
        {
            return query;
        }
        return null;
    }

    private int GetLastSelectServer()
    {
        int result = 0;
        string query = "SELECT * FROM LastLogin";
        SQLiteQuery queryResult = Query(m_dbUserCfg, query);
        if(queryResult==null)
            return 0;
        // Reads the first row of LastLogin only. When the table is empty the method returns 0.
        result = queryResult.GetInteger("LastSelectServer");
        return result;
    }

    private void SetLastSelectServer(int _severIdx)
    {
        string request = "UPDATE LastLogin SET LastSelectServer = " + _severIdx.ToString(); 
    }
}
