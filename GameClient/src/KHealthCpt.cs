using UnityEngine;
using GameClient;

/// <summary>
/// Health of a unit. Damage is decided on the owning peer, then applied on every peer through
/// SyncDecHealth.
/// </summary>
public class KHealthCpt : KUnitComponent
{
	public  float m_maxHealth = 100.0f;
	public float m_curHealth = 100.0f;
	public float m_maxHealthLoss = 50.0f;
	private float m_curHealthLoss = 0.0f;
	private float m_recoveySpd = 10.0f;
	private KTimer m_recoveryTimer = new KTimer(1.0f);
	public bool m_startRecovery = false;
	private bool m_isAlive = true;
	public GameObject m_wreckage;
	public KDamageEffect[] m_damageEffects;
	private KMsgHandler1<float> m_rpcSyncDecHealth;
	private KMsgHandler3<NetworkViewID, float, int> m_rpcSyncOnHitWithPlayerInfo;
	private KMsgHandler2<int, float> m_rpcSyncOnHit;
	private KMsgHandler0 m_rpcSyncRespawnWreck;
	private KMsgHandler3<NetworkViewID, int, NetworkViewID> m_rpcSyncBroadcastKillInfo;
	/// <summary>
	/// Each handler is bound to the same string the RPC calls use, so renaming a method means
	/// changing both. OnDestroy unsubscribes all five.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
		m_rpcSyncDecHealth = new KMsgHandler1<float>(this.SyncDecHealth);
		m_rpcSyncDecHealth.SubscribeMsg("SyncDecHealth", this.gameObject);
		m_rpcSyncOnHitWithPlayerInfo = new KMsgHandler3<NetworkViewID, float, int>(SyncOnHitWithPlayerInfo);
		m_rpcSyncOnHitWithPlayerInfo.SubscribeMsg("SyncOnHitWithPlayerInfo", this.gameObject);
		m_rpcSyncOnHit = new KMsgHandler2<int, float>(this.SyncOnHit);
		m_rpcSyncOnHit.SubscribeMsg("SyncOnHit", this.gameObject);
		m_rpcSyncRespawnWreck = new KMsgHandler0(SyncRespawnWreck);
		m_rpcSyncRespawnWreck.SubscribeMsg("SyncRespawnWreck", this.gameObject);
		m_rpcSyncBroadcastKillInfo = new KMsgHandler3<NetworkViewID,int,NetworkViewID>(SyncBroadcastKillInfo);
		m_rpcSyncBroadcastKillInfo.SubscribeMsg("SyncBroadcastKillInfo", this.gameObject);
	}
	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_rpcSyncDecHealth);
		KMessageManager.UnSubscribeMsg(m_rpcSyncOnHitWithPlayerInfo);
		KMessageManager.UnSubscribeMsg(m_rpcSyncOnHit);
		KMessageManager.UnSubscribeMsg(m_rpcSyncRespawnWreck);
		KMessageManager.UnSubscribeMsg(m_rpcSyncBroadcastKillInfo);
	}
	public override void OnInitUnitComponent(KUnit _unit)
	{
		base.OnInitUnitComponent(_unit);
		_unit.m_healthCpt = this;
		if (m_unit.m_dbUnit != null)
		{
			m_maxHealth = m_unit.m_dbUnit.m_health;
			m_curHealth = m_maxHealth;
			m_recoveySpd = m_unit.m_dbUnit.m_repairSpeed;
		}
	}
	public override void NotifyInitUnitComponent(NetworkPlayer _np)
	{
		// Sends the damage taken so far to a newly joined player, so its copy starts at the same
		// health.
		m_nv.RPC("SyncDecHealth", _np, m_maxHealth - m_curHealth);
	}
	public void OnBonusHealth(float _healthRate, float _repairRate)
	{
		// The rates are percentages. For example, _healthRate 20 turns a maximum of 100 into 120.
		// Current health is refilled to the new maximum.
		m_maxHealth = m_maxHealth * (1.0f + _healthRate * 0.01f);
		m_curHealth = m_maxHealth;
		m_recoveySpd = m_recoveySpd * (1.0f + _repairRate * 0.01f);
	}
	protected override void OnUpdate()
	{
		// Once started, recovery runs every frame until health passes the maximum. It only starts
		// on a timer tick while the unit is below the maximum.
		if (m_startRecovery)
		{
			m_curHealth += m_recoveySpd * Time.deltaTime;
			float rate = m_curHealth / m_maxHealth;
			m_unit.m_uiHeadInfo.m_bloodSlider.sliderValue = rate;
			float val = 1.0f - rate;
			foreach (var it in m_damageEffects)
			{
				it.OnDamage(val);
			}
			if (m_curHealth > m_maxHealth)
			{
				m_curHealth = m_maxHealth;
				m_startRecovery = false;
			}
		}
		else
		{
			if (m_recoveryTimer.Update() && m_curHealth < m_maxHealth)
			{
				m_startRecovery = true;
			}
		}
	}
	/// <summary>
	/// RPCMode.All includes this peer, so the local copy is changed through the same path as the
	/// remote ones.
	/// </summary>
	void DecHealth(float _decHealth)
	{
		m_nv.RPC("SyncDecHealth", RPCMode.All, _decHealth);
	}
	[RPC]
	void SyncDecHealth(float _decHealth)
	{
		m_unit.ShutdownStealth();
		m_unit.m_uiHeadInfo.DecHealth((int)_decHealth);
		// Health never stays below 0. Reaching 0 marks the unit dead but does not remove it here.
		m_curHealth -= _decHealth;
		if (m_curHealth <= 0)
		{
			m_curHealth = 0;
			m_isAlive = false;
		}
		else
		{
			// Every m_maxHealthLoss of damage, an owned AI unit starts avoiding. With 50, hits of
			// 20, 20 and 15 trigger on the third hit, and the count restarts at 0.
			m_curHealthLoss += _decHealth;
			if (m_curHealthLoss >= m_maxHealthLoss)
			{
				m_curHealthLoss = 0.0f;
				if (m_unit.m_isAI)
				{
					if (m_nv.isMine)
					{
						if (m_unit.m_taskMgrCpt != null)
						{
							m_unit.m_taskMgrCpt.StartTask("taskAvoid");
						}
					}
				}
			}
		}
		var rate = m_curHealth / m_maxHealth;
		m_unit.m_uiHeadInfo.m_bloodSlider.sliderValue = rate;
		var val = 1.0f - rate;
		for (int i = 0; i != m_damageEffects.Length; ++i)
		{
			m_damageEffects[i].OnDamage(val);
		}
		// Warns the local player that their own faction's HQ is under attack, with health as a
		// whole percentage (rate 0.374 gives 37).
		if (m_unit.m_pi.m_ePlayerRole == KPlayerInfo.EPlayerRole.eHQUnit
			&& m_unit.m_pi.m_facID == KGameManager.Get().m_combatState.m_localPI.m_facID)
		{
			if (KGameManager.Get().m_combatState.m_localPI.m_unit != null)
			{
				var percentage = (int)(rate * 100);
				KGameManager.Get().m_combatState.m_localPI.m_unit.m_uiHeadInfo.HintHQUnderAttack(percentage);
			}
		}
	}
	public void OnBulletHit(KOnBulletHitInfo _bhi)
	{
		// Hits are sent only to the unit's owner. Hits with no known weapon user are dropped.
		if (_bhi.m_wpnUserPI != null)
		{
			m_nv.RPC("SyncOnHitWithPlayerInfo", m_nv.owner, _bhi.m_wpnUserPI.m_nv.viewID, _bhi.m_decHealth, (int)_bhi.m_eAmmoType);
		}
	}
	public void OnExplosionHit(KOnExplosionHitInfo _ehi)
	{
		if (_ehi.m_wpnUserPI != null)
		{
			m_nv.RPC("SyncOnHitWithPlayerInfo", m_nv.owner, _ehi.m_wpnUserPI.m_nv.viewID, _ehi.m_decHealth, (int)_ehi.m_eAmmoType);
		}
	}
	/// <summary>
	/// Removes the unit without experience, kill bonus or kill message.
	/// </summary>
	public void OnSuicide(KAmmoInfo _ammoInfo)
	{
		KOnExplosionHitInfo ehi = _ammoInfo.m_ammo.m_prefabGO.GetComponent<KOnExplosionHitInfo>();
		m_unit.DeactiveUnit();
		m_unit.m_pi.RespawnUnit();
		RespawnWreck();
	}
	private float ComputeExp(float _decHealth)
	{
		// Experience is the unit's price times the share of base health removed, raised 1% per
		// rank level above 1. Price 1000, 25 of 100 health, rank level 3 gives 255.
		var deadedRate = _decHealth / m_unit.m_dbUnit.m_health;
		var exp = m_unit.m_pi.m_curUnitPrice * deadedRate * (((KGameManager.Get().m_dbUserInfo.GetRankLevel(m_unit.m_pi.m_rank) - 1) * 0.01f) + 1.0f);
		return exp;
	}
	[RPC]
	void SyncOnHitWithPlayerInfo(NetworkViewID _nvi, float _decHealh, int _ammoType)
	{
		// Only the owner applies damage. Dead units and hits from the same faction layer are
		// ignored.
		if (!m_nv.isMine)
		{
			return;
		}
		if (!m_isAlive) return;
		var tmpPI = KPlayerInfo.CovertFromNetworkViewID(_nvi);
		if (m_unit.m_pi.m_facLayer == tmpPI.m_facLayer) return;
		if (m_unit.m_pi == KGameManager.Get().m_combatState.m_localPI)
		{
			m_unit.m_uiHeadInfo.ShowBloodBar();
		}
		// Damage is capped at the remaining health, so experience counts only health actually
		// lost.
		if (m_curHealth < _decHealh)
		{
			_decHealh = m_curHealth;
		}
		DecHealth(_decHealh);
		var bonusHit = ComputeExp(_decHealh);
		tmpPI.BonusHit((int)bonusHit);
		// This check relies on DecHealth having already run SyncDecHealth locally and updated
		// m_isAlive.
		if (!m_isAlive)
		{
			m_unit.DeactiveUnit();
			m_unit.m_pi.RespawnUnit();
			RespawnWreck();
			// The kill bonus is a quarter of the rank-scaled price. Price 1000 at rank level 1
			// gives 250.
			var bonusKill = m_unit.m_pi.m_curUnitPrice*((KGameManager.Get().m_dbUserInfo.GetRankLevel(m_unit.m_pi.m_rank) - 1) * 0.01f + 1.0f) * 0.25f;
			tmpPI.BonusKill((int)bonusKill);
			BroadcastKillInfo(tmpPI, _ammoType, m_unit.m_pi);
		}
	}
	void BroadcastKillInfo(KPlayerInfo _killerPI, int _ammoType, KPlayerInfo _deadPI)
	{
		// Shown here, then sent only to the other peers, so no one sees the message twice.
		KGameManager.Get().m_combatState.m_guiKillInfoPanel.ShowInfo(_killerPI, KGameManager.Get().m_ammoPrefabLibrary.GetSpecificPrefab(_ammoType).name, _deadPI);
		m_nv.RPC("SyncBroadcastKillInfo", RPCMode.Others, _killerPI.m_nv.viewID, _ammoType, _deadPI.m_nv.viewID);
	}
	[RPC]
	void SyncBroadcastKillInfo(NetworkViewID _killerID, int _ammoType, NetworkViewID _deadID)
	{
		var killerPI = KPlayerInfo.CovertFromNetworkViewID(_killerID);
		var deadPI = KPlayerInfo.CovertFromNetworkViewID(_deadID);
		KGameManager.Get().m_combatState.m_guiKillInfoPanel.ShowInfo(killerPI, KGameManager.Get().m_ammoPrefabLibrary.GetSpecificPrefab(_ammoType).name, deadPI);
	}
	[RPC]
	void SyncOnHit(int _wpnUserLayer, float _decHealh)
	{
		if (!m_nv.isMine)
		{
			return;
		}
		if (!m_isAlive) return;
		if (m_unit.gameObject.layer == _wpnUserLayer) return;
		if (!m_isAlive)
		{
			m_unit.DeactiveUnit();
			m_unit.m_pi.RespawnUnit();
			RespawnWreck();
		}
	}
	public void OnMeleeHit(KOnMeleeHitInfo _mhi)
	{
	}
	private void RespawnWreck()
	{
		if (m_wreckage != null)
		{
			var wreckage = (GameObject)GameObject.Instantiate(m_wreckage, m_unit.m_selfTrans.position, m_unit.m_selfTrans.rotation);
			if (!m_unit.m_isAI)
			{
				// A player's camera switches to follow the wreck.
				KGameManager.Get().m_combatState.m_rtsCam.m_playerUnitTrans = wreckage.transform;
			}
			// Sent only when the wreck was created here, so receivers always have m_wreckage set
			// on the sender.
			m_nv.RPC("SyncRespawnWreck", RPCMode.Others);
		}
	}
	[RPC]
	void SyncRespawnWreck()
	{
		GameObject.Instantiate(m_wreckage, m_unit.m_selfTrans.position, m_unit.m_selfTrans.rotation);
	}
}
