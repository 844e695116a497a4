using UnityEngine;

public class KGuiExpandBtn : MonoBehaviour 
{
    public KGuiShrinkManager m_shrinkMgr;

    /// <summary>
    /// The manager object must be reactivated before OnExpand, because it disables itself once
    /// fully shrunk.
    /// </summary>
    void OnClick()
    {
        gameObject.SetActive(false);
        m_shrinkMgr.gameObject.SetActive(true);
        m_shrinkMgr.OnExpand();
    }
}
