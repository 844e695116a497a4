using UnityEngine;

public class KTutorialModifyHealth : MonoBehaviour 
{
    public int m_health;

	// Update is called once per frame
	void Update () 
    {
        // Max health is set before current health, and both are forced to m_health every frame, so
        // the unit cannot lose health here.
        KUnit mUnit = KGameManager.Get().m_combatState.m_localPI.m_unit;

        if (mUnit != null)
        {
            mUnit.m_healthCpt.m_maxHealth = m_health;
            mUnit.m_healthCpt.m_curHealth = m_health;
        }
    }
}
