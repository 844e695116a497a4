using UnityEngine;
using ProtoBuf;

public class KOnBulletHitInfo : KOnHitInfo
{
    public RaycastHit m_hitInfo;
    public GameObject m_hitEffectPrefab;

    private void SetRaycastHit(RaycastHit _rch)
    {
        m_hitInfo = _rch;
    }

    public override void OnHit()
    {
        // Hits that did not strike a collider produce neither damage nor effect.
        if (m_hitInfo.collider == null)
        {
            return;
        }

        // Only the owning client applies damage; every client spawns the impact effect.
        if (m_isOwner == true)
        {
			KUnitCollider	uc	=	m_hitInfo.collider.GetComponent<KUnitCollider>();
			if( uc != null && uc.m_unit != null && uc.m_unit.m_healthCpt != null )
			{
				uc.m_unit.m_healthCpt.OnBulletHit(this);
			}	
        }

        //  生成Prefab
        if(m_hitEffectPrefab == null)
        {
            // The effect prefab is chosen by the hit collider's tag, falling back to the concrete
            // effect, and is cached afterwards.
            m_hitEffectPrefab = KGameManager.Get().QueryPrefabLibrary(m_hitInfo.collider.tag);

            if (m_hitEffectPrefab == null)
            {
                m_hitEffectPrefab = KGameManager.Get().QueryPrefabLibrary("mtl_concrete");
            }
        }

        GameObject go = (GameObject)Instantiate(m_hitEffectPrefab, Vector3.zero, Quaternion.identity);
		Transform	t	=	go.GetComponent<Transform>();
        t.position = m_hitInfo.point;
        t.up = m_hitInfo.normal;
    }
}
