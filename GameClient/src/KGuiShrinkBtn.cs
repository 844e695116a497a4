using UnityEngine;

public class KGuiShrinkBtn : MonoBehaviour
{
    public KGuiShrinkManager m_shrinkMgr;

    void OnClick()
    {
        m_shrinkMgr.OnShrink();
    }
}
