using UnityEngine;

public class KTutorialCheckModifyAccount : MonoBehaviour
{
    public GameObject m_nextGO;

    void Update()
    {
        // Polls every frame until the account gets a name.
        if (KGameManager.Get().m_dbUserInfo.m_hasName)
        {
            gameObject.SetActive(false);
            m_nextGO.SetActive(true);
        }
    }
}
