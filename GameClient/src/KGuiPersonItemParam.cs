using UnityEngine;

/// <summary>
/// Supplies one KGuiPersonItem as parameter 1; any other index yields null.
/// </summary>
public class KGuiPersonItemParam : KGuiParam 
{
    public KGuiPersonItem m_param1;

    public override object GetParam(int _idx)
    {
        if (_idx == 1)
            return m_param1;

        return null;
    }
}
