using System.Collections.Generic;
using UnityEngine;
using GameClient;
using ElnoRa;

/// <summary>
/// Login screen state. It restores the saved server, account and GUID from PlayerPrefs, then logs
/// in either by GUID or by name and password. m_isLogging blocks overlapping attempts.
/// </summary>
public class KLoginState : KGameState
{
	public bool                 m_autoLogging             = false           ;
	public bool                 m_isLogging               = false           ;
	public int					m_curSelectServerIdx      					;
	public GameObject			m_serverListBtn			  = null			;
	public UILabel[]			m_serverListBtnLabels	  = null			;
	public GameObject			m_serverPanel			  = null			;
	public KServerItem[]		m_serverItemList		  = null			;
	private KMsgHandler0        m_msgOnOpenServerPanel    = null            ;
	private KMsgHandler0        m_msgOnCloseServerPanel   = null            ;
	private KMsgHandler1<int>	m_msgOnSelectServer	      = null			;
	public GameObject           m_centerPanel             = null           ;
	public GameObject           m_bottomLeftPanel         = null           ;
	public GameObject			m_bottomPanel			  = null		   ;
	public GameObject           m_changeAccountPanel      = null           ;
	public KGuiEditPopupList    m_guiAccountPopupList     = null           ;
	public GameObject[]         m_shareUIList             = null           ;
	public UILabel              m_userName                = null           ;
	public UILabel              m_userPassword            = null           ;
	public UILabel              m_curLoginName            = null           ;
	private KMsgHandler0        m_msgOnEnterEntry         = null           ;
	private KMsgHandler0        m_msgOnOpenAccountPanel   = null           ;
	private KMsgHandler0        m_msgOnCloseAccountPanel  = null           ;
	private KMsgHandler0        m_msgOnSubmitAccount      = null           ;

	private KMsgHandler1<DBResponseMessage> m_msgOnLoginSucceed ;
	private KMsgHandler0        m_msgOnServerBusy         = null           ;
	private KMsgHandler0        m_msgOnLoginFailed        = null           ;
	private KMsgHandler0        m_msgOnRequireNewVersion  = null           ;
	private KMsgHandler0        m_msgQuitGame        	  = null           ;
	public GameObject			m_iosPlatform			  ;
	public GameObject			m_pcPlatform			  ;
	private KMsgHandler1<string>m_msgOpenGameBBS		  = null			 ;
	private KTimer              m_freezeTimer             = new KTimer(1.0f) ;
	public bool                 m_startFreeze             = false            ;
	public UIImageButton	    m_loginBtn1			      = null			 ;
	public UIButton	     		m_loginBtn2			      = null			 ;

	public override void InitState()
	{
		base.InitState();

		m_msgOnEnterEntry = new KMsgHandler0( OnEnterEntry );
		m_msgOnEnterEntry.SubscribeMsg( "OnEnterEntry", -1 );
		// InitState may run while this state is disabled. OnEnable and OnDisable toggle the flag
		// afterwards, so the entry message only acts while this state is active.
		if (!enabled) 
		{
			m_msgOnEnterEntry.SetConnectFlag( false );
		}

		m_msgOnOpenAccountPanel = new KMsgHandler0( OnOpenAccountPanel );
		m_msgOnOpenAccountPanel.SubscribeMsg( "OnOpenAccountPanel", -1 );
		m_msgOnCloseAccountPanel = new KMsgHandler0( OnCloseAccountPanel );
		m_msgOnCloseAccountPanel.SubscribeMsg( "OnCloseAccountPanel", -1 );
		m_msgOnSubmitAccount = new KMsgHandler0( OnSubmitAccount );
		m_msgOnSubmitAccount.SubscribeMsg( "OnSubmitAccount", -1 );

		m_msgOnLoginSucceed = new KMsgHandler1<DBResponseMessage>( OnLoginSucceed );
		m_msgOnLoginSucceed.SubscribeMsg( "OnLoginSucceed", - 1 );
		m_msgOnServerBusy = new KMsgHandler0( OnServerBusy );
		m_msgOnServerBusy.SubscribeMsg( "OnServerBusy", - 1 );
		m_msgOnLoginFailed = new KMsgHandler0( OnLoginFailed );
		m_msgOnLoginFailed.SubscribeMsg( "OnLoginFailed", - 1 );
		m_msgOnRequireNewVersion = new KMsgHandler0( OnRequireNewVersion );
		m_msgOnRequireNewVersion.SubscribeMsg( "OnRequireNewVersion", - 1 );

		m_msgOnOpenServerPanel = new KMsgHandler0( OnOpenServerPanel );
		m_msgOnOpenServerPanel.SubscribeMsg( "OnOpenServerPanel", -1 );
		m_msgOnCloseServerPanel = new KMsgHandler0( OnCloseServerPanel );
		m_msgOnCloseServerPanel.SubscribeMsg( "OnCloseServerPanel", -1 );	
		m_msgOnSelectServer = new KMsgHandler1<int>( OnSelectServer );
		m_msgOnSelectServer.SubscribeMsg( "OnSelectServer", -1 );

		m_msgQuitGame = new KMsgHandler0( QuitGame );
		m_msgQuitGame.SubscribeMsg( "QuitGame", -1 );

		// Exactly one of the two platform roots is active.
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			m_iosPlatform.SetActive( true );
			m_pcPlatform.SetActive( false );
		}
		else
		{
			m_iosPlatform.SetActive( false );
			m_pcPlatform.SetActive( true );
		}

		m_msgOpenGameBBS = new KMsgHandler1<string>( OpenGameBBS );
		m_msgOpenGameBBS.SubscribeMsg( "OpenGameBBS", -1 );
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		KMessageManager.UnSubscribeMsg( m_msgOnOpenAccountPanel );
		KMessageManager.UnSubscribeMsg( m_msgOnCloseAccountPanel );
		KMessageManager.UnSubscribeMsg( m_msgOnLoginSucceed );
		KMessageManager.UnSubscribeMsg( m_msgOnServerBusy );
		KMessageManager.UnSubscribeMsg( m_msgOnLoginFailed );
		KMessageManager.UnSubscribeMsg( m_msgOnRequireNewVersion );
		KMessageManager.UnSubscribeMsg( m_msgOnEnterEntry );
		KMessageManager.UnSubscribeMsg( m_msgOnOpenServerPanel );
		KMessageManager.UnSubscribeMsg( m_msgOnCloseServerPanel );
		KMessageManager.UnSubscribeMsg( m_msgOnSelectServer );
		KMessageManager.UnSubscribeMsg( m_msgQuitGame );
		KMessageManager.UnSubscribeMsg( m_msgOpenGameBBS );
	}

	private void Update()
	{
		//这个是删除本地保存的账号的快捷键
		if( Input.GetKey( KeyCode.LeftControl ) && Input.GetKeyDown( KeyCode.G ) )
		{
			// Removing LastLoginGUID makes the next BeginState create a fresh GUID and mark the
			// user as new.
			if( PlayerPrefs.HasKey( "LastLoginGUID" ) )
			{
				PlayerPrefs.DeleteKey( "LastLoginGUID" );
				Debug.Log( "LastLoginGUID deleted" );
			}
			if( PlayerPrefs.HasKey( "LastLoginName" ) )
			{
				PlayerPrefs.DeleteKey( "LastLoginName" );
				Debug.Log( "LastLoginName deleted" );
			}
			if( PlayerPrefs.HasKey( "HasName" ) )
			{
				PlayerPrefs.DeleteKey( "HasName" );
				Debug.Log( "HasName deleted" );
			}
			if( PlayerPrefs.HasKey( "Password" ) )
			{
				PlayerPrefs.DeleteKey( "Password" );
				Debug.Log( "Password deleted" );
			}
		}

		// After a failed login or a disconnect, both login buttons stay disabled until the freeze
		// timer fires once.
		if( m_startFreeze && m_freezeTimer.Update() )
		{
			m_loginBtn1.isEnabled = true;
			m_loginBtn2.isEnabled = true;
			m_startFreeze         = false;
		}
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		m_msgOnEnterEntry.SetConnectFlag( true );
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		m_msgOnEnterEntry.SetConnectFlag( false );
	}

	public override void BeginState()
	{
		base.BeginState();

		// Every entry into this state starts with no login in progress and with cleared user info.
		m_autoLogging	  = false;
		m_isLogging		  = false;
		m_startFreeze	  = false;
		m_freezeTimer.Reset();

		m_dbUserInfo.Clear();

		for( int i = 0; i != m_shareUIList.Length; ++i )
		{
			m_shareUIList[i].SetActive( false );
		}
		
		m_bottomLeftPanel.SetActive( true );
		m_centerPanel.SetActive( true );
		m_changeAccountPanel.SetActive( false );

		if( PlayerPrefs.HasKey( "SelectServer" ) )
		{
			m_curSelectServerIdx = PlayerPrefs.GetInt( "SelectServer" );
			// A stored index outside the server list falls back to 0. The list must not be empty.
			if( m_curSelectServerIdx < 0 || m_curSelectServerIdx >= m_serverItemList.Length )
			{
				m_curSelectServerIdx = 0;
			}
			m_gameMgr.m_curSelectServer = m_serverItemList[m_curSelectServerIdx].m_serverIP;
			// Every server button label shows the description of the selected server.
			for( int i = 0; i != m_serverListBtnLabels.Length; ++i )
			{
				m_serverListBtnLabels[i].text = m_serverItemList[m_curSelectServerIdx].m_serverDescLabel.text;
			}
		}
		else
		{
			m_curSelectServerIdx = 0;
			m_gameMgr.m_curSelectServer = m_serverItemList[0].m_serverIP;
			for( int i = 0; i != m_serverListBtnLabels.Length; ++i )
			{
				m_serverListBtnLabels[i].text = m_serverItemList[0].m_serverDescLabel.text;
			}
		}

		if( PlayerPrefs.HasKey( "LastLoginServer" ) )
		{
			m_dbUserInfo.m_lastLoginServer = PlayerPrefs.GetString( "LastLoginServer" );
		}
		else
		{
			m_dbUserInfo.m_lastLoginServer = string.Empty;
		}

		// First run on this device: store a GUID in "N" form (32 hex digits, no dashes) and use
		// the localized new-user text as the display name. Names and passwords are URL-escaped on
		// write and unescaped on read.
		if( !PlayerPrefs.HasKey( "LastLoginGUID" ) )
		{
			PlayerPrefs.SetString( "LastLoginGUID", System.Guid.NewGuid().ToString( "N" ) );
			
			string description = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_NewUser);
			
			PlayerPrefs.SetString( "LastLoginName", WWW.EscapeURL(description) );
			
			m_curLoginName.text = description;
			
			m_gameMgr.m_isNewUser = true;
		}
		else
		{
			m_gameMgr.m_isNewUser = false;
		}
		
		string loginName = WWW.UnEscapeURL(PlayerPrefs.GetString( "LastLoginName" ));
		
		m_curLoginName.text = loginName;
		
		//处理HasName
		if( !PlayerPrefs.HasKey( "HasName" ) )
		{
			m_dbUserInfo.m_hasName = false;
		}
		else
		{
			// Any nonzero value counts as having a name.
			int hasName = PlayerPrefs.GetInt( "HasName" );
			if( hasName == 0 )
			{
				m_dbUserInfo.m_hasName = false;
			}
			else
			{
				m_dbUserInfo.m_hasName = true;
			}
		}

		//处理保存的password
		if( !PlayerPrefs.HasKey( "Password" ) )
		{
			m_dbUserInfo.m_password = string.Empty;
		}
		else
		{
			m_dbUserInfo.m_password = WWW.UnEscapeURL(PlayerPrefs.GetString("Password"));
		}		
		
	}

	private void OnEnterEntry()
	{
		// Ignored while a login is in flight. A new user picks a server first; because
		// m_autoLogging is set, closing the server panel continues with OnLoginWithGuid.
		if( m_isLogging )
		{
			return;
		}
		
		m_isLogging     = true;        
		if( m_gameMgr.m_isNewUser )
		{
			m_autoLogging = true;
			OnOpenServerPanel();
		}
		else
		{
			OnLoginWithGuid();
		}
		
	}

	private void OnLoginWithGuid()
	{
		// A connection is opened only when disconnected. When already connected, this method only
		// logs and clears m_isLogging.
		if( GameClient.Network.peerType == NetworkPeerType.Disconnected )
		{
			GameClient.NetworkHelper.Init( m_gameMgr.m_curSelectServer, m_gameMgr.m_serverPort, true );

			// GUID registration is used when the account has no name yet or the chosen server
			// differs from the last one that logged in. Otherwise the saved name and password are
			// used.
			if( !m_dbUserInfo.m_hasName || m_dbUserInfo.m_lastLoginServer != m_gameMgr.m_curSelectServer )
			{
				Debug.Log("login with guid");
				string guid = PlayerPrefs.GetString( "LastLoginGUID" );
				
				GameClient.NetworkHelper.myguid = guid;
				GameClient.NetworkHelper.RegisterGUID( GameClient.NetworkHelper.myguid, SystemInfo.operatingSystem );
				m_hintService.ShowBusy( true, KLocalizeManager.EMsgID.eWaitForLogin );
			}
			else
			{
				if( m_dbUserInfo.m_password == string.Empty )
				{
					// With no saved password, show the account panel filled in with the current
					// name and release the login lock so the user can submit.
					OnOpenAccountPanel();
					m_isLogging = false;
					m_userName.text = m_curLoginName.text;
				}
				else
				{
					Debug.Log("login with password");
					GameClient.NetworkHelper.LoginbyUserInfo( m_curLoginName.text, m_dbUserInfo.m_password );
					m_hintService.ShowBusy( true, KLocalizeManager.EMsgID.eWaitForLogin );
				}
			}
		}
		else
		{
			Debug.Log( "Failed connect to server!" );
			m_isLogging = false;
		}
	}

	//检测到断线。
	protected override void OnDisconnectedFromNetwork()
	{
		// Clears the busy hint and locks the login buttons; Update re-enables them when the freeze
		// timer fires.
		m_hintService.ShowBusy( false, KLocalizeManager.EMsgID.eInvalidID );
		m_isLogging        = false;
		m_loginBtn1.isEnabled = false;
		m_loginBtn2.isEnabled = false;
		m_startFreeze         = true;
		m_hintService.ShowError( KLocalizeManager.EMsgID.eConnectToServerFailed );
	}

	private void OnLoginSucceed( DBResponseMessage _responseMsg )
	{
		m_isLogging = false;
		
		// The server is recorded only after a successful login. It decides between GUID and
		// password login next time.
		PlayerPrefs.SetString( "LastLoginServer", m_gameMgr.m_curSelectServer );

		// The scene loads asynchronously, and OnTargetSceneLoaded continues from here.
		Application.LoadLevelAsync( "1mainScene" );
	}
	
	protected override void OnTargetSceneLoaded()
	{
		// Only the enabled state acts on the scene-loaded callback.
		if( !enabled )
		{
			return;
		}

		m_gameMgr.ChangeGameState( EGameState.eEntryState );
		GameClient.NetworkHelper.RequestBuildingAll();
		m_hintService.ShowBusy( true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData );
	}

	private void OnServerBusy()
	{
		m_hintService.ShowBusy( false, KLocalizeManager.EMsgID.eInvalidID );
		m_isLogging        = false;
		m_hintService.ShowError( KLocalizeManager.EMsgID.eServerBusy );
	}

	private void OnLoginFailed()
	{
		m_hintService.ShowBusy( false, KLocalizeManager.EMsgID.eInvalidID );
		m_isLogging        = false;
		m_loginBtn1.isEnabled = false;
		m_loginBtn2.isEnabled = false;
		m_startFreeze         = true;

		m_hintService.ShowError( KLocalizeManager.EMsgID.eLoginFailed );
		
		// Lets the user enter other credentials after the error.
		OnOpenAccountPanel();
	}

	private void OnRequireNewVersion()
	{
		m_hintService.ShowBusy( false, KLocalizeManager.EMsgID.eInvalidID );
		m_isLogging        = false;
		m_hintService.ShowError( KLocalizeManager.EMsgID.eRequireNewVersion );
	}

	//选择用户名和密码登陆界面。
	private void OnOpenAccountPanel()
	{
		m_centerPanel.SetActive( false );
		m_bottomLeftPanel.SetActive( false );
		m_changeAccountPanel.SetActive( true );
		// The password field is always cleared when the panel opens.
		m_userPassword.text = string.Empty;

		// The popup is rebuilt from the known accounts each time. The first entry becomes the
		// selection if there is one.
		m_guiAccountPopupList.m_popupList.items.Clear();
		foreach( KeyValuePair< string, KGuidInfo > l_kvp in m_dbUserInfo.m_mapGuidInfoList )
		{
			m_guiAccountPopupList.m_popupList.items.Add( l_kvp.Value.m_name );
		}
		if( m_guiAccountPopupList.m_popupList.items.Count != 0 )
		{
			m_guiAccountPopupList.m_popupList.selection = m_guiAccountPopupList.m_popupList.items[0];
		}
	}

	private void OnCloseAccountPanel()
	{
		m_changeAccountPanel.SetActive( false );
		m_centerPanel.SetActive( true );
		m_bottomLeftPanel.SetActive( true );
	}

	//输入用户名和密码之后登陆。
	private void OnSubmitAccount()
	{
		if( m_isLogging )
		{
			return;
		}

		// Both fields are required. An empty field shows an error and leaves m_isLogging unset.
		if( m_userName.text == string.Empty )
		{
			m_hintService.ShowError( KLocalizeManager.EMsgID.eNullUserName );
			return;
		}
		if( m_userPassword.text == string.Empty )
		{
			m_hintService.ShowError( KLocalizeManager.EMsgID.eNullPassword );
			return;
		}

		Debug.Log( "login with password" );
		m_isLogging = true;

		// The password is saved before the login result is known.
		PlayerPrefs.SetString( "Password", WWW.EscapeURL(m_userPassword.text) );
		
		// Connects first only when disconnected. Both branches send the same login.
		if( GameClient.Network.peerType == NetworkPeerType.Disconnected )
		{
			GameClient.NetworkHelper.Init( m_gameMgr.m_curSelectServer, m_gameMgr.m_serverPort, true );
			GameClient.NetworkHelper.LoginbyUserInfo( m_userName.text, m_userPassword.text );
		}
		else
		{
			GameClient.NetworkHelper.LoginbyUserInfo( m_userName.text, m_userPassword.text );
		}
		m_hintService.ShowBusy( true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData );
	}

	private void OnOpenServerPanel()
	{
		// Visible panels are pushed onto KStackUI so that RecoveryUI in OnCloseServerPanel
		// restores them.
		if( m_centerPanel.activeSelf )
			KStackUI.AddStackUI( m_centerPanel );
		if( m_serverListBtn.activeSelf )
			KStackUI.AddStackUI( m_serverListBtn );
		if( m_bottomLeftPanel.activeSelf )
			KStackUI.AddStackUI( m_bottomLeftPanel );
		if( m_centerPanel.activeSelf )
			KStackUI.AddStackUI( m_centerPanel );
		if( m_centerPanel.activeSelf )
			KStackUI.AddStackUI( m_centerPanel );
		if( m_changeAccountPanel.activeSelf )
			KStackUI.AddStackUI( m_changeAccountPanel );
		if( m_bottomPanel.activeSelf )
			KStackUI.AddStackUI( m_bottomPanel );
    

		m_serverPanel.SetActive( true );
		// The current server gets the "Server2" sprite and all others get "Server1".
		for( int i = 0; i != m_serverItemList.Length; ++i )
		{
			if( i == m_curSelectServerIdx )
			{
				m_serverItemList[i].m_bk.spriteName = "Server2";
			}
			else
			{
				m_serverItemList[i].m_bk.spriteName = "Server1";
			}
		}
	}

	private void OnCloseServerPanel()
	{
		// Restores what OnOpenServerPanel pushed, then hides the server list.
		KStackUI.RecoveryUI();
		m_serverPanel.SetActive( false );
		
		if( m_autoLogging )
		{
			OnLoginWithGuid();
		}
	}

	private void OnSelectServer( int _idx )
	{
		// The old entry is unhighlighted before the index moves. _idx must be a valid index into
		// m_serverItemList.
		m_serverItemList[m_curSelectServerIdx].m_bk.spriteName = "Server1";
		m_curSelectServerIdx = _idx;
		m_serverItemList[m_curSelectServerIdx].m_bk.spriteName = "Server2";
		m_gameMgr.m_curSelectServer = m_serverItemList[_idx].m_serverIP;
		for( int i = 0; i != m_serverListBtnLabels.Length; ++i )
		{
			m_serverListBtnLabels[i].text = m_serverItemList[_idx].m_serverDescLabel.text;
		}

		// Saved so that the next BeginState selects this server.
		PlayerPrefs.SetInt( "SelectServer", _idx );

		// When the panel was opened for a new user, closing it continues into the GUID login.
		OnCloseServerPanel();
	}

	//退出游戏
	private void QuitGame()
	{
		Application.Quit();
	}

	//打开游戏论坛
	private void OpenGameBBS( string _bbs )
	{
		Application.OpenURL( _bbs );
	}
}

/// <summary>
/// Turns UI callbacks into named messages. A callback whose message name is empty sends nothing.
/// With no channel set, a message is emitted with -1; otherwise it is emitted on the named channel.
/// </summary>
public class KGuiEvent : MonoBehaviour
{
	public string	m_msgChannel;
	protected KGuiParam m_param;
	public string   m_msgOnHover;
	public string	m_msgOnPress;
	public string	m_msgOnClick;
	public string	m_msgOnDoubleClick;
	public string   m_msgOnSelect;
	public string	m_msgOnDrag;
	public string	m_msgOnDrop;
	public string	m_msgOnInput;
	public string	m_msgOnTooltip;
	public string	m_msgOnScroll;
	public string	m_msgOnKey;
	public string	m_msgOnSliderChange;

	void Awake()
	{
		// Only KGuiEvent1 reads m_param.
		m_param = GetComponent<KGuiParam>();
	}

	protected virtual void OnHover( bool _isOver )
	{
		if( m_msgOnHover != null && m_msgOnHover.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnHover, _isOver );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}

	protected virtual void OnPress( bool _isDown )
	{
		if( m_msgOnPress != null && m_msgOnPress.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnPress, _isDown );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}

	protected virtual void OnClick()
	{
		if( m_msgOnClick != null && m_msgOnClick.Length != 0 )
		{
			KMsg msg = new KMsg( m_msgOnClick );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}

	protected virtual void OnDoubleClick()
	{
		if( m_msgOnDoubleClick != null && m_msgOnDoubleClick.Length != 0 )
		{
			KMsg msg = new KMsg( m_msgOnDoubleClick );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}

	protected virtual void OnSelect( bool _isSelected )
	{
		if( m_msgOnSelect != null && m_msgOnSelect.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnSelect, _isSelected );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}

	protected virtual void OnDrag( Vector2 _delta )
	{
		if( m_msgOnDrag != null && m_msgOnDrag.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnDrag, _delta );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}

	protected virtual void OnDrop( GameObject _drag )
	{
		if( m_msgOnDrop != null && m_msgOnDrop.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnDrop, _drag );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}

	protected virtual void OnInput( string _text )
	{
		if( m_msgOnInput != null && m_msgOnInput.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnInput, _text );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}

	protected virtual void OnTooltip( bool _isShow )
	{
		if( m_msgOnTooltip != null && m_msgOnTooltip.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnTooltip, _isShow );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}

	protected virtual void OnScroll( float _delta )
	{
		if( m_msgOnScroll != null && m_msgOnScroll.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnScroll, _delta );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}

	protected virtual void OnKey( KeyCode _key )
	{
		if( m_msgOnKey != null && m_msgOnKey.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnKey, _key );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}

	protected virtual void OnSliderChange( float _val )
	{
		if( m_msgOnSliderChange != null && m_msgOnSliderChange.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnSliderChange, _val );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
}

/// <summary>
/// Same as KGuiEvent, but each message also carries parameter 1 from KGuiParam, so the object needs
/// a KGuiParam component. Click and double-click have no argument of their own, so they send that
/// parameter alone.
/// </summary>
public class KGuiEvent1 : KGuiEvent
{
	protected override void OnHover( bool _isOver )
	{
		if( m_msgOnHover != null && m_msgOnHover.Length != 0 )
		{
			KMsg2 msg = new KMsg2( m_msgOnHover, _isOver, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
	
	protected override void OnPress( bool _isDown )
	{
		if( m_msgOnPress != null && m_msgOnPress.Length != 0 )
		{
			KMsg2 msg = new KMsg2( m_msgOnPress, _isDown, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
	
	protected override void OnClick()
	{
		if( m_msgOnClick != null && m_msgOnClick.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnClick, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
	
	protected override void OnDoubleClick()
	{
		if( m_msgOnDoubleClick != null && m_msgOnDoubleClick.Length != 0 )
		{
			KMsg1 msg = new KMsg1( m_msgOnDoubleClick, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
	
	protected override void OnSelect( bool _isSelected )
	{
		if( m_msgOnSelect != null && m_msgOnSelect.Length != 0 )
		{
			KMsg2 msg = new KMsg2( m_msgOnSelect, _isSelected, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
	
	protected override void OnDrag( Vector2 _delta )
	{
		if( m_msgOnDrag != null && m_msgOnDrag.Length != 0 )
		{
			KMsg2 msg = new KMsg2( m_msgOnDrag, _delta, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
	
	protected override void OnDrop( GameObject _drag )
	{
		if( m_msgOnDrop != null && m_msgOnDrop.Length != 0 )
		{
			KMsg2 msg = new KMsg2( m_msgOnDrop, _drag, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
	
	protected override void OnInput( string _text )
	{
		if( m_msgOnInput != null && m_msgOnInput.Length != 0 )
		{
			KMsg2 msg = new KMsg2( m_msgOnInput, _text, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
	
	protected override void OnTooltip( bool _isShow )
	{
		if( m_msgOnTooltip != null && m_msgOnTooltip.Length != 0 )
		{
			KMsg2 msg = new KMsg2( m_msgOnTooltip, _isShow, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
	
	protected override void OnScroll( float _delta )
	{
		if( m_msgOnScroll != null && m_msgOnScroll.Length != 0 )
		{
			KMsg2 msg = new KMsg2( m_msgOnScroll, _delta, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
	
	protected override void OnKey( KeyCode _key )
	{
		if( m_msgOnKey != null && m_msgOnKey.Length != 0 )
		{
			KMsg2 msg = new KMsg2( m_msgOnKey, _key, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
	
	protected override void OnSliderChange( float _val )
	{
		if( m_msgOnSliderChange != null && m_msgOnSliderChange.Length != 0 )
		{
			KMsg2 msg = new KMsg2( m_msgOnSliderChange, _val, m_param.GetParam(1) );
			if( m_msgChannel == null || m_msgChannel.Length == 0 )
			{
				msg.Emit( -1, true );
			}
			else
			{
				msg.Emit( m_msgChannel, true );
			}
		}
	}
}
