using System;

/// <summary>
/// The rank level needed to use the named ammo.
/// </summary>
[System.Serializable]
public class KAmmoRequire
{
    public string m_ammoName;
    public int m_requireRankLevel;
};
