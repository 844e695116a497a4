using UnityEngine;

/// <summary>
/// Destroys m_destroyGO when a collider on a fixed unit enters this trigger; other units and plain
/// colliders are ignored.
/// </summary>
public class KOnRespawn : MonoBehaviour
{
    public GameObject m_destroyGO = null;

    void OnTriggerEnter(Collider _otherCollider)
    {
        KUnitCollider vKUC = _otherCollider.GetComponent<KUnitCollider>();
        if (vKUC == null)
        {
            return;
        }

        if(vKUC.m_unit.m_isFixedUnit == false)
        {
            return;
        }

        GameObject.Destroy(m_destroyGO);
    }

}
