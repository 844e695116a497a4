using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unit root: holds faction layers, mount flags and bonus totals, and owns the per-frame target and
/// strike-range flags that the AI tasks read.
/// </summary>
public class KUnit : MonoBehaviour {
	public KDBUnit m_dbUnit;	// database info

	public GameClient.NetworkView m_nv = null;			// cache network view

	public bool m_isAI;			// don't set manually!!!
	public KPlayerInfo m_pi;	// playerInfo of unit

	public Transform m_flagTrans;
	public Transform m_lockTrans;
	public KGuiHeadInfo m_uiHeadInfo;

	public string m_prefabName;
	public string m_playerName;
	public LayerMask m_allyFaction;
	public LayerMask m_enemyFaction;
	
	// components
	// the package will effect the functions
	public KDetectCpt m_detectCpt;
	public KNavigationCpt m_navCpt;
	public KFireControlCpt m_fireCtlSysCpt;
	public KHealthCpt m_healthCpt;
	public KAITaskMgrCpt m_taskMgrCpt;
	public List<KLaserSight> m_lasersightCpts = new List<KLaserSight>();
	public KPlasmaStealth m_plasmaStealthCpt;
	public KLaserInterceptor m_laserInterceptorCpt;

	public bool m_lastHasTarget;
	public bool m_curHasTarget;

	public bool m_lastIsInStrikeRange;
	public bool m_curIsInStrikeRange;
	public bool m_isNewTarget;

	public bool m_canEngage = true;		// use for commander

	public Transform m_selfTrans;
	public bool m_isFixedUnit;			// do not apply for optimization
	public EUnitType m_eUnitType = EUnitType.eSurfaceUnit;

	// unit state
	public enum EUnitState
	{
		eAlive,
		eCountdownDestory,
	}
	public EUnitState m_eUnitState = EUnitState.eAlive;

	// sync destroy
	KMsgHandler0 m_rpcSyncDeactiveUnit;

	// sync countdown for destroy (visually)
	KTimer m_countdownTimer = new KTimer(40f);
	
	// weapon mount flag
	public bool m_mountLaserSight;
	public bool m_mountLaserInterceptor;
	public bool m_mountPlasmaSteath;

	// special para
	public float m_totalBonusArmor;
	public float m_totalBonusSpeed;
	public float m_totalBonusReloadSpeed;
	public float m_totalBonusHitRate;
	public float m_totalBonusDetectRange;
	public float m_totalBonusRepairSpeed;

	void Awake()
	{
		m_selfTrans = transform;
		m_nv = this.GetComponent<GameClient.NetworkView>();
		// The handler is subscribed on this GameObject so the deactivate RPC reaches only this
		// unit, and it is unsubscribed in OnDestroy.
		m_rpcSyncDeactiveUnit = new KMsgHandler0(SyncDeactiveUnit);
		m_rpcSyncDeactiveUnit.SubscribeMsg("SyncDeactiveUnit", this.gameObject);
	}


	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_rpcSyncDeactiveUnit);
	}
	
	// use on instantiate unit in base class
	public void InitUnit(GameClient.NetworkViewID _nvi, string _prefabName, bool _isAI, int _mountFlag = 0, float _totalBonusArmor = 0f, float _totalBonusSpeed = 0f, float _totalBonusReloadSpeed = 0f, float _totalBonusHitRate = 0f, float _totalBonusDetectRange = 0f, float _totalBonusRepairSpeed = 0f)
	{
		// parse weapon flag
		if ((_mountFlag & (1 << 0)) != 0) {		// laser sight
			m_mountLaserSight = true;
		}

		if ((_mountFlag & (1 << 1)) != 0) {		// laser interceptor
			m_mountLaserInterceptor = true;
		}

		if ((_mountFlag & (1 << 2)) != 0) {
			m_mountPlasmaSteath = true;
		}
		m_totalBonusArmor = _totalBonusArmor;
		m_totalBonusSpeed = _totalBonusSpeed;
		m_totalBonusReloadSpeed = _totalBonusReloadSpeed;
		m_totalBonusHitRate = _totalBonusHitRate;
		m_totalBonusDetectRange = _totalBonusDetectRange;
		m_totalBonusRepairSpeed = _totalBonusRepairSpeed;

		m_dbUnit = KGameManager.Get().m_dbUserInfo.GetUnitByName(_prefabName);

		// Only the owning peer runs Update, so only the owner computes the target and strike-range
		// flags.
		enabled = m_nv.isMine;
		KPlayerInfo pi = KPlayerInfo.CovertFromNetworkViewID(_nvi);

		m_pi = pi;
		// Back-link from player info to this unit; the player info must exist for this network id
		// or this line throws.
		m_pi.m_unit = this;

		KGameManager gm = KGameManager.Get();
		// Layer and masks come from the faction's diplomatic entry, so m_facID must index
		// m_diplomaticRelations.
		gameObject.layer = gm.m_diplomaticRelations[m_pi.m_facID].gameObject.layer;

		m_allyFaction = gm.m_diplomaticRelations[m_pi.m_facID].m_allyFaction;
		m_enemyFaction = gm.m_diplomaticRelations[m_pi.m_facID].m_enemyFaction;

		m_prefabName = _prefabName;
		m_playerName = pi.name;

		name = m_prefabName + "_fac" + m_pi.m_facID;


		m_isAI = _isAI;

		KMsg2 msgAddFactionFlag = new KMsg2("OnAddFactionFlag", m_pi.m_facID, this);
		msgAddFactionFlag.Emit();

		KUnitComponent[] ucs = GetComponentsInChildren<KUnitComponent>();
		// Every component gets OnInitUnitComponent before any gets OnLateInitUnitComponent, so
		// late init can rely on sibling fields such as m_detectCpt being set.
		for (int i=0; i!=ucs.Length; ++i)
		{
			ucs[i].OnInitUnitComponent(this);	// must!!, if no components for unit do nothing
		}

		for (int i=0; i!=ucs.Length; ++i)
		{
			ucs[i].OnLateInitUnitComponent();	
		}

		// apply special parameter
		if (m_healthCpt != null)
		{
			m_healthCpt.OnBonusHealth(_totalBonusArmor, _totalBonusRepairSpeed);
		}

		if (m_navCpt != null)
		{
			m_navCpt.OnBonusManeuverability(_totalBonusSpeed);
		}

		if (m_detectCpt != null)
		{
			m_detectCpt.OnBonusDetect(_totalBonusDetectRange);
		}

		if (m_fireCtlSysCpt != null)
		{
			m_fireCtlSysCpt.OnBonusFire(_totalBonusReloadSpeed, _totalBonusHitRate);
		}
	}
	
	// use for initial states synchonization
	public void NotifyInitUnit(GameClient.NetworkPlayer _np)
	{
		Debug.Log ("KUnit::NotifyInitUnit =============need more param, FIX IT!!!");
	}

	public void NotifyInitUnitComponent(GameClient.NetworkPlayer _np)
	{
		KUnitComponent[] ucs = GetComponentsInChildren<KUnitComponent>();
		foreach (KUnitComponent uc in ucs)
		{
			uc.NotifyInitUnitComponent(_np);
		}
	}

	// Use this for initialization
	void Start () {
		OnStart();
	}
	
	// Update is called once per frame
	void Update () {
		switch (m_eUnitState)
		{
		case EUnitState.eAlive:
			// Until detection, navigation and fire control are all assigned, the flags stay as
			// they were.
			if (m_detectCpt == null || m_navCpt == null || m_fireCtlSysCpt == null)
			{
				return;
			}
			
			if (m_detectCpt.m_targetInfo.m_targetGO != null)
			{	// has target
				m_curHasTarget = true;

				// Strike range is only evaluated for AI units; for others m_curIsInStrikeRange
				// stays false except when cleared here.
				if (m_isAI)
				{	// AI
					if (m_fireCtlSysCpt.IsInStrikeRange())
					{
						m_curIsInStrikeRange = true;
					}
					else
					{
						m_curIsInStrikeRange = false;
					}
				}
			}
			else
			{	// had no target
				m_curHasTarget = false;
				m_curIsInStrikeRange = false;
			}
			break;
		case EUnitState.eCountdownDestory:
			OnCountdownDestory();
			break;
		}
	}

	protected virtual void OnStart()
	{
	}

	// call by sever
	public void DeactiveUnit()
	{
		// if is local player, diable gui enemy unit info
		if (m_pi == KGameManager.Get().m_combatState.m_localPI)
		{
			KGameManager.Get().m_combatState.m_guiCombatUser.m_guiEnemyUnitParam.gameObject.SetActive(false);
		}

		m_nv.RPC("SyncDeactiveUnit", GameClient.RPCMode.All);
	}

	// call by sever
	// deactive a unit
	[RPC]
	void SyncDeactiveUnit()
	{
		if (GameClient.Network.isServer)
		{	// unRegister unit

			if (m_isAI)
			{	// ai unit
				// The commander index is the layer offset from m_factionStartID; the unit layer
				// must lie in the faction range.
				int cmderIdx = gameObject.layer - KGameManager.Get().m_factionStartID;
				KAICommanderGroup.Get().m_cmders[cmderIdx].UnRegisterUnit(this);
			}

			KGameManager.Get().m_combatState.m_unitList.Remove(this);
		}

		// Re-enabled so non-owners also run Update and count down to Destroy.
		enabled = true;
		m_eUnitState = EUnitState.eCountdownDestory;

		if (m_uiHeadInfo != null)
		{
			m_uiHeadInfo.gameObject.SetActive(false);
		}

		if (m_pi == KGameManager.Get().m_combatState.m_localPI)
		{
			KGameManager.Get().m_combatState.m_guiReload.gameObject.SetActive(false);
		}

		// Components stop through OnDeactive; renderers and audio are then hidden while the object
		// lives out the 40 s countdown.
		BroadcastMessage("OnDeactive", SendMessageOptions.DontRequireReceiver);	// deactive unit compoment

		Renderer[] rs = GetComponentsInChildren<Renderer>();
		for (int i=0; i!=rs.Length; ++i)
		{
			rs[i].enabled = false;
		}

		AudioSource[] ass = GetComponentsInChildren<AudioSource>();
		for (int i=0; i!=ass.Length; ++i)
		{
			ass[i].enabled = false;
		}
	}
	
	void OnCountdownDestory()
	{
		if (m_countdownTimer.Update())
		{
			GameObject.Destroy(gameObject);
		}
	}

	public void EnableLaserSights()
	{
		for (int i=0; i!=m_lasersightCpts.Count; ++i)
		{
			m_lasersightCpts[i].EnableLaserSight();
		}
	}

	public void DisableLaserSights()
	{
		for (int i=0; i!=m_lasersightCpts.Count; ++i)
		{
			m_lasersightCpts[i].DisableLaserSight();
		}
	}

	public void LightenLaserSight()
	{
		for (int i=0; i!=m_lasersightCpts.Count; ++i)
		{
			m_lasersightCpts[i].LightenLaserSight();
		}
	}

	public void DimLaserSight()
	{
		for (int i=0; i!=m_lasersightCpts.Count; ++i)
		{
			m_lasersightCpts[i].DimLaserSight();
		}
	}

	public void OpenLaserInterceptor()
	{
		if (m_laserInterceptorCpt != null)
		{
			m_laserInterceptorCpt.EnableLaserInterceptor();
		}
	}
	public void CloseLaserInterceptor()
	{
		if (m_laserInterceptorCpt != null)
		{
			m_laserInterceptorCpt.DisableLaserInterceptor();
		}
	}

	public void StartStealth()
	{
		if (m_plasmaStealthCpt == null)
		{
			return;
		}
		m_plasmaStealthCpt.StartStealth();
	}

	public void ShutdownStealth()
	{
		if (m_plasmaStealthCpt == null)
		{
			return;
		}
		m_plasmaStealthCpt.ShutdownStealth();
	}
}
