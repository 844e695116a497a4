using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

public class KOnExplosionHitInfo : KOnHitInfo
{
    public GameObject m_expEffect;

    public float m_expPower = 150.0f;
    public float m_expRadius = 10.0f;
    public float m_upwordsModifer = 1.0f;

    /// <summary>
    /// Not cleared between calls, so a reused instance pushes earlier rigidbodies again.
    /// </summary>
    public HashSet<Rigidbody> m_rbList = new HashSet<Rigidbody>();

    public override void OnHit()
    {
		Transform	t	=	transform;
        Collider[] cols = Physics.OverlapSphere(t.position, m_expRadius, KGameManager.Get().m_hitLayerMask);

        if (cols == null)
        {
            return;
        }

        if (m_isOwner == true)
        {
            Instantiate(m_expEffect, t.position, Quaternion.identity);
            // A set, so a unit with several colliders in range is damaged once.
            HashSet<KHealthCpt> healthList = new HashSet<KHealthCpt>();

            foreach (Collider col in cols)
            {
				KUnitCollider	uoc	=	col.GetComponent<KUnitCollider>();
				
				if( uoc != null && uoc.m_unit != null && uoc.m_unit.m_healthCpt != null)
				{
					healthList.Add( uoc.m_unit.m_healthCpt );	
				}
                else
                {
                    Rigidbody rb = col.attachedRigidbody;
                    if (rb != null && !rb.isKinematic)
                    {
                        m_rbList.Add(rb);
                    }
                }
            }

            foreach (KHealthCpt healthCpt in healthList)
            {
                healthCpt.OnExplosionHit(this);
            }
        }
        else
        {
            // Non-owners apply only physics to non-unit bodies so the motion matches while damage
            // stays with the owner.
            Instantiate(m_expEffect, t.position, Quaternion.identity);
            foreach (Collider col in cols)
            {
				if( col.GetComponent<KUnitCollider>() == null)
				{
	                Rigidbody rb = col.attachedRigidbody;
	                if (rb != null && !rb.isKinematic)
	                {
	                    m_rbList.Add(rb);
	                }
				}
            }
        }
        foreach (Rigidbody rb in m_rbList)
        {
			rb.AddExplosionForce(m_expPower, t.position, m_expRadius, m_upwordsModifer, ForceMode.Impulse);	
        }				
    }
}
