using UnityEngine;

public class KGuiAddFriendPanel : MonoBehaviour
{
	public UILabel m_userNameLabel;
	public UILabel m_requestInfoLabel;

	private KMsgHandler1<string> m_msgRequestFriendInvoke;

	void Awake()
	{
		// The message name must match the one the network layer raises when it answers a friend
		// request.
		m_msgRequestFriendInvoke = new KMsgHandler1<string>(RequestFriendInvoke);
		m_msgRequestFriendInvoke.SubscribeMsg("RequestFriendInvoke");
	}

	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_msgRequestFriendInvoke);
	}

	void OnEnable()
	{
		m_userNameLabel.text = string.Empty;
		m_requestInfoLabel.text = string.Empty;
	}

	void SendAddFriendRequest()
	{
		// An empty name sends nothing and leaves the busy indicator off.
		if (m_userNameLabel.text.Length == 0)
			return;

		GameClient.NetworkHelper.RequestFriend(m_userNameLabel.text, m_requestInfoLabel.text);

		KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
	}

	void RequestFriendInvoke(string _result)
	{
		KHintService hintMgr = KGameManager.Get().m_hintService;
		// The busy indicator is cleared for every reply. A result other than the three below shows
		// no hint and keeps the input.
		hintMgr.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
		if (_result == "OK")
		{
			hintMgr.ShowHUDHint(KLocalizeManager.EMsgID.eSendRequestFriendOK, Color.red);
			m_userNameLabel.text = string.Empty;
			m_requestInfoLabel.text = string.Empty;
		}
		else if (_result == "exist")
		{
			hintMgr.ShowHUDHint(KLocalizeManager.EMsgID.eExistFriend, Color.red);
			m_userNameLabel.text = string.Empty;
			m_requestInfoLabel.text = string.Empty;
		}
		else if (_result == "error")
		{
			hintMgr.ShowHUDHint(KLocalizeManager.EMsgID.eSendRequestFriendError, Color.red);
		}
	}
}
