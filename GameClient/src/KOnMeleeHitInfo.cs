using UnityEngine;

public class KOnMeleeHitInfo : KOnHitInfo
{
    public Vector3 m_hitPos;

    /// <summary>
    /// Melee hits carry a position but trigger no effect here.
    /// </summary>
    public override void OnHit()
    {

    }
}
