using UnityEngine;

public class KDBAmmo
{
    public string m_ammoID;
    public string m_ammoTypeID;
    public string m_ammoName;
    public int m_damage;
    public float m_velSpd;
    public float m_rotSpd;
    public int m_costOre;
    public int m_costPower;
    public int m_costTime;
    public bool m_enable;
    public int m_quantity;
    public int m_consume;
    public int m_productRatio;

    /// <summary>
    /// Consumption both counts usage and lowers stock; nothing here stops quantity going negative.
    /// </summary>
    public void AddConsume( int _consume )
    {
        m_consume += _consume;
        m_quantity -= _consume;
    }

    public string GetLocalizeText()
    {
        string idx = m_ammoName;
        // Hyphens and dots become underscores so the name fits the "eAmmo_" localization key form.
        idx = idx.Replace( '-', '_' );
        idx = idx.Replace( '.', '_' );
        return KLocalizeManager.GetLocalizeText( "eAmmo_" + idx );
    }
}
