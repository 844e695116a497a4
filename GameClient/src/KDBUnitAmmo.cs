using UnityEngine;

/// <summary>
/// Per-unit loadout settings for one ammo type.
/// </summary>
public class KDBUnitAmmo
{
    public KDBAmmo m_dbAmmo;
    public string m_ammoName;
    public int m_minLoad;
    public int m_damage;
    public float m_reloadTime;
    public float m_scatterCoef;
    public float m_targetSkyUnitScatterRatio;
    public ETargetType m_eTargetType = ETargetType.eTargetAll;
}
