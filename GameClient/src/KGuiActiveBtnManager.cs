using UnityEngine;

public class KGuiActiveBtnManager : MonoBehaviour 
{
    public KGuiActiveBtn m_actBtn;

    /// <summary>
    /// The previous button is restored before the new one activates, so shared objects end in the
    /// new button's state; clicking the active button again re-runs both steps on it.
    /// </summary>
    public void OnClickBotton(KGuiActiveBtn _pCurBtn)
    {
        if (m_actBtn != null)
            m_actBtn.OnDeactive();

        m_actBtn = _pCurBtn;
        m_actBtn.OnActive();
    }
}
