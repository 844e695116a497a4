using UnityEngine;

public class KGuiHelp : MonoBehaviour
{
    public GameObject m_helpItemList;
    public GameObject m_helpItemListMobile;
    public KGuiTabManager m_tabMgr;
    public KGuiTab m_defaultTab;
    public KGuiTab m_defaultTabMobile;

    void Start()
    {
        // Exactly one of the two help lists is shown, depending on touch input.
        m_helpItemList.SetActive(!KGameManager.Get().m_playerSetting.m_useTouch);
        m_helpItemListMobile.SetActive(KGameManager.Get().m_playerSetting.m_useTouch);
    }

    void OnEnable()
    {
        // Re-selects the default tab each time the panel is shown.
        if (KGameManager.Get().m_playerSetting.m_useTouch)
        {
            m_tabMgr.ActiveTab(m_defaultTabMobile);
        }
        else
        {
            m_tabMgr.ActiveTab(m_defaultTab);
        }
    }
}
