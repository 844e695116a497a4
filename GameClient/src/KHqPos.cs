using UnityEngine;

public class KHQPos : MonoBehaviour
{
    public int m_facID = -1;
    public int m_factorySlot = -1;
    public Renderer m_rdr;
    KMsgHandler0 m_msgHideStructure;

    void Start()
    {
        // Same registration as the defensive position, but into the HQ building table; -1 defaults
        // must be overridden.
        KGameManager.Get().m_combatState.m_hqBuildingTrans[m_facID, m_factorySlot] = this.transform;

        m_msgHideStructure = new KMsgHandler0(this.HideStructure);
        m_msgHideStructure.SubscribeMsg("HideStructure", -1);

    }

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgHideStructure); 
    }

    void HideStructure()
    {
        m_rdr.enabled = false;
    }
}
