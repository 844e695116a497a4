using UnityEngine;

public class KGuiUnitBuyInfo : MonoBehaviour
{
    public UILabel m_labelUnitName;
    public KGuiUnitAttrPanel m_unitAttrPanel;

    public enum EPurchaseState
    {
        eNeedUnlock,
        eCanPurchase,
        eNotEnoughMoney,
        eNotEnoughAmmo,
    }

    public EPurchaseState m_ePurchaseState = EPurchaseState.eCanPurchase;

    /// <summary>
    /// Looks the unit up by the label's current text, so the label must already hold the name the
    /// user info knows the unit by.
    /// </summary>
    public void ShowUnitAttr()
    {
        KDBUnit unit = KGameManager.Get().m_dbUserInfo.GetUnitByName(m_labelUnitName.text);
        m_unitAttrPanel.OnBindUnit(unit);
        m_unitAttrPanel.gameObject.SetActive(true);
    }
}
