using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class KGuiBuildingUpgrade
{
	public string m_buildingTypeName;
	public string m_buildingName;
	public string m_buildingIconName;
}

/// <summary>
/// Upgrade panel for a building: current and next level stats, plus one upgrade button or blocking
/// message chosen in priority order.
/// </summary>
public class KGuiBuildingUpgradePanel : MonoBehaviour
{
	public KDBUserInfo m_dbUserInfo;
	public UILabel m_buildingName;
	public UISprite m_buildingIcon;
	public UILabel m_costOre;
	public UILabel m_costTime;
	public KGuiBuildingUpgrade[] m_gbu;
	private Dictionary<string, KGuiBuildingUpgrade> m_mapGBU = new Dictionary<string, KGuiBuildingUpgrade>();
	public GameObject m_btnUpgradeGO;
	public GameObject m_producingAmmoGO;
	public GameObject m_researchingGO;
	public GameObject m_producingOreGO;
	public GameObject m_producingPowerGO;
	public GameObject m_finishUpgradingBtn;
	public GameObject m_topLevelGO;
	public GameObject m_notEnoughOre;
	public GameObject m_notEnoughPower;
	public GameObject m_requireRankGO;
	public GameObject m_requireHQLevel;
	public UILabel m_requireHQLevelLabel;
	public UISprite m_rankIcon;
	public UILabel m_rankLabel;
	public GameObject m_curGradeControlAreaGO;
	public GameObject m_curGradeEfficiencyGO;
	public UILabel m_curGrade;
	public UILabel m_curBonusEfficiency;
	public UILabel m_curUnlockUpgradeLevel;
	public GameObject m_nextGradeControlAreaGO;
	public GameObject m_nextGradeEfficiencyGO;
	public UILabel m_nextGrade;
	public UILabel m_nextBonusEfficiency;
	public UILabel m_nextUnlockUpgradeLeve;
	private KBuilding m_building;
	private KDBBuilding.EState m_curState;
	public UILabel m_speedupUpgradeCostGoldLabel;
	private KTimer m_showSpeedUpTimer = new KTimer(0.5f);
	
	public KGuiBuildingUpgradePanel ()
	{
	}

	/// <summary>
	/// Throws on duplicate building type names in m_gbu.
	/// </summary>
	private void Awake ()
	{
		int _gbuCnt = m_gbu.Length;
		for (int gbuIdx = 0; gbuIdx != _gbuCnt; ++gbuIdx) {
			m_mapGBU.Add (m_gbu [gbuIdx].m_buildingTypeName, m_gbu [gbuIdx]);
		}
	}

	public void UpdateBindingBuildingInfo ()
	{
		BindingBuildingInfo (m_building);
	}

	public void BindingBuildingInfo (KBuilding _building)
	{
		m_curState = _building.m_dbBuilding.m_eState;
		m_building = _building;
		KDBBuilding _dbBuilding = _building.m_dbBuilding;
		KGuiBuildingUpgrade _gbu = m_mapGBU [_dbBuilding.m_dbBuildingTpl.m_buildingName];
		m_buildingName.text = KLocalizeManager.GetLocalizeText(_gbu.m_buildingName);
		m_buildingIcon.spriteName = _gbu.m_buildingIconName;
		KDBLevel _curLevel = _building.m_dbBuilding.GetCurrentLevel ();
		KDBLevel _nextLevel = _building.m_dbBuilding.GetNextLevel ();
		m_curGrade.text = _curLevel.m_levelIdx.ToString ();
		m_curBonusEfficiency.text = "+" + _curLevel.m_efficiency.ToString ();
		m_curUnlockUpgradeLevel.text = _curLevel.m_levelIdx.ToString();
		// The HQ shows control-area rows; every other building shows efficiency rows instead.
		if (_building.m_dbBuilding.m_dbBuildingTpl.m_buildingName == "HQ") {
			m_curGradeControlAreaGO.SetActive( true );
			m_nextGradeControlAreaGO.SetActive( true );
			m_curGradeEfficiencyGO.SetActive( false );
			m_nextGradeEfficiencyGO.SetActive( false );
		}
		else
		{
			m_curGradeControlAreaGO.SetActive( false );
			m_nextGradeControlAreaGO.SetActive( false );
			m_curGradeEfficiencyGO.SetActive( true );
			m_nextGradeEfficiencyGO.SetActive( true );
		}
		// At the top level, next-level fields show zero values, and _nextLevel is not read.
		if( _dbBuilding.m_curLevelIdx == _dbBuilding.m_dbBuildingTpl.m_totalLevels )
		{
			m_nextGrade.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_None);
			m_nextBonusEfficiency.text = "+0";
			m_nextUnlockUpgradeLeve.text = "+0";
			m_costOre.text = "0";
			m_costTime.text = "00:00:00";
		}
		else
		{
			m_nextGrade.text = _nextLevel.m_levelIdx.ToString ();
			m_nextBonusEfficiency.text = "+" + _nextLevel.m_efficiency.ToString ();
			m_nextUnlockUpgradeLeve.text = _nextLevel.m_levelIdx.ToString();
			m_costOre.text = "-" + _nextLevel.m_costOre.ToString ();
			m_costTime.text = KAuxLib.FormatSeconds (_nextLevel.m_costTime);
		}
		
		// The top-level check runs first, so a maxed building never reaches the checks that read
		// _nextLevel.
		if( m_building.m_dbBuilding.GetCurrentLevel().m_levelIdx == m_building.m_dbBuilding.m_dbBuildingTpl.m_totalLevels )
		{
			Reset();
			m_topLevelGO.SetActive( true );
			return;
		}
		if( _dbBuilding.m_eState == KDBBuilding.EState.eProducingOre )
		{
			Reset();
			m_producingOreGO.SetActive(true);
			return;
		}
		if( _dbBuilding.m_eState == KDBBuilding.EState.eProducingPower )
		{
			Reset();
			m_producingPowerGO.SetActive(true);
			return;
		}
		if( _dbBuilding.m_eState == KDBBuilding.EState.eProducingAmmo )
		{
			Reset();
			m_producingAmmoGO.SetActive(true);
			return;
		}
		if( _dbBuilding.m_eState == KDBBuilding.EState.eResearching )
		{
			Reset();
			m_researchingGO.SetActive(true);
			return;
		}
		if( _dbBuilding.m_eState == KDBBuilding.EState.eUpGrading )
		{
			Reset();
			return;
		}
		// Non-HQ buildings cannot upgrade past the HQ's current level. Example: HQ at 3 blocks a
		// building going to level 4.
		if (_dbBuilding != m_dbUserInfo.m_dbHQBuilding && m_dbUserInfo.m_dbHQBuilding.m_curLevelIdx < _nextLevel.m_levelIdx) {
			Reset ();
			m_requireHQLevel.SetActive (true);
			m_requireHQLevelLabel.text = _nextLevel.m_levelIdx.ToString ();
			return;
		}
		if( m_dbUserInfo.m_ore < _nextLevel.m_costOre )
		{
			Reset();
			m_notEnoughOre.SetActive( true );
			return;
		}
		// The next HQ level requires the rank returned by GetRank(curLevel + 1), compared through
		// rank levels.
		if( _building.m_dbBuilding.m_dbBuildingTpl.m_buildingName == "HQ" )
		{
			KDBRank _rankOfNextLevel = m_dbUserInfo.GetRank(_building.m_dbBuilding.m_curLevelIdx + 1);
			KDBRank _curRank = m_dbUserInfo.GetRank(m_dbUserInfo.m_rank);
			if( _curRank.m_rankLevel < _rankOfNextLevel.m_rankLevel )
			{
				Reset();
				m_requireRankGO.SetActive( true );
				m_rankIcon.spriteName = m_dbUserInfo.GetRankSpriteID( _rankOfNextLevel.m_rankLevel );
				m_rankLabel.text = m_dbUserInfo.GetRankLocalizeID( _rankOfNextLevel.m_rankLevel );
				return;
			}
		}
		// The button appears only when idle; any other state leaves everything hidden after the
		// earlier Reset calls.
		if( _dbBuilding.m_eState == KDBBuilding.EState.eIdle )
		{
			Reset();
			m_btnUpgradeGO.SetActive(true);
			return;
		}
	}

	/// <summary>
	/// Rebinds when upgrading ends (the state becomes idle), so the new level's data is shown.
	/// </summary>
	private void Update()
	{
		KConstructState _curConstruct = KGameManager.Get().m_constructState;
		KDBBuilding.EState _curState = m_building.m_dbBuilding.m_eState;
		if( m_curState == _curState )
		{
			if( _curState == KDBBuilding.EState.eUpGrading )
			{
				// Same round-up speedup cost as research: 1.2 gives 2; a whole quotient leaves the
				// previous cost in place.
				float _val = m_building.m_dbBuilding.m_upgradeTimer.GetRemainingTime() / m_dbUserInfo.m_goldPerHour;
				int _ival = (int)_val;
				if( _val > _ival )
				{
					_curConstruct.m_speedupCostGold = _ival + 1;
				}
				m_speedupUpgradeCostGoldLabel.text = _curConstruct.m_speedupCostGold.ToString();
				if( !m_finishUpgradingBtn.activeSelf &&
				    m_showSpeedUpTimer.Update() )
				{
					Reset();
					m_finishUpgradingBtn.SetActive( true );
				}
			}
		}
		else
		{
			if( _curState == KDBBuilding.EState.eIdle )
			{
				BindingBuildingInfo( m_building );
			}
		}
		m_curState = _curState;
	}
	
	/// <summary>
	/// Hides all upgrade indicators; m_notEnoughPower is never enabled in this panel.
	/// </summary>
	private void Reset()
	{
		m_btnUpgradeGO.SetActive (false);
		m_notEnoughOre.SetActive (false);
		m_notEnoughPower.SetActive (false);
		m_producingAmmoGO.SetActive (false);
		m_researchingGO.SetActive (false);
		m_producingOreGO.SetActive (false);
		m_producingPowerGO.SetActive (false);
		m_finishUpgradingBtn.SetActive (false);
		m_topLevelGO.SetActive (false);
		m_requireRankGO.SetActive (false);
		m_requireHQLevel.SetActive (false);
	}
}
