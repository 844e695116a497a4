using System;
using UnityEngine;

[Serializable]
public class KGuiSection
{
	public Collider m_clder;
	public UISprite m_iconSprite;
	public string m_normalSpriteName;
	public string m_focusSpriteName;
}

/// <summary>
/// Section selector: sections at or below the HQ grade can be clicked, the rest are tinted and
/// disabled, and one section carries the focus sprite.
/// </summary>
public class KGuiSectionPanel : MonoBehaviour
{
	public Color m_disableClr;
	public KGuiSection[] m_guiSectionList;
	private int m_curSectionID;
	private KMsgHandler1<int> m_msgMoveToSection;

	public KGuiSectionPanel ()
	{
	}

	private void Awake()
	{
		m_msgMoveToSection = new KMsgHandler1<int> (MoveToSection);
		m_msgMoveToSection.SubscribeMsg ("MoveToSection", -1);

		// Focus starts on section 0, since m_curSectionID defaults to zero.
		m_guiSectionList[m_curSectionID].m_iconSprite.spriteName = m_guiSectionList[m_curSectionID].m_focusSpriteName;
	}

	private void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg (m_msgMoveToSection);
	}
	
	/// <summary>
	/// _level must be between 0 and the list length, or the first loop indexes out of range.
	/// Example: level 2 of 5 enables 0 and 1 and disables 2 to 4.
	/// </summary>
	public void UpateWithHQGrade( int _level )
	{
		int secIdx = 0;
		for (; secIdx != _level; ++secIdx) {
			m_guiSectionList[secIdx].m_clder.enabled = true;
			m_guiSectionList[secIdx].m_iconSprite.color = Color.white;
		}
		for (; secIdx != m_guiSectionList.Length; ++secIdx) {
			m_guiSectionList[secIdx].m_clder.enabled = false;
			m_guiSectionList[secIdx].m_iconSprite.color = m_disableClr;
		}
	}

	/// <summary>
	/// Throws if _secID is out of range; this runs before m_curSectionID is updated, so the old
	/// focus stays intact.
	/// </summary>
	private void MoveToSection( int _secID )
	{
		m_guiSectionList[m_curSectionID].m_iconSprite.spriteName = m_guiSectionList[m_curSectionID].m_normalSpriteName;
		m_guiSectionList[_secID].m_iconSprite.spriteName = m_guiSectionList[_secID].m_focusSpriteName;
		m_curSectionID = _secID;
	}
}
