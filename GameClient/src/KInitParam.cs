using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class KInitAmmoParam
{
    public string m_ammoName;
    public int m_minLoad;
    public int m_damage;
    public float m_reloadTime;
    public float m_scatterCoef;
    /// <summary>
    /// Defaults to targeting everything unless narrowed in the inspector.
    /// </summary>
    public ETargetType m_eTargetType = ETargetType.eTargetAll;
    public float m_targetSkyUnitScatterRatio;
    public bool m_hasDBAmmo = true;
}

/// <summary>
/// Per-unit data set in the inspector: cost, rank, stats, star ratings and ammo types.
/// </summary>
public class KInitUnitParam : MonoBehaviour
{
    public enum EUnitType
    {
        eUnsortUnit,
        eAssultUnit,
        eArtilleryUnit,
        eAircraftUnit,
    }

    /// <summary>
    /// Separate from m_price below; both are kept.
    /// </summary>
    public int m_costGold;
    public int m_requireRankLevel;

    public string m_unitID;
    public string m_unitName;
    public int m_factorySlot;
    public EUnitType m_eUnitType = EUnitType.eUnsortUnit;
    public GameObject m_prefab;
    public int m_price;
    public float m_producePeroid;
    public int m_health;
    public float m_speed;
    public int m_detectRange;
    public int m_repairSpeed;
    public string m_unitDesc;

    /// <summary>
    /// Float star levels allow fractional ratings.
    /// </summary>
    public float m_armorStarLevel;
    public float m_speedStarLevel;
    public float m_antiArmorStarLevel;
    public float m_antiAirStarLevel;
    public float m_fireRangeStarLevel;
    public string m_originCountry;

    public List<KInitAmmoParam> m_ammoList;
}
