using UnityEngine;

/// <summary>
/// Serializable so Unity can store these label references as a field inside another component.
/// </summary>
[System.Serializable]
public class KGuiUnitHandselAmmoItem
{
    public UILabel          m_ammoNameLabel         = null;
    public UILabel          m_handselCntLabel       = null;
}
