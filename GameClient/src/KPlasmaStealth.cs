using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cycles the shader alpha coefficient up and down while stealthed; ShutdownStealth pins it at 1
/// and StartStealth resumes the cycle after the restart timer.
/// </summary>
public class KPlasmaStealth : KUnitComponent
{
    public enum EState
    {
        eIncreaseStealth,
        eDecreaseStealth,
        eNoStealth,
    }

    private Material[]                  m_mtls;
    private EState                      m_eState;
    public List<KUnitCollider>          m_aimColliderList = new List<KUnitCollider> ();
    private KTimer                      m_restartStealthTimer = new KTimer (3f);
    public float                        m_rateOfChange = 1f;
    public float                        m_maxAlphaCoef = 0.5f;
    public float                        m_curAlphaCoef = 1f;

    #region KUnitComponent

    public override void OnInitUnitComponent (KUnit _unit)
    {
        base.OnInitUnitComponent (_unit);

        // Units without the stealth mount disable this component, so StartStealth and
        // ShutdownStealth return early for them.
        if (!_unit.m_mountPlasmaSteath) {
            enabled = false;
            return;
        }
        _unit.m_plasmaStealthCpt = this;

        // Accessing renderer.materials gives per-renderer material instances, so changing
        // g_alphaCoef affects only this unit.
        m_mtls = renderer.materials;
    }

    public override void OnLateInitUnitComponent ()
    {
        StartStealth ();
    }

    #endregion

    #region callback

    protected override void OnUpdate ()
    {
        switch (m_eState) {
        case EState.eIncreaseStealth:
            // Ramps toward m_maxAlphaCoef; with rate 1 and max 0.5, one leg from 0 to the max
            // takes half a second.
            m_curAlphaCoef += Time.deltaTime * m_rateOfChange;
            m_curAlphaCoef = Mathf.Clamp (m_curAlphaCoef, 0f, m_maxAlphaCoef);
            // Clamp sets the value exactly to the max, so this equality test reliably fires.
            if (m_curAlphaCoef == m_maxAlphaCoef) {
                m_eState = EState.eDecreaseStealth;
            }

            for (int i = 0; i != m_mtls.Length; ++i) {
                m_mtls [i].SetFloat ("g_alphaCoef", m_curAlphaCoef);
            }
            break;

        case EState.eDecreaseStealth:
            m_curAlphaCoef -= Time.deltaTime * m_rateOfChange;
            m_curAlphaCoef = Mathf.Clamp (m_curAlphaCoef, 0f, m_maxAlphaCoef);
            // Likewise the clamp lands exactly on 0, which reverses the ramp.
            if (m_curAlphaCoef == 0f) {
                m_eState = EState.eIncreaseStealth;
            }

            for (int i = 0; i != m_mtls.Length; ++i) {
                m_mtls [i].SetFloat ("g_alphaCoef", m_curAlphaCoef);
            }
            break;

        case EState.eNoStealth:
            if (m_restartStealthTimer.Update ()) {
                StartStealth ();
            }
            break;
        }
    }

    #endregion

    public void StartStealth ()
    {
        if (!enabled) {
            return;
        }
        m_eState = EState.eIncreaseStealth;
        m_unit.m_detectCpt.SetAimColliderLockFlag (false);
        m_unit.DimLaserSight ();
        // Only units of another faction hide their head UI; the local faction keeps seeing its own
        // units.
        if (m_unit.m_pi.m_facID != KGameManager.Get ().m_combatState.m_localPI.m_facID) {
            m_unit.m_uiHeadInfo.gameObject.SetActive (false);
        }

    }

    public void ShutdownStealth ()
    {
        if (!enabled) {
            return;
        }
        // Resetting here makes the restart delay count from the latest reveal, so repeated reveals
        // keep pushing stealth back.
        m_restartStealthTimer.Reset ();
        m_eState = EState.eNoStealth;
        // 1 is above m_maxAlphaCoef, so the revealed unit draws at full value until the ramp
        // restarts from 1 and clamps down to the max.
        m_curAlphaCoef = 1f;
        for (int i = 0; i != m_mtls.Length; ++i) {
            m_mtls [i].SetFloat ("g_alphaCoef", m_curAlphaCoef);
        }

        m_unit.m_detectCpt.SetAimColliderLockFlag (true);
        m_unit.LightenLaserSight ();
        if (m_unit.m_pi.m_facID != KGameManager.Get ().m_combatState.m_localPI.m_facID) {
            m_unit.m_uiHeadInfo.gameObject.SetActive (true);
        }
    }

}
