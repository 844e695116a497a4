using UnityEngine;

/// <summary>
/// Unread-count badge (mail, world chat, private chat): shows the count, hidden when it is 0.
/// </summary>
public class KGuiMsgHint : MonoBehaviour
{
    public UILabel m_numLabel;

    public void ShowMsgHint(int _num)
    {
        m_numLabel.text = _num.ToString();
        gameObject.SetActive(_num > 0);
    }
}
