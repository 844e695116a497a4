using UnityEngine;

/// <summary>
/// Supplies one integer as parameter 1; any other index yields null.
/// </summary>
public class KGuiInt : KGuiParam
{
    public int m_param1;

    public override object GetParam(int _idx)
    {
        if (_idx == 1)
            return m_param1;

        return null;
    }
}
