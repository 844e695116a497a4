using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Friend list panel: one person item per friend, online friends first then offline, plus a chat
/// view for the selected friend and prompts to remove friends.
/// </summary>
public class KGuiRelationPanel : MonoBehaviour
{
    //注册消息
    public bool m_registerMsg = false;
    KMsgHandler1<bool> m_msgFindRequestFriendInvoke;
    KMsgHandler1<KGuiPersonItem> m_msgOnSelectPersonItem;
    KMsgHandler2<bool, bool> m_msgSendMessageToUserInvoke;
    KMsgHandler1<KDBPerson> m_msgUpdatePersonChatContent;
    KMsgHandler0 m_msgSendFriendChatContent;
    KMsgHandler1<KDBPerson> m_msgAddNewFriend;
    KMsgHandler0 m_msgShowOnlineRequestFriendInfo;
    KMsgHandler1<bool> m_msgRemoveFriendsInvoke;
    KMsgHandler1<KDBPerson> m_msgReceiveOnlineRemoveFriend;


	public KGuiRequestFriendPanel m_guiRequestFriendPanel;
	public GameObject m_uiAddFriendPanel;
	public GameObject m_uiRelationPanel;
	public GameObject m_chatPanel;
	public GameObject m_delFriendBtn;
	public KDBPerson m_curSelDBP = null;
	KDBPerson m_sendingDBP = null;
	public KGuiChatItem[] m_guiChatList;
	public UIInput m_friendChatInput;
	public UIScrollBar m_scrollBar;
	public List<KGuiPersonItem> m_guiPersonList = new List<KGuiPersonItem>();
	/// <summary>
	/// Refreshes the person items every 0.5 seconds so online and offline changes show without a
	/// rebuild.
	/// </summary>
	KTimer m_updateTimer = new KTimer(0.5f);
	public Color m_myChatClr;
	public Color m_friendChatClr;
	public Color m_textClr;
	/// <summary>
	/// person item member
	/// </summary>
	public GameObject m_personItemPrefab;
	public Transform m_parentTrans;
	public float m_offsetY;
    public GameObject m_recoveryUI;
    public UILabel m_onlineDescLabel;

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgFindRequestFriendInvoke);
        KMessageManager.UnSubscribeMsg(m_msgOnSelectPersonItem);
        KMessageManager.UnSubscribeMsg(m_msgSendMessageToUserInvoke);
        KMessageManager.UnSubscribeMsg(m_msgUpdatePersonChatContent);
        KMessageManager.UnSubscribeMsg(m_msgSendFriendChatContent);
        KMessageManager.UnSubscribeMsg(m_msgAddNewFriend);
        KMessageManager.UnSubscribeMsg(m_msgShowOnlineRequestFriendInfo);
        KMessageManager.UnSubscribeMsg(m_msgRemoveFriendsInvoke);
        KMessageManager.UnSubscribeMsg(m_msgReceiveOnlineRemoveFriend);
    }

	/// <summary>
	/// Rebuilds the friend list from scratch: old person items are destroyed, then one item is
	/// created per online and offline friend.
	/// </summary>
	public void InitRelationPanel()
	{
        if (!m_registerMsg)
        {
            m_msgFindRequestFriendInvoke = new KMsgHandler1<bool>(FindRequestFriendInvoke);
            m_msgFindRequestFriendInvoke.SubscribeMsg("FindRequestFriendInvoke");
            m_msgOnSelectPersonItem = new KMsgHandler1<KGuiPersonItem>(OnSelectPersonItem);
            m_msgOnSelectPersonItem.SubscribeMsg("OnSelectPersonItem");
            m_msgSendMessageToUserInvoke = new KMsgHandler2<bool, bool>(SendMessageToUserInvoke);
            m_msgSendMessageToUserInvoke.SubscribeMsg("SendMessageToUserInvoke");
            m_msgUpdatePersonChatContent = new KMsgHandler1<KDBPerson>(UpdatePersonChatContent);
            m_msgUpdatePersonChatContent.SubscribeMsg("UpdatePersonChatContent");
            m_msgSendFriendChatContent = new KMsgHandler0(SendFriendChatContent);
            m_msgSendFriendChatContent.SubscribeMsg("SendFriendChatContent");
            m_msgAddNewFriend = new KMsgHandler1<KDBPerson>(AddNewFriend);
            m_msgAddNewFriend.SubscribeMsg("AddNewFriend");
            m_msgShowOnlineRequestFriendInfo = new KMsgHandler0(ShowOnlineRequestFriendInfo);
            m_msgShowOnlineRequestFriendInfo.SubscribeMsg("ShowOnlineRequestFriendInfo");
            m_msgRemoveFriendsInvoke = new KMsgHandler1<bool>(RemoveFriendsInvoke);
            m_msgRemoveFriendsInvoke.SubscribeMsg("RemoveFriendsInvoke");
            m_msgReceiveOnlineRemoveFriend = new KMsgHandler1<KDBPerson>(ReceiveOnlineRemoveFriend);
            m_msgReceiveOnlineRemoveFriend.SubscribeMsg("ReceiveOnlineRemoveFriend");
            m_registerMsg = true;
        }

        for (int i = 0; i != m_guiPersonList.Count; i++)
        {
            Destroy(m_guiPersonList[i].gameObject);
        }

        m_guiPersonList.Clear();
		m_curSelDBP = null;
		m_delFriendBtn.SetActive (false);
		m_uiRelationPanel.SetActive (true);
		m_uiAddFriendPanel.SetActive (false);
		m_guiRequestFriendPanel.gameObject.SetActive (false);
		m_chatPanel.SetActive (false);

        // Item count is online plus offline friends; UpdatePersonListUI relies on the list being
        // exactly this long.
        int _personCnt = KGameManager.Get().m_dbUserInfo.m_dbOnlineFriendList.Count + KGameManager.Get().m_dbUserInfo.m_dbOfflineFriendList.Count;
        for (int i = 0; i != _personCnt; i++)
        {
            GameObject _personItem = (GameObject)GameObject.Instantiate(m_personItemPrefab, Vector3.zero, Quaternion.identity);
            _personItem.transform.parent = m_parentTrans;
            Vector3 _pos = Vector3.zero;
            // Items stack along y by m_offsetY per index, e.g. with an offset of -60 the third
            // item (i = 2) sits at y = -120.
            _pos.y += m_offsetY * i;
            _personItem.transform.localPosition = _pos;
            _personItem.transform.localScale = Vector3.one;
            _personItem.name = "PersonItem" + i.ToString();
            KGuiPersonItem _guiPersonItem = _personItem.GetComponent<KGuiPersonItem>();
            m_guiPersonList.Add(_guiPersonItem);
        }

        UpdatePersonListUI();

		for (int i = 0; i != m_guiChatList.Length; i++) 
		{
			m_guiChatList[i].gameObject.SetActive(false);
		}

        // Unread chat is fetched from the server only when the local counter says there is some.
        if (KGameManager.Get().m_dbUserInfo.m_unReadChatNum != 0)
            GameClient.NetworkHelper.FindUnreadMessage();

        // With pending friend requests the relation panel is hidden and remembered in
        // m_recoveryUI, so RecoveryUI can bring it back once the requests are handled.
        if (KGameManager.Get().m_dbUserInfo.m_waitApproveNum != 0)
        {
            m_recoveryUI = m_uiRelationPanel;
            m_recoveryUI.SetActive(false);
            GameClient.NetworkHelper.FindRequestFriend();
            KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        }
	}

	void Update()
	{
		if (m_updateTimer.Update()) 
		{
            UpdatePersonListUI();
        }
	}

	/// <summary>
	/// Adds an item at the end of the list with the same layout as InitRelationPanel; its contents
	/// are filled by the next UpdatePersonListUI.
	/// </summary>
	public void AddNewFriend(KDBPerson _dbPerson)
	{
		GameObject _personItem = (GameObject)GameObject.Instantiate(m_personItemPrefab, Vector3.zero, Quaternion.identity);
		_personItem.transform.parent = m_parentTrans;
		Vector3 _pos = Vector3.zero;
		_pos.y += m_offsetY * m_guiPersonList.Count;
		_personItem.transform.localPosition = _pos;
		_personItem.transform.localScale = Vector3.one;
		_personItem.name = "PersonItem" + m_guiPersonList.Count.ToString();
		KGuiPersonItem _guiPersonItem = _personItem.GetComponent<KGuiPersonItem>();
        m_guiPersonList.Add(_guiPersonItem);
	}

	/// <summary>
	/// Asks for confirmation; the hint service calls back RequestRemoveFriendYes or
	/// RequestRemoveFriendNo on this object by name, so those method names must not change.
	/// </summary>
	void RequestRemoveFriend()
	{
		string _text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_QuestDelFriend) + m_curSelDBP.m_name;
		KHintService _hintService = KGameManager.Get().m_hintService;
		_hintService.AddStackGameObject(gameObject);
		_hintService.m_callBackGO = gameObject;
		_hintService.m_yesCallBack = "RequestRemoveFriendYes";
		_hintService.m_noCallBack = "RequestRemoveFriendNo";
		_hintService.ShowQuestion(_text);
	}

	void RequestRemoveFriendYes()
	{
		// The selection can be cleared while the question is open, for example when the friend
		// removes us first.
		if (m_curSelDBP == null)
			return;

		GameClient.NetworkHelper.RemoveFriends(m_curSelDBP.m_id);
		KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
	}

    /// <summary>
    /// Server reply to RemoveFriends; the busy indicator is always hidden first, even when nothing
    /// else happens.
    /// </summary>
    void RemoveFriendsInvoke(bool _isOK)
    {
        KHintService _hintService = KGameManager.Get().m_hintService;
        _hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);

        if (m_curSelDBP == null)
            return;

        if (_isOK)
        {
            _hintService.ShowHUDHint(KLocalizeManager.EMsgID.eDesc_DelFriendSuccess, Color.red);
            KGameManager.Get().m_dbUserInfo.UnRegisterFriend(m_curSelDBP.m_id);
            // Always the last item is removed, not the selected one: items are only display slots,
            // and the next UpdatePersonListUI refills the rest from the friend lists.
            KGuiPersonItem _guiPI = m_guiPersonList[m_guiPersonList.Count - 1];
            m_guiPersonList.Remove(_guiPI);
            m_delFriendBtn.SetActive(false);
            _guiPI.m_dbPerson.m_guiPI = null;
            Destroy(_guiPI.gameObject);
            m_curSelDBP = null;
            m_chatPanel.SetActive(false);
        }
        else
        {
            _hintService.ShowHUDHint(KLocalizeManager.EMsgID.eDesc_DelFriendFailure, Color.red);
        }
        
    }

	void RequestRemoveFriendNo()
	{

	}
    /// <summary>
    /// 收到对方的移除好友
    /// </summary>
    /// <param name="_dbPerson"></param>
    public void ReceiveOnlineRemoveFriend(KDBPerson _dbPerson)
    {
        // If the friend who removed us is the one selected, the chat view and remove button are
        // closed as well.
        if (m_curSelDBP == _dbPerson)
        {
            m_curSelDBP = null;
            m_chatPanel.SetActive(false);
            m_delFriendBtn.SetActive(false);
        }

        // Drops the last display slot, as in RemoveFriendsInvoke; this assumes the list holds at
        // least one item.
        KGuiPersonItem _guiPI = m_guiPersonList[m_guiPersonList.Count - 1];
        m_guiPersonList.Remove(_guiPI);
        if (m_guiPersonList.Count == 0)
            m_delFriendBtn.SetActive(false);
        _guiPI.m_dbPerson.m_guiPI = null;
        Destroy(_guiPI.gameObject);
        string _str = _dbPerson.m_name + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_terminateFriendWithYou);
        KGameManager.Get().m_hintService.ShowHUDHint(_str, Color.red);
    }

    /// <summary>
    /// On failure the relation panel hidden by InitRelationPanel is shown again; on success the
    /// request panel takes over.
    /// </summary>
    void FindRequestFriendInvoke(bool _isOK)
    {
        KGameManager.Get().m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
        if (_isOK)
        {
            m_guiRequestFriendPanel.ShowRequestFriendInfo();
        }
        else
        {
            m_uiRelationPanel.SetActive(true);
        }
    }

	/// <summary>
	/// Hides whichever panel is visible and remembers it so RecoveryUI can restore it; if neither
	/// is visible, nothing is shown.
	/// </summary>
	void ShowOnlineRequestFriendInfo()
	{
        if (m_uiRelationPanel.activeSelf)
        {
            m_recoveryUI = m_uiRelationPanel;
            m_recoveryUI.SetActive(false);
            m_guiRequestFriendPanel.ShowRequestFriendInfo();
        }
        else if (m_uiAddFriendPanel.activeSelf)
        {
            m_recoveryUI = m_uiAddFriendPanel;
            m_recoveryUI.SetActive(false);
            m_guiRequestFriendPanel.ShowRequestFriendInfo();
        }
	}

	public void RecoveryUI()
	{
        m_recoveryUI.SetActive(true);
	}
    /// <summary>
    /// 选定好友列表中的人物
    /// </summary>
    void OnSelectPersonItem(KGuiPersonItem _guiPI)
    {
        // Selecting the same friend again does nothing, so the chat scroll position is kept.
        if (m_curSelDBP == _guiPI.m_dbPerson)
            return;

        if (m_curSelDBP != null)
            m_curSelDBP.m_isSelect = false;

        m_curSelDBP = _guiPI.m_dbPerson;
        m_curSelDBP.m_isSelect = true;
        m_delFriendBtn.SetActive(true);
        // Scroll value 1 moves the view to the end of the chat.
        m_scrollBar.scrollValue = 1f;
        m_chatPanel.SetActive(true);
        UpdatePersonChatContent(_guiPI.m_dbPerson);
    }
    /// <summary>
    /// 更新和好友的聊天内容
    /// </summary>
    /// <param name="_dbPerson"></param>
	void UpdatePersonChatContent(KDBPerson _dbPerson)
	{
		// Only the selected friend's chat is drawn; updates for other friends are ignored.
		if (m_curSelDBP == null)
			return;
		if (m_curSelDBP != _dbPerson)
			return;

		//显示聊天内容
		int _idx = 0;
        foreach (KDBChat _chat in _dbPerson.m_chatList)
        {
            // Chat entries fill the item array in reverse, e.g. with 3 messages the first goes to
            // slot 2 and the last to slot 0; more messages than m_guiChatList holds would index
            // past its end.
            int _k = _dbPerson.m_chatList.Count - _idx - 1;
            KGuiChatItem _guiItem = m_guiChatList[_k];
            _guiItem.m_userName.text = KGameManager.Get().m_dbUserInfo.GetRankLocalizeID(_chat.m_rank) + "    " + _chat.m_userName + "        " + _chat.m_sendTime;
            _guiItem.m_rankSprite.spriteName = KGameManager.Get().m_dbUserInfo.GetRankSpriteID(_chat.m_rank);
            _guiItem.m_text.text = _chat.m_text;
            if (KGameManager.Get().m_dbUserInfo.m_userName == _chat.m_userName)
            {
                _guiItem.m_userName.color = m_myChatClr;
                _guiItem.m_text.color = m_textClr;
            }
            else
            {
                _guiItem.m_userName.color = m_friendChatClr;
                _guiItem.m_text.color = m_textClr;
            }
            _guiItem.gameObject.SetActive(true);
            _idx++;
        }

		// Hides the slots left over, counting from the message count up to m_maxChatItem.
		for (; _idx != KGameManager.Get().m_dbUserInfo.m_maxChatItem; _idx++) 
		{
			m_guiChatList[_idx].gameObject.SetActive(false);
		}
	}

    void SendFriendChatContent()
    {
        // A shared flag allows only one send at a time; empty input is never sent.
        if (KDBUserInfo.m_isSendingRequest || m_friendChatInput.text.Length == 0)
            return;

        KDBUserInfo.m_isSendingRequest = true;
        m_sendingDBP = m_curSelDBP;
        GameClient.NetworkHelper.SendMessageToUser(m_curSelDBP.m_id, m_friendChatInput.text);
    }

    /// <summary>
    /// The sent text is added to the chat from the input field only after the server confirms, so
    /// the input must not change in between; it is cleared and the flag released either way.
    /// </summary>
    void SendMessageToUserInvoke(bool _isOK, bool _isOnline)
    {
        KDBUserInfo _playerInfo = KGameManager.Get().m_dbUserInfo;
        if (_isOK && m_sendingDBP != null)
        {
            m_sendingDBP.IsOnline = _isOnline;
            m_sendingDBP.AddPersonChat(_playerInfo.m_userName, _playerInfo.m_rank, m_friendChatInput.text, System.DateTime.Now.ToString(), false, false);
        }
        else
        {
            //发送聊天失败
        }
        m_sendingDBP = null;

        KDBUserInfo.m_isSendingRequest = false;
        m_friendChatInput.text = string.Empty;
        m_friendChatInput.selected = true;
    }

    /// <summary>
    /// 设置好友列表界面
    /// </summary>
    void UpdatePersonListUI()
    {
        int _onlineCount = 0;
        int _countIdx = 0;
        foreach (KDBPerson _onlinePerson in KGameManager.Get().m_dbUserInfo.m_dbOnlineFriendList)
        {
            m_guiPersonList[_countIdx].ShowPersonItem(_onlinePerson);
            _countIdx++;
            _onlineCount++;
        }

        foreach (KDBPerson _offlinePerson in KGameManager.Get().m_dbUserInfo.m_dbOfflineFriendList)
        {
            m_guiPersonList[_countIdx].ShowPersonItem(_offlinePerson);
            _countIdx++;
        }

        m_onlineDescLabel.text = "<" + _onlineCount.ToString() + "/" + _countIdx.ToString() + ">";
    }
}
