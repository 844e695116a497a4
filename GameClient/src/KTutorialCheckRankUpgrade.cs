using UnityEngine;

public class KTutorialCheckRankUpgrade : MonoBehaviour
{
    public KGuiTutorialPanel m_gtp;
    public string m_upgradeStep;
    public string m_notUpgradeStep;

    void OnEnable()
    {
        // Runs in OnEnable, so it branches again each time the object is enabled.
        if (KGameManager.Get().m_entryState.m_needShowUpgradeRankUI)
        {
            m_gtp.ShowTutorial(m_upgradeStep);
        }
        else {
            m_gtp.ShowTutorial(m_notUpgradeStep);
        }

        gameObject.SetActive(false);
    }
}
