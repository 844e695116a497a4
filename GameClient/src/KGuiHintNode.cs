using UnityEngine;

/// <summary>
/// One hint inside a step. Enabling it applies its begin actions, and disabling it applies its end
/// actions. It moves on to the next object or step either after its timer or when its message
/// arrives.
/// </summary>
public class KGuiHintNode : MonoBehaviour
{
    public enum EStyle
    {
        eBaseOnTimer,
        eBaseOnClick,
    }

    public KGuiTutorialPanel m_gtp;

    public GameObject m_nextGO;
    public string m_nextStepName;

    public string[] m_beginSendMsg;

    public GameObject[] m_beginActGOList;

    public GameObject[] m_beginDeactGOList;

    public string[] m_endSendMsg;

    public GameObject[] m_endActGOList;

    public GameObject[] m_endDeactGOList;

    public UIButton[] m_actBtnList;
    public UIButton[] m_deactBtnList;

    public UIImageButton[] m_actImgBtnList;
    public UIImageButton[] m_deactImgBtnList;

    public EStyle m_eStyle;
    public UIButton m_watchBtn;
    public UIImageButton m_watchImgBtn;

    public KGuiEvent m_msgEvent;

    public string m_msg;
    KMsgHandler0 m_msgOnClick;

    //by timer
    public KTimer m_updateTimer = new KTimer(1);

    void Start()
    {
        m_msgOnClick = new KMsgHandler0(OnClick);
        // Subscribes once in Start, so m_msg must already be set before the first frame and is not
        // read again later.
        m_msgOnClick.SubscribeMsg(m_msg);
    }

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgOnClick);
    }

    /// <summary>
    /// Every list must be assigned, even if empty, because a null array throws here.
    /// </summary>
    void OnEnable()
    {
        for (int index = 0; index != m_beginSendMsg.Length; ++index)
        {
            KMsg msg = new KMsg(m_beginSendMsg[index]);
            msg.Emit();
        }

        for (int index = 0; index != m_beginActGOList.Length; ++index)
        {
            m_beginActGOList[index].SetActive(true);
        }

        for (int index = 0; index != m_beginDeactGOList.Length; ++index)
        {
            m_beginDeactGOList[index].SetActive(false);
        }

        for (int index = 0; index != m_actBtnList.Length; ++index)
        {
            m_actBtnList[index].isEnabled = true;
            // Buttons it enables are dropped from the panel's registry, so the panel will not
            // re-enable them on its own later; the buttons it disables are added to the registry.
            m_gtp.UnRegisterButton(m_actBtnList[index]);
        }

        for (int index = 0; index != m_deactBtnList.Length; ++index)
        {
            m_deactBtnList[index].isEnabled = false;
            m_gtp.RegisterButton(m_deactBtnList[index]);
        }

        for (int index = 0; index != m_actImgBtnList.Length; ++index)
        {
            m_actImgBtnList[index].isEnabled = true;
            m_gtp.UnRegisterImageButton(m_actImgBtnList[index]);
        }

        for (int index = 0; index != m_deactImgBtnList.Length; ++index)
        {
            m_deactImgBtnList[index].isEnabled = false;
            m_gtp.RegisterImageButton(m_deactImgBtnList[index]);
        }

        // In click mode a KGuiEvent is added to the watched button so that clicking it emits
        // m_msg, which leads to OnClick. If both buttons are set, only the second event is kept in
        // m_msgEvent.
        if (m_eStyle == EStyle.eBaseOnClick) {
            if (m_watchBtn != null) {
                m_msgEvent = m_watchBtn.gameObject.AddComponent<KGuiEvent>();
                m_msgEvent.m_msgOnClick = m_msg;
            }

            if (m_watchImgBtn != null) {
                m_msgEvent = m_watchImgBtn.gameObject.AddComponent<KGuiEvent>();
                m_msgEvent.m_msgOnClick = m_msg;
            }
        }
    }

    void OnDisable()
    {
        for (int index = 0; index != m_endSendMsg.Length; ++index)
        {
            KMsg msg = new KMsg(m_endSendMsg[index]);
            msg.Emit();
        }

        for (int index = 0; index != m_endActGOList.Length; ++index)
        {
            m_endActGOList[index].SetActive(true);
        }

        for (int index = 0; index != m_endDeactGOList.Length; ++index)
        {
            m_endDeactGOList[index].SetActive(false);
        }

        // Removes the added event so that enabling the hint again does not stack several handlers
        // on the same button.
        if (m_eStyle == EStyle.eBaseOnClick) {
            if (m_msgEvent != null) {
                Destroy(m_msgEvent);
            }

        }

    }

    void Update()
    {
        switch (m_eStyle)
        {
            case EStyle.eBaseOnTimer:
                {
                    if (m_updateTimer.Update())
                    {
                        // Deactivates itself before moving on, so that the timer does not fire a
                        // second time.
                        gameObject.SetActive(false);
                        if (m_nextGO != null)
                        {
                            m_nextGO.SetActive(true);
                        }
                        // A null or empty name means only m_nextGO continues the chain.
                        if (m_nextStepName != null && m_nextStepName != string.Empty)
                        {
                            m_gtp.ShowTutorial(m_nextStepName);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Runs for every emit of m_msg, even from other senders.
    /// </summary>
    void OnClick()
    {
        gameObject.SetActive(false);
        if (m_nextGO != null) {
            m_nextGO.SetActive(true);
        }
        if (m_nextStepName != null && m_nextStepName != string.Empty) {
            m_gtp.ShowTutorial(m_nextStepName);
        }
    }
}
