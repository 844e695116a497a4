using UnityEngine;

public class KTutorialCheckCapture : MonoBehaviour
{
    public KTimer m_captureTimer;

    bool m_beginCapture;

    public string m_tutorialChannel;
    public string m_enterStepName;
    public string m_leaveStepName;
    public string m_captureStepName;
    
    void Update()
    {
        if (m_beginCapture)
        {
            // The player has to stay inside the trigger until the timer fires. Leaving it resets
            // the timer in OnTriggerExit.
            if (m_captureTimer.Update())
            {
                m_beginCapture = false;
                if (m_captureStepName != string.Empty)
                {
                    KMsg msg = new KMsg1("ShowTutorial", m_captureStepName);
                    msg.Emit(m_tutorialChannel);
                    gameObject.SetActive(false);
                }
            }
        }
    }
    
    protected void OnTriggerEnter(Collider _otherCollider)
    {
        KUnitCollider hitInfo = _otherCollider.GetComponent<KUnitCollider>();
        // Only the local player's own unit counts.
        if (hitInfo == null || hitInfo.m_unit != KGameManager.Get().m_combatState.m_localPI.m_unit) {
            return;
        }

        if (m_enterStepName != string.Empty)
        {
            KMsg msg = new KMsg1("ShowTutorial", m_enterStepName);
            msg.Emit(m_tutorialChannel);
        }
        m_beginCapture = true;
    }

    protected void OnTriggerExit(Collider _otherCollider)
    {
        KUnitCollider hitInfo = _otherCollider.GetComponent<KUnitCollider>();
        if (hitInfo == null || hitInfo.m_unit != KGameManager.Get().m_combatState.m_localPI.m_unit) {
            return;
        }

        if (m_leaveStepName != string.Empty)
        {
            KMsg msg = new KMsg1("ShowTutorial", m_leaveStepName);
            msg.Emit(m_tutorialChannel);
        }

        m_beginCapture = false;
        m_captureTimer.Reset();
    }
}
