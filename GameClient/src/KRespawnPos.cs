using UnityEngine;

public class KRespawnPos : MonoBehaviour
{
	public int m_facID = -1;
	public int m_factorySlot = -1;

	void Start()
	{
		// Both indices default to -1 and must be set in the scene, or the array index throws.
		KGameManager.Get().m_combatState.m_respawnTrans[m_facID, m_factorySlot] = transform;
	}
}
