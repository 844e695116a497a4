using UnityEngine;

public class KTutorialCheckAccountModify : MonoBehaviour
{
    public KGuiTutorialPanel m_gtp;
    public GameObject m_nextGO;

    public string m_jumpNextStep;

    void Start()
    {
        // Accounts that already have a name skip the rename steps.
        if (KGameManager.Get().m_dbUserInfo.m_hasName)
        {
            m_gtp.ShowTutorial(m_jumpNextStep);
        }
        else
        {
            m_nextGO.SetActive(true);
        }

        gameObject.SetActive(false);
    }
}
