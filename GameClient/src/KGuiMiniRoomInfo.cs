using UnityEngine;

/// <summary>
/// Small room bar shown instead of the room panel (multiplayer or friend combat) while the player
/// goes back to the main interface and stays in the room.
/// </summary>
public class KGuiMiniRoomInfo : MonoBehaviour
{
    GameObject m_roomPanel;

    public void ShowMiniRoomInfo()
    {
        KEntryState entryState = KGameManager.Get().m_entryState;
        if (entryState.m_guiMultiPlayerPanel.gameObject.activeSelf)
            m_roomPanel = entryState.m_guiMultiPlayerPanel.gameObject;
        else if (entryState.m_friendCombatPanel.gameObject.activeSelf)
            m_roomPanel = entryState.m_friendCombatPanel.gameObject;
        if (m_roomPanel != null)
            m_roomPanel.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the bar and shows the room panel it stood in for again.
    /// </summary>
    public void ReturnToRoomUI()
    {
        gameObject.SetActive(false);
        if (m_roomPanel != null)
            m_roomPanel.SetActive(true);
        m_roomPanel = null;
    }
}
