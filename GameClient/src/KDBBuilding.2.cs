using System.Collections.Generic;

public class KDBLevel
{
    public int m_levelID;
    public int m_nextLevelID;
    public int m_levelIdx;
    public int m_efficiency;
    public int m_costOre;
    public int m_costPower;
    public int m_costTime;
    public int m_productTime;
};

public class KDBBuildingTemplate
{
    public enum EBuildingType
    {
         eCoreType       = 0,
        eResourceType   = 1,
        eResearchType   = 2,
        eProductionType = 3,
    };

    public string m_buildingTemplateID;
    public EBuildingType m_eBuildingType;
    public string m_buildingName;
    public int   m_startLevelIdx;
    public int   m_totalLevels;

    /// <summary>
    /// Keyed by level index, so GetStartLevel looks up m_startLevelIdx here.
    /// </summary>
    public Dictionary<int, KDBLevel> m_mapLevel = new Dictionary< int, KDBLevel>();

    /// <summary>
    /// Throws KeyNotFoundException when m_mapLevel has no entry keyed by m_startLevelIdx.
    /// </summary>
    public KDBLevel GetStartLevel()
    {
        return m_mapLevel[m_startLevelIdx];
    }

};
