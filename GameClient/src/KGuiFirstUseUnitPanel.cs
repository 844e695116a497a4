using System.Collections.Generic;
using UnityEngine;

public class KGuiFirstUseUnitPanel : MonoBehaviour
{
    KGuiFirstUseUnitItem[] m_firstUseUnitItemList;
    Dictionary<string, KGuiFirstUseUnitItem> m_mapFirstUse = new Dictionary<string, KGuiFirstUseUnitItem>();
    KGuiFirstUseUnitItem m_curFirstUseUnitItem;

    /// <summary>
    /// Includes inactive children. Two items with the same unit name make Add throw, so names must
    /// be unique.
    /// </summary>
    public void InitFirstUseUnitPanel()
    {
        m_firstUseUnitItemList = GetComponentsInChildren<KGuiFirstUseUnitItem>(true);
        for (int index = 0; index != m_firstUseUnitItemList.Length; ++index) {
            m_mapFirstUse.Add(m_firstUseUnitItemList[index].m_unitName, m_firstUseUnitItemList[index]);
        }
    }

    /// <summary>
    /// Hides any earlier hint first. A hint shows only once per flag, because the flag is marked
    /// finished as soon as it is shown.
    /// </summary>
    public void ShowFirstUseHint(string _unitName)
    {
        if (m_curFirstUseUnitItem != null) {
            m_curFirstUseUnitItem.gameObject.SetActive(false);
            m_curFirstUseUnitItem = null;
        }
        // An unknown unit name leaves the current item null, and the panel closes.
        m_mapFirstUse.TryGetValue(_unitName, out m_curFirstUseUnitItem);
        if (m_curFirstUseUnitItem != null && !KGameManager.Get().m_dbUserInfo.IsFinishTutorial(m_curFirstUseUnitItem.m_eFirstUseUnit))
        {
            m_curFirstUseUnitItem.gameObject.SetActive(true);
            gameObject.SetActive(true);
            KGameManager.Get().m_dbUserInfo.FinishTutorial(m_curFirstUseUnitItem.m_eFirstUseUnit);
        }
        else {
            CloseFirstUsePanel();
        }

    }

    void CloseFirstUsePanel() {
        gameObject.SetActive(false);
    }
}
