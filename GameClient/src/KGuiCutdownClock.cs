using UnityEngine;

public class KGuiCutdownClock : MonoBehaviour {

    public UILabel m_clockLabel = null;
    public KTimer m_cutdownTimer = null;

    void Update()
    {
        float remainSeconds = m_cutdownTimer.GetRemainingTime();
        // The cast truncates, so 9.7 seconds shows as 9.
        m_clockLabel.text = KAuxLib.FormatSeconds( (int)remainSeconds );
    }

}
