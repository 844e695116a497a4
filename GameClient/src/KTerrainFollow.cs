using UnityEngine;

/// <summary>
/// Tilts the target to match the ground below it, either from the active terrain's normal or,
/// inside triggers, from a downward raycast.
/// </summary>
public class KTerrainFollow : MonoBehaviour
{
    public enum EState
    {
        eSampleTerrainNormal,
        eRaycast,
    }

    public Transform            m_targetTrans;
    public EState               m_eState;
    private KTimer              m_sampleTerrainNormalTimer = new KTimer (0.1f);
    private KTimer              m_raycastTimer = new KTimer (0.2f);

    private void OnDeactive ()
    {
        enabled = false;
    }

    private void Update ()
    {
        switch (m_eState) {
        case EState.eSampleTerrainNormal:

            if (m_sampleTerrainNormalTimer.Update ()) {
                // Assumes the terrain starts at the world origin; the normal lookup takes 0..1
                // coordinates.
                float normalized_x = m_targetTrans.position.x / Terrain.activeTerrain.terrainData.size.x;
                float normalized_z = m_targetTrans.position.z / Terrain.activeTerrain.terrainData.size.z;
                Vector3 normal = Terrain.activeTerrain.terrainData.GetInterpolatedNormal (normalized_x, normalized_z);
                // Projects the normal onto the plane normal to the unit's right axis, so only
                // pitch is corrected and roll is left alone.
                Vector3 targetNormal = KAuxLib.GetHorizontal (normal, m_targetTrans.right);
                float angle = Vector3.Angle (m_targetTrans.up, targetNormal);
                Vector3 rotAxis = Vector3.Cross (m_targetTrans.up, targetNormal);
                m_targetTrans.RotateAround (m_targetTrans.position, rotAxis, angle);
            }
            break;
        case EState.eRaycast:
            if (m_raycastTimer.Update ()) {
                RaycastHit hitInfo = new RaycastHit ();
                Ray ray = new Ray ();
                // The ray starts 3 units above the unit so ground slightly above its pivot is
                // still hit.
                ray.origin = m_targetTrans.position + Vector3.up * 3f;
                ray.direction = -Vector3.up;
                // Layer mask 1 hits only the Default layer.
                if (Physics.Raycast (ray, out hitInfo, float.PositiveInfinity, 1)) {
                    Vector3 targetNormal = KAuxLib.GetHorizontal (hitInfo.normal, m_targetTrans.right);
                    float angle = Vector3.Angle (m_targetTrans.up, targetNormal);
                    Vector3 rotAxis = Vector3.Cross (m_targetTrans.up, targetNormal);
                    m_targetTrans.RotateAround (m_targetTrans.position, rotAxis, angle);
                }
            }
            break;
        }
    }
}
