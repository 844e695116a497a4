using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shoots down enemy projectiles that enter its trigger sphere, one at a time.
/// </summary>
public class KLaserInterceptor : KUnitComponent
{
	LineRenderer m_lineRdr;
	SphereCollider m_sphereCollider;
	public AudioSource m_laserFireSnd;
	List<KProjectile> m_projectileList = new List<KProjectile>();
	AudioSource m_as;
	float m_laserRadius = 0.15f;
	KTimer m_reloadTimer = new KTimer(0.2f);
	KTimer m_interceptTimer = new KTimer(0.1f);
	Transform m_selfTrans;
	KProjectile m_curProj;
	public enum EState
	{
		ePrepareForIntercept = 0,
		eIntercept,
	}
	public EState m_eState = EState.ePrepareForIntercept;
	protected override void OnAwake()
	{
		base.OnAwake();
		m_selfTrans = this.transform;
		m_lineRdr = this.GetComponent<LineRenderer>();
		m_sphereCollider = this.GetComponent<SphereCollider>();
		// Overrides the prefab's radius. The intercept range is always 50.
		m_sphereCollider.radius = 50.0f;
		m_as = this.GetComponent<AudioSource>();
		m_lineRdr.SetWidth(m_laserRadius, m_laserRadius);
	}
	public override void OnInitUnitComponent(KUnit _unit)
	{
		base.OnInitUnitComponent(_unit);
		if (!_unit.m_mountLaserInterceptor)
		{
			this.gameObject.SetActive(false);
			return;
		}
		_unit.m_laserInterceptorCpt = this;
	}
	protected override void OnUpdate()
	{
		// Pruning first guarantees that element 0 is a live target when a shot starts.
		m_projectileList.RemoveAll(this.IsInvalid);
		switch (m_eState)
		{
			case	EState.ePrepareForIntercept:
				if (m_projectileList.Count == 0)
				{
					return;
				}
				// The reload timer only advances while projectiles are queued. Each shot targets
				// the oldest entry and turns off stealth.
				if (m_reloadTimer.Update())
				{
					m_curProj = m_projectileList[0];
					m_lineRdr.enabled = true;
					m_laserFireSnd.Play();
					m_eState = EState.eIntercept;
					m_unit.ShutdownStealth();
				}
				break;
			case	EState.eIntercept:
				// If the target is lost, the timer is reset, so the next target gets the full
				// intercept time.
				if (IsInvalid(m_curProj))
				{
					m_eState = EState.ePrepareForIntercept;
					m_lineRdr.enabled = false;
					m_interceptTimer.Reset();
					return;
				}
				if (m_interceptTimer.Update())
				{
					m_eState = EState.ePrepareForIntercept;
					m_lineRdr.enabled = false;
					m_interceptTimer.Reset();
					// The projectile is detonated only after the beam has stayed on it for the
					// whole intercept time.
					m_curProj.DetonateProjectile();
				}
				else
				{
					m_lineRdr.SetPosition(0, m_selfTrans.position);
					m_lineRdr.SetPosition(1, m_curProj.transform.position);
				}
				break;
		}
	}

	void OnTriggerEnter(Collider _otherCollider)
	{
		var proj = _otherCollider.GetComponent<KProjectile>();
		// Ignores projectiles fired from the unit's own layer, and everything before the unit is
		// set.
		if (proj == null || m_unit == null) return;
		if (proj.m_hitInfo.m_wpnUserLayer == m_unit.gameObject.layer) return;
		m_projectileList.Add(proj);
	}
	void OnTriggerExit(Collider _otherCollider)
	{
		var proj = _otherCollider.GetComponent<KProjectile>();
		if (proj == null) return;
		m_projectileList.Remove(proj);
	}
	private bool IsInvalid(KProjectile _proj)
	{
		// Covers destroyed projectiles as well as ones that have already hit.
		if (_proj == null) return true;
		if (_proj.m_eState == KProjectile.EState.eHit || _proj.m_eState == KProjectile.EState.eDead) return true;
		return false;
	}
	/// <summary>
	/// Toggles detection, sound and updates, but leaves the GameObject active.
	/// </summary>
	public void EnableLaserInterceptor()
	{
		m_sphereCollider.enabled = true;
		m_as.enabled = true;
		this.enabled = true;
	}
	public void DisableLaserInterceptor()
	{
		m_sphereCollider.enabled = false;
		m_as.enabled = false;
		this.enabled = false;
	}
	public void OnDeactive()
	{
		this.gameObject.SetActive(false);
	}
}
