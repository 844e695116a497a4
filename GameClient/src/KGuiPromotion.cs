using UnityEngine;

public class KGuiPromotion : MonoBehaviour {

	public UILabel m_rankLabel;
	public UISprite m_rankIcon;
	public UILabel m_unlockTechLabel;
	public UILabel m_researchDescLabel;
	public UILabel m_availableSlotsLabel;


	/// <summary>
	/// The rank name text comes from the user's current rank while the icon comes from the rank
	/// passed in, so call this after the user's rank has been updated.
	/// </summary>
	public void OnUpdatePromotion(KDBRank _dbRank)
	{
        KDBUserInfo userInfo = KGameManager.Get().m_dbUserInfo;

		m_rankLabel.text = KLocalizeManager.GetLocalizeText("eRank_" + userInfo.m_rank);
        m_rankIcon.spriteName = userInfo.GetRankSpriteID(_dbRank.m_rankName);

		m_availableSlotsLabel.text = _dbRank.m_availableSlotNum.ToString();

		// Only the first unlocked technology is shown; the research hint is hidden when nothing
		// unlocks.
		if( _dbRank.m_unlockTechList.Count == 0 )
		{
			m_unlockTechLabel.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_None );
            m_researchDescLabel.enabled = false;
		}
		else
		{
			KDBTechnology dbTech = _dbRank.m_unlockTechList[0];
			m_unlockTechLabel.text = KLocalizeManager.GetLocalizeText("eTech_" + dbTech.m_techName);

            m_researchDescLabel.enabled = true;

            // Unknown type ids leave the previous description text visible while the label stays
            // enabled.
            switch (dbTech.m_techTypeID)
            {
                case "SKIF"://FenceTechImprover
                    m_researchDescLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_ResearchInDefenseLab);
                    break;
                case "SKID"://DamageTechImprover
                    m_researchDescLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_ResearchInPowerLab);
                    break;
                case "SKIZ"://FarRangeTechImprover
                    m_researchDescLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_ResearchInBattleLab);
                    break;
                case "SKIY"://ShellTechImprover
                    m_researchDescLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_ResearchInAmmoLab);
                    break;
            }
		}	
	}
}
