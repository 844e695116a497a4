using UnityEngine;

/// <summary>
/// Create an AI and wait for him for dead, once this clock is done, launch the next step
/// </summary>
public class KTutorialCreateEnemy : MonoBehaviour 
{
    public string m_unitName;
    private KPlayerInfo m_pi;
    private KUnit m_unit;

    public float m_maxHealth = 100f;
    public float m_detectRange = 50f;

    public string m_tutorialChannel;
    public string m_nextStepName;

    // Use this for initialization
    void Start() 
    {
        // Faction 1 is the enemy side in the tutorial.
        m_pi =  KGameManager.Get().m_combatState.CreateAIPlayerInfo(1);
        m_unit = KGameManager.Get().m_combatState.CreateAIUnit(m_pi, m_unitName);

        // Disable the money modification
        m_pi.m_canBuyUnit = false;

        m_unit.m_healthCpt.m_curHealth = m_maxHealth;
        m_unit.m_healthCpt.m_maxHealth = m_maxHealth;

        // Health and detect range come from the inspector, so each step can tune the enemy.
        m_unit.m_detectCpt.ChangeDetectRange(m_detectRange);
    }
	
	// Update is called once per frame
	void Update () 
    {
        // The message is sent once, when the unit starts its countdown; the component then
        // disables itself.
        if (m_unit != null && m_unit.m_eUnitState == KUnit.EUnitState.eCountdownDestory)
        {
            // Next
            KMsg1 mNextTutorialStep = new KMsg1("ShowTutorial", m_nextStepName);
            mNextTutorialStep.Emit(m_tutorialChannel, true);
            enabled = false;
        }
	}
}
