using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class KChatItem
{
	public string m_chat;
	public Color m_clr;
}

public class KGuiChatPanel : MonoBehaviour
{
	public UILabel[] m_chatLabelList;
	public List<KChatItem> m_chatList = new List<KChatItem>();
	private KTimer m_updateTimer = new KTimer(0.5f);
	public UILabel m_inputLabel;
	private KMsgHandler0 m_OnChatToTeam;
	private KMsgHandler0 m_OnChatToAll;
	private KMsgHandler0 m_msgOnSelectStatement;
	
	public KGuiChatPanel ()
	{
	}
	
	private void Awake()
	{
		m_OnChatToTeam = new KMsgHandler0 (OnChatToTeam);
		m_OnChatToAll = new KMsgHandler0 (OnChatToAll);
		m_msgOnSelectStatement = new KMsgHandler0 (OnSelectStatement);
		m_OnChatToTeam.SubscribeMsg ("OnChatToTeam", -1);
		m_OnChatToAll.SubscribeMsg ("OnChatToAll", -1);
		m_msgOnSelectStatement.SubscribeMsg ("OnSelectStatement", -1);
	}
	
	private void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg (m_OnChatToTeam);
		KMessageManager.UnSubscribeMsg (m_OnChatToAll);
		KMessageManager.UnSubscribeMsg (m_msgOnSelectStatement);
	}

	/// <summary>
	/// Keeps only as many messages as there are labels by dropping the oldest one, so the list
	/// never outgrows the label array.
	/// </summary>
	public void AddChatMsg( string _chat, Color _clr )
	{
		KChatItem _chatItem = new KChatItem ();
		_chatItem.m_chat = _chat;
		_chatItem.m_clr = _clr;
		m_chatList.Add (_chatItem);
		if (m_chatList.Count > m_chatLabelList.Length) {
			m_chatList.RemoveAt (0);
		}
	}

	/// <summary>
	/// Labels are refreshed every 0.5 s rather than on each new message; unused labels are blanked.
	/// </summary>
	void Update ()
	{
		if (m_updateTimer.Update ()) {
			int _chatCnt = m_chatList.Count;
			int idx = 0;
			for (; idx != _chatCnt; ++idx) {
				m_chatLabelList[idx].text = m_chatList[idx].m_chat;
				m_chatLabelList[idx].color = m_chatList[idx].m_clr;
			}
			for(; idx != m_chatLabelList.Length; ++idx)
			{
				m_chatLabelList[idx].text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Empty input is not sent; the input is cleared after sending.
	/// </summary>
	private void OnChatToTeam()
	{
		if (m_inputLabel.text.Length == 0) {
			return;
		}
		KGameManager.Get().m_combatState.ChatToTeam (m_inputLabel.text);
		m_inputLabel.text = string.Empty;
	}

	private void OnChatToAll()
	{
		if (m_inputLabel.text.Length == 0) {
			return;
		}
		KGameManager.Get ().m_combatState.ChatToAll (m_inputLabel.text);
		m_inputLabel.text = string.Empty;
	}

	public void Reset()
	{
		int _labelCnt = m_chatLabelList.Length;
		for (int ltIdx = 0; ltIdx != _labelCnt; ++ltIdx) {
			m_chatLabelList[ltIdx].text = string.Empty;
		}
		m_updateTimer.Reset ();
		m_chatList.Clear ();
		m_inputLabel.text = string.Empty;
	}

	/// <summary>
	/// Closes the statement panel first, then copies the selected statement into the input for
	/// sending.
	/// </summary>
	public void OnSelectStatement ()
	{
		KMsg _msg = new KMsg ("OnCloseStatementPanel");
		_msg.Emit (-1, true);
		m_inputLabel.text = KGameManager.Get ().m_combatState.m_guiSatementPanel.GetSelectStatement ();
	}
}
