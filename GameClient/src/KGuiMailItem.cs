using UnityEngine;

public class KGuiMailItem : MonoBehaviour
{
    public KGuiMailPanel m_guiMailPanel;

    public int m_posIdx;

    public UISprite m_mailIcon;

    public UILabel m_mailSenderLabel;
    public UILabel m_mailSendTimeLabel;
    public UILabel m_mailTitleLabel;

    public UISprite[] m_bkList;

    public string m_normalBKName;
    public string m_highlightBKName;

    public bool m_isClick;

    public KDBMsg m_dbMsg;

    public GameObject[] m_btnGOGrp;

    public void HighLightBK()
    {
        for (int i = 0; i != m_bkList.Length; i++)
        {
            m_bkList[i].spriteName = m_highlightBKName;
        }
    }

    public void ResetBK()
    {
        // A clicked item keeps its highlight when hovering ends.
        if (m_isClick)
            return;
        for (int i = 0; i != m_bkList.Length; i++)
        {
            m_bkList[i].spriteName = m_normalBKName;
        }
    }

    public void OnClickMailItem()
    {
        m_isClick = true;
        // Marking read changes the stored message; the icon updates only on the next OnBindMail.
        m_dbMsg.m_isRead = true;
        m_guiMailPanel.OnClickMailItem(m_posIdx);
    }

    public void OnDelMailItem()
    {
        m_isClick = false;
        m_guiMailPanel.OnDelMailItem(m_posIdx);
    }

    public void OnBindMail(KDBMsg _dbMsg)
    {
        // Binding re-enables the buttons that ShowEmptyMailItem hides, and resets the background
        // but not m_isClick.
        for (int i = 0; i != m_btnGOGrp.Length; i++)
            m_btnGOGrp[i].SetActive(true);

        m_dbMsg = _dbMsg;
        m_mailSenderLabel.text = _dbMsg.m_sender;
        m_mailSendTimeLabel.text = _dbMsg.m_sendDate;
        m_mailTitleLabel.text = _dbMsg.m_message;
        m_mailIcon.enabled = true;

        if (_dbMsg.m_isRead)
            m_mailIcon.spriteName = "mail";
        else
            m_mailIcon.spriteName = "mail1";

        for (int i = 0; i != m_bkList.Length; i++)
            m_bkList[i].spriteName = m_normalBKName;
    }

    public void ShowEmptyMailItem()
    {
        m_isClick = false;

        m_mailIcon.enabled = false;
        m_mailSenderLabel.text = string.Empty;
        m_mailSendTimeLabel.text = string.Empty;
        m_mailTitleLabel.text = string.Empty;

        for (int i = 0; i != m_btnGOGrp.Length; i++)
            m_btnGOGrp[i].SetActive(false);

        for (int i = 0; i != m_bkList.Length; i++)
            m_bkList[i].spriteName = m_normalBKName;
    }
}
