using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hides interface parts while a panel covers them (KLoginState's server list) and shows them all
/// again when it closes.
/// </summary>
public static class KStackUI
{
    static Stack<GameObject> m_stackUI = new Stack<GameObject>();

    public static void AddStackUI(GameObject _go)
    {
        _go.SetActive(false);
        m_stackUI.Push(_go);
    }

    public static void RecoveryUI()
    {
        while (m_stackUI.Count != 0)
            m_stackUI.Pop().SetActive(true);
    }
}
