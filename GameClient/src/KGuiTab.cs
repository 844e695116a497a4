using UnityEngine;

/// <summary>
/// One tab of a group: swaps sprite and label colour, toggles object lists and sends start or end
/// messages as it becomes active or inactive.
/// </summary>
public class KGuiTab : MonoBehaviour
{
    public UISprite m_tabSprite;
    public string m_tabSpriteID1;
    public string m_tabSpriteID2;
    public bool m_addDepath;

    public UILabel m_label;
    public Color m_clr1;
    public Color m_clr2;
    public bool m_useEffectColor = true;

    public GameObject[] m_activeGOList;
    public GameObject[] m_deactiveGOList;
    public GameObject[] m_endDeactiveGOList;

    public KGuiTabManager m_tabMgr;

    public KMsg0Item[] m_startMsg0ItemList;
    public KMsg0Item[] m_endMsg0ItemList;

    void OnClick()
    {
        m_tabMgr.ActiveTab(this);
    }

    public void Reset()
    {
        if (m_tabSprite != null)
        {
            m_tabSprite.spriteName = m_tabSpriteID1;
            // Depth is lowered here and raised in ActiveTab, so the two calls must stay paired or
            // the depth drifts.
            if (m_addDepath)
                m_tabSprite.depth--;
        }

        if (m_label != null)
        {
            // Either the outline colour or the text colour is switched, never both.
            if (m_useEffectColor)
                m_label.effectColor = m_clr1;
            else
                m_label.color = m_clr1;
        }

        for (int i = 0; i != m_activeGOList.Length; i++)
            m_activeGOList[i].SetActive(false);

        for (int i = 0; i != m_deactiveGOList.Length; i++)
            m_deactiveGOList[i].SetActive(true);

        // These objects are only turned off on leaving; ActiveTab never turns them on.
        for (int i = 0; i != m_endDeactiveGOList.Length; i++)
            m_endDeactiveGOList[i].SetActive(false);

        for (int i = 0; i != m_endMsg0ItemList.Length; i++)
            m_endMsg0ItemList[i].SendMsg();
    }

    public void ActiveTab()
    {
        if (m_tabSprite != null)
        {
            m_tabSprite.spriteName = m_tabSpriteID2;
            if (m_addDepath)
                m_tabSprite.depth++;
        }

        if (m_label != null)
        {
            if (m_useEffectColor)
                m_label.effectColor = m_clr2;
            else
                m_label.color = m_clr2;
        }

        for (int i = 0; i != m_activeGOList.Length; i++)
            m_activeGOList[i].SetActive(true);

        // Start messages go out after the tab's objects are shown but before the others are
        // hidden.
        for (int i = 0; i != m_startMsg0ItemList.Length; i++)
            m_startMsg0ItemList[i].SendMsg();

        for (int i = 0; i != m_deactiveGOList.Length; i++)
            m_deactiveGOList[i].SetActive(false);
    }

    public void ShowAllActiveGO(bool _isShow)
    {
        for (int i = 0; i != m_activeGOList.Length; i++)
            m_activeGOList[i].SetActive(_isShow);
    }
}
