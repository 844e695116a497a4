using UnityEngine;

public class KCanSkipConstructTutorial : MonoBehaviour {
    public KGuiTutorialPanel m_gtp;
    public string m_nextStep;

    public string m_allSkipStep = "-1";

    void Start() {
        KDBUserInfo userInfo = KGameManager.Get().m_dbUserInfo;
        // Skips to the end step "-1" only when none of the three buildings is idle; if even one is
        // idle, the normal next step runs.
        if (userInfo.GetBuilding("Refinery").m_eState != KDBBuilding.EState.eIdle
           && userInfo.GetBuilding("HEFactory").m_eState != KDBBuilding.EState.eIdle
           && userInfo.GetBuilding("PowerLab").m_eState != KDBBuilding.EState.eIdle) {
            m_gtp.ShowTutorial("-1");
        }
        else {
            m_gtp.ShowTutorial(m_nextStep);
        }
    }
}
