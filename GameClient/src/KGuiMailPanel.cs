using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mail list panel. Mail is shown newest first, one page at a time. Attachments are claimed one at
/// a time through network calls, and each reply comes back as a message.
/// </summary>
public class KGuiMailPanel : MonoBehaviour
{
    public int m_curSelMailItemIdx = -1;

    public KGuiMailItem[] m_guiMailItemList;

    public UILabel m_mailSenderLabel;
    public UILabel m_mailContentLabel;


    public int m_maxItemPerPage = 8;
    public int m_curPageIdx = 0;
    public GameObject m_prePageGO;
    public GameObject m_nextPageGO;
    public UILabel m_curPageLabel;
    public UILabel m_totalPageLabel;

    public KGuiAttachment[] m_guiAttachmentList;

    public GameObject m_btnExtractAttachment;

    public HUDText m_hudText;
    public Color m_textClr;

    private KMsgHandler0 m_msgOnExtractAttachment;
    private KMsgHandler1<bool> m_msgAddOreOrCoinsInvoke;
    private KMsgHandler1<bool> m_msgAddAmmoInvoke;
    private KMsgHandler1<bool> m_msgAddExp2Invoke;

	/// <summary>
	/// Each item gets a back-reference and its slot index, and it passes that index to
	/// OnClickMailItem when clicked.
	/// </summary>
	void Awake ()
    {
        for (int i = 0; i != m_guiMailItemList.Length; ++i)
        {
            m_guiMailItemList[i].m_guiMailPanel = this;
            m_guiMailItemList[i].m_posIdx = i;
        }
        // Each handler is kept in a field so that OnDestroy can unsubscribe the same instance.
        m_msgOnExtractAttachment = new KMsgHandler0(OnExtractAttachment);
        m_msgOnExtractAttachment.SubscribeMsg("OnExtractAttachment", -1);

        m_msgAddOreOrCoinsInvoke = new KMsgHandler1<bool>(AddOreOrCoinsInvoke);
        m_msgAddOreOrCoinsInvoke.SubscribeMsg("AddOreOrCoinsInvoke", -1);
        m_msgAddAmmoInvoke = new KMsgHandler1<bool>(AddAmmoInvoke);
        m_msgAddAmmoInvoke.SubscribeMsg("AddAmmoInvoke", -1);
        m_msgAddExp2Invoke = new KMsgHandler1<bool>(AddExp2Invoke);
        m_msgAddExp2Invoke.SubscribeMsg("AddExp2Invoke", -1);
	}

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgOnExtractAttachment);
        KMessageManager.UnSubscribeMsg(m_msgAddOreOrCoinsInvoke);
        KMessageManager.UnSubscribeMsg(m_msgAddAmmoInvoke);
        KMessageManager.UnSubscribeMsg(m_msgAddExp2Invoke);
    }

    public void OnClickMailItem(int _posIdx)
    {
        // Only a different, previously selected slot is reset. Clicking the same item again keeps
        // it highlighted.
        if (m_curSelMailItemIdx != -1 && m_curSelMailItemIdx != _posIdx)
        {
            m_guiMailItemList[m_curSelMailItemIdx].m_isClick = false;
            m_guiMailItemList[m_curSelMailItemIdx].ResetBK();
        }
        m_curSelMailItemIdx = _posIdx;
        m_mailContentLabel.text = m_guiMailItemList[_posIdx].m_mailTitleLabel.text;
        m_guiMailItemList[_posIdx].m_mailIcon.spriteName = "mail";
    
        UpdateAttachmentUI();
    }

    /// <summary>
    /// Requires m_curSelMailItemIdx to point at a bound item. At most 3 attachment slots are shown,
    /// and any unused slots are hidden. m_guiAttachmentList must hold at least 3 entries.
    /// </summary>
    private void UpdateAttachmentUI()
    {
        KDBMsg dbMsg = m_guiMailItemList[m_curSelMailItemIdx].m_dbMsg;
        if (dbMsg.m_dbAttachmentList.Count == 0)
        {
            for (int i = 0; i != m_guiAttachmentList.Length; ++i)
            {
                m_guiAttachmentList[i].gameObject.SetActive(false);
            }
            m_btnExtractAttachment.SetActive(false);
        }
        else
        {
            int cnt = 0;
            for (; cnt != dbMsg.m_dbAttachmentList.Count; ++cnt)
            {
                if (cnt == 3)
                {
                    break;
                }
                m_guiAttachmentList[cnt].gameObject.SetActive(true);
                m_guiAttachmentList[cnt].BindDBAttachment(dbMsg.m_dbAttachmentList[cnt]);
            }
            for (; cnt != 3; ++cnt)
            {
                m_guiAttachmentList[cnt].gameObject.SetActive(false);
            }
            m_btnExtractAttachment.SetActive(true);
        }
    }

    /// <summary>
    /// Removes the mail from the user's data list and then redraws from the first page.
    /// </summary>
    public void OnDelMailItem(int _posIdx)
    {
        List<KDBMsg> dbMsgList = KGameManager.Get().m_dbUserInfo.m_dbMsgList;
        dbMsgList.Remove(m_guiMailItemList[_posIdx].m_dbMsg);

        m_curPageIdx = 0;
        m_mailContentLabel.text = string.Empty;
        UpdateUI();
    }

    public void OnMoveToNextPage()
    {
        ++m_curPageIdx;
        UpdateUI(m_curPageIdx);
    }

    public void OnMoveToPrePage()
    {
        --m_curPageIdx;
        UpdateUI(m_curPageIdx);
    }

    /// <summary>
    /// Attachments and the extract button stay hidden until a mail is selected.
    /// </summary>
    private void ClearContent()
    {
        m_mailContentLabel.text = string.Empty;
        for (int i = 0; i != m_guiAttachmentList.Length; ++i)
        {
            m_guiAttachmentList[i].gameObject.SetActive(false);
        }
        m_btnExtractAttachment.SetActive(false);
    }

    /// <summary>
    /// _pageIdx picks the mail to bind, while the labels and arrow clamping use m_curPageIdx.
    /// Callers keep the two equal.
    /// </summary>
    public void UpdateUI(int _pageIdx = 0)
    {
        ClearContent();

        List<KDBMsg> dbMsgList = KGameManager.Get().m_dbUserInfo.m_dbMsgList;
        if (dbMsgList.Count == 0)
        {
            m_curPageLabel.text = "0";
        }
        else
        {
            m_curPageLabel.text = (m_curPageIdx + 1).ToString();
        }

        // This is ceiling division. For example, 17 mails at 8 per page gives 2 full pages plus a
        // remainder, so 3 pages.
        int totalPage = dbMsgList.Count / m_maxItemPerPage;
        int mod = dbMsgList.Count % m_maxItemPerPage;
        if (mod == 0)
        {
            m_totalPageLabel.text = totalPage.ToString();
        }
        else
        {
            m_totalPageLabel.text = (totalPage + 1).ToString();
        }

        int mod2 = dbMsgList.Count % m_maxItemPerPage;
        if (mod2 != 0)
        {
            ++totalPage;
        }
        // With no mail, lastPageIdx is -1, so both page arrows end up hidden.
        int lastPageIdx = totalPage - 1;

        m_prePageGO.SetActive(true);
        m_nextPageGO.SetActive(true);
        if (m_curPageIdx <= 0)
        {
            m_curPageIdx = 0;
            m_prePageGO.SetActive(false);
        }
        if (m_curPageIdx >= lastPageIdx)
        {
            m_curPageIdx = lastPageIdx;
            m_nextPageGO.SetActive(false);

        }
        #region Show Mail Item
        if (dbMsgList.Count == 0)
        {
            for (int i = 0; i != m_maxItemPerPage; ++i)
            {
                m_guiMailItemList[i].ShowEmptyMailItem();
            }
        }
        else
        {
            // The list is read from its end, so the newest mail comes first. For example, 10 mails
            // on page 1 starts at index 1 and binds indices 1 and 0. The other 6 slots are shown
            // empty.
            int startDataIdx = dbMsgList.Count - 1 - _pageIdx * m_maxItemPerPage;
            int cnt = 0;
            for (; cnt != m_maxItemPerPage; ++cnt)
            {
                int dataIdx = startDataIdx - cnt;
                // The index ran past the oldest mail, so the rest of the page is filled with empty
                // items.
                if (dataIdx == -1)
                {
                    break;
                }
                m_guiMailItemList[cnt].OnBindMail(dbMsgList[dataIdx]);
            }

            for (; cnt != m_maxItemPerPage; ++cnt)
            {
                m_guiMailItemList[cnt].ShowEmptyMailItem();
            }
        }
        #endregion
    }

    /// <summary>
    /// Only the first attachment is sent. Each reply handler removes it and calls this method again
    /// until the list is empty, so the busy indicator stays up for the whole chain.
    /// </summary>
    private void OnExtractAttachment()
    {
        KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);

        KDBAttachment dbAttachment = m_guiMailItemList[m_curSelMailItemIdx].m_dbMsg.m_dbAttachmentList[0];
        if (dbAttachment.m_attachmentType == "ore")
        {
            GameClient.NetworkHelper.AddOreOrCoins(dbAttachment.m_count, 0);
        }
        else if (dbAttachment.m_attachmentType == "gold")
        {
            GameClient.NetworkHelper.AddOreOrCoins(0, dbAttachment.m_count);
        }
        else if (dbAttachment.m_attachmentType == "ammo")
        {
            GameClient.NetworkHelper.AddAmmo(dbAttachment.m_count, KGameManager.Get().m_dbUserInfo.GetAmmo(dbAttachment.m_ammoName).m_ammoID);
        }
        else if (dbAttachment.m_attachmentType == "exp2")
        {
            GameClient.NetworkHelper.AddDouble(dbAttachment.m_count);
        }
        else if (dbAttachment.m_attachmentType == "spCard")
        {

        }

    }

    public void AddOreOrCoinsInvoke(bool _isOK)
    {
        // A reply that arrives while the panel is inactive is dropped, and its attachment stays in
        // the list.
        if (!gameObject.activeSelf)
        {
            //ignore it;
            return;
        }

        KDBUserInfo dbUserInfo = KGameManager.Get().m_dbUserInfo;
        KHintService hintService = KGameManager.Get().m_hintService;
        if (_isOK)
        {
            // Index 0 is the attachment the server just acknowledged. It is applied locally before
            // it is removed.
            KDBMsg dbMsg = m_guiMailItemList[m_curSelMailItemIdx].m_dbMsg;
            KDBAttachment dbAttachment = dbMsg.m_dbAttachmentList[0];
            if (dbAttachment.m_attachmentType == "ore")
            {
                dbUserInfo.ModifyOre(dbAttachment.m_count);

                string desc = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Present) + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_Ore) + ":  " + dbAttachment.m_count;
                m_hudText.Add(desc, m_textClr, 1f);
            }
            if (dbAttachment.m_attachmentType == "gold")
            {
                dbUserInfo.ModifyGold(dbAttachment.m_count);

                string desc = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Present) + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_Gold) + ":  " + dbAttachment.m_count;
                m_hudText.Add(desc, m_textClr, 1f);
            }
            dbMsg.m_dbAttachmentList.Remove(dbAttachment);
            if (dbMsg.m_dbAttachmentList.Count == 0)
            {
                hintService.ShowBusy(false);
            }
            else
            {
                // More attachments remain, so the next one is requested with the busy indicator
                // still shown.
                OnExtractAttachment();
            }
        }
        else
        {
            // On failure the attachment is kept, so extracting again retries it.
            hintService.ShowBusy(false);
            hintService.AddStackGameObject(gameObject);
            hintService.ShowError("AddOreOrCoinsInvoke() - failed!!!");
        }

        // Runs on both success and failure, so the slots match what is left in the list.
        UpdateAttachmentUI();
    }

    public void AddAmmoInvoke(bool _isOK)
    {
        if (!gameObject.activeSelf)
        {
            //ignore it;
            return;
        }
        KDBUserInfo dbUserInfo = KGameManager.Get().m_dbUserInfo;
        KHintService hintService = KGameManager.Get().m_hintService;
        if (_isOK)
        {
            KDBMsg dbMsg = m_guiMailItemList[m_curSelMailItemIdx].m_dbMsg;
            KDBAttachment dbAttachment = dbMsg.m_dbAttachmentList[0];
            KDBAmmo dbAmmo = dbUserInfo.GetAmmo(dbAttachment.m_ammoName);
            // The ammo entry is looked up by name, the same way OnExtractAttachment resolved its
            // ID for the request.
            dbAmmo.m_quantity += dbAttachment.m_count;

            string desc = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Present) + KLocalizeManager.GetLocalizeAmmoText(dbAttachment.m_ammoName) + ":  " + dbAttachment.m_count;
            m_hudText.Add(desc, m_textClr, 1f);

            dbMsg.m_dbAttachmentList.Remove(dbAttachment);
            if (dbMsg.m_dbAttachmentList.Count == 0)
            {
                hintService.ShowBusy(false);
            }
            else
            {
                OnExtractAttachment();
            }
        }
        else
        {
            hintService.ShowBusy(false);
            hintService.AddStackGameObject(gameObject);
            hintService.ShowError("AddAmmoInvoke() - failed!!!");
        }
        UpdateAttachmentUI();
    }

    public void AddExp2Invoke(bool _isOK)
    {
        if (!gameObject.activeSelf)
        {
            //ignore it;
            return;
        }
        KDBUserInfo dbUserInfo = KGameManager.Get().m_dbUserInfo;
        KHintService hintService = KGameManager.Get().m_hintService;
        if (_isOK)
        {
            KDBMsg dbMsg = m_guiMailItemList[m_curSelMailItemIdx].m_dbMsg;
            KDBAttachment dbAttachment = dbMsg.m_dbAttachmentList[0];
            dbUserInfo.m_exp2Num += dbAttachment.m_count;

            string desc = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Present) + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_Exp2) + ":  " + dbAttachment.m_count;
            m_hudText.Add(desc, m_textClr, 1f);

            dbMsg.m_dbAttachmentList.Remove(dbAttachment);
            if (dbMsg.m_dbAttachmentList.Count == 0)
            {
                hintService.ShowBusy(false);
            }
            else
            {
                OnExtractAttachment();
            }
        }
        else
        {
            hintService.ShowBusy(false);
            hintService.AddStackGameObject(gameObject);
            hintService.ShowError("AddExp2Invoke() - failed!!!");
        }
        UpdateAttachmentUI();
    }
}
