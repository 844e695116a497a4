using UnityEngine;

public class KDefensivePos : MonoBehaviour
{
    public int m_facID = -1;
    public int m_factorySlot = -1;
    public Renderer m_rdr;
    KMsgHandler0 m_msgHideStructure;

	void Start () 
    {
        // Registers this transform under its faction and slot; both stay -1 unless set in the
        // inspector, and -1 is not a valid array index.
        KGameManager.Get().m_combatState.m_defensiveTrans[m_facID, m_factorySlot] = this.transform;

        m_msgHideStructure = new KMsgHandler0(this.HideStructure);
        // Subscribed in Start and removed in OnDestroy, so the handler never outlives the object.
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
