using UnityEngine;

public class KTutorialCheckBuildingState : MonoBehaviour
{
    public string m_buildingName;
    public string m_researchTech;
    public KGuiTutorialPanel m_gtp;
    public GameObject m_nextGO;

    public string m_jumpNextStep;

    void Start()
    {
        // A building that is not idle jumps ahead. An idle one continues, unless a research tech
        // is set and that tech is not being researched right now.
        if (KGameManager.Get().m_dbUserInfo.GetBuilding(m_buildingName).m_eState != KDBBuilding.EState.eIdle)
        {
            m_gtp.ShowTutorial(m_jumpNextStep);
        }
        else {
            if (m_researchTech == string.Empty) {
                m_nextGO.SetActive(true);
            }
            else {
                KDBTechnology tech = KGameManager.Get().m_dbUserInfo.GetTechnology(m_researchTech);
                if (tech.m_eResearchState == KDBTechnology.EResearchState.eResearching) {
                    m_nextGO.SetActive(true);
                }
                else {
                    m_gtp.ShowTutorial(m_jumpNextStep);
                }
            }
        }

        gameObject.SetActive(false);
    }
}
