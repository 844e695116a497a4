using UnityEngine;
/// <summary>
/// 非直射類
/// </summary>
public class KRotAxisNLOS : KRotAxis
{
    /// <summary>
    /// Elevation is set straight from the ballistic solution, with no rate limit.
    /// </summary>
    public float            m_ejectSpd;
    public KLauncherLOS     m_weapon;

    #region callback

    protected override void OnUpdate ()
    {
        KAmmoInfo ammoInfo = m_weapon.GetCurrentAmmoInfo ();
        float calAngle = KAuxLib.ComputeLaunchAngle (m_ejectSpd, m_selfTrans.position, m_targetInfo.m_uc.GetAimPos (), ammoInfo.m_useHighTrajectory);
        // Positive infinity means no solution at this speed and range, so the previous elevation
        // is kept.
        if (calAngle != float.PositiveInfinity) {
            Quaternion rot = Quaternion.Euler (new Vector3 (calAngle, 0f, 0f));
            m_selfTrans.localRotation = rot;
        }
    }

    protected override void OnRecovery ()
    {
        // Leaves the current elevation as is and returns to standby at once.
        m_eState = EState.eStandBy;
        OnEndRecovery ();
    }

    #endregion
}
