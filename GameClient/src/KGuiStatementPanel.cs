using UnityEngine;

public class KGuiStatementItem : MonoBehaviour
{
	public UILabel m_statementLabel;
	public UISprite m_chooseIcon;
	
	public void Reset()
	{
		m_chooseIcon.enabled = false;
	}
}

public class KGuiStatementPanel : MonoBehaviour
{
	public KGuiStatementItem[] m_guiStatementItemList;
	
	private KMsgHandler1<int> m_msgOnClickStatement;
	
	/// <summary>
	/// -1 means nothing is selected; GetSelectStatement then returns an empty string.
	/// </summary>
	private int m_curIdx = -1;
	
	public void Awake()
	{
		m_msgOnClickStatement = new KMsgHandler1<int>(OnClickStatement);
		m_msgOnClickStatement.SubscribeMsg("OnClickStatement");
	}
	
	public void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_msgOnClickStatement);
	}
	
	public void Reset()
	{
		for(int i = 0; i != m_guiStatementItemList.Length; ++i) {
			m_guiStatementItemList[i].Reset();
		}
		
		m_curIdx = -1;
	}
	
	private void OnClickStatement(int _idx)
	{
		// Single choice: the previous selection's icon is cleared before the new one is marked.
		if(m_curIdx != -1) {
			m_guiStatementItemList[m_curIdx].m_chooseIcon.enabled = false;
		}
		m_guiStatementItemList[_idx].m_chooseIcon.enabled = true;
		
		m_curIdx = _idx;
	}
	
	public string GetSelectStatement()
	{
		if(m_curIdx == -1) {
			return string.Empty;
		}
		
		return m_guiStatementItemList[m_curIdx].m_statementLabel.text;
	}
}
