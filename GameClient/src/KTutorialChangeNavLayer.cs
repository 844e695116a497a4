using UnityEngine;

public class KTutorialChangeNavLayer : MonoBehaviour
{
    public string[] m_walkLayerName;

    void Update()
    {
        KUnit unit = KGameManager.Get().m_combatState.m_localPI.m_unit;
        if (unit != null)
        {
            NavMeshAgent navMeshAgent = unit.GetComponent<NavMeshAgent>();
            if (navMeshAgent != null)
            {
                int mask = 0;
                for (int index = 0; index != m_walkLayerName.Length; ++index)
                {
                    int walkLayer = NavMesh.GetNavMeshLayerFromName(m_walkLayerName[index]);
                    // Layer index masked to 0 to 31 so the shift fits in an int. For example,
                    // layers 0 and 3 give the mask 9. It is applied every frame, so it keeps
                    // overriding other changes.
                    mask |= (1 << (walkLayer & 31));
                }

                navMeshAgent.walkableMask = mask;
            }
        }
    }
}
