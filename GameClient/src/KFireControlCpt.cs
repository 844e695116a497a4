using UnityEngine;
using GameClient;

public class KFireControlCpt : KUnitComponent
{
	/// <summary>
	/// Order matters: SelectNextWeapon cycles through this array by index and wraps to 0 after the
	/// last entry.
	/// </summary>
	public KWeapon[] m_weaponList;
	public ETargetType m_eTargetType = ETargetType.eTargetAll;
	protected Transform m_fakeTargetTrans;
	/// <summary>
	/// -1 means no weapon is selected. It stays -1 when m_weaponList is empty, and IsInStrikeRange
	/// checks for it.
	/// </summary>
	private int m_curWpnID = -1;
	private KMsgHandler0 m_rpcSyncDetectTarget;
	private KMsgHandler0 m_rpcSyncLostTarget;
	protected override void OnAwake()
	{
		base.OnAwake();
		m_rpcSyncDetectTarget = new KMsgHandler0(SyncDetectTarget);
		m_rpcSyncDetectTarget.SubscribeMsg("SyncDetectTarget", this.gameObject);
		m_rpcSyncLostTarget = new KMsgHandler0(SyncLostTarget);
		m_rpcSyncLostTarget.SubscribeMsg("SyncLostTarget", this.gameObject);
	}
	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_rpcSyncDetectTarget);
		KMessageManager.UnSubscribeMsg(m_rpcSyncLostTarget);
	}
	public override void OnInitUnitComponent(KUnit _unit)
	{
		base.OnInitUnitComponent(_unit);
		_unit.m_fireCtlSysCpt = this;
		// The fake target gives every weapon an aim point 1000 units straight ahead of this unit
		// when no real target is bound.
		var fakeTargetGO = new GameObject();
		fakeTargetGO.name = "FakeTarget";
		m_fakeTargetTrans = fakeTargetGO.transform;
		m_fakeTargetTrans.parent = this.transform;
		// The new object still has world-identity rotation, so forward is (0,0,1). The target
		// lands 1000 units along this unit's local z before its rotation is aligned to the parent.
		m_fakeTargetTrans.localPosition = m_fakeTargetTrans.forward * 1000.0f;
		m_fakeTargetTrans.localRotation = Quaternion.identity;
		// With no weapons, m_curWpnID stays -1 and enabled is left as it was.
		if (m_weaponList.Length == 0) return;
		m_curWpnID = 0;
		// Only the owning instance runs this component. Other instances just receive the Sync
		// RPCs.
		this.enabled = m_nv.isMine;
	}
	public override void OnLateInitUnitComponent()
	{
		base.OnLateInitUnitComponent();
		// Combined target mask. For example, weapons reporting 1 and 4 give 5.
		var targetType = 0;
		for (int i = 0; i != m_weaponList.Length; ++i)
		{
			targetType |= m_weaponList[i].GenerateWeaponTargetType();
			m_weaponList[i].OnBindFakeTarget(m_fakeTargetTrans);
		}
		m_eTargetType = (ETargetType)targetType;
		// The local player's detector follows the first weapon's first ammo. An AI unit owned here
		// searches for anything any weapon can hit.
		if (m_unit.m_pi == KGameManager.Get().m_combatState.m_localPI)
		{
			if (m_unit.m_detectCpt != null && m_weaponList.Length != 0)
			{
				m_unit.m_detectCpt.m_eTargetType = m_weaponList[0].GetFirstAmmoTargetType();
			}
		}
		else if (m_nv.isMine && m_unit.m_isAI)
		{
			if (m_unit.m_detectCpt != null)
			{
				m_unit.m_detectCpt.m_eTargetType = m_eTargetType;
			}
		}
	}
	public override void NotifyInitUnitComponent(NetworkPlayer _np)
	{
		// Sends the current detect state to a player who joins late, so their copies of the
		// weapons match ours.
		if (m_unit.m_detectCpt != null && m_unit.m_detectCpt.m_targetInfo.m_targetGO != null)
		{
			m_nv.RPC("SyncDetectTarget", _np);
		}
	}

	public void OnBonusFire(float _totalBonusReloadSpeed, float _totalBonusHitRate)
	{
		for (int i = 0; i != m_weaponList.Length; ++i)
		{
			m_weaponList[i].OnBonusFire(_totalBonusReloadSpeed, _totalBonusHitRate);
		}
	}
	protected override void OnUpdate()
	{

	}
	public void OnDetectTarget()
	{
		SyncDetectTarget();
		// RPCMode.Others skips this instance, so the local call above is needed too.
		m_nv.RPC("SyncDetectTarget", RPCMode.Others);
	}
	[RPC]
	void SyncDetectTarget()
	{
		for (int i = 0; i != m_weaponList.Length; ++i)
		{
			m_weaponList[i].OnDetectTarget();
		}
	}
	public void OnLostTarget()
	{
		SyncLostTarget();
		m_nv.RPC("SyncLostTarget", RPCMode.Others);
	}
	[RPC]
	void SyncLostTarget()
	{
		for (int i = 0; i != m_weaponList.Length; ++i)
		{
			m_weaponList[i].OnLostTarget();
		}
	}
	public bool IsInStrikeRange()
	{
		if (m_curWpnID == -1) return false;
		return m_weaponList[m_curWpnID].IsInStrikeRange();
	}
	public void EngageTarget()
	{
		for (int i = 0; i != m_weaponList.Length; ++i)
		{
			m_weaponList[i].OnBeginFire(KWeapon.EFireMode.eAutoFire);
		}
	}
	public void DisengageTarget()
	{
		for (int i = 0; i != m_weaponList.Length; ++i)
		{
			m_weaponList[i].OnEndFire();
		}
	}
	public void ManualFire()
	{
		if (m_weaponList.Length == 0) return;
		m_weaponList[m_curWpnID].OnBeginFire(KWeapon.EFireMode.eManualFire);
	}
	public void SelectNextWeapon()
	{
		if (m_weaponList.Length == 0) return;
		// Weapon and ammo cannot be switched while the current weapon is triggering or firing.
		if (m_weaponList[m_curWpnID].m_eWpnState == KWeapon.EWeaponState.eTrigger || m_weaponList[m_curWpnID].m_eWpnState == KWeapon.EWeaponState.eFire) return;
		// Next ammo in the same weapon is tried first. Only when none is left does selection move
		// on, e.g. index 2 of 3 wraps to 0.
		if (!m_weaponList[m_curWpnID].SelectNextAmmo())
		{
			m_curWpnID++;
			if (m_curWpnID == m_weaponList.Length)
			{
				m_curWpnID = 0;
			}
		}
		m_weaponList[m_curWpnID].UpdateTargetType();
	}
	public string GetCurrentAmmoName()
	{
		if (m_weaponList.Length == 0) return string.Empty;
		return m_weaponList[m_curWpnID].GetCurrentAmmoName();
	}
	public int GetCurrentAmmoCount()
	{
		if (m_weaponList.Length == 0) return 0;
		return m_weaponList[m_curWpnID].GetCurrentAmmoCount();
	}
	public string GetCurrentAmmoTypeName()
	{
		if (m_weaponList.Length == 0) return string.Empty;
		return m_weaponList[m_curWpnID].GetCurrentAmmoTypeName();
	}
	public KTimer GetCurrentAmmoReloadTimer()
	{
		if (m_weaponList.Length == 0) return null;
		return m_weaponList[m_curWpnID].GetCurrentAmmoReloadInterval();
	}
	public void AddAmmo(string _ammoName, int _count)
	{
		for (int i = 0; i != m_weaponList.Length; ++i)
		{
			m_weaponList[i].AddAmmo(_ammoName, _count);
		}
	}
	public KWeapon GetCurrentWeapon()
	{
		return m_weaponList[m_curWpnID];
	}
	public void HoldFire(bool _isHoldFire)
	{
		for (int i = 0; i != m_weaponList.Length; ++i)
		{
			m_weaponList[i].HoldFire(_isHoldFire);
		}
	}
}
