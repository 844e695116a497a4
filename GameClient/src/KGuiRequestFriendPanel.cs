using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the first pending friend request and sends agree or refuse; handled requests are removed
/// from the front of the list.
/// </summary>
public class KGuiRequestFriendPanel : MonoBehaviour
{
	public UILabel m_name;
	public UISprite m_rankSprite;
	public UILabel m_rankID;
	public UISprite m_headIcon;
	public UILabel m_verifyLabel;

	public KGuiRelationPanel m_uiRelationPanel;
	public KDBRequestFriend m_dbRequestFriend;
    bool m_isApproveFriend = true;

    KMsgHandler1<bool> m_msgDealRequestFriendInvoke;

	void Awake()
	{
        m_msgDealRequestFriendInvoke = new KMsgHandler1<bool>(DealRequestFriendInvoke);
        m_msgDealRequestFriendInvoke.SubscribeMsg("DealRequestFriendInvoke");
	}

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgDealRequestFriendInvoke);
    }

    public void ShowRequestFriendInfo()
	{
		gameObject.SetActive(true);

		// With no pending requests the panel is shown without any contents.
		if (KGameManager.Get().m_dbUserInfo.m_dbRequestFriendList.Count == 0)
			return;

		m_dbRequestFriend = KGameManager.Get().m_dbUserInfo.m_dbRequestFriendList[0];
		m_name.text = m_dbRequestFriend.m_name;
		m_verifyLabel.text = m_dbRequestFriend.m_verifyMsg;
		// Sprite names are "headIcon" followed by the request's head icon string.
		m_headIcon.spriteName = "headIcon" + m_dbRequestFriend.m_headIcon;
		m_rankSprite.spriteName = KGameManager.Get().m_dbUserInfo.GetRankSpriteID(m_dbRequestFriend.m_rankID);
		m_rankID.text = KGameManager.Get().m_dbUserInfo.GetRankLocalizeID(m_dbRequestFriend.m_rankID);
	}

	public void AgreeFriend()
	{
		//交友请求处理完后，本地马上把该好友的详细资料加进去
        m_isApproveFriend = true;
        KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
        GameClient.NetworkHelper.DealRequestFriendForYES(m_dbRequestFriend.m_userID);
	}

	public void RefuseFriend()
	{
        m_isApproveFriend = false;
        GameClient.NetworkHelper.DealRequestFriendForNO(m_dbRequestFriend.m_userID);
	}

    /// <summary>
    /// The busy indicator is hidden on every reply, but the request list changes only on success.
    /// </summary>
    void DealRequestFriendInvoke(bool _isOK)
    {
        KGameManager.Get().m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
        if (_isOK)
        {
            // Creates a local friend record right away, unless the person is already known, so the
            // list updates without a reload.
            if (m_isApproveFriend && (KGameManager.Get().m_dbUserInfo.GetDBPersonByGuid(m_dbRequestFriend.m_userID) == null))
            {
                KDBPerson _friendUser = new KDBPerson();
                _friendUser.m_id = m_dbRequestFriend.m_userID;
                _friendUser.m_name = m_dbRequestFriend.m_name;
                // "N" means no head icon and maps to index 1; any other value must parse as an
                // integer or int.Parse throws.
                if (m_dbRequestFriend.m_headIcon == "N")
                    _friendUser.m_headIconIdx = 1;
                else _friendUser.m_headIconIdx = int.Parse(m_dbRequestFriend.m_headIcon);
                _friendUser.m_rank = m_dbRequestFriend.m_rankID;
                if(m_dbRequestFriend.m_isOnline == 1)
                    _friendUser.IsOnline = true;
                else
                    _friendUser.IsOnline = false;

                if (KGameManager.Get().m_dbUserInfo.RegisterFriend(_friendUser))
                    m_uiRelationPanel.AddNewFriend(_friendUser);
            }

            List<KDBRequestFriend> _requestList = KGameManager.Get().m_dbUserInfo.m_dbRequestFriendList;
            if (_requestList.Count != 0)
            {
                _requestList.RemoveAt(0);
            }

            // With no requests left, the hidden panel is restored; otherwise the next request is
            // shown.
            if (_requestList.Count == 0)
            {
                m_uiRelationPanel.RecoveryUI();
                gameObject.SetActive(false);
            }
            else ShowRequestFriendInfo();

            KGameManager.Get().m_dbUserInfo.m_waitApproveNum = _requestList.Count;
        }
    }
}
