using UnityEngine;

public class KGuiUnitParam : MonoBehaviour {
    public UILabel m_unitName;
    public UISprite m_unitIcon;
    public UISlider m_unitBloodSlider;
    public UISprite m_plasmaSteathIcon;
    public UISprite m_laserInterceptorIcon;
    public UISprite m_laserSightIcon;

    public GameObject m_paramPanel;
    public UILabel m_detectRangeLabel;
    public UILabel m_hitRateLabel;
    public UILabel m_reloadSpeedLabel;
    public UILabel m_armorLabel;
    public UILabel m_repairSpeedLabel;
    public UILabel m_speedLabel;

    KUnit m_unit;
    KMsgHandler0 m_msgOnSwitchUnitParam;
    KTimer m_upateTimer = new KTimer(0.1f);

    void Awake()
    {
        m_msgOnSwitchUnitParam = new KMsgHandler0(OnSwitchUnitParam);
        m_msgOnSwitchUnitParam.SubscribeMsg("OnSwitchUnitParam");
    }

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgOnSwitchUnitParam);
    }

    public void Reset()
    {
        m_unitBloodSlider.sliderValue = 0;
        m_unitName.text = "SwordsMG";
        m_unitIcon.spriteName = m_unitName.text;
        m_paramPanel.SetActive(true);
    }

    void OnSwitchUnitParam()
    {
        m_paramPanel.SetActive(!m_paramPanel.activeSelf);
    }

    public void Update() {
        if (m_upateTimer.Update()) {
            if (m_unit == null) {
                m_unitBloodSlider.sliderValue = 0;
            }
            else {
                // Health fraction for the slider, 0 to 1 when current health stays between 0 and
                // max.
                m_unitBloodSlider.sliderValue = m_unit.m_healthCpt.m_curHealth / m_unit.m_healthCpt.m_maxHealth;
            }
        } 
    }

    /// <summary>
    /// Keeps the unit so the timed health refresh in Update follows it; the stat labels are only
    /// filled here and are not refreshed afterwards.
    /// </summary>
    public void UpdateUnitParam(KUnit _unit) {
        m_unit = _unit;
        KDBUnit unit = _unit.m_dbUnit;
        // Units from another faction show their raw name, while the local faction's units get a
        // localized name looked up from the prefab name.
        if (_unit.m_pi.m_facID != KGameManager.Get().m_combatState.m_localPI.m_facID) {
            m_unitName.text = _unit.m_pi.name;
        }
        else {
            m_unitName.text = KLocalizeManager.GetLocalizeText("eID_" + _unit.m_prefabName);
        }
        m_unitIcon.spriteName = _unit.m_prefabName;
        if (_unit.m_mountPlasmaSteath) {
            m_plasmaSteathIcon.color = Color.white;
        }
        else {
            m_plasmaSteathIcon.color = Color.gray;
        }
        if (_unit.m_mountLaserInterceptor) {
            m_laserInterceptorIcon.color = Color.white;
        }
        else {
            m_laserInterceptorIcon.color = Color.gray;
        }
        if (_unit.m_mountLaserSight) {
            m_laserSightIcon.color = Color.white;
        }
        else {
            m_laserSightIcon.color = Color.gray;
        }
        // Bonuses are whole percents, so base 100 with a bonus of 20 shows as 120 [20%].
        float val = unit.m_detectRange * (1.0f + _unit.m_totalBonusDetectRange * 0.01f);
        m_detectRangeLabel.text = val.ToString() + " [" +  _unit.m_totalBonusDetectRange.ToString() + "%]";
        // Hit rate and reload speed show only the bonus percent, with no base value.
        m_hitRateLabel.text = "[+" + _unit.m_totalBonusHitRate.ToString() + "%]";
        m_reloadSpeedLabel.text = "[+" + _unit.m_totalBonusReloadSpeed.ToString() + "%]";
        // The armor label is worked out from the base health value, scaled by the armor bonus.
        val = unit.m_health * (1.0f + _unit.m_totalBonusArmor * 0.01f);
        m_armorLabel.text = val.ToString() + " [+" + _unit.m_totalBonusArmor.ToString() + "%]";
        val = unit.m_repairSpeed * (1.0f + _unit.m_totalBonusRepairSpeed * 0.01f);
        m_repairSpeedLabel.text = val.ToString() + " [+" + _unit.m_totalBonusRepairSpeed.ToString() + "%]";
        val = unit.m_speed * (1.0f + _unit.m_totalBonusSpeed * 0.01f);
        m_speedLabel.text = val.ToString() + " [+" + _unit.m_totalBonusSpeed.ToString() + "%]";
    }
}
