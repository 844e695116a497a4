using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Production panel of a building: the ore refinery, power plant or ammo product list with timers
/// and speed-up costs.
/// </summary>
public class KGuiBuildingProductionPanel : MonoBehaviour 
{
	public KDBUserInfo			m_dbUserInfo;

	public KBuilding			m_building;

	public KGuiBuildingProduction[]	m_gbp;
	private	Dictionary<string, KGuiBuildingProduction> m_mapGBP = new Dictionary<string, KGuiBuildingProduction>();

	private KGuiBuildingProduction	m_curGBP;

	public UILabel				m_buildingPanelLabel;

	public UILabel				m_curTaskLabel;
	public UILabel				m_remainingTimeLabel;

	public GameObject			m_frameLineGO;

	public GameObject			m_ammoInfoListGO;
	public UILabel				m_damageLabel;
	public UILabel				m_requireTechLabel;
	public UISprite				m_ammoSprite;
	public UILabel				m_produceCountLabel;
	public UILabel				m_consumeTimeLabel;

	public GameObject			m_produceBtnGO;
	public GameObject			m_mustResearchGO;
	public GameObject			m_notEnoughOreGO;
	public GameObject			m_notEnoughPowerGO;
	public	GameObject			m_producingGO;
	public GameObject			m_OnlyOneAmmoCanSimultaneouslyProduceGO;
	public GameObject			m_upgradingGO;
    public KGuiProductItem[]    m_guiProductItemInfoList;
	
	private KGuiProductItem			m_curGuiProductItemInfo;
	private KDBAmmo					m_curDBAmmo;
	
	private	Dictionary<string, KGuiProductItem>	m_mapGuiProductItemInfo = new Dictionary<string, KGuiProductItem>();
	
	public KGuiPowerPlantPanel		m_guiPowerPlantPanel;
	public KGuiRefineryPanel		m_guiRefineryPanel;
	
	KDBBuilding.EState          m_curState;

	private	KTimer				m_updateTimer		= new KTimer( 0.5f );
	private KTimer				m_showSpeedUpTimer	= new KTimer( 0.5f );
	
	public UILabel				m_speedupOreCostGoldLabel;
	public	UILabel				m_speedupAmmoCostGoldLabel;
	
	///////////
	void Awake()
	{
		// initialize m_mapGBP
		for ( int i = 0; i != m_gbp.Length; ++i )
		{
			// Keys must be unique or Add throws.
			m_mapGBP.Add( m_gbp[i].m_buildingTypeName, m_gbp[i] );
		}
		
		for ( int i = 0; i != m_guiProductItemInfoList.Length ; ++i)
        {
			m_mapGuiProductItemInfo.Add( m_guiProductItemInfoList[i].m_productName, m_guiProductItemInfoList[i] );
        }
	}
	

	///////////
	private void UpdateProductItemInfo()
	{
		for ( int i = 0; i != m_guiProductItemInfoList.Length; ++i )
		{
			KGuiProductItem guiProductItemInfo		= m_guiProductItemInfoList[i];
			
			KDBAmmo dbAmmo = m_dbUserInfo.GetAmmo( guiProductItemInfo.m_productName );

            // Marks the one ammo type this building is currently producing.
            if (m_building.m_dbBuilding.m_eState == KDBBuilding.EState.eProducingAmmo && dbAmmo == m_building.m_dbBuilding.m_curDBAmmo)
            {
			    guiProductItemInfo.m_InProgressGO.SetActive( true );
			}
			else
			{
			    guiProductItemInfo.m_InProgressGO.SetActive( false );
			}
			
			guiProductItemInfo.m_countLabel.text = dbAmmo.m_quantity.ToString();
			
            int Efficiency = m_building.m_dbBuilding.GetCurrentLevel().m_efficiency;

            // The ore cost grows with the building's level efficiency, for example cost 10 at
            // efficiency 3 shows 30.
            guiProductItemInfo.m_oreConsumeLabel.text = ( dbAmmo.m_costOre * Efficiency ).ToString();
			
			// 设置弹药的颜色(如果满足条件)
			if ( guiProductItemInfo.m_requireTech.Length == 0 )
			{
				guiProductItemInfo.m_ammoSprite.color = Color.white;
			}
			else
			{
				KDBTechnology dbTechnolgy = m_dbUserInfo.GetTechnology( guiProductItemInfo.m_requireTech );
				if ( dbTechnolgy.m_eResearchState != KDBTechnology.EResearchState.eAlreadyResearch )
				{
					// Ammo whose required tech isn't researched is drawn darkened.
					guiProductItemInfo.m_ammoSprite.color = new Color( 0.2f, 0.2f, 0.2f, 1.0f );
				}
				else
				{
					guiProductItemInfo.m_ammoSprite.color = Color.white;
				}
			}

		}
	}
	
	///////////
	public void BindingBuildingInfo( KBuilding _building )
	{
		m_building		= _building;

		m_curState		= _building.m_dbBuilding.m_eState;
		if ( m_curState == KDBBuilding.EState.eIdle )
		{
			m_curTaskLabel.text			= KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_None );
			m_remainingTimeLabel.text	= "00:00:00";
		}
		
		// Hides the previous building's production view before showing the new one.
		if ( m_curGBP != null ) m_curGBP.m_productionGO.SetActive( false );
		
		m_curGBP	= m_mapGBP[m_building.m_dbBuilding.m_dbBuildingTpl.m_buildingName];
		m_curGBP.m_productionGO.SetActive( true );
		
		m_buildingPanelLabel.text	= KLocalizeManager.GetLocalizeText( m_curGBP.m_buildingName );

		m_frameLineGO.SetActive( false );
		m_ammoInfoListGO.SetActive( false );

		// The refinery and power plant use their own sub-panels instead of the ammo list.
		if (m_building.m_dbBuilding.m_dbBuildingTpl.m_buildingName == "Refinery")
		{
			m_guiRefineryPanel.UpdateRefineryPanel( _building.m_dbBuilding );
			return;
		}
		
		if (m_building.m_dbBuilding.m_dbBuildingTpl.m_buildingName  == "PowerPlant")
		{
			m_guiPowerPlantPanel.UpdatePowerPlantPanel( _building.m_dbBuilding );
			return;
		}
		
		UpdateProductItemInfo();
	}
	
	///////////
	void Update() 
	{
		KConstructState cs = KGameManager.Get().m_constructState;

        KDBBuilding.EState curState = m_building.m_dbBuilding.m_eState;

		// The labels are refreshed only while the state is unchanged; a change is handled in the
		// else branch.
		if (m_curState == curState)
        {
            switch (curState)
            {
                case KDBBuilding.EState.eProducingOre:
                    {
                        m_remainingTimeLabel.text = KAuxLib.FormatSeconds((int)m_building.m_dbBuilding.m_produceOreTimer.GetRemainingTime());
                        m_curTaskLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_Ore);

				        // Rounds up, for example 130 s / 60 = 2.17 gives a cost of 3. When the
				        // quotient is exactly whole, the cost is left unchanged.
				        float diff = m_building.m_dbBuilding.m_produceOreTimer.GetRemainingTime() / m_dbUserInfo.m_goldPerHour;
                        int diffInt = (int)diff;
				        if ( diff > diffInt ) cs.m_speedupCostGold = diffInt + 1;

				        m_speedupOreCostGoldLabel.text = cs.m_speedupCostGold.ToString();

						m_guiRefineryPanel.UpdateState();
                    } break;

                case KDBBuilding.EState.eProducingAmmo:
                    {
                        m_remainingTimeLabel.text = KAuxLib.FormatSeconds((int)m_building.m_dbBuilding.m_produceAmmoTimer.GetRemainingTime());
                        m_curTaskLabel.text = m_building.m_dbBuilding.m_curDBAmmo.GetLocalizeText();

				        float diff = m_building.m_dbBuilding.m_produceAmmoTimer.GetRemainingTime() / m_dbUserInfo.m_goldPerHour;
                        int diffInt = (int)diff;
				        if ( diff > diffInt ) cs.m_speedupCostGold = diffInt + 1;

				        m_speedupAmmoCostGoldLabel.text = cs.m_speedupCostGold.ToString();

						
						// 等待几百毫秒
				        if ( m_curDBAmmo == m_building.m_dbBuilding.m_curDBAmmo && !m_producingGO.activeSelf 
					        && m_showSpeedUpTimer.Update() )
				        {
					        ResetConditionDesc();
					        m_producingGO.SetActive( true );
				        }
                    } break;
            }
        }
        else
        {
            switch (curState)
            {
                case KDBBuilding.EState.eIdle:
                    {
                        // When production has just ended, the view that matches the finished task
                        // is refreshed.
                        switch (m_curState)
                        {
                            case KDBBuilding.EState.eProducingAmmo:
                                UpdateLastProductInfo(); break;
                            case KDBBuilding.EState.eProducingOre:
                                m_guiRefineryPanel.UpdateRefineryPanel(m_building.m_dbBuilding); break;
		                    case KDBBuilding.EState.eProducingPower:
			                    m_guiPowerPlantPanel.UpdatePowerPlantPanel( m_building.m_dbBuilding ); break;
                        }
						
						m_curTaskLabel.text			= KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_None);
						m_remainingTimeLabel.text	= "00:00:00";
                    } break;
            }
		}

		// Stored last so that the next frame can detect a change of state.
		m_curState = curState;
	}
	
	public void	UpdateLastProductInfo()
    {
		UpdateProductItemInfo();
		if ( m_curDBAmmo != null ) ShowProductInfo( m_curDBAmmo );
	}

	///////////
	public void	ShowProductInfo( KDBAmmo _dbAmmo )
	{
		m_curDBAmmo		= _dbAmmo;

		if ( m_curGuiProductItemInfo != null )
		{
            m_curGuiProductItemInfo.m_productInfoGO.SetActive(false);
		}

		// Throws if no product item is configured for this ammo name.
		m_curGuiProductItemInfo = m_mapGuiProductItemInfo[_dbAmmo.m_ammoName];
        m_curGuiProductItemInfo.m_productInfoGO.SetActive(true);

		m_frameLineGO.SetActive( true );
		m_ammoInfoListGO.SetActive( true );
		
		bool checkTech		= false;
		
		if ( m_curGuiProductItemInfo.m_requireTech.Length == 0 )
		{
			m_requireTechLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_None);
		}
		else
		{
			m_requireTechLabel.text = KLocalizeManager.GetLocalizeText( "eTech_" + m_curGuiProductItemInfo.m_requireTech );
			
			KDBTechnology dbTechnolgy = m_dbUserInfo.GetTechnology( m_curGuiProductItemInfo.m_requireTech );
			if ( dbTechnolgy.m_eResearchState != KDBTechnology.EResearchState.eAlreadyResearch )
			{
				checkTech		= true;
			}
		}
		
		m_damageLabel.text			= _dbAmmo.m_damage.ToString();
		m_ammoSprite.spriteName		= "ammo_" + _dbAmmo.m_ammoName;
		m_produceCountLabel.text	= "+" + _dbAmmo.m_productRatio * m_building.m_dbBuilding.GetCurrentLevel().m_efficiency;
		m_consumeTimeLabel.text		= KAuxLib.FormatSeconds( _dbAmmo.m_costTime );
		
		// The checks run in priority order: upgrading, missing tech, already producing, ore, then
		// power. Only the first that fails is shown.
		if ( m_building.m_dbBuilding.m_eState == KDBBuilding.EState.eUpGrading )
		{
			ResetConditionDesc();
			m_upgradingGO.SetActive( true );
			return;
		}
		
		// Check Tech
		if ( checkTech )
		{
			ResetConditionDesc(); 
			m_mustResearchGO.SetActive( true );
			return;
		}
		
		if ( m_building.m_dbBuilding.m_eState == KDBBuilding.EState.eProducingAmmo )
		{
			ResetConditionDesc();
			// While ammo is being produced, other ammo types show the one-at-a-time notice; the
			// current one shows nothing here, and Update later shows the producing marker.
			if ( m_curDBAmmo != m_building.m_dbBuilding.m_curDBAmmo )
			{
				m_OnlyOneAmmoCanSimultaneouslyProduceGO.SetActive( true );
			} 
			return;
		}

        // Check if ore is enough.
		if ( m_dbUserInfo.m_ore < _dbAmmo.m_costOre * m_building.m_dbBuilding.GetCurrentLevel().m_efficiency)
		{
			// NotEnough Ore
			ResetConditionDesc();
			m_notEnoughOreGO.SetActive( true );
			return;
		}

		// Check Power
		if ( m_dbUserInfo.m_power < _dbAmmo.m_costPower * m_building.m_dbBuilding.GetCurrentLevel().m_efficiency)
		{
			// NotEnough Power
			ResetConditionDesc();
			m_notEnoughPowerGO.SetActive( true );
			return;
		}

		// Every check passed, so only the produce button is shown.
		ResetConditionDesc();
		
		m_produceBtnGO.SetActive( true );
	}
	
	///////////
	private void ResetConditionDesc()
	{
		m_produceBtnGO.SetActive( false );
		m_mustResearchGO.SetActive( false );
		m_notEnoughOreGO.SetActive( false );
		m_notEnoughPowerGO.SetActive( false );
		m_producingGO.SetActive( false );
		m_OnlyOneAmmoCanSimultaneouslyProduceGO.SetActive( false );
		m_upgradingGO.SetActive( false );
	}
}
