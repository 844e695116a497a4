using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class KGuiTechInfo
{
	public GameObject m_techInfoGO;
	public UILabel m_techNameLabel;
	public UISprite m_techIconSprite;
	public GameObject m_techOKGO;
	public GameObject m_InProgressGO;
	public string m_techName;
}

/// <summary>
/// Detail panel for a research building: shows the tech list, the selected tech's costs and exactly
/// one action or blocking message, chosen by a fixed priority order.
/// </summary>
public class KGuiBuildingResearchPanel : MonoBehaviour
{
	public KDBUserInfo m_dbUserInfo;
	public KBuilding m_building;
	public KGuiBuildingResearch[] m_gbr;
	private Dictionary<string, KGuiBuildingResearch> m_mapGBR = new Dictionary<string, KGuiBuildingResearch>();
	private KGuiBuildingResearch m_curGBR;
	public UILabel m_researchPanelLabel;
	public UILabel m_curTaskLabel;
	public UILabel m_remainingTimeLabel;
	public GameObject m_guiFrameLineGO;
	public GameObject m_guiTechInfoGO;
	public UILabel m_rankGradeLabel;
	public UILabel m_rankLabel;
	public UISprite m_rankSprite;
	public UILabel m_oreConsumeLabel;
	public UILabel m_timeConsumeLabel;
	private KTimer m_updateTimer = new KTimer(0.5f);
	public GameObject m_researchBtn;
	public GameObject m_notEnoughOreLabel;
	public GameObject m_notEnoughPowerLabel;
	public GameObject m_notMeetTheRequirementsOfRankLabel;
	public GameObject m_finishResearchBtn;
	public GameObject m_onlyOneTechCanSimultaneouslyResearchLabel;
	public GameObject m_alreadyResearchLabel;
	public GameObject m_upgradingGO;
	public UILabel m_speedupResearchCostGoldLabel;
	public KGuiTechInfo[] m_techInfoList;
	private Dictionary<string, KGuiTechInfo> m_mapGuiTechInfo = new Dictionary<string, KGuiTechInfo>();
	private KGuiTechInfo m_curGuiTechInfo;
	private KDBTechnology m_curDBTech;
	private KDBBuilding.EState m_curState;
	private KTimer m_showSpeedUpTimer = new KTimer(0.5f);
	
	public KGuiBuildingResearchPanel ()
	{
	}

	/// <summary>
	/// Both lookups are keyed by name; a duplicate name in the inspector arrays makes
	/// Dictionary.Add throw, and a missing name makes the later indexer lookups throw.
	/// </summary>
	private void Awake ()
	{
		int _gbrCnt = m_gbr.Length;
		for (int gbrIdx = 0; gbrIdx != _gbrCnt; ++gbrIdx) {
			m_mapGBR.Add (m_gbr [gbrIdx].m_buildingTypeName, m_gbr [gbrIdx]);
		}
		int _infoCnt = m_techInfoList.Length;
		for (int gtiIdx = 0; gtiIdx != _infoCnt; ++gtiIdx) {
			m_mapGuiTechInfo.Add (m_techInfoList [gtiIdx].m_techName, m_techInfoList [gtiIdx]);
		}
	}
	
	/// <summary>
	/// Refreshes every tech entry: in-progress and done markers follow the research state, and
	/// techs above the player's rank level are greyed out.
	/// </summary>
	private void UpdateTechInfo()
	{
		int _infoCnt = m_techInfoList.Length;
		for (int gtiIdx = 0; gtiIdx != _infoCnt; ++gtiIdx) {
			KGuiTechInfo _gti = m_techInfoList [gtiIdx];
			KDBTechnology _dbTech = m_dbUserInfo.GetTechnology(_gti.m_techName);
			if( _dbTech.m_eResearchState == KDBTechnology.EResearchState.eResearching )
			{
				_gti.m_InProgressGO.SetActive(true);
			}
			else
			{
				_gti.m_InProgressGO.SetActive(false);
			}
			if (_dbTech.m_eResearchState == KDBTechnology.EResearchState.eAlreadyResearch) {
				_gti.m_techOKGO.SetActive( true );
			}
			else
			{
				_gti.m_techOKGO.SetActive( false );
			}
			if( m_dbUserInfo.GetRank(m_dbUserInfo.m_rank).m_rankLevel < _dbTech.m_requireLevel )
			{
				_gti.m_techNameLabel.effectStyle = UILabel.Effect.None;
				_gti.m_techNameLabel.color = Color.grey;
				_gti.m_techIconSprite.color = new Color(0.2f, 0.2f, 0.2f, 1.0f);
			}
			else
			{
				_gti.m_techNameLabel.effectStyle = UILabel.Effect.Outline;
				_gti.m_techNameLabel.color = Color.white;
				_gti.m_techIconSprite.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Hides the previous building's research section before showing the new one, so only one
	/// section is visible at a time.
	/// </summary>
	public void BindingBuildingInfo (KBuilding _building)
	{
		if (m_curGBR != null) {
			m_curGBR.m_researchGO.SetActive (false);
		}
		m_curState = _building.m_dbBuilding.m_eState;
		// Idle buildings get their task and timer labels cleared here, because Update only clears
		// them when the state changes.
		if (m_curState == KDBBuilding.EState.eIdle) {
			m_curTaskLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_None);
			m_remainingTimeLabel.text = "00:00:00";
		}
		m_building = _building;
		// Throws if the building's template name has no entry in m_gbr.
		m_curGBR = m_mapGBR [m_building.m_dbBuilding.m_dbBuildingTpl.m_buildingName];
		m_curGBR.m_researchGO.SetActive (true);
		m_researchPanelLabel.text = KLocalizeManager.GetLocalizeText(m_curGBR.m_buildingName);
		// The detail frame stays hidden until a tech is picked through ShowTechInfo.
		m_guiFrameLineGO.SetActive( false );
		m_guiTechInfoGO.SetActive( false );
		UpdateTechInfo ();
	}

	/// <summary>
	/// Compares the building state with last frame's; the panel is rebuilt only on the change to
	/// idle, when research has ended.
	/// </summary>
	private void Update ()
	{
		KConstructState _curConstruct = KGameManager.Get().m_constructState;
		KDBBuilding.EState _curState = m_building.m_dbBuilding.m_eState;
		if( m_curState == _curState )
		{
			if( _curState == KDBBuilding.EState.eResearching )
			{
				m_remainingTimeLabel.text = KAuxLib.FormatSeconds((int)m_building.m_dbBuilding.m_researchTimer.GetRemainingTime());
				m_curTaskLabel.text = KLocalizeManager.GetLocalizeText("eTech_" + m_building.m_dbBuilding.m_curDBTech.m_techName);
				
				// Gold cost is remaining time divided by m_goldPerHour, rounded up: 2.3 gives 3. A
				// whole result such as 2.0 leaves m_speedupCostGold at its previous value.
				float _val = m_building.m_dbBuilding.m_researchTimer.GetRemainingTime() / m_dbUserInfo.m_goldPerHour;
				int _ival = (int)_val;
				if( _val > _ival )
				{
					_curConstruct.m_speedupCostGold = _ival + 1;
				}
				m_speedupResearchCostGoldLabel.text = _curConstruct.m_speedupCostGold.ToString();
				// The finish button appears only while the researching tech is the one on display,
				// and only after m_showSpeedUpTimer fires, so it lags behind the state change.
				if( m_curDBTech == m_building.m_dbBuilding.m_curDBTech &&
				    !m_finishResearchBtn.activeSelf &&
				    m_showSpeedUpTimer.Update() )
				{
					ResetConditionDesc();
					m_finishResearchBtn.SetActive( true );
				}
			}
		}
		else
		{
			if( _curState == KDBBuilding.EState.eIdle )
			{
				UpdateLastTechInfo();
				m_curTaskLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_None);
				m_remainingTimeLabel.text = "00:00:00";
			}
		}
		m_curState = _curState;
	}

	/// <summary>
	/// Called on the change to idle; the tech details are shown again only when m_curDBTech is set,
	/// because ShowTechInfo dereferences it.
	/// </summary>
	public void UpdateLastTechInfo()
	{
		UpdateTechInfo ();
		if (m_curDBTech != null) {
			ShowTechInfo (m_curDBTech);
		}
	}
	
	/// <summary>
	/// The checks run in priority order (upgrading, done, researching, rank, power, ore, building
	/// busy), and each one clears all indicators before showing its own, so at most one is visible.
	/// </summary>
	public void ShowTechInfo(KDBTechnology _dbTech)
	{
		m_curDBTech = _dbTech;
		if (m_curGuiTechInfo != null) {
			m_curGuiTechInfo.m_techInfoGO.SetActive(false);
		}
		m_curGuiTechInfo = m_mapGuiTechInfo[m_curDBTech.m_techName];
		m_curGuiTechInfo.m_techInfoGO.SetActive (true);
		
		m_guiFrameLineGO.SetActive( true );
		m_guiTechInfoGO.SetActive( true );
		m_rankGradeLabel.text = m_curDBTech.m_requireLevel.ToString ();
		m_rankLabel.text = m_dbUserInfo.GetRankLocalizeID (m_curDBTech.m_requireLevel);
		m_rankSprite.spriteName = m_dbUserInfo.GetRankSpriteID (m_curDBTech.m_requireLevel);
		m_oreConsumeLabel.text = m_curDBTech.m_costOre.ToString ();
		m_timeConsumeLabel.text = KAuxLib.FormatSeconds (m_curDBTech.m_costTime);

		if( m_building.m_dbBuilding.m_eState == KDBBuilding.EState.eUpGrading )
		{
			ResetConditionDesc();
			m_upgradingGO.SetActive(true);
			return;
		}
		if( m_curDBTech.m_eResearchState == KDBTechnology.EResearchState.eAlreadyResearch )
		{
			ResetConditionDesc();
			m_alreadyResearchLabel.SetActive(true);
			return;
		}
		// While this tech is researching, nothing is shown here; Update later reveals the finish
		// button.
		if( m_curDBTech.m_eResearchState == KDBTechnology.EResearchState.eResearching )
		{
			ResetConditionDesc();
			return;
		}
		if( m_dbUserInfo.GetRank(m_dbUserInfo.m_rank).m_rankLevel < m_curDBTech.m_requireLevel )
		{
			ResetConditionDesc();
			m_notMeetTheRequirementsOfRankLabel.SetActive( true );
			return;
		}
		if( m_dbUserInfo.m_power < m_curDBTech.m_costPower )
		{
			ResetConditionDesc();
			m_notEnoughPowerLabel.SetActive( true );
			return;
		}
		if( m_dbUserInfo.m_ore < m_curDBTech.m_costOre )
		{
			ResetConditionDesc();
			m_notEnoughOreLabel.SetActive( true );
			return;
		}
		// This test comes after the cost checks, so a busy building still reports missing rank,
		// power or ore first.
		if(m_building.m_dbBuilding.m_eState == KDBBuilding.EState.eResearching )
		{
			ResetConditionDesc();
			m_onlyOneTechCanSimultaneouslyResearchLabel.SetActive( true );
			return;
		}
		ResetConditionDesc ();
		m_researchBtn.SetActive (true);
	}
	
	/// <summary>
	/// Hides every action and condition indicator so the caller can enable exactly one.
	/// </summary>
	private void ResetConditionDesc()
	{
		m_researchBtn.SetActive (false);
		m_notEnoughOreLabel.SetActive (false);
		m_notEnoughPowerLabel.SetActive (false);
		m_notMeetTheRequirementsOfRankLabel.SetActive (false);
		m_finishResearchBtn.SetActive (false);
		m_onlyOneTechCanSimultaneouslyResearchLabel.SetActive (false);
		m_alreadyResearchLabel.SetActive (false);
		m_upgradingGO.SetActive(false);
	}
}
