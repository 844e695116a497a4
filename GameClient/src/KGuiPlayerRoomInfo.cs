using UnityEngine;

/// <summary>
/// One lobby slot view; KGuiMultiPlayerPanel switches these labels and sprites between player, AI
/// placeholder and hidden.
/// </summary>
public class KGuiPlayerRoomInfo : MonoBehaviour
{
    public UISprite m_headIcon;
    public UISprite m_rankIcon;
    public UILabel  m_name;
    public UILabel  m_rank;
    public UILabel m_aiDesc;
}
