using UnityEngine;

public class KGuiRefineryPanel : MonoBehaviour
{
	public UILabel m_oreCntLabel;
	public UILabel m_timeConsumeLabel;
	public UILabel m_oreBonusLabel;
	public GameObject m_btnProduce;
	public GameObject m_upgradingGO;
	public GameObject m_producingGO;
	private KTimer m_showSpeedUpTimer = new KTimer(0.5f);
	
	public KGuiRefineryPanel ()
	{
	}
	
	/// <summary>
	/// While ore is being produced, every indicator is hidden here; UpdateState reveals
	/// m_producingGO after its timer fires.
	/// </summary>
	public void UpdateRefineryPanel( KDBBuilding _dbBuilding )
	{
		KDBUserInfo _dbUserInfo = KGameManager.Get().m_dbUserInfo;
		m_oreCntLabel.text = _dbUserInfo.m_ore.ToString ();
		KDBLevel _curLevel = _dbBuilding.GetCurrentLevel ();
		m_timeConsumeLabel.text = KAuxLib.FormatSeconds(_curLevel.m_productTime);
		m_oreBonusLabel.text = "+" + _curLevel.m_efficiency.ToString ();

		if( _dbBuilding.m_eState == KDBBuilding.EState.eProducingOre )
		{
			Reset();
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

	/// <summary>
	/// Meant to be polled; the producing indicator appears only once m_showSpeedUpTimer fires and
	/// it is not already shown.
	/// </summary>
	public void UpdateState()
	{
		if( !m_producingGO.activeSelf &&
		    m_showSpeedUpTimer.Update() )
		{
			Reset();
			m_producingGO.SetActive( true );
		}
	}
}
