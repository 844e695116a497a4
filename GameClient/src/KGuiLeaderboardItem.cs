using UnityEngine;

/// <summary>
/// References to the widgets of one leaderboard row: rank, player stats, relation and an add-friend
/// button.
/// </summary>
public class KGuiLeaderboardItem : MonoBehaviour
{
    public UILabel          m_rankLabel;
    public UISprite         m_militaryRankIcon;
    public UILabel          m_playerNameLabel;
    public UILabel          m_expLabel;
    public UILabel          m_fightCntLabel;
    public UILabel          m_victoryCntLabel;
    public UILabel          m_failureCntLabel;
    public UILabel          m_relationDesc;
    public GameObject       m_addFriendBtn;

    public KGuiInt          m_guiInt;
}
