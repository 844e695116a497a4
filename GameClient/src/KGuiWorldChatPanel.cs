using UnityEngine;
using System.Collections.Generic;


using GameClient;


/// <summary>
/// Shows the newest world chat messages with sender rank and relation, and sends the player's own
/// message on a cooldown.
/// </summary>
public class KGuiWorldChatPanel : MonoBehaviour
{
	/// <summary>
	/// Slot 0 shows the newest message; slots past the message count are hidden.
	/// </summary>
	public KGuiChatItem[]	m_guiChatItemList;

	public UIInput			m_uiInput;
	public GameObject		m_sendBtn;

	public KGuiCutdownClock m_guiClock;

	private	bool				m_waitSend			= false;
	private	float				m_lastDisableTime	= 0.0f;


	/// <summary>
	/// Cooldown between sends; the clock widget shares this same timer instance.
	/// </summary>
	public	KTimer			m_cutdownTimer	= new KTimer( 10.0f );
	public  KTimer			m_updateTimer	= new KTimer( 1.0f );

    KDBUserInfo m_dbUserInfo;

	///////////
	KMsgHandler0 m_msgSendWorldChatContent;
	KMsgHandler0 m_msgUpdateWorldChatContent;
	KMsgHandler1<bool> m_msgSendMsgToOnlineUsersInvoke;


    KMsgHandler1<string> m_msgWorldChatRequestFriend;

	///////////
	void Start()
	{
		m_msgSendWorldChatContent 				= new KMsgHandler0( SendWorldChatContent );
		m_msgSendWorldChatContent.SubscribeMsg( "SendWorldChatContent" );

		m_msgUpdateWorldChatContent				= new KMsgHandler0( UpdateWorldChatContent );
		m_msgUpdateWorldChatContent.SubscribeMsg( "UpdateWorldChatContent" );

		
		m_msgSendMsgToOnlineUsersInvoke			= new KMsgHandler1<bool>( SendMsgToOnlineUsersInvoke );
		m_msgSendMsgToOnlineUsersInvoke.SubscribeMsg( "SendMsgToOnlineUsersInvoke" );

        m_msgWorldChatRequestFriend = new KMsgHandler1<string>(WorldChatRequestFriend);
        m_msgWorldChatRequestFriend.SubscribeMsg("WorldChatRequestFriend");

		InitWorldChatPanel();
	}
		
	///////////
	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg( m_msgSendWorldChatContent );
		KMessageManager.UnSubscribeMsg( m_msgUpdateWorldChatContent );

		KMessageManager.UnSubscribeMsg( m_msgSendMsgToOnlineUsersInvoke );

        KMessageManager.UnSubscribeMsg(m_msgWorldChatRequestFriend);
	}
	
	///////////
	public void InitWorldChatPanel()
	{
		m_dbUserInfo			= KGameManager.Get().m_dbUserInfo;

		m_uiInput.text			= string.Empty;

		m_sendBtn.SetActive( true );
		m_guiClock.gameObject.SetActive( false );

		m_guiClock.m_cutdownTimer	= m_cutdownTimer;

		UpdateWorldChatContent();
	}

	///////////
	void OnEnable()
	{
		// A disabled component gets no Update, so the time spent hidden is added to the cooldown
		// on return and it keeps running in real time.
		if ( m_waitSend )
		{
			float elps = Time.realtimeSinceStartup - m_lastDisableTime;
			m_cutdownTimer.m_fElps += elps;
		}
	}
	
	///////////
	void OnDisable()
	{
		m_lastDisableTime = Time.realtimeSinceStartup;
	}

	///////////
	void Update()
	{
		if ( m_updateTimer.Update() )
		{
			UpdateWorldChatContent();
		}

		// The send button stays hidden until the cooldown timer fires.
		if ( m_waitSend && m_cutdownTimer.Update() )
		{
			
			m_waitSend = false;

			m_guiClock.gameObject.SetActive( false );
			m_sendBtn.SetActive( true );
		}
	}

    // 更新关系状态的信息。是自己，还是好友，或者已经申请为好友，或者陌生人。
    void UpdateRelationUI(KGuiChatItem _guiChatItem, KDBWorldChat _dbWorldChat)
    {
        KDBUserInfo userInfo = KGameManager.Get().m_dbUserInfo;

        // Relation is checked in order: self, then friend, then pending request, and only a
        // stranger gets the add-friend button.
        if (userInfo.m_userName == _dbWorldChat.m_userName)
        {

            _guiChatItem.m_userName.text += "    [00aa00]" + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Myself);
            _guiChatItem.m_addFriendBtn.SetActive(false);
        }
        else
        {
            KDBPerson dbPerson = userInfo.GetDBPersonByName(_dbWorldChat.m_userName);
            if (dbPerson != null)
            {
                _guiChatItem.m_userName.text += "    [00aa00]" + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Friend);
                _guiChatItem.m_addFriendBtn.SetActive(false);
            }
            else
            {
                // Pending requests are recorded locally by WorldChatRequestFriend, so the button
                // stays hidden once a request has been sent.
                if (KGameManager.Get().m_dbUserInfo.m_combatRequestFriendList.Contains(_dbWorldChat.m_userName))
                {
                    _guiChatItem.m_addFriendBtn.SetActive(false);
                    _guiChatItem.m_userName.text += "    [00aa00]" + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_RequestFriend);
                }
                else
                {
                    _guiChatItem.m_addFriendBtn.SetActive(true);
                }
            }

        }
    }
	
	/////////// 更新聊天内容
	void UpdateWorldChatContent()
	{
		for (int i = 0; i != m_guiChatItemList.Length; ++i)
		{
			List<KDBWorldChat>	dbWorldChatList = m_dbUserInfo.m_dbWorldChatList;
			
			// Reads the list from the end, so with 5 messages and i = 0 the index is 4, the latest
			// one.
			int index = dbWorldChatList.Count - i - 1;
			if (index >= 0)
			{
				KGuiChatItem guiChatItem = m_guiChatItemList[i];
				{
					guiChatItem.gameObject.SetActive( true );
					guiChatItem.m_userName.text	= "[fef57f]" + m_dbUserInfo.GetRankLocalizeID(dbWorldChatList[index].m_rank) + "  [00ff00]" + dbWorldChatList[index].m_userName;
                    // Runs between the name and the timestamp, so the relation tag appears before
                    // the time.
                    UpdateRelationUI(guiChatItem, dbWorldChatList[index]);
					guiChatItem.m_userName.text += "    " + dbWorldChatList[index].m_timeStamp;
					
					guiChatItem.m_rankSprite.spriteName	= m_dbUserInfo.GetRankSpriteID( dbWorldChatList[index].m_rank );

					guiChatItem.m_text.text			= dbWorldChatList[index].m_text;
					// Stores the sender name so an add-friend click can pass it on.
					guiChatItem.m_param.m_param1	= dbWorldChatList[index].m_userName;
				}
			}
			else
			{
				KGuiChatItem guiChatItem = m_guiChatItemList[i];
				guiChatItem.gameObject.SetActive( false );
			}
		}
	}
	
	/////////// 发送世界信息
	void SendWorldChatContent()
	{
        // Blocks a second send while one is pending or on cooldown, and ignores empty input.
        if (m_waitSend || m_uiInput.text.Length == 0)
        {
            return;
        }
	
		// Set before the reply arrives; Update clears it only when the cooldown timer fires.
		m_waitSend = true;
	
		NetworkHelper.SendMsgToOnlineUsers( m_uiInput.text );
	}

	///////////
	void SendMsgToOnlineUsersInvoke( bool isOK )
	{
		// OK
		if ( isOK )
		{
		    if ( m_dbUserInfo.m_hasName )
		    {
			    // The message is added locally only after the server accepts it, using the text
			    // still in the input box.
			    m_dbUserInfo.AddWorldChat( m_dbUserInfo.m_userName, m_dbUserInfo.m_rank, m_uiInput.text );
		    }
		    else
		    {
			    m_dbUserInfo.AddWorldChat( KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_AnonymousUser ), 
			                               m_dbUserInfo.m_rank, m_uiInput.text );
            }
		}

	
		// The input is cleared and the cooldown clock shown whether or not the send succeeded.
		m_uiInput.text		= string.Empty;
		m_uiInput.selected	= true;
				
		m_guiClock.gameObject.SetActive( true );
		m_sendBtn.SetActive( false );
	}

    // worldchat请求加好友
    void WorldChatRequestFriend(string _name)
    {
        // Duplicate requests to the same name are ignored.
        if (KGameManager.Get().m_dbUserInfo.m_combatRequestFriendList.Contains(_name))
        {
            return;
        }

        NetworkHelper.RequestFriend(_name, string.Empty);
        KGameManager.Get().m_dbUserInfo.m_combatRequestFriendList.Add(_name);
    }
}
