using UnityEngine;

public class KTutorialWaitForMsg : MonoBehaviour 
{
    public string m_listenMsg;

    /// <summary>
    /// Whatever this object available, meanless to block this wait for logic
    /// </summary>
    KMsgHandler0 m_msgWaitFor;

    /// <summary>
    /// Deactivated at once when the message arrives; the step itself starts after the timer.
    /// </summary>
    public GameObject m_deactGO;

    public string m_tutorialChannel;
    public string m_enterStepName;

    public bool m_shouldLaunch;
    public KTimer m_delayLaunchTimer = new KTimer(1.0f);

    void Awake()
    {
        m_msgWaitFor = new KMsgHandler0(WaitForMsg);
        // The message name must be set before Awake, since it is read only here.
        m_msgWaitFor.SubscribeMsg(m_listenMsg, -1);
    }

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgWaitFor);
    }

    void WaitForMsg()
    {
        if (m_deactGO != null)
        {
            m_deactGO.SetActive(false);
        }

        m_shouldLaunch = true;
    }

    void Update()
    {
        if (m_shouldLaunch)
        {
            // Starts the next step about one second after the message, then stops until the
            // message comes again.
            if (m_delayLaunchTimer.Update())
            {
                KMsg1 mCallTutorialStep = new KMsg1("ShowTutorial", m_enterStepName);
                mCallTutorialStep.Emit(m_tutorialChannel, true);

                m_shouldLaunch = false;
            }
        }
    }
}
