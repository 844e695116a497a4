using System;
using System.Collections.Generic;
using UnityEngine;
using GameClient;

public class KGuiPlayerRecord : MonoBehaviour
{
    public UILabel m_rank;
    public UISprite m_rankIcon;
    public UISprite m_headIcon;
    public UILabel m_name;
    public UILabel m_score;
    public UILabel m_killCnt;
    public UILabel m_deadCnt;
    public UISprite m_highLightBK;
    public GameObject m_addFriendBtn;
    public UILabel m_friendDesc;
    public KGuiInt m_guiInt;
}

public class KGuiRecordManager : MonoBehaviour
{
	public KGuiPlayerRecord[] m_records;
	public GameObject m_close;
	public GameObject m_victory;
	public GameObject m_failure;
	public GameObject m_draw;
	private KMsgHandler1<int> m_msgCombatRequestFriend;
    private KTimer m_updateTimer = new KTimer(3.0f);

	public Color m_friendClr = new Color(0, 1, 0, 1);
	public Color m_enemyClr = new Color(1, 0, 0, 1);
	
	void Awake()
	{
	    for(int i = 0; i != m_records.Length; ++i) {
	        // Each row's index goes into its KGuiInt so a button click can report which row sent
	        // CombatRequestFriend.
	        m_records[i].m_guiInt.m_param1 = i;
	    }
	    
	    m_msgCombatRequestFriend = new KMsgHandler1<int>(CombatRequestFriend);
	    m_msgCombatRequestFriend.SubscribeMsg("CombatRequestFriend");
	}
	
	void OnDestroy()
	{
	    KMessageManager.UnSubscribeMsg(m_msgCombatRequestFriend);
	}
	
	void OnEnable()
	{
	    Rank();
	}
	
	void Update()
	{
	    if(m_updateTimer.Update()) {
	        Rank();
	    }
	}
	
	private void CombatRequestFriend(int _idx)
	{
		KGuiPlayerRecord record = m_records[_idx];
		// Uses the name shown on the row, so the row must not have been re-ranked between display
		// and click.
		NetworkHelper.RequestFriend(record.m_name.text, string.Empty);

		record.m_addFriendBtn.SetActive(false);
		record.m_friendDesc.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_RequestFriend);
		record.m_friendDesc.enabled = true;
		
		// Keeps track of requests already sent so that Rank keeps showing "requested" after the
		// rows are reordered.
		KGameManager.Get().m_dbUserInfo.m_combatRequestFriendList.Add(record.m_name.text);
	}

	private void Rank()
	{
		KPlayerInfo[] piList = KGameManager.Get().m_playerListTrans.GetComponentsInChildren<KPlayerInfo>();
		SortedDictionary<int, List<KPlayerInfo>> sdpi = new SortedDictionary<int, List<KPlayerInfo>>();
		int cnt = 0;
		
		for(int i = 0; i != piList.Length; ++i) {
			KPlayerInfo pi = piList[i];
			if(pi.m_eState == KPlayerInfo.EState.eCountdownDestory) {
				continue;
			}
			
			if(pi.m_ePlayerRole != KPlayerInfo.EPlayerRole.eMobileUnit) {
			    continue;
			}
			
			// Sort key is score + kills - deaths; e.g. 100 + 5 - 2 = 103. Players with equal keys
			// share a rank.
			int key = pi.m_score + pi.m_killCnt - pi.m_deadCnt;
			List<KPlayerInfo> piList2;
			if(sdpi.TryGetValue(key, out piList2) == true) {
				piList2.Add(pi);
				cnt++;
			}
			else {
				piList2 = new List<KPlayerInfo>();
				piList2.Add(pi);
				cnt++;
				sdpi.Add(key, piList2);
			}
		}

		int ascendToTop = 0;
		int level = sdpi.Count;
		int idx = 0;
		// SortedDictionary goes from the lowest key upward, so rows are filled from the bottom.
		foreach(KeyValuePair<int, List<KPlayerInfo>> kvp in sdpi)
		{
			List<KPlayerInfo> piList2 = kvp.Value;
			foreach(KPlayerInfo pi2 in piList2) {
				Color clr = m_friendClr;
				if(KGameManager.Get().m_combatState.m_localPI.m_facID != pi2.m_facID) {
					clr = m_enemyClr;
				}
				
				ascendToTop++;
				// Lowest key gets row cnt-1 and highest gets row 0; rows 20 and up are skipped, so
				// at most 20 rows are shown.
				int idx2 = cnt - ascendToTop;
				if(idx2 >= 20) {
					continue;
				}

				// Dense rank: with 3 distinct keys the lowest key is rank 3 and the highest is
				// rank 1.
				int rank = level - idx;
				m_records[idx2].m_rank.text = rank.ToString();
				m_records[idx2].m_rank.effectColor = clr;
				
				m_records[idx2].m_rankIcon.spriteName = KGameManager.Get().m_dbUserInfo.GetRankSpriteID(pi2.m_rank);
				
				m_records[idx2].m_headIcon.spriteName = "headIcon" + pi2.m_headIconIdx.ToString();
				if(pi2 == KGameManager.Get().m_combatState.m_localPI) {
					m_records[idx2].m_highLightBK.enabled = true;
				}
				else {
					m_records[idx2].m_highLightBK.enabled = false;
				}
				
				m_records[idx2].m_name.text = pi2.name;
				m_records[idx2].m_name.effectColor = clr;
				
				m_records[idx2].m_score.text = pi2.m_score.ToString();
				m_records[idx2].m_score.effectColor = clr;
				
				m_records[idx2].m_killCnt.text = pi2.m_killCnt.ToString();
				m_records[idx2].m_killCnt.effectColor = clr;
				
				m_records[idx2].m_deadCnt.text = pi2.m_deadCnt.ToString();
				m_records[idx2].m_deadCnt.effectColor = clr;

				if(pi2.m_isAI)
				{
					m_records[idx2].m_friendDesc.enabled = true;
					m_records[idx2].m_friendDesc.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_AI);
					m_records[idx2].m_friendDesc.effectColor = clr;
					m_records[idx2].m_addFriendBtn.SetActive(false);
				}
				else if(KGameManager.Get().m_combatState.m_localPI == pi2)
				{	
					m_records[idx2].m_friendDesc.enabled = true;
					m_records[idx2].m_friendDesc.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Myself);
					m_records[idx2].m_friendDesc.effectColor = clr;
					m_records[idx2].m_addFriendBtn.SetActive(false);
				}
				else
				{
					KDBUserInfo dbUserInfo = KGameManager.Get().m_dbUserInfo;

					if(dbUserInfo.GetDBPersonByName(pi2.name) != null)
					{
						m_records[idx2].m_friendDesc.enabled = true;
						m_records[idx2].m_friendDesc.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Friend);
						m_records[idx2].m_friendDesc.effectColor = clr;
						m_records[idx2].m_addFriendBtn.SetActive(false);
					}
					else if(KGameManager.Get().m_dbUserInfo.m_combatRequestFriendList.Contains(pi2.name)) {
						m_records[idx2].m_addFriendBtn.SetActive(false);
						m_records[idx2].m_friendDesc.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_RequestFriend);
						m_records[idx2].m_friendDesc.enabled = true;
					}
					else {
						m_records[idx2].m_friendDesc.enabled = false;
						m_records[idx2].m_addFriendBtn.SetActive(true);
					}
				}

				m_records[idx2].m_rank.enabled = true;
				m_records[idx2].m_rankIcon.enabled = true;
				m_records[idx2].m_headIcon.enabled = true;
				m_records[idx2].m_name.enabled = true;
				m_records[idx2].m_score.enabled = true;
				m_records[idx2].m_killCnt.enabled = true;
				m_records[idx2].m_deadCnt.enabled = true;
			}
			
			idx++;
		}
		
		// Hides the rows left unused; m_records must hold at least 20 entries.
		if(cnt < 20) {
			for(int i = cnt; i != 20; ++i) {
				m_records[i].m_rank.enabled = false;
				m_records[i].m_rankIcon.enabled = false;
				m_records[i].m_headIcon.enabled = false;
				m_records[i].m_highLightBK.enabled = false;
				m_records[i].m_name.enabled = false;
				m_records[i].m_score.enabled = false;
				m_records[i].m_killCnt.enabled = false;
				m_records[i].m_deadCnt.enabled = false;
				m_records[i].m_addFriendBtn.SetActive(false);
				m_records[i].m_friendDesc.enabled = false;
			}
		}
	}
	
	public void ShowFinalRecord()
	{
		m_close.SetActive(false);
		
		// A m_failureFaction of -1 means a draw; otherwise the local player wins unless that
		// faction is theirs.
		if(KGameManager.Get().m_combatState.m_failureFaction == -1) {
			m_draw.SetActive(true);
		}
		else {
			if(KGameManager.Get().m_combatState.m_failureFaction == KGameManager.Get().m_combatState.m_localPI.m_facID) {
				m_failure.SetActive(true);
			}
			else {
				m_victory.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Hides the result banners again so the next ShowFinalRecord starts from a clean state.
	/// </summary>
	public void Reset()
	{
		m_close.SetActive(true);
		m_failure.SetActive(false);
		m_victory.SetActive(false);
		m_draw.SetActive(false);
	}
}
