using UnityEngine;

public class KTutorialCheckSpCardAvailable : MonoBehaviour
{
    public KGuiTutorialPanel m_gtp;
    public GameObject m_nextGO;

    public string m_jumpNextStep;

    void Start()
    {
        KDBUserInfo userInfo = KGameManager.Get().m_dbUserInfo;
        // Skips the step when there are no free cards.
        if (userInfo.m_freeSpNum == 0)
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
