using UnityEngine;

public class KGuiTabManager : MonoBehaviour
{
    public KGuiTab m_curTab;
    public bool m_supportSwitchTab;

    void Awake()
    {
        // Activates the tab preset in the scene without a Reset of any previous tab.
        if (m_curTab != null)
            m_curTab.ActiveTab();
    }

    public void ActiveTab(KGuiTab _actTab)
    {
        // Clicking the active tab does nothing unless switching is supported, in which case it
        // closes the tab and leaves none selected.
        if (m_curTab == _actTab)
        {
            if (m_supportSwitchTab)
            {
                if (m_curTab != null)
                {
                    m_curTab.Reset();
                    m_curTab = null;
                }
            }
            return;
        }

        if (m_curTab != null)
            m_curTab.Reset();

        m_curTab = _actTab;
        m_curTab.ActiveTab();
    }

    public void ResetTab()
    {
        if (m_curTab != null)
            m_curTab.Reset();

        m_curTab = null;
    }

    public void ShowCurTab(bool _isShow)
    {
        if (m_curTab != null)
        {
            if (_isShow)
                m_curTab.ActiveTab();
            else
                m_curTab.Reset();
        }
    }
}
