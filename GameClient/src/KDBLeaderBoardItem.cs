using UnityEngine;

/// <summary>
/// Plain row of leaderboard data.
/// </summary>
public class KDBLeaderBoardItem
{
    public int m_idx;
    public string m_userID;
    public string m_userName;
    public KDBRank m_dbRank;
    public int m_exp;
    public int m_fightCnt;
    public int m_victoryCnt;
    public int m_defeatedCnt;
}
