using UnityEngine;

/// <summary>
/// The lottery panel. KEntryState resets it on opening and sets the reset button's text (free
/// draw of the day, or draw again).
/// </summary>
public class KGuiLotteryPanel : MonoBehaviour
{
    public UILabel m_resetBtnDescLabel;

    /// <summary>
    /// Back to before a draw. No draw exists in the code, so there is nothing to clear.
    /// </summary>
    public void Reset()
    {
    }
}
