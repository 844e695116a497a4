using UnityEngine;

/// <summary>
/// A hit-scan beam: the hit is resolved on its first state update, and the beam then fades out.
/// </summary>
public class KLaser : KProjectile 
{
	LineRenderer m_lineRdrer;
	Material m_laserMtl;
	public KTimer m_attenuationTimer = new KTimer(0.2f);
	Color m_orgClr;
	protected override void OnStart()
	{
		base.OnStart();
		// Parenting to the launcher keeps the beam attached to the muzzle while it fades.
		this.m_selfTrans.parent = m_launchTrans;
		m_lineRdrer = this.GetComponent<LineRenderer>();
		m_laserMtl = m_lineRdrer.material;
		m_orgClr = m_laserMtl.GetColor("_TintColor");
		var ray = new Ray();
		ray.origin = m_selfTrans.position;
		ray.direction = m_selfTrans.forward;
		RaycastHit hitInfo;
		var isHit = Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, KGameManager.Get().m_hitLayerMask.value);
		if (isHit)
		{
			var tmpV = hitInfo.point - m_selfTrans.position;
			// The end point is in local space along forward. A miss draws the beam 1000 units
			// long.
			var distance = new Vector3(0, 0, tmpV.magnitude);
			m_lineRdrer.SetPosition(1, distance);
			m_hitInfo.transform.localPosition = distance;
		}
		else
		{
			m_lineRdrer.SetPosition(1, new Vector3(0, 0, 1000));
			m_hitInfo.transform.localPosition = new Vector3(0, 0, 1000);
		}
	}
	protected override void OnInitState()
	{
		// Skips the flying state, so the hit happens immediately.
		m_eState = EState.eHit;
	}
	protected override void OnFlyingState()
	{

	}
	protected override void OnHitState()
	{
		m_eState = EState.eDead;
		m_hitInfo.OnHit();
	}
	protected override void OnDeadState()
	{
		if (m_attenuationTimer.Update())
		{
			GameObject.Destroy(this.gameObject);
		}
		else
		{
			// Fades the beam's alpha as the timer runs, and destroys the object when it fires.
			m_orgClr.a = 1.0f - m_attenuationTimer.GetRate();
			m_laserMtl.SetColor("_TintColor", m_orgClr);
		}
	}
	public override void SetEjectSpeed(float _ejectSpd)
	{

	}
}
