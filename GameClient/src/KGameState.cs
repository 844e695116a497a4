using UnityEngine;

/// <summary>
/// While enabled, a state listens for network disconnects.
/// </summary>
public class KGameState : MonoBehaviour
{
	public enum EGameState
	{
		eInvalidState = 0,
		eLoginState,
		eEntryState,
		eConstructState,
		eLobbyState,
		eRoomState,
		eCombatState,
	}
    
	protected KGameManager      m_gameMgr                 = null           ;
	protected KHintService      m_hintService             = null           ;
	protected KNetworkService   m_networkService          = null           ;
	protected KDBUserInfo       m_dbUserInfo              = null           ;
	
	public EGameState           m_eGameState              = EGameState.eInvalidState;
	public GameObject           m_ui                      = null           ;

	public string				m_onTargetSceneLoadedMsg                   ;
	private KMsgHandler0        m_msgOnTargetSceneLoaded  = null           ;

	private KMsgHandler0        m_msgOnDisconnectedFromNetwork            ;

	public virtual void InitState()
	{
		m_gameMgr     = KGameManager   .Get();
		m_hintService = m_gameMgr.m_hintService;
		m_networkService = m_gameMgr.m_networkService;
		m_dbUserInfo  = m_gameMgr.m_dbUserInfo;

		// An empty message name skips the subscription, leaving the handler null.
		if( m_onTargetSceneLoadedMsg.Length != 0 )
		{
			m_msgOnTargetSceneLoaded = new KMsgHandler0( OnTargetSceneLoaded );
			m_msgOnTargetSceneLoaded.SubscribeMsg( m_onTargetSceneLoadedMsg, -1 );
		}
		m_msgOnDisconnectedFromNetwork = new KMsgHandler0( OnDisconnectedFromNetwork );
		m_msgOnDisconnectedFromNetwork.SubscribeMsg( "OnDisconnectedFromNetwork", -1 );
		// OnEnable and OnDisable dereference this handler, so InitState must run before the
		// component is toggled; a disabled state starts muted.
		if (!enabled) 
		{
			m_msgOnDisconnectedFromNetwork.SetConnectFlag( false );
		}
	}

	protected virtual void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg( m_msgOnTargetSceneLoaded );
		KMessageManager.UnSubscribeMsg( m_msgOnDisconnectedFromNetwork );
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnEnable()
	{
		m_msgOnDisconnectedFromNetwork.SetConnectFlag( true );
	}

	protected virtual void OnDisable()
	{
		m_msgOnDisconnectedFromNetwork.SetConnectFlag( false );
	}

	public virtual void BeginState()
	{
		m_ui.SetActive( true );
		// Toggling enabled fires OnEnable/OnDisable, which switch disconnect handling on and off
		// with the state.
		enabled     = true;
		// Clicks that hit no NGUI widget go to this object, reaching OnClick.
		UICamera.fallThrough = this.gameObject;
	}

	public virtual void EndState()
	{
		m_ui.SetActive( false );
		enabled     = false;
	}

	protected virtual void OnTargetSceneLoaded()
	{
	}

	protected virtual void OnDisconnectedFromNetwork()
	{
	}

	protected virtual void OnClick()
	{
	}

}
