using System.Collections.Generic;

public class KDBRank
{
    public string m_rankID;
    public int   m_rankLevel;
    public string m_nextRankID;
    public string m_rankName;
    public int   m_availableSlotNum;
    public int m_requireExp;
    public float m_bonusHitRate;
    public float m_bonusReloadSpeed;
    public float m_bonusDetectRange;
    public float m_bonusRepairSpd;
    public int m_bonusOre;
    /// <summary>
    /// Technologies unlocked on reaching this rank.
    /// </summary>
    public List<KDBTechnology> m_unlockTechList = new List<KDBTechnology>();
};
