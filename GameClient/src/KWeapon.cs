using UnityEngine;


public abstract class KWeapon : KUnitComponent
{
	protected Transform m_selfTrans;

	public KTargetInfo m_targetInfo;

	public float m_tolerateFireAngle = 30f;	// angle degree

	public KTimer m_reloadTimer = new KTimer(1f);		// don't use in LaserSight

	public KRotAxisLOS[] m_rotAxisLOSList;			// LOS(Line of sight) for initiative angle manner weapon, ex. main gun
	public KRotAxisNLOS[] m_rotAxisNLOSList;			// NLOS(Non-Line of sight) for initiative angle manner weapon, ex. samsam launcher, laser sight, ...

	// weapon state
	public enum EWeaponState
	{	// state of *ready* to fire
		eReady,		// waiting to trigger
		eTrigger,	// waiting to fire
		eFire,		// laser, gun shoot as fast as possible
		eReload,	// waiting to reload ammo
	}
	public EWeaponState m_eWpnState = EWeaponState.eReady;

	public enum EFireMode
	{
		eCeaseFire,
		eAutoFire,
		eManualFire,	// fire by player, this maybe will cause some problem
	}
	public EFireMode m_eFireMode;

	public bool m_isHoldFire;
	

	// call by state sending fire command
	// <param>if _eFireMode = eManualFire, then the weapon only fire by player on that weapon</param>
	public abstract void OnBeginFire(EFireMode _eFireMode = EFireMode.eAutoFire);
	// call by state ask for ceaseing fire (cease weapon fire)
	public abstract void OnEndFire();

	public abstract bool IsInStrikeRange();
	protected abstract bool IsInTolerateTriggerAngle();


	protected abstract void OnWeaponReady();
	protected abstract void OnWeaponTrigger();
	protected abstract void OnWeaponFire();
	protected abstract void Trigger();		// fightmanager request to fire, maybe continue fire, maybe stop
	protected abstract void OnWeaponReload();

	public abstract ETargetType GetFirstAmmoTargetType();
	public abstract bool SelectNextAmmo();		// next weapon..., NOT fire next ammo, ammo must be select manually!!!
	public abstract void UpdateTargetType();	// when select next ammo... call it

	public abstract string GetCurrentAmmoName();
	public abstract int GetCurrentAmmoCount();
	public abstract string GetCurrentAmmoTypeName();
	public abstract KTimer GetCurrentAmmoReloadInterval();
	public abstract void AddAmmo(string _ammoName, int _count);			// only for debug

	public abstract int GenerateWeaponTargetType();


	// unit detect enemy
	public virtual void OnDetectTarget()
	{
		// Rotation axes only turn while a target exists; OnLostTarget clears the same flags.
		for (int i=0; i!=m_rotAxisLOSList.Length; ++i)
		{
			m_rotAxisLOSList[i].SetUpdateFlag(true);
		}

		for (int i=0; i!=m_rotAxisNLOSList.Length; ++i)
		{
			m_rotAxisNLOSList[i].SetUpdateFlag(true);
		}
	}

	// unit lost enemy
	public virtual void OnLostTarget()
	{
		for (int i=0; i!=m_rotAxisLOSList.Length; ++i)
		{
			m_rotAxisLOSList[i].SetUpdateFlag(false);
		}
		
		for (int i=0; i!=m_rotAxisNLOSList.Length; ++i)
		{
			m_rotAxisNLOSList[i].SetUpdateFlag(false);
		}
	}

	public override void OnInitUnitComponent (KUnit _unit)
	{
		base.OnInitUnitComponent (_unit);

		m_selfTrans = transform;
		
		// bind target info
		if (m_unit.m_detectCpt != null)
		{
			m_targetInfo = m_unit.m_detectCpt.m_targetInfo;
		}
		
		// All axes share the detector's target info object, so they follow target changes without
		// rebinding.
		for (int i=0; i!=m_rotAxisLOSList.Length; ++i)
		{
			m_rotAxisLOSList[i].m_targetInfo = m_targetInfo;
		}

		for (int i=0; i!=m_rotAxisNLOSList.Length; ++i)
		{
			m_rotAxisNLOSList[i].m_targetInfo = m_targetInfo;
		}
	}

	public override void OnDeactive ()
	{
		base.OnDeactive ();
		// Only the LOS axes are disabled here; NLOS axes are left as they are.
		for (int i=0; i!=m_rotAxisLOSList.Length; ++i)
		{
			m_rotAxisLOSList[i].enabled = false;
		}
	}
	
	public virtual void OnBonusFire(float _totalBonusReloadSpeed, float _totalBonusHitRate)
	{

	}

	
	protected override void OnLateUpdate()
	{
		switch (m_eWpnState)
		{
		case EWeaponState.eReady:
			OnWeaponReady();
			break;
		case EWeaponState.eTrigger:
			OnWeaponTrigger();
			break;
		case EWeaponState.eFire:
			OnWeaponFire();
			break;
		case EWeaponState.eReload:
			OnWeaponReload();
			break;
		}
	}

	public void HoldFire(bool _isHoldFire)
	{
		m_isHoldFire = _isHoldFire;
	}

	// param: _fakeTargetTrans : is tagetInfo.m_fakeTargetTrans, if null bind to target, else use fake target
	public virtual void OnBindFakeTarget(Transform _fakeTargetTrans)
	{
		for (int i=0; i!=m_rotAxisLOSList.Length; ++i)
		{
			m_rotAxisLOSList[i].OnBindFakeTarget(_fakeTargetTrans);
		}
	}
}
