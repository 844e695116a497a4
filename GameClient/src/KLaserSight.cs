using UnityEngine;

public class KLaserSight : KUnitComponent 
{
	Transform m_selfTrans;
	KTimer m_updateTimer = new KTimer(0.1f);
	public LineRenderer m_lineRdr;
	float m_mainTexScrollSpd = 0.5f;
	float m_uvXScaleRatio = 10.0f;
	public bool m_faceTarget;
	public bool m_requireSeeTarget;
	public Color m_lightenColor = new Color(0.7f, 0.7f, 0.7f, 1.0f);
	public Color m_dimColor = new Color(0.1f, 0.1f, 0.1f, 1.0f);
	protected override void OnAwake()
	{
		base.OnAwake();
		m_selfTrans = this.transform;
	}
	public override void OnInitUnitComponent(KUnit _unit)
	{
		base.OnInitUnitComponent(_unit);
		// Units without a laser sight deactivate it. Others register it and keep it hidden until
		// EnableLaserSight.
		if (!_unit.m_mountLaserSight)
		{
			this.gameObject.SetActive(false);
			return;
		}
		_unit.m_lasersightCpts.Add(this);
		DisableLaserSight();
	}
	protected override void OnUpdate()
	{
		if (m_faceTarget)
		{
			// Without a live target the object is deactivated. EnableLaserSight only sets enabled,
			// so it cannot bring it back.
			if (m_unit.m_detectCpt.m_targetInfo.m_uc == null || m_unit.m_detectCpt.m_targetInfo.m_uc.m_unit.m_eUnitState == KUnit.EUnitState.eCountdownDestory)
			{
				this.gameObject.SetActive(false);
				return;
			}
			var worldForward = m_unit.m_detectCpt.m_targetInfo.m_uc.GetAimPos() - m_selfTrans.position;
			m_selfTrans.forward = worldForward;
		}
		if (m_updateTimer.Update())
		{
			var ray = new Ray(); 
			ray.origin = m_selfTrans.position;
			ray.direction = m_selfTrans.forward;
			var hitInfo = new RaycastHit();
			// Layer 0 (Default) is added to the target layers, so ordinary scenery blocks the
			// beam.
			int layerMask = 1 | m_unit.m_detectCpt.m_targetLayerMask.value;
			var isHit = Physics.Raycast(ray, out hitInfo, float.PositiveInfinity,layerMask);
			if (isHit)
			{
				var distance = Vector3.forward * hitInfo.distance;
				m_lineRdr.SetPosition(1, distance);
				// Keeps the texture density constant: a 35-unit beam gets a UV scale of 3.5. The
				// 1000-unit miss uses 100 for the same reason.
				var uvXScale = hitInfo.distance / m_uvXScaleRatio;
				m_lineRdr.material.mainTextureScale = new Vector2(uvXScale, 1.0f);
				// The beam shows only when the first collider hit belongs to the current target.
				if (m_requireSeeTarget)
				{
					var ucTmp = hitInfo.collider.GetComponent<KUnitCollider>();
					if (ucTmp != null && ucTmp.m_unit == m_unit.m_detectCpt.m_targetInfo.m_uc.m_unit)
					{
						m_lineRdr.enabled = true;
					}
					else
					{
						m_lineRdr.enabled = false;
					}
				}
			}
			else
			{
				if (m_requireSeeTarget)
				{
					m_lineRdr.enabled = false;
					// Returning here also skips this frame's texture scroll.
					return;
				}
				var distance = Vector3.forward * 1000;
				m_lineRdr.SetPosition(1, distance);
				m_lineRdr.material.mainTextureScale = new Vector2(100.0f, 1.0f);
			}
		}
		// Scrolls every frame, independent of the 0.1 second raycast interval.
		var scrollVal = Time.deltaTime * m_mainTexScrollSpd;
		var texOffset = m_lineRdr.material.GetTextureOffset("_MainTex");
		texOffset.x -= scrollVal;
		m_lineRdr.material.SetTextureOffset("_MainTex", texOffset);
		
	}
	public void OnDeactive()
	{
		this.gameObject.SetActive(false);
	}

	public void DimLaserSight()
	{
		m_lineRdr.material.SetColor("_TintColor", m_dimColor);
	}
	public void LightenLaserSight()
	{
		m_lineRdr.material.SetColor("_TintColor", m_lightenColor);
	}
	public void EnableLaserSight()
	{
		m_lineRdr.enabled = true;
		this.enabled = true;
	}
	public void DisableLaserSight()
	{
		m_lineRdr.enabled = false;
		this.enabled = false;
	}
}
