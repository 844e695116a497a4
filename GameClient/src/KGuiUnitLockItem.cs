using UnityEngine;

/// <summary>
/// Lock overlay for one unit. At most one of the two child UIs is active at a time, and neither is
/// active after HideGuiLockItem.
/// </summary>
public class KGuiUnitLockItem : MonoBehaviour 
{
    // Database
    public string               m_unitName;

    // Gui.
    public UILabel              m_costGold;
    public UILabel              m_unlockTimerLabel;
    
    public GameObject           m_lockUIGO;             // When the item is locked, show this UI.
    public GameObject           m_unlockByTimeGO;       // When the item is unlock by time, show this UI.

    // Obj.
    public KDBUnit              m_dbUnit;


    public void HideGuiLockItem()
    {
        m_lockUIGO.SetActive(false);
        m_unlockByTimeGO.SetActive(false);
    }

    public void ShowLockUI()
    {
        m_lockUIGO.SetActive(true);
        m_unlockByTimeGO.SetActive(false);
    }

    public void ShowUnlockTimer()
    {
        m_lockUIGO.SetActive(false);
        m_unlockByTimeGO.SetActive(true);
    }

    /// <summary>
    /// Polls the bound unit every frame. The timer branch only refreshes the label; it never
    /// activates m_unlockByTimeGO, so ShowUnlockTimer has to be called separately. The cast drops
    /// fractional seconds.
    /// </summary>
    public void Update()
    {
        if (m_dbUnit != null)
        {
            switch (m_dbUnit.m_eLockType)
            {
                case KDBUnit.ELockType.eUnlockByTime:
                    {
                        m_unlockTimerLabel.text = KAuxLib.FormatSeconds((int)m_dbUnit.m_unlockTimer.GetRemainingTime());
                    }
                    break;
                case KDBUnit.ELockType.eLock:
                    {
                        ShowLockUI();
                    }
                    break;
                default:
                    break;
            }
        }
    }
    
}
