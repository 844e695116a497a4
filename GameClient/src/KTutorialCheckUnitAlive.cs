using UnityEngine;

public class KTutorialCheckUnitAlive : MonoBehaviour
{
    public string m_tutorialChannel;
    public string m_nextStepName;

    void Update()
    {
        KUnit unit = KGameManager.Get().m_combatState.m_localPI.m_unit;
        // Emits every frame while the unit is counting down to destruction, and does not
        // deactivate itself.
        if (unit != null && unit.m_eUnitState == KUnit.EUnitState.eCountdownDestory)
        {
            KMsg msg = new KMsg1("ShowTutorial", m_nextStepName);
            msg.Emit(m_tutorialChannel);            
        }
    }
}
