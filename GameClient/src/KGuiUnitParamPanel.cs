using UnityEngine;

public class KGuiUnitParamPanel : MonoBehaviour
{
	public UILabel m_labelArmorRate;
	public UILabel m_labelArmorValue;
	public UILabel m_labelSpeedRate;
	public UILabel m_labelSpeedValue;
	public UILabel m_labelReloadRate;
	public UILabel m_labelHitRate;
	public UILabel m_labelDetectRate;
	public UILabel m_labelDetectValue;
	public UILabel m_labelRepairRate;
	public UILabel m_labelRepairValue;

	public UILabel m_labelLaserSightCpt;
	public UILabel m_labelLaserInterceptorCpt;
	public UILabel m_labelPlasmaStealthCpt;

	/// <summary>
	/// Values are the base stat scaled by its percentage bonus and formatted to one decimal, e.g.
	/// health 200 with 15% armor bonus shows 230.0.
	/// </summary>
	public void ShowUnitParam(KDBUnit _dbUnit)
	{
		m_labelArmorRate.text = "+" + _dbUnit.m_totalBonusArmor.ToString() + "%";
		m_labelArmorValue.text = (_dbUnit.m_health * (1f + _dbUnit.m_totalBonusArmor * 0.01f)).ToString("f1");
		m_labelSpeedRate.text = "+" + _dbUnit.m_totalBonusSpeed.ToString() + "%";
		m_labelSpeedValue.text = (_dbUnit.m_speed * (1f + _dbUnit.m_totalBonusSpeed * 0.01f)).ToString("f1");
		m_labelReloadRate.text = "+" + _dbUnit.m_totalBonusReloadSpeed.ToString() + "%";
		m_labelHitRate.text = "+" + _dbUnit.m_totalBonusHitRate.ToString() + "%";
		m_labelDetectRate.text = "+" + _dbUnit.m_totalBonusDetectRange.ToString() + "%";
		m_labelDetectValue.text = (_dbUnit.m_detectRange * (1f + _dbUnit.m_totalBonusDetectRange * 0.01f)).ToString("f1");
		m_labelRepairRate.text = "+" + _dbUnit.m_totalRepairSpeed.ToString() + "%";
		m_labelRepairValue.text = (_dbUnit.m_repairSpeed * (1f + _dbUnit.m_totalRepairSpeed * 0.01f)).ToString("f1");
		// Same mount flag bits as KGuiUnitBonus, but an unset bit shows eDesc_None rather than
		// eDesc_Empty.
		if((_dbUnit.m_mountFlag & 0x01) != 0)
			m_labelLaserSightCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Install);
		else m_labelLaserSightCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_None);
		if((_dbUnit.m_mountFlag & 0x02) != 0)
			m_labelLaserInterceptorCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Install);
		else m_labelLaserInterceptorCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_None);
		if((_dbUnit.m_mountFlag & 0x04) != 0)
			m_labelPlasmaStealthCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Install);
		else m_labelPlasmaStealthCpt.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_None);
	}
}
