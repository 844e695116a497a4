using UnityEngine;

public class KPrefabLibrary : MonoBehaviour
{
    public string m_prefabLibraryName;
    public GameObject[] m_prefabs;

    public GameObject GetRandomPrefab()
    {
        // Integer Random.Range excludes the max, so any index is valid. An empty array throws.
        int prefabIdx = Random.Range(0, m_prefabs.Length);
        return m_prefabs[prefabIdx];
    }

    public GameObject GetSpecificPrefab(int _idx)
    {
        return m_prefabs[_idx];
    }
}
