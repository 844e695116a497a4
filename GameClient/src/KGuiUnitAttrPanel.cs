using UnityEngine;

public class KGuiUnitAttrPanel : MonoBehaviour
{
	public UILabel m_unitDesc;
	public KGuiStarManager m_armorStar;
	public KGuiStarManager m_speedStar;
	public KGuiStarManager m_antiArmorStar;
	public KGuiStarManager m_antiAir;
	public KGuiStarManager m_fireRangeStar;
	public UILabel m_orignCountry;

	/// <summary>
	/// Fills the description and origin labels and the five star ratings (armor, speed, anti-armor,
	/// anti-air, fire range) from the unit.
	/// </summary>
	public void OnBindUnit(KDBUnit _dbUnit)
	{
		m_unitDesc.text = _dbUnit.m_unitDesc;
		m_armorStar.ShowStar(_dbUnit.m_armorStarLevel);
		m_speedStar.ShowStar(_dbUnit.m_speedStarLevel);
		m_antiArmorStar.ShowStar(_dbUnit.m_antiArmorStarLevel);
		m_antiAir.ShowStar(_dbUnit.m_antiAirStarLevel);
		m_fireRangeStar.ShowStar(_dbUnit.m_fireRangeStarLevel);
		m_orignCountry.text = _dbUnit.m_originCountry;
	}
}
