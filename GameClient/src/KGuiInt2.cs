using UnityEngine;

/// <summary>
/// Supplies two integers as parameters 1 and 2; any other index yields null.
/// </summary>
public class KGuiInt2 : KGuiParam 
{
    public int m_param1;
    public int m_param2;

    public override object GetParam(int _idx)
    {
        if (_idx == 1)
            return m_param1;
        if (_idx == 2)
            return m_param2;

        return null;
    }
}
