using UnityEngine;

public class KGuiEditPopupList : MonoBehaviour 
{
    public UIInput m_input;
    public UIPopupList m_popupList;

    /// <summary>
    /// NGUI popup selection callback; copies the chosen entry into the editable field.
    /// </summary>
    void OnSelectItem(string _item)
    {
        m_input.text = _item;
    }
}
