using UnityEngine;

public class KGuiHeadInfo : KGui3DFollowTarget
{
    public Color m_friendClr;
    public Color m_enmeyClr;
    
    public UISprite m_lockSprite;
	public GameObject m_bloodBar;
	public UISlider m_bloodSlider;
	public UILabel m_nameLabel;
	public UISprite m_rankSprite;
	
	private KUnit m_ownerUnit;
	private KTimer m_showBloodBarTimer = new KTimer(3.0f);
	
	public Transform m_eyeTrans;
	public LayerMask m_targetLayerMask;
    
    public HUDText m_hudText;
    public Color m_decHealthClr;
    public Color m_bonusMoneyClr;
    
    public Color m_hintClr;
    public Color m_warningClr;
    public Color m_errorClr;
    
    private bool m_needShowBloodBar = false;
    
    public UILabel m_changeWeaponLabel;
    private KTimer m_showChangeWeaponTimer = new KTimer(1.0f); 
    private bool m_needShowChangeWeaponInfo = false;
    
    public enum EState
    {
        eCanNotBeLocked,
        eCanLock,
        eIsLocked,
    };
    public EState m_eLockState = EState.eCanNotBeLocked;
    
    protected override void OnAwake()
    {
        base.OnAwake();
        m_lockSprite.color = m_friendClr;
    }
    
    public void SetOwnerUnit(KUnit _unit)
    {
        m_ownerUnit = _unit;
        // A unit counts as friendly when its GameObject layer equals the local player's faction
        // layer.
        if (KGameManager.Get().m_combatState.m_localPI.m_facLayer == m_ownerUnit.gameObject.layer) {
            m_nameLabel.effectColor = m_friendClr;
        }
        else {
            m_nameLabel.effectColor = m_enmeyClr;
        }
            
        m_followTargetTrans = _unit.m_lockTrans;
        _unit.m_uiHeadInfo = this;
        m_nameLabel.text = _unit.m_playerName;
        // Only normal players get a rank icon; any other role hides the sprite instead.
        if (_unit.m_pi.m_ePlayerRole == KPlayerInfo.EPlayerRole.eMobileUnit) {
            m_rankSprite.spriteName = KGameManager.Get().m_dbUserInfo.GetRankSpriteID(_unit.m_pi);
        }
        else {
            m_rankSprite.enabled = false;
        }
    }
    
    /// <summary>
    /// Shared by all head infos: at most one unit shows the red locked state at a time.
    /// </summary>
    private static KGuiHeadInfo m_lastActGHI = null;
    public void SetLockState(EState _eLockState)
    {
        switch(_eLockState)
        {
        case EState.eCanNotBeLocked:
            if (m_lastActGHI == this) {
                m_lastActGHI = null;
            }
            m_bloodBar.SetActive(false);
            m_lockSprite.enabled = false;
            break;
        
        case EState.eCanLock:
            if (m_lastActGHI == this) {
                m_lastActGHI = null;
            }
            m_lockSprite.enabled = true;
            m_lockSprite.color = Color.yellow;
            m_bloodBar.SetActive(false);
            break;
        
        // Re-locking the already locked unit returns early, so the state is not reassigned and the
        // previous lock is not touched.
        case EState.eIsLocked:
            if (m_lastActGHI == this) {
                return;
            }
            m_lockSprite.enabled = true;
            m_lockSprite.color = Color.red;
            m_bloodBar.SetActive(true);
            
            if (m_lastActGHI != null) {
                // Demotes the previous locked unit to eCanLock before this one takes over the
                // shared slot.
                m_lastActGHI.DisableLockState();
            }
            m_lastActGHI = this;
            break;
        }
        
        m_eLockState = _eLockState;
    }
    
    /// <summary>
    /// Only a locked unit is demoted; calling this in any other state does nothing.
    /// </summary>
    protected void DisableLockState()
    {
        if (m_eLockState == EState.eIsLocked) {
            SetLockState(EState.eCanLock);
        }
    }
    
    /// <summary>
    /// Shows the bar for the 3 second timer; a repeat hit restarts the full 3 seconds.
    /// </summary>
    public void ShowBloodBar()
    {
        m_bloodBar.SetActive(true);
        m_showBloodBarTimer.Reset();
        m_needShowBloodBar = true;
        m_lockSprite.enabled = true;
    }
    
    protected override void OnLateUpdate()
    {
        base.OnLateUpdate();
        
        // When the timer expires the lock sprite is hidden as well, even if this unit is in the
        // eCanLock or eIsLocked state.
        if (m_needShowBloodBar && m_showBloodBarTimer.Update()) {
		    m_bloodBar.SetActive(false);
		    m_needShowBloodBar = false;
		    m_lockSprite.enabled = false;
	    }
	    
	    // Weapon change and target hints share one label and timer, so a new hint replaces the
	    // previous one and restarts its timeout.
	    if (m_needShowChangeWeaponInfo && m_showChangeWeaponTimer.Update()) {
	        m_changeWeaponLabel.gameObject.SetActive(false);
	        m_needShowChangeWeaponInfo = false;
	    }
    }
	
	///-------------------------Show Combat Info---------------
    public void DecHealth(int _decHealth)
    {
        m_hudText.Add("HP: -" + _decHealth.ToString(), m_decHealthClr, 0);
    }
    
    public void CaptureResourceBuildingBonus(int _money)
    {
        m_hudText.Add(KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_CaptureBonus) + ": +$" + _money.ToString(), 
            m_bonusMoneyClr, 0);
    }
    
    public void ResourceBuildingIncome(int _money)
    {
        m_hudText.Add(KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_ResourceIncome) + ": +$" + _money.ToString(), 
            m_bonusMoneyClr, 0);
    }
    
    public void AddHitUnitBonus(int _money)
    {
        m_hudText.Add(KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_HitBonus) + ": +$" + _money.ToString(), 
            m_bonusMoneyClr, 0);
    }
    
    public void AddKillUnitBonus(int _money)
    {
        m_hudText.Add(KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_KillBonus) + ": +$" + _money.ToString(), 
            m_bonusMoneyClr, 0);
    }
    
    public void HintOutOfAmmo()
    {
        m_hudText.Add(KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_OutOfAmmo), 
            m_warningClr, 0);
    }
    
    public void HintChangeWeapon(string _ammo)
    {
        m_needShowChangeWeaponInfo = true;
        // Weapon change hints stay for 1 second; lock, lost and destroy hints stay for 2.
        m_showChangeWeaponTimer.Reset(1.0f);
        m_changeWeaponLabel.gameObject.SetActive(true);
        m_changeWeaponLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_ChangeWeapon) 
            + ": " + 
            KLocalizeManager.GetLocalizeAmmoText(_ammo);
    }
    
    public void HintLockTarget(KUnit _unit)
    {
        m_needShowChangeWeaponInfo = true;
        m_showChangeWeaponTimer.Reset(2.0f);
        m_changeWeaponLabel.gameObject.SetActive(true);
        m_changeWeaponLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_LockTarget) 
                                + ": " 
                                + _unit.m_pi.name + "  [" + _unit.m_prefabName + "]";
    }
    
    public void HintLostTarget()
    {
        m_needShowChangeWeaponInfo = true;
        m_showChangeWeaponTimer.Reset(2.0f);
        m_changeWeaponLabel.gameObject.SetActive(true);
        m_changeWeaponLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_LostTarget) + "!";
    }
    
    public void HintDestroyTarget(KUnit _unit)
    {
        m_needShowChangeWeaponInfo = true;
        m_showChangeWeaponTimer.Reset(2.0f);
        m_changeWeaponLabel.gameObject.SetActive(true);
        m_changeWeaponLabel.text = _unit.m_pi.name + "  [" + _unit.m_prefabName + "] " + 
            KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_BeenDestroyTarget) + "!";
    }
    
    public void HintHQUnderAttack(int _HPLevel)
    {
        // The localized text is joined directly to "HP: " with no separator; _HPLevel is a
        // percentage, e.g. 40 gives "...HP: 40%".
        m_hudText.Add(KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_HQUnderAttack) + "HP: " + _HPLevel + "%", 
            m_errorClr, 0);
    }
}
