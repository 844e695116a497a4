using UnityEngine;

public class KDBTechnology
{
    public enum EResearchState
    {
        eUnResearch = 0,
        eResearching = 1,
        eAlreadyResearch = 2
    }
    public string m_techID;
    public string m_techTypeID;
    public string m_techName;
    public EResearchState m_eResearchState;
    public int m_requireLevel;
    public int m_costOre;
    public int m_costPower;
    public int m_costTime;
    public float m_bonusArmor;
    public float m_bonusSpeed;
    public float m_bonusReloadSpeed;
    public float m_bonusHitRate;
    public float m_bonusDetectRange;
    /// <summary>
    /// Mount fields are ints, not bools; how they are read is outside this class.
    /// </summary>
    public int m_mountLaserSightCpt;
    public int m_mountLaserInterceptor;
    public int m_mountPlasmaStealthCpt;
    public string[] m_applicableUnitList;

    /// <summary>
    /// Exact, case-sensitive match against the list; throws if m_applicableUnitList is null.
    /// </summary>
    public bool CanMatchUnit( string _unitID )
    {
        for( int i = 0; i != m_applicableUnitList.Length; ++i )
        {
            if( m_applicableUnitList[i] == _unitID )
                return true;
        }
        return false;
    }
}
