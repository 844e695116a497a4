using UnityEngine;

public class KUnitCollider : KUnitComponent
{
	public GameObject m_mainGO;
	public bool m_canLock = true;
	public bool m_canAim;
	public Collider m_collider;

	private Vector3 m_aimPos;	// use for avoid compute per frame

	public override void OnInitUnitComponent (KUnit _unit)
	{
		base.OnInitUnitComponent (_unit);
		m_collider = GetComponent<Collider>();

		// A collider without a unit is its own main object.
		if (m_unit != null)
		{	// collider belong to unit
			gameObject.layer = m_unit.gameObject.layer;

			m_mainGO = m_unit.gameObject;

			if (m_canAim && m_unit.m_detectCpt != null)
			{
				m_unit.m_detectCpt.m_aimColliderList.Add(this);
			}
		}
		else
		{	// collider independent of unit
			m_mainGO = this.gameObject;
		}
	}

	public override void OnDeactive ()
	{
		base.OnDeactive ();
		// Moving it to the "disableCollider" layer keeps it out of raycasts and masks that use
		// faction layers.
		m_collider.gameObject.layer = LayerMask.NameToLayer("disableCollider");
		m_collider.enabled = false;
	}

	protected override void OnUpdate()
	{
		if (m_collider != null)
		{	// may unit deactive
			// The bounds center is cached each frame so GetAimPos does no bounds work; after
			// deactivation it returns the last cached value.
			m_aimPos = m_collider.bounds.center;
		}
	}
	
	public Vector3 GetAimPos()
	{
		return m_aimPos;
	}


	/// <summary>
	/// Returns null when no NetworkView is found, or when the found object has no KUnitCollider.
	/// </summary>
	public static KUnitCollider CovertFromNetworkViewID(GameClient.NetworkViewID _nvi)
	{
		GameClient.NetworkView nv = GameClient.NetworkView.Find(_nvi);

		if (nv == null)
		{	// no NetworkView found
			return null;
		}

		KUnitCollider uc = nv.GetComponent<KUnitCollider>();
		return uc;
	}
}
