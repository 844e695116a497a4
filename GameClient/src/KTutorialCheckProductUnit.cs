using UnityEngine;

public class KTutorialCheckProductUnit : MonoBehaviour
{
    public string m_unitTypeName;
    public string m_tutorialChannel;
    public string m_nextStepName;

    void Update()
    {
        KUnit unit = KGameManager.Get().m_combatState.m_localPI.m_unit;
        // Keeps emitting every frame while it matches, because it never deactivates itself.
        if (unit != null && unit.m_prefabName == m_unitTypeName)
        {
            KMsg msg = new KMsg1("ShowTutorial", m_nextStepName);
            msg.Emit(m_tutorialChannel);
        }
    }
}
