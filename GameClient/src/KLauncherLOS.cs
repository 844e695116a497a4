using UnityEngine;
using GameClient;
using System.Collections.Generic;

/// <summary>
/// Weapon that fires bursts from a list of ammo types, each with its own count, scatter and target
/// type; the owner fires and other clients replay the shots over RPC.
/// </summary>
public class KLauncherLOS : KWeapon
{
	public Transform m_mainLaunchTrans;
	public KAmmoInfo[] m_ammoList;
	protected GameObject m_curLaunchAmmo;
	public Collider[] m_ignoreColliders;
	public KMuzzleFlash[] m_muzzleFlashList;
	public float m_barrelRotSpd;

	/// <summary>
	/// -1 means no ammo is chosen; OnUpdate skips the weapon state machine while m_curAmmoID stays
	/// -1, so an empty m_ammoList leaves the weapon idle.
	/// </summary>
	protected int m_chooseAmmoID = -1;
	protected int m_curAmmoID = -1;
	public List<KAmmoInfo> m_surfaceTargetAmmoList = new List<KAmmoInfo>();
	public List<KAmmoInfo> m_skyTargetAmmoList = new List<KAmmoInfo>();

	public bool m_isInStrikeRange = false;
	public float m_strikeRange = 50f;
	protected float m_strikeRangeSqr;

	private KMsgHandler1<int> m_rpcSyncTrigger;
	private KMsgHandler1<Vector3> m_rpcLaunchSingleAmmo;

	protected override void OnAwake()
	{
		base.OnAwake();

		m_rpcSyncTrigger = new KMsgHandler1<int>(SyncTrigger);
		m_rpcSyncTrigger.SubscribeMsg("SyncTrigger", gameObject);

		m_rpcLaunchSingleAmmo = new KMsgHandler1<Vector3>(LaunchSingleAmmo);
		m_rpcLaunchSingleAmmo.SubscribeMsg("LaunchSingleAmmo", gameObject);
	}

	/// <summary>
	/// Removes both RPC handlers registered in OnAwake so that no message reaches a destroyed
	/// object.
	/// </summary>
	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_rpcSyncTrigger);
		KMessageManager.UnSubscribeMsg(m_rpcLaunchSingleAmmo);
	}

	public override void OnInitUnitComponent(KUnit _unit)
	{
		base.OnInitUnitComponent(_unit);
		if (m_ammoList.Length > 0)
		{
			m_chooseAmmoID = 0;
			m_curAmmoID = 0;
		}

		// The rank level is only used for AI units, to decide which ammo they are allowed to fire.
		int rankLvl = KGameManager.Get().m_dbUserInfo.GetRankLevel(_unit.m_pi.m_rank);
		m_strikeRangeSqr = m_strikeRange * m_strikeRange;

		if (m_unit.m_dbUnit != null)
		{
			for (int ii = 0; ii != m_ammoList.Length; ++ii)
			{
				KAmmoInfo ammoInfo = m_ammoList[ii];
				KDBUnitAmmo dbUnitAmmo = m_unit.m_dbUnit.GetUnitAmmo(ammoInfo.m_ammo.m_prefabGO.name);
				// Every ammo type writes the same reload timer, so the last entry in m_ammoList
				// sets the reload interval.
				m_reloadTimer.m_fInterval = dbUnitAmmo.m_reloadTime;
				if (dbUnitAmmo.m_dbAmmo != null)
				{
					ammoInfo.m_decHealth = dbUnitAmmo.m_dbAmmo.m_damage;

					// The local player's ammo comes from stored quantities, while an AI gets
					// unlimited ammo for types its rank allows and zero for the rest. Any other
					// unit keeps the counts it had.
					if (m_unit.m_pi == KGameManager.Get().m_combatState.m_localPI)
					{
						ammoInfo.m_ammoCnt = dbUnitAmmo.m_dbAmmo.m_quantity;
					}
					else if (m_unit.m_isAI)
					{
						int requireRank = KGameManager.Get().m_dbUserInfo.GetAmmoRequireRankLevel(ammoInfo.m_ammo.m_prefabGO.name);
						if (requireRank <= rankLvl)
						{
							ammoInfo.m_ammoCnt = int.MaxValue;
						}
						else
						{
							ammoInfo.m_ammoCnt = 0;
						}
					}
				}
				// 完全以不對外開放編輯的資料爲主
				ammoInfo.m_eTargetType = dbUnitAmmo.m_eTargetType;
				ammoInfo.m_scatterCoef = dbUnitAmmo.m_scatterCoef;
				ammoInfo.m_targetSkyUnitScatterRatio = dbUnitAmmo.m_targetSkyUnitScatterRatio;
			}
		}
	}

	/// <summary>
	/// The bonus only scales part of each value. With a reload of 3 s and a 50% bonus: 1 + 2 * 0.5
	/// = 2 s. With a scatter of 4 and a 50% bonus: 2 + 2 * 0.5 = 3. A bonus above 100 would push
	/// the value below zero, so it is clamped.
	/// </summary>
	public override void OnBonusFire(float _totalBonusReloadSpeed, float _totalBonusHitRate)
	{
		{
			float quarter = (float)m_reloadTimer.m_fInterval / 3f;
			m_reloadTimer.m_fInterval = quarter + quarter * 2 * (1f - _totalBonusReloadSpeed * 0.01f);
			if (m_reloadTimer.m_fInterval < 0)
				m_reloadTimer.m_fInterval = 0;
		}

		for (int ii = 0; ii != m_ammoList.Length; ++ii)
		{
			KAmmoInfo ammoInfo = m_ammoList[ii];
			float half = ammoInfo.m_scatterCoef * 0.5f;
			ammoInfo.m_scatterCoef = half + half * (1f - _totalBonusHitRate * 0.01f);
			if (ammoInfo.m_scatterCoef < 0f)
				ammoInfo.m_scatterCoef = 0f;
		}
	}

	protected override void OnUpdate()
	{
		if (m_curAmmoID == -1)
			return;
		base.OnUpdate();
	}

	public override bool IsInStrikeRange()
	{
		// Compares squared distances against m_strikeRangeSqr, which OnInitUnitComponent sets, so
		// no square root is needed.
		if ((m_targetInfo.m_uc.GetAimPos() - m_mainLaunchTrans.position).sqrMagnitude <= m_strikeRangeSqr)
			m_isInStrikeRange = true;
		else
			m_isInStrikeRange = false;

		return m_isInStrikeRange;
	}

	public override void OnBeginFire(EFireMode _eFireMode = EFireMode.eAutoFire)
	{
		// Only the owning AI picks its ammo at random, and it can get -1 when no ammo suits the
		// target type.
		if (m_nv.isMine && m_unit.m_isAI)
		{
			m_chooseAmmoID = AIChooseRandomAmmo();
		}

		m_eFireMode = _eFireMode;
	}

	public override void OnEndFire()
	{
		m_eFireMode = EFireMode.eCeaseFire;
	}

	protected override void OnWeaponReady()
	{
		// A choice of -1 or cease fire keeps the weapon in Ready.
		if (m_chooseAmmoID != -1 && m_eFireMode != EFireMode.eCeaseFire)
		{
			m_curAmmoID = m_chooseAmmoID;

			// Only the local player is blocked for lacking a full burst. AI and remote units go on
			// to fire.
			if (m_unit.m_pi == KGameManager.Get().m_combatState.m_localPI)
			{
				KAmmoInfo ammoInfo = m_ammoList[m_curAmmoID];
				if (ammoInfo.m_ammoCnt < ammoInfo.m_burstCnt)
				{
					m_eFireMode = EFireMode.eCeaseFire;
					m_unit.m_uiHeadInfo.HintOutOfAmmo();
					return;
				}
			}

			m_eWpnState = EWeaponState.eTrigger;
		}
	}

	protected override void OnWeaponTrigger()
	{
		switch (m_eFireMode)
		{
		case EFireMode.eAutoFire:
		{
			if (m_targetInfo.m_targetGO == null)
			{
				m_eWpnState = EWeaponState.eReady;
				return;
			}

			if (m_isHoldFire)
				return;

			// High-trajectory ammo skips the aim-angle check because it is not fired along a
			// straight line to the target.
			if (m_ammoList[m_curAmmoID].m_useHighTrajectory)
			{
				Trigger();
				return;
			}

			if (IsInTolerateTriggerAngle())
			{
				Trigger();
			}
		}
		break;
		case EFireMode.eManualFire:
			Trigger();
			break;
		}
	}

	protected override bool IsInTolerateTriggerAngle()
	{
		Vector3 v3AimPos = m_targetInfo.m_uc.GetAimPos();
		Vector3 v3DirToAim = v3AimPos - m_mainLaunchTrans.position;
		float angle = Vector3.Angle(m_mainLaunchTrans.forward, v3DirToAim);
		if (angle < m_tolerateFireAngle)
			return true;
		return false;
	}

	protected override void Trigger()
	{
		m_eWpnState = EWeaponState.eFire;
		// Other clients get the ammo index so that their replay uses the same ammo type.
		m_nv.RPC("SyncTrigger", RPCMode.Others, m_curAmmoID);

		foreach (KMuzzleFlash muzzleFlash in m_muzzleFlashList)
			muzzleFlash.OnBeginEffect();
	}

	[RPC]
	void SyncTrigger(int _curAmmoIdx)
	{
		m_eWpnState = EWeaponState.eFire;
		m_curAmmoID = _curAmmoIdx;

		foreach (KMuzzleFlash muzzleFlash in m_muzzleFlashList)
			muzzleFlash.OnBeginEffect();
	}

	protected override void OnWeaponFire()
	{
		if (m_isHoldFire)
			return;

		if (m_barrelRotSpd != 0f)
			m_selfTrans.RotateAroundLocal(Vector3.forward, m_barrelRotSpd * Time.deltaTime);

		KAmmoInfo ammoInfo = m_ammoList[m_curAmmoID];
		// For synced ammo only the owner spawns shots and sends each direction by RPC. Otherwise
		// every client spawns its own shots locally.
		if (ammoInfo.m_syncAmmo)
		{
			if (m_nv.isMine)
			{
				// 用於時間同步射擊
				if (ammoInfo.m_curBurstIdx != 0)
				{
					if (ammoInfo.m_burstTimer.Update() == false)
						return;
				}
				LaunchSyncAmmo();

				ammoInfo.m_curBurstIdx++;
				// Ammo count and consumption change only once per completed burst, by m_burstCnt.
				if (ammoInfo.m_curBurstIdx == ammoInfo.m_burstCnt)
				{
					ammoInfo.m_curBurstIdx = 0;
					m_eWpnState = EWeaponState.eReload;

					if (m_unit.m_pi == KGameManager.Get().m_combatState.m_localPI)
					{
						KDBAmmo dbAmmo = KGameManager.Get().m_dbUserInfo.GetAmmo(ammoInfo.m_ammo.m_prefabGO.name);
						if (dbAmmo != null)
						{
							dbAmmo.AddConsume(ammoInfo.m_burstCnt);
						}

						ammoInfo.m_ammoCnt -= ammoInfo.m_burstCnt;
						KGameManager.Get().m_combatState.m_guiCombatUser.UpdateAmmoCount();
						KGameManager.Get().m_combatState.m_guiReload.OnShowUIReloadProgress();
					}
					else if (m_nv.isMine && m_unit.m_isAI)
					{
						ammoInfo.m_ammoCnt -= ammoInfo.m_burstCnt;
					}

					foreach (KMuzzleFlash muzzleFlash in m_muzzleFlashList)
						muzzleFlash.OnEndEffect();

					// Ammo marked for suicide makes the unit destroy itself after its burst.
					if (ammoInfo.m_canSuicide)
						m_unit.m_healthCpt.OnSuicide(ammoInfo);
				}
			}
		}
		else
		{
			// 用於其他client射擊動畫同步
			if (ammoInfo.m_curBurstIdx != 0)
			{
				if (ammoInfo.m_burstTimer.Update() == false)
					return;
			}
			LaunchAsyncAmmo();

			ammoInfo.m_curBurstIdx++;
			if (ammoInfo.m_curBurstIdx == ammoInfo.m_burstCnt)
			{
				ammoInfo.m_curBurstIdx = 0;
				m_eWpnState = EWeaponState.eReload;

				if (m_unit.m_pi == KGameManager.Get().m_combatState.m_localPI)
				{
					KDBAmmo dbAmmo = KGameManager.Get().m_dbUserInfo.GetAmmo(ammoInfo.m_ammo.m_prefabGO.name);
					if (dbAmmo != null)
					{
						dbAmmo.AddConsume(ammoInfo.m_burstCnt);
					}

					ammoInfo.m_ammoCnt -= ammoInfo.m_burstCnt;
					KGameManager.Get().m_combatState.m_guiCombatUser.UpdateAmmoCount();
					KGameManager.Get().m_combatState.m_guiReload.OnShowUIReloadProgress();
				}
				else if (m_nv.isMine && m_unit.m_isAI)
				{
					ammoInfo.m_ammoCnt -= ammoInfo.m_burstCnt;
				}

				foreach (KMuzzleFlash muzzleFlash in m_muzzleFlashList)
					muzzleFlash.OnEndEffect();
			}
		}
	}

	protected override void OnWeaponReload()
	{
		if (m_reloadTimer.Update())
		{
			// In auto fire an owning AI re-rolls its next ammo after every reload, and manual fire
			// stops after one burst.
			if (m_eFireMode == EFireMode.eAutoFire && m_nv.isMine && m_unit.m_isAI)
				m_chooseAmmoID = AIChooseRandomAmmo();
			if (m_eFireMode == EFireMode.eManualFire)
				m_eFireMode = EFireMode.eCeaseFire;
			m_eWpnState = EWeaponState.eReady;
		}
	}

	int AIChooseRandomAmmo()
	{
		int chooseAmmoID = -1;
		// The result is an index into m_ammoList taken from the filled lists. It stays -1 for any
		// other unit type, or when the list for the target type is empty.
		switch (m_targetInfo.m_uc.m_unit.m_eUnitType)
		{
		case EUnitType.eSurfaceUnit:
		{
			if (m_surfaceTargetAmmoList.Count == 0)
				return -1;

			int ammoIndex = UnityEngine.Random.Range(0, m_surfaceTargetAmmoList.Count);
			chooseAmmoID = m_surfaceTargetAmmoList[ammoIndex].m_ammoIdx;
		}
		break;
		case EUnitType.eSkyUnit:
		{
			if (m_skyTargetAmmoList.Count == 0)
				return -1;

			int ammoIndex = UnityEngine.Random.Range(0, m_skyTargetAmmoList.Count);
			chooseAmmoID = m_skyTargetAmmoList[ammoIndex].m_ammoIdx;
		}
		break;
		}

		return chooseAmmoID;
	}

	/// <summary>
	/// Starts from the selected launch transform's forward, aims straight at the target for
	/// aim-line ammo or for direct-fire auto mode, then scatters the direction. Sky targets scale
	/// the scatter by m_targetSkyUnitScatterRatio.
	/// </summary>
	Vector3 GenerateLaunchDir()
	{
		KAmmoInfo ammoInfo = m_ammoList[m_curAmmoID];
		ammoInfo.m_ammo.SelectTransform();
		Transform selectTrans = ammoInfo.m_ammo.GetSelectTransform();
		Vector3 dirTo = selectTrans.forward;
		if (ammoInfo.m_useAimLineTrans && m_targetInfo.m_targetGO != null)
			dirTo = m_targetInfo.m_uc.GetAimPos() - selectTrans.position;
		if (m_eFireMode == EFireMode.eAutoFire && ammoInfo.m_isNLOS == false && m_targetInfo.m_targetGO != null)
			dirTo = m_targetInfo.m_uc.GetAimPos() - selectTrans.position;

		if (ammoInfo.m_scatterCoef != 0f)
		{
			if (m_targetInfo.m_targetGO == null)
				dirTo = KAuxLib.GetScatterDir(selectTrans.position, dirTo, ammoInfo.m_scatterCoef);
			else
			{
				if (m_targetInfo.m_uc.m_unit.m_eUnitType == EUnitType.eSkyUnit)
					dirTo = KAuxLib.GetScatterDir(selectTrans.position, dirTo, ammoInfo.m_scatterCoef * ammoInfo.m_targetSkyUnitScatterRatio);
				else
					dirTo = KAuxLib.GetScatterDir(selectTrans.position, dirTo, ammoInfo.m_scatterCoef);
			}
		}
		dirTo.Normalize();

		return dirTo;
	}

	// 當此武器為不能時間同步直線瞄準時，射擊時更新，啟動之前預測值的向量
	protected void LaunchSyncAmmo()
	{
		Vector3 dirTo = GenerateLaunchDir();
		LaunchSingleAmmo(dirTo);
		m_nv.RPC("LaunchSingleAmmo", RPCMode.Others, dirTo);
	}

	[RPC]
	protected void LaunchSingleAmmo(Vector3 _scatterDir)
	{
		// Runs on the owner and, through RPC, on other clients, using their m_curAmmoID as set by
		// SyncTrigger.
		KAmmoInfo ammoInfo = m_ammoList[m_curAmmoID];
		Transform ammoLaunchTrans = ammoInfo.m_ammo.GetSelectTransform();
		Vector3 pos = ammoLaunchTrans.position;
		if (ammoInfo.m_offsetZFromLaunchTrans != 0)
		{
			// Moves the spawn point forward along the shot direction by the configured offset.
			pos += _scatterDir * ammoInfo.m_offsetZFromLaunchTrans;
		}
		Quaternion rot = Quaternion.LookRotation(_scatterDir);
		m_curLaunchAmmo = (GameObject)(Instantiate(ammoInfo.m_ammo.m_prefabGO, pos, rot));

		KProjectile proj = m_curLaunchAmmo.GetComponent<KProjectile>();
		if (m_targetInfo.m_targetGO != null)
			proj.m_targetTrans = m_targetInfo.m_uc.transform;

		// Only the owning side's projectile is marked as the owner in its hit info.
		proj.m_isOwner = m_nv.isMine;
		proj.m_hitInfo.m_isOwner = proj.m_isOwner;
		proj.m_hitInfo.m_wpnUserPI = m_unit.m_pi;
		proj.m_hitInfo.m_wpnUserLayer = m_unit.gameObject.layer;
		proj.m_hitInfo.m_decHealth = ammoInfo.m_decHealth;
		proj.SetEjectSpeed(ammoInfo.m_ejectSpd);
		proj.IgnoreCollider(m_ignoreColliders);
		proj.m_launchTrans = ammoLaunchTrans;

		if (ammoInfo.m_recoil != null)
			ammoInfo.m_recoil.AddRecoil();

		foreach (KInstantiateInfo fireEffectInfo in ammoInfo.m_fireEffectList)
		{
			fireEffectInfo.SelectTransform();
			Instantiate(fireEffectInfo.m_prefabGO, fireEffectInfo.GetSelectTransform().position, fireEffectInfo.GetSelectTransform().rotation);
		}

		if (ammoInfo.m_sndLaunch != null)
			ammoInfo.m_sndLaunch.Play();

		// Any shot ends the unit's stealth.
		m_unit.ShutdownStealth();
	}

	// 當此武器為可時間同步(直線瞄準)時，射擊時使用
	protected void LaunchAsyncAmmo()
	{
		Vector3 dirTo = GenerateLaunchDir();
		LaunchSingleAmmo(dirTo);
	}

	public override ETargetType GetFirstAmmoTargetType()
	{
		return m_ammoList[0].m_eTargetType;
	}

	// 讓砲管使用下一種彈藥種類
	public override bool SelectNextAmmo()
	{
		++m_chooseAmmoID;
		if (m_chooseAmmoID == m_ammoList.Length)
		{
			m_chooseAmmoID = 0;
			m_curAmmoID = m_chooseAmmoID;
			return false;
		}
		m_curAmmoID = m_chooseAmmoID;
		return true;
	}

	public override void UpdateTargetType()
	{
		if (m_unit.m_detectCpt != null)
		{
			m_unit.m_detectCpt.ChangeTargetType(m_ammoList[m_chooseAmmoID].m_eTargetType);
		}
	}

	// 取得砲對象現在使用的彈藥種類
	public KAmmoInfo GetCurrentAmmoInfo()
	{
		if (m_ammoList.Length == 0)
			return null;
		return m_ammoList[m_curAmmoID];
	}

	public override string GetCurrentAmmoName()
	{
		if (m_ammoList.Length == 0)
			return string.Empty;
		return m_ammoList[m_curAmmoID].m_ammo.m_prefabGO.name;
	}

	public override string GetCurrentAmmoTypeName()
	{
		if (m_ammoList.Length == 0)
			return string.Empty;
		return m_ammoList[m_curAmmoID].m_ammo.m_prefabGO.name;
	}

	public override int GetCurrentAmmoCount()
	{
		if (m_ammoList.Length == 0)
			return 0;
		return m_ammoList[m_curAmmoID].m_ammoCnt;
	}

	public override KTimer GetCurrentAmmoReloadInterval()
	{
		return m_reloadTimer;
	}

	/// <summary>
	/// 從第一個子彈所支援的目標類型起，累加聯集成為砲臺的目標類型，同時填入各類別的查表[彈藥註冊號]
	/// 至此可以透過目標類型來檢視彈藥註冊號，透過彈藥註冊號來查表發射哪一種子彈
	/// </summary>
	public override int GenerateWeaponTargetType()
	{
		// Only ammo with a nonzero count goes into the target mask and the per-target lists.
		// Calling this twice would add duplicate entries to the lists.
		int turretTargetType = 0;
		for (int ii = 0; ii != m_ammoList.Length; ++ii)
		{
			KAmmoInfo ammoInfo = m_ammoList[ii];
			ammoInfo.m_ammoIdx = ii;
			if (ammoInfo.m_ammoCnt != 0)
			{
				turretTargetType |= (int)ammoInfo.m_eTargetType;

				if ((ETargetType.eTargetSurface & ammoInfo.m_eTargetType) != 0)
				{
					m_surfaceTargetAmmoList.Add(ammoInfo);
				}
				if ((ETargetType.eTargetSky & ammoInfo.m_eTargetType) != 0)
				{
					m_skyTargetAmmoList.Add(ammoInfo);
				}
			}
		}
		return turretTargetType;
	}

	public override void AddAmmo(string _ammoName, int _count)
	{
		for (int ii = 0; ii != m_ammoList.Length; ++ii)
		{
			KAmmoInfo ammoInfo = m_ammoList[ii];
			// Only the first ammo whose prefab name matches gets the added count.
			if (ammoInfo.m_ammo.m_prefabGO.name == _ammoName)
			{
				ammoInfo.m_ammoCnt += _count;
				break;
			}
		}
	}
}
