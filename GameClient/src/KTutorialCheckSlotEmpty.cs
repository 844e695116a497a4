using UnityEngine;

public class KTutorialCheckSlotEmpty : MonoBehaviour
{
    public string m_unitName;
    public string m_requireTech;
    public KGuiTutorialPanel m_gtp;
    public GameObject m_nextGO;

    public string m_jumpNextStep;


    void Start()
    {
        KDBUnit unit = KGameManager.Get().m_dbUserInfo.GetUnitByName(m_unitName);
        // Only the first slot is checked. The step goes ahead only when that slot is empty and the
        // required tech is already researched.
        KDBTechnology unitSlot = unit.m_slots[0];
        KDBTechnology tech = KGameManager.Get().m_dbUserInfo.GetTechnology(m_requireTech);
        if (unitSlot == null && tech != null && tech.m_eResearchState == KDBTechnology.EResearchState.eAlreadyResearch) {
            m_nextGO.SetActive(true);
        }
        else {
            m_gtp.ShowTutorial(m_jumpNextStep);
        }

        gameObject.SetActive(false);
    }
}
