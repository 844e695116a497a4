using UnityEngine;

public class KTutorialCheckUnitMove : MonoBehaviour
{
    public string m_tutorialChannel;
    public string m_nextStepName;

    protected void OnTriggerEnter(Collider _otherCollider)
    {
        KUnitCollider hitInfo = _otherCollider.GetComponent<KUnitCollider>();
        if (hitInfo == null || hitInfo.m_unit != KGameManager.Get().m_combatState.m_localPI.m_unit) {
            return;
        }

        // Fires on every entry by the local unit.
        KMsg msg = new KMsg1("ShowTutorial", m_nextStepName);
        msg.Emit(m_tutorialChannel);
    }
}
