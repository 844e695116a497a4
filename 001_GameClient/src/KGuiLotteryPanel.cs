using UnityEngine;

/// <summary>
/// The lottery panel. KEntryState resets it on opening and sets the reset button's text (free
/// draw of the day, or draw again).
/// </summary>
public class KGuiLotteryPanel : MonoBehaviour
{
    public UILabel m_resetBtnDescLabel;
    public UILabel m_resultLabel;

    /// <summary>
    /// Back to before a draw: no result shown.
    /// </summary>
    public void Reset()
    {
        m_resultLabel.text = string.Empty;
    }
}
