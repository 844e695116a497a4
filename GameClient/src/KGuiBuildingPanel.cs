using UnityEngine;
/// <summary>
/// Shows the cost and build conditions of a building template and enables the build button only
/// when all of them pass.
/// </summary>
public class KGuiBuildingPanel : MonoBehaviour
{
	public KDBUserInfo			m_dbUserInfo;
	
	public UILabel				m_buildingDescLabel;
	public UILabel				m_oreConsumeLabel;
	public UILabel				m_timeConsumeLabel;

	public GameObject			m_frameLineGO;
	public GameObject			m_buildingInfoListGO;
	public GameObject   		m_alreadyBuildHQGO;
	public GameObject			m_notEnoughOreGO;
	public GameObject			m_notEnoughPowerGO;
	public GameObject			m_requireBuildHQGO;
	public	GameObject			m_prepareForBuildBtnGO;

	private KDBBuildingTemplate m_curDBBuildingTpl = null;

	///////////
	public void OnEnable()
    {
		m_frameLineGO.SetActive( false );
		m_buildingInfoListGO.SetActive( false );
	}
	
	///////////
	public void ShowBuildingInfo( KDBBuildingTemplate _dbBuildingTpl )
	{
		m_curDBBuildingTpl		= _dbBuildingTpl;

		KDBLevel startLevel 	= m_curDBBuildingTpl.GetStartLevel();

		m_buildingDescLabel.text = KLocalizeManager.GetLocalizeText("eDesc_" + m_curDBBuildingTpl.m_buildingName + "Info");
		m_oreConsumeLabel.text = "-" + startLevel.m_costOre;
		m_timeConsumeLabel.text = KAuxLib.FormatSeconds(startLevel.m_costTime);

		m_frameLineGO.SetActive( true );
		m_buildingInfoListGO.SetActive( true );
		
		// Hides every condition marker so only the first failing one is shown.
		ResetConditionDesc(); 
		
		// The first building must be the HQ, and the HQ can't be built once any building exists.
		if (m_dbUserInfo.m_buildingList.Count == 0)
		{
			if (_dbBuildingTpl.m_buildingName != "HQ")
			{
				m_requireBuildHQGO.SetActive( true );
				return;
			}
		}
		else
		{
			if (_dbBuildingTpl.m_buildingName == "HQ")
			{
				m_alreadyBuildHQGO.SetActive( true );
				return;
			}
		}
		
		KDBLevel level = _dbBuildingTpl.GetStartLevel();
		if ( m_dbUserInfo.m_ore < level.m_costOre )
		{
			// NotEnough Ore
			m_notEnoughOreGO.SetActive( true );
			return;
		}

		if ( m_dbUserInfo.m_power < level.m_costPower )
		{
			// NotEnough Power
			m_notEnoughPowerGO.SetActive( true );
			return;
		}
		
		m_prepareForBuildBtnGO.SetActive( true );
	}
	
	///////////
	private void ResetConditionDesc()
	{
		m_alreadyBuildHQGO.SetActive( false );
		m_notEnoughOreGO.SetActive( false );
		m_notEnoughPowerGO.SetActive( false );
		m_requireBuildHQGO.SetActive( false );
		m_prepareForBuildBtnGO.SetActive( false );
	}
}
