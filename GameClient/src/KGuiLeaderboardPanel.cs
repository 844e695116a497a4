using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leaderboard downloaded by FindRankInfo: one row per entry of
/// KDBUserInfo.m_dbLeaderboardItemList (rows past the list are hidden) and the player's own row
/// of yesterday.
/// </summary>
public class KGuiLeaderboardPanel : MonoBehaviour
{
    public KGuiLeaderboardItem[] m_guiItemList;
    public KGuiLeaderboardItem m_guiYesterdayItem;

    public void ShowLeaderboardPanel()
    {
        KDBUserInfo dbUserInfo = KGameManager.Get().m_dbUserInfo;
        List<KDBLeaderBoardItem> itemList = dbUserInfo.m_dbLeaderboardItemList;
        for (int i = 0; i != m_guiItemList.Length; ++i)
        {
            m_guiItemList[i].gameObject.SetActive(i < itemList.Count);
            if (i < itemList.Count)
                ShowItem(dbUserInfo, m_guiItemList[i], itemList[i]);
        }

        m_guiYesterdayItem.gameObject.SetActive(dbUserInfo.m_yesterdayLBI != null);
        if (dbUserInfo.m_yesterdayLBI != null)
            ShowItem(dbUserInfo, m_guiYesterdayItem, dbUserInfo.m_yesterdayLBI);
    }

    public void HideLeaderboardPanel()
    {
        gameObject.SetActive(false);
    }

    void ShowItem(KDBUserInfo _dbUserInfo, KGuiLeaderboardItem _guiItem, KDBLeaderBoardItem _item)
    {
        _guiItem.m_rankLabel.text = _item.m_idx.ToString();
        _guiItem.m_playerNameLabel.text = _item.m_userName;
        _guiItem.m_expLabel.text = _item.m_exp.ToString();
        _guiItem.m_fightCntLabel.text = _item.m_fightCnt.ToString();
        _guiItem.m_victoryCntLabel.text = _item.m_victoryCnt.ToString();
        _guiItem.m_failureCntLabel.text = _item.m_defeatedCnt.ToString();
        // GetRankByExp gives no rank below the first rank's experience.
        if (_item.m_dbRank != null)
            _guiItem.m_militaryRankIcon.spriteName = _dbUserInfo.GetRankSpriteID(_item.m_dbRank.m_rankName);
    }
}
