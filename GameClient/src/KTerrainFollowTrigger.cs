using UnityEngine;

/// <summary>
/// Switches units to raycast ground following while they are inside this volume, such as on ground
/// the terrain normal does not describe.
/// </summary>
public class KTerrainFollowTrigger : MonoBehaviour
{
    private void OnTriggerEnter (Collider _otherCollider)
    {
        KUnitCollider uc = _otherCollider.GetComponent<KUnitCollider> ();
        // Colliders that are disabled are ignored, so units whose collider is off do not switch
        // modes.
        if (uc == null || !uc.m_collider.enabled) {
            return;
        }

        KTerrainFollow terrainFollow = uc.m_unit.GetComponent<KTerrainFollow> ();
        if (terrainFollow != null) {
            terrainFollow.m_eState = KTerrainFollow.EState.eRaycast;
        }
    }

    private void OnTriggerExit (Collider _otherCollider)
    {
        KUnitCollider uc = _otherCollider.GetComponent<KUnitCollider> ();
        if (uc == null || !uc.m_collider.enabled) {
            return;
        }

        KTerrainFollow terrainFollow = uc.m_unit.GetComponent<KTerrainFollow> ();
        if (terrainFollow != null) {
            terrainFollow.m_eState = KTerrainFollow.EState.eSampleTerrainNormal;
        }
    }
}
