using UnityEngine;

public class KAICommanderGroup : MonoBehaviour {

	public KAICommander[] m_cmders;

    public static KAICommanderGroup m_aiCmdersGrp;

	/// <summary>
	/// Commanders get faction IDs from their place in the array, so the order in the inspector
	/// decides the side.
	/// </summary>
	void Awake () {
        m_aiCmdersGrp = this;

        for (int i = 0; i != m_cmders.Length; ++i)
            m_cmders[i].m_facID = i; // fac 0 is own

        // AI only for local use
        if (GameClient.Network.isClient)
        {
            this.gameObject.SetActive(false);
        }
    }

    public static KAICommanderGroup Get()
    {
        return m_aiCmdersGrp;
    }
}
