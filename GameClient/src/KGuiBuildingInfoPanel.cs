/*
 * Fills a building info panel from a building's template and current state, then keeps the task
 * countdown and progress slider live. Awake builds a name-keyed lookup from the serialized
 * entries, and BindingBuildingInfo needs it ready because it reads the display name, icon,
 * description and levels through that lookup. BindingBuildingInfo also stores the building and
 * picks the timer that matches the building's state. Update then polls that timer every frame
 * through the stored building, so m_timer decides whether any refresh happens at all.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class KGuiBuildingInfo
{
	/// <summary>
	/// Key into the lookup; it must match the template's building name and be unique, or Awake
	/// throws.
	/// </summary>
	public string	m_buildingTypeName;
	/// <summary>
	/// The name and description are localization keys passed to KLocalizeManager, while the icon
	/// name is used directly as a sprite name.
	/// </summary>
	public string	m_buildingName;
	public string	m_buildingIconName;
	public string	m_buildingDesc;
}

public class KGuiBuildingInfoPanel : MonoBehaviour 
{
	/// <summary>
	/// Replaced on every BindingBuildingInfo call, and Update reads this building's state while a
	/// timer is held.
	/// </summary>
	public KBuilding	m_building;

	public UILabel		m_buildingName;
	public UISprite		m_buildingIcon;
	public UILabel		m_buildingDesc;
	public UILabel		m_totalGrade;
	public UILabel		m_curGrade;
	public UILabel		m_taskStatus;
	public UILabel		m_remainingTime;
	public UISlider		m_slider;
	
	public KGuiBuildingInfo[]	m_gbi;
	private Dictionary<string, KGuiBuildingInfo> m_mapGBI = new Dictionary<string, KGuiBuildingInfo>();

	/// <summary>
	/// Holds the same timer object the bound building uses, so the panel reads the building's live
	/// progress.
	/// </summary>
	private KTimer		m_timer;

	///////////
	void Awake()
	{
		for ( int i = 0; i != m_gbi.Length; ++i )
		{
			// Dictionary.Add throws if two entries share a type name.
			m_mapGBI.Add( m_gbi[i].m_buildingTypeName, m_gbi[i] );
		}
	}
	
	
	///////////
	public void BindingBuildingInfo( KBuilding _building )
	{
		KDBBuilding dbBuilding = _building.m_dbBuilding;
		
		// Throws KeyNotFoundException if the template name has no configured entry.
		KGuiBuildingInfo gbi = m_mapGBI[dbBuilding.m_dbBuildingTpl.m_buildingName];
		m_buildingName.text	 	= KLocalizeManager.GetLocalizeText(gbi.m_buildingName);
		m_buildingIcon.spriteName	= gbi.m_buildingIconName;
		m_buildingDesc.text 		= KLocalizeManager.GetLocalizeText(gbi.m_buildingDesc);
		
		m_totalGrade.text	= dbBuilding.m_dbBuildingTpl.m_totalLevels.ToString();
		// The level index is shown as stored, with no offset added.
		m_curGrade.text		= dbBuilding.m_curLevelIdx.ToString();


		m_building	= _building;
		// Only the idle case writes the time and slider here; every other case leaves them for the
		// next Update to fill from the chosen timer.
		switch ( _building.m_dbBuilding.m_eState )
		{
		case KDBBuilding.EState.eIdle:
			{
				m_taskStatus.text	= KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Idle);

				m_remainingTime.text= "00:00:00";
				m_slider.sliderValue= 0.0f;
			
				// No timer means Update leaves the labels alone.
				m_timer				= null;
			} break;

		case KDBBuilding.EState.eProducingOre:
			{
				m_taskStatus.text	= KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Producing) 
                                        + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_Ore);
				m_timer				= _building.m_dbBuilding.m_produceOreTimer;
			} break;

		case KDBBuilding.EState.eProducingPower:
			{
				m_taskStatus.text	= KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Producing) 
					+ KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_Power);
				m_timer				= _building.m_dbBuilding.m_producePowerTimer;
			} break;

		case KDBBuilding.EState.eProducingAmmo:
			{
				m_taskStatus.text	= KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Producing) 
                                        + _building.m_dbBuilding.m_curDBAmmo.GetLocalizeText();
				m_timer				= _building.m_dbBuilding.m_produceAmmoTimer;
			} break;

		case KDBBuilding.EState.eResearching:
			{
				// The tech label is looked up by prefixing the tech name with "eTech_".
				m_taskStatus.text	= KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Researching) +
									  KLocalizeManager.GetLocalizeText("eTech_" + _building.m_dbBuilding.m_curDBTech.m_techName);
				m_timer				= _building.m_dbBuilding.m_researchTimer;
			} break;

		case KDBBuilding.EState.eUnderConstruction:
			{
				m_taskStatus.text	= KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_UnderConstruction) + "......";
				m_timer				= _building.m_dbBuilding.m_constructionTimer;
			} break;

		case KDBBuilding.EState.eUpGrading:
			{
				m_taskStatus.text	= KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Upgrading) + "......";
				m_timer				= _building.m_dbBuilding.m_upgradeTimer;
			} break;
		}
	}
	
	///////////
	void Update()
	{
		if ( m_timer != null )
		{
			// A task that finishes while the panel is open resets it to idle and refreshes the
			// level, since an upgrade may have raised it.
			if ( m_building.m_dbBuilding.m_eState == KDBBuilding.EState.eIdle )
			{
				m_curGrade.text		= m_building.m_dbBuilding.m_curLevelIdx.ToString();

				m_taskStatus.text	= KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Idle);
				
				m_remainingTime.text= "00:00:00";
				m_slider.sliderValue= 0.0f;
				
				m_timer				= null;
			}
			else
			{
				// The remaining time is truncated to whole seconds for display.
				m_remainingTime.text	= KAuxLib.FormatSeconds( (int)m_timer.GetRemainingTime() );
				// The slider takes the timer's rate directly, and returns to 0 when the building
				// goes idle.
				m_slider.sliderValue	= m_timer.GetRate();
			}
		}
	}
}
