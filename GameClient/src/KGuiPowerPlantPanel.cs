using UnityEngine;

public class KGuiPowerPlantPanel : MonoBehaviour
{
	public UILabel m_powerCntLabel;
	public UILabel m_timeConsumeLabel;
	public UILabel m_powerBonusLabel;
	public GameObject m_btnProduce;
	public GameObject m_upgradingGO;
	public GameObject m_producingGO;
	
	public KGuiPowerPlantPanel ()
	{
	}
	
	/// <summary>
	/// Production state takes precedence over upgrading; in every other state the produce button is
	/// shown.
	/// </summary>
	public void UpdatePowerPlantPanel ( KDBBuilding _dbBuilding )
	{
		KDBUserInfo _dbUserInfo = KGameManager.Get().m_dbUserInfo;
		m_powerCntLabel.text = _dbUserInfo.m_power.ToString ();
		KDBLevel _curLevel = _dbBuilding.GetCurrentLevel ();
		m_timeConsumeLabel.text = KAuxLib.FormatSeconds (_curLevel.m_productTime);
		m_powerBonusLabel.text = "+" + _curLevel.m_efficiency.ToString ();

		if( _dbBuilding.m_eState == KDBBuilding.EState.eProducingPower )
		{
			Reset();
			m_producingGO.SetActive( true );
			return;
		}
		if( _dbBuilding.m_eState == KDBBuilding.EState.eUpGrading )
		{
			Reset();
			m_upgradingGO.SetActive(true);
			return;
		}
		Reset();
		m_btnProduce.SetActive( true );
	}
	
	private void Reset()
	{
		m_btnProduce.SetActive (false);
		m_upgradingGO.SetActive (false);
		m_producingGO.SetActive (false);
	}
}
