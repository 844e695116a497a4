using UnityEngine;

public class KGuiKillInfoItem : MonoBehaviour
{
	public KGuiKillInfoPanel m_guiKillInfoPanel;
	public UILabel m_killerLabel;
	public UISprite m_ammoIcon;
	public UILabel m_deadLabel;

	private float m_ammoIconScale;
	private float m_fontScale;
	private Vector3 m_orginAmmoIconPos;
	private Vector3 m_orginKillerLabelPos;

	void Awake()
	{
		m_fontScale = m_deadLabel.transform.localScale.x;
		m_ammoIconScale = m_ammoIcon.transform.localScale.x;
		m_orginAmmoIconPos = m_ammoIcon.transform.localPosition;
		m_orginKillerLabelPos = m_killerLabel.transform.localPosition;
	}

	public void ShowInfo(KKillInfoItem _kit)
	{
		m_killerLabel.text = _kit.m_killerName;
		m_ammoIcon.spriteName = "ammo_" + _kit.m_ammo;
		m_deadLabel.text = _kit.m_deadName;

		// The killer colour and the victim colour are always opposites; the victim's own faction
		// is not checked.
		if(_kit.m_killerIsFriend) {
			m_killerLabel.color = m_guiKillInfoPanel.m_friendClr;
			m_deadLabel.color = m_guiKillInfoPanel.m_enemyClr;
		}
		else {
			m_killerLabel.color = m_guiKillInfoPanel.m_enemyClr;
			m_deadLabel.color = m_guiKillInfoPanel.m_friendClr;
		}
		
		// Scaled width of the victim name, used to move the icon and killer label left so the row
		// ends at a fixed right edge.
		float width = m_deadLabel.font.CalculatePrintedSize(_kit.m_deadName, false, UIFont.SymbolStyle.Colored).x * m_fontScale;
		Vector3 newPos = m_orginAmmoIconPos;
		newPos.x -= width;
		m_ammoIcon.transform.localPosition = newPos;

		newPos = m_orginKillerLabelPos;
		// Example: a name 100 wide, icon scale 32 and killer x 0 put the killer at -152; the 20 is
		// a fixed gap.
		newPos.x = newPos.x - width - m_ammoIconScale - 20;
		m_killerLabel.transform.localPosition = newPos;
	}
}

public class KKillInfoItem
{
	public bool m_isValid;
	public string m_killerName;
	public string m_ammo;
	public string m_deadName;
	public bool m_killerIsFriend;
	public KTimer m_showTimer = new KTimer(5);
}

public class KGuiKillInfoPanel : MonoBehaviour
{
	public int m_killInfoCnt;
	/// <summary>
	/// A fixed ring of 5 entries; slots from m_killInfoCnt onward are free and marked invalid.
	/// </summary>
	public KKillInfoItem[] m_kiList = new KKillInfoItem[5];
	public KGuiKillInfoItem[] m_guiKillInfoItemList;
	public Color m_friendClr;
	public Color m_enemyClr;
	
	void Awake()
	{
		for(int i = 0; i != m_kiList.Length; ++i) {
			m_kiList[i] = new KKillInfoItem();
		}
		
		for(int i = 0; i != m_guiKillInfoItemList.Length; ++i) {
			m_guiKillInfoItemList[i].m_guiKillInfoPanel = this;
		}
	}

	public void ShowInfo(KPlayerInfo _killerPI, string _ammo, KPlayerInfo _deadPI)
	{
		KPlayerInfo localPI = KGameManager.Get().m_combatState.m_localPI;
		if(_killerPI == localPI && localPI.m_unit != null) {
			// Assumes the dead player still has a unit when the local player made the kill.
			localPI.m_unit.m_uiHeadInfo.HintDestroyTarget(_deadPI.m_unit);
		}

		// When the list is full the oldest entry is dropped so the newest can go at the end.
		if(m_killInfoCnt == m_kiList.Length) {
			UpwardKillInfoItem();
		}
		
		KKillInfoItem kit = m_kiList[m_killInfoCnt];
		kit.m_isValid = true;
		kit.m_showTimer.Reset();
		kit.m_killerName = _killerPI.name;
		kit.m_ammo = _ammo;
		kit.m_deadName = _deadPI.name;
		if(_killerPI.m_facLayer == KGameManager.Get().m_combatState.m_localPI.m_facLayer) {
			kit.m_killerIsFriend = true;
		}
		else {
			kit.m_killerIsFriend = false;
		}
		
		m_killInfoCnt++;
	}
	
	private void UpwardKillInfoItem()
	{
		// Rotates left and reuses the old first entry as the free last slot, so no allocation is
		// needed.
		KKillInfoItem firstKit = m_kiList[0];
		for(int i = 1; i != m_kiList.Length; ++i) {
			m_kiList[i - 1] = m_kiList[i];
		}
		m_kiList[m_kiList.Length - 1] = firstKit;
		
		// The reused entry's timer is not reset here; it keeps whatever time it already had.
		firstKit.m_isValid = false;
		
		m_killInfoCnt--;
	}
	
	void Update()
	{
	    if(m_killInfoCnt == 0) {
	        return;
        }
        
        int unvalidCnt = 0;
		// Counts every expired entry in the live range, on the assumption that they are the oldest
		// ones at the front.
		for(int i = 0; i != m_killInfoCnt; ++i) {
		    if(m_kiList[i].m_showTimer.Update()) {
		        unvalidCnt++;
		    }
		}
		
		for(int i = 0; i != unvalidCnt; ++i) {
		    UpwardKillInfoItem();
		}
		
		// Reads m_kiList by GUI index, so m_guiKillInfoItemList must not have more entries than
		// m_kiList (5).
		for(int i = 0; i != m_guiKillInfoItemList.Length; ++i) {
		    if(m_kiList[i].m_isValid) {
		        m_guiKillInfoItemList[i].gameObject.SetActive(true);
		        m_guiKillInfoItemList[i].ShowInfo(m_kiList[i]);
	        }
	        else {
	            m_guiKillInfoItemList[i].gameObject.SetActive(false);
	        }
		}
	}
}
