using UnityEngine;

/// <summary>
/// The values are single bits so that unit kinds can be combined, and they line up with
/// ETargetType.
/// </summary>
public enum EUnitType
{
    eSurfaceUnit       = 1,
    eSkyUnit           = 2,
    eUnderWaterUnit    = 4,
}
/// <summary>
/// Each value is an OR of EUnitType bits, e.g. SurfaceSky 3 = 1|2 and All 7 = 1|2|4. A target type
/// covers a unit when (target &amp; unit) != 0.
/// </summary>
public enum ETargetType
{
    eTargetSurface = 1,
    eTargetSky = 2,
    eTargetUnderWater = 4,
    eTargetSurfaceSky = 3,
    eTargetSurfaceUnderWater = 5,
    eTargetSkyUnderWater = 6,
    eTargetAll = 7,
}
/// <summary>
/// Explicit numbers keep the codes stable; append new ammo at the end rather than inserting, so
/// stored or sent values do not shift.
/// </summary>
public enum EAmmoType
{
    eAP12_7 = 0,
    eAP25 = 1,
    eAP30 = 2,
    eAPFSDS120 = 3,
    eAPFSDS125 = 4,
    eHEAT25 = 5,
    eHEAT30 = 6,
    eHEG60 = 7,
    eHEAT105 = 8,
    eHEAT120 = 9,
    eHEAT125 = 10,
    eHEG155 = 11,
    eATG155 = 12,
    eHER227 = 13,
    eC4 = 14,
    eSpike = 15,
    eTOW = 16,
    e9K113 = 17,
    e9K119 = 18,
    eMRM_KE = 19,
    e9M311 = 20,
    eTBM = 21,
    eAIM_9X = 22,
    eAGM_114 = 23,
    eAGM_65 = 24,
    eLaser100 = 25,
    eLaser150 = 26,
    eLaser200 = 27,
    eEMC = 28,
    eRocket70 = 29,
}
