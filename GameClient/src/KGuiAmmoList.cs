using UnityEngine;

public class KGuiAmmoList : MonoBehaviour
{
	public string m_defaultSpriteName;
	public string m_ammoBKName;
	public KGuiUnitAmmoItem[] m_guiUnitAmmoItemList;

	public KDBUnit m_dbUnit;

	private KTimer m_updateTimer = new KTimer(0.5f);

	public void UpdateUnitAmmoListUI(KDBUnit _dbUnit)
	{
		m_dbUnit = _dbUnit;
		int idx = 0;
		// idx is declared outside the loop so that the second loop picks up where this one stops.
		// The slot array must hold at least as many entries as the unit has ammo, or indexing
		// throws.
		for (; idx != _dbUnit.m_unitAmmoList.Count; ++idx)
		{
			KDBUnitAmmo dbAmmo = _dbUnit.m_unitAmmoList[idx];
			m_guiUnitAmmoItemList[idx].m_ammoNameLabel.text = KLocalizeManager.GetLocalizeAmmoText(dbAmmo.m_ammoName);

			// A null m_dbAmmo means this ammo needs no purchase, so its button stays disabled.
			if ( dbAmmo.m_dbAmmo != null)
			{
				m_guiUnitAmmoItemList[idx].m_ammoCntLabel.text = dbAmmo.m_dbAmmo.m_quantity.ToString() + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Round);
				m_guiUnitAmmoItemList[idx].m_btn.isEnabled = true;
			}
			else
			{
				m_guiUnitAmmoItemList[idx].m_ammoCntLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_NoNeedPurchase);
				m_guiUnitAmmoItemList[idx].m_btn.isEnabled = false;
			}

			m_guiUnitAmmoItemList[idx].m_ammoIcon.enabled = true;
			m_guiUnitAmmoItemList[idx].m_ammoIcon.spriteName = "ammo_" + dbAmmo.m_ammoName;
			m_guiUnitAmmoItemList[idx].m_bkIcon.spriteName = m_ammoBKName;

			m_guiUnitAmmoItemList[idx].m_ammoNameParam.m_param1 = dbAmmo.m_ammoName;
		}

		// Blanks only the slots past this unit's ammo count, so entries left from a previously
		// shown unit don't linger.
		for (; idx != m_guiUnitAmmoItemList.Length; ++idx)
		{
			m_guiUnitAmmoItemList[idx].m_ammoNameLabel.text = string.Empty;
			m_guiUnitAmmoItemList[idx].m_ammoCntLabel.text = string.Empty;
			m_guiUnitAmmoItemList[idx].m_ammoIcon.enabled = false;
			m_guiUnitAmmoItemList[idx].m_bkIcon.spriteName = m_defaultSpriteName;
			m_guiUnitAmmoItemList[idx].m_btn.isEnabled = false;
		}
	}

	public void RefreshUnitAmmoListUI()
	{
		if (m_dbUnit == null)
			return;

		UpdateUnitAmmoListUI(m_dbUnit);
	}

	/// <summary>
	/// Redraws only once a unit has been set, and only when the timer reports a tick.
	/// </summary>
	void Update()
	{
		if (m_dbUnit != null)
		{
			if (m_updateTimer.Update() == true)
				UpdateUnitAmmoListUI(m_dbUnit);
		}
	}
}
