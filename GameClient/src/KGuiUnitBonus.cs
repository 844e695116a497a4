using UnityEngine;

public class KGuiUnitBonus : MonoBehaviour 
{
	public UISprite m_unitIcon;
	public UILabel m_unitNameLabel;
	public UILabel m_bonusArmor;
	public UILabel m_bonusSpeed;
	public UILabel m_bonusReloadSpeed;
	public UILabel m_bonusHitRate;
	public UILabel m_bonusDetectRange;
	public UILabel m_moutLaserInterceptorCpt;
	public UILabel m_mountLaserSightCpt;
	public UILabel m_mountPlasmaStealthCpt;
	
	/// <summary>
	/// Shows the component bonuses as "+N%"; mount flag bits: 0x01 laser sight, 0x02 laser
	/// interceptor, 0x04 plasma stealth, each shown as installed or empty.
	/// </summary>
	public void UpdateUnitBonus(KDBUnit _dbUnit)
	{
		m_bonusArmor.text = "+" + _dbUnit.m_cptBonusArmor.ToString() + "%";
		if ((_dbUnit.m_mountFlag & 0x02) != 0)
			m_moutLaserInterceptorCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Install);
		else m_moutLaserInterceptorCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Empty);
		m_bonusSpeed.text = "+" + _dbUnit.m_cptBonusSpeed.ToString() + "%";
		m_bonusReloadSpeed.text = "+" + _dbUnit.m_cptBonusReloadSpeed.ToString() + "%";
		m_bonusHitRate.text = "+" + _dbUnit.m_cptBonusHitRate.ToString() + "%";
		m_bonusDetectRange.text = "+" + _dbUnit.m_cptBonusDetectRange.ToString() + "%";
		if ((_dbUnit.m_mountFlag & 0x01) != 0)
			m_mountLaserSightCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Install);
		else m_mountLaserSightCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Empty);
		if ((_dbUnit.m_mountFlag & 0x04) != 0)
			m_mountPlasmaStealthCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Install);
		else m_mountPlasmaStealthCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Empty);
	}

}
