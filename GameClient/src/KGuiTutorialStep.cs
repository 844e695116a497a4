using UnityEngine;

public class KGuiTutorialStep : MonoBehaviour
{
    public KGuiTutorialPanel m_gtp;

    public KDBUserInfo.ETutorial m_eFinishTutorial = KDBUserInfo.ETutorial.eNone;

    public string[] m_beginSendMsg;

    public UIButton[] m_beginDisableGuiBtn;
    public UIImageButton[] m_beginDisableImgGuiBtn;
    public UIButton[] m_beginEnableGuiBtn;
    public UIImageButton[] m_beginEnableImgGuiBtn;
    public GameObject[] m_beginActGOList;

    public KMsg0Item[] m_beginMsg0ItemList;
    public KMsg1Item[] m_beginMsg1ItemList;

    public KMsg0Item[] m_endMsg0ItemList;
    public KMsg1Item[] m_endMsg1ItemList;

    public GameObject[] m_endDeactGOList;

    public string[] m_endSendMsg;

    /// <summary>
    /// Every array must be assigned, even if empty. The disable lists run before the enable lists,
    /// so a button placed in both ends up enabled.
    /// </summary>
    public void OnStartTutorial()
    {
        for (int index = 0; index != m_beginSendMsg.Length; ++index)
        {
            KMsg msg = new KMsg(m_beginSendMsg[index]);
            msg.Emit();
        }

        for (int index = 0; index != m_beginDisableGuiBtn.Length; ++index)
        {
            m_beginDisableGuiBtn[index].isEnabled = false;
            m_gtp.RegisterButton(m_beginDisableGuiBtn[index]);
        }

        for (int index = 0; index != m_beginDisableImgGuiBtn.Length; ++index)
        {
            m_beginDisableImgGuiBtn[index].isEnabled = false;
            m_gtp.RegisterImageButton(m_beginDisableImgGuiBtn[index]);
        }

        for (int index = 0; index != m_beginEnableGuiBtn.Length; ++index)
        {
            m_beginEnableGuiBtn[index].isEnabled = true;
            m_gtp.UnRegisterButton(m_beginEnableGuiBtn[index]);
        }

        for (int index = 0; index != m_beginEnableImgGuiBtn.Length; ++index)
        {
            m_beginEnableImgGuiBtn[index].isEnabled = true;
            m_gtp.UnRegisterImageButton(m_beginEnableImgGuiBtn[index]);
        }

        for (int index = 0; index != m_beginActGOList.Length; ++index)
        {
            m_beginActGOList[index].SetActive(true);
        }

        for (int index = 0; index != m_beginMsg0ItemList.Length; ++index)
        {
            m_beginMsg0ItemList[index].SendMsg();
        }

        for (int index = 0; index != m_beginMsg1ItemList.Length; ++index)
        {
            m_beginMsg1ItemList[index].SendMsg();
        }
    }

    public void OnEndTutorial()
    {
        // The finish flag is recorded when the step ends rather than when it starts.
        if (m_eFinishTutorial != KDBUserInfo.ETutorial.eNone) {
            KGameManager.Get().m_dbUserInfo.FinishTutorial(m_eFinishTutorial);
        }
        for (int index = 0; index != m_endDeactGOList.Length; ++index)
        {
            m_endDeactGOList[index].SetActive(false);
        }

        for (int index = 0; index != m_endMsg0ItemList.Length; ++index)
        {
            m_endMsg0ItemList[index].SendMsg();
        }

        for (int index = 0; index != m_endMsg1ItemList.Length; ++index)
        {
            m_endMsg1ItemList[index].SendMsg();
        }

        for (int index = 0; index != m_endSendMsg.Length; ++index)
        {
            KMsg msg = new KMsg(m_endSendMsg[index]);
            msg.Emit();
        }
    }
}
