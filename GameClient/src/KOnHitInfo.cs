using UnityEngine;

public abstract class KOnHitInfo : MonoBehaviour
{
    /// <summary>
    /// Health removed per hit.
    /// </summary>
    public float m_decHealth = 100.0f;

    public EAmmoType m_eAmmoType;

    public KPlayerInfo m_wpnUserPI;
    public int m_wpnUserLayer;

    /// <summary>
    /// True on the client that fired; only it applies damage.
    /// </summary>
    public bool m_isOwner;

    public abstract void OnHit();
}
