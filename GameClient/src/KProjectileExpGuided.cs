using UnityEngine;

/// <summary>
/// Shell that steers toward its target after a guidance delay, or follows its ballistic arc once
/// the target is lost.
/// </summary>
public class KProjectileExpGuided : KProjectileExp
{
    public bool     m_useTrajectory = false;
    public float    m_rotSpd = 360f;
    public float    m_maxLockAngle = 60f;
    public KTimer   m_delayGuidanceTimer = new KTimer (0f);

    #region callback

    protected override void OnFlyingState ()
    {
        if (m_maxFlyTimer.Update ()) {
            m_eState = EState.eDead;
            Destroy (gameObject);
        }

        // Without physics the shell moves itself by m_ejectSpd units per second along its facing.
        if (!m_usePhysic) {
            m_selfTrans.position += m_selfTrans.forward * m_ejectSpd * Time.deltaTime;
        }

        // UpdateNoReset keeps the delay expired, so guidance stays on after the first pass.
        if (!m_delayGuidanceTimer.UpdateNoReset ()) {
            return;
        }

        if (m_targetTrans == null) {
            if (m_useTrajectory) {
                if (m_cf != null) {
                    m_cf.enabled = false;
                }
                if (m_rb != null) {
                    m_rb.drag = 0f;
                    m_rb.useGravity = true;
                }
                // Aligns the nose with the last frame's displacement so a falling shell points
                // along its arc.
                m_selfTrans.forward = m_selfTrans.position - m_lastPos;
            } else {
                return;
            }
        } else {
            float rotAngle = m_rotSpd * Time.deltaTime;
            Vector3 targetDir = m_targetTrans.position - m_selfTrans.position;
            float angle = Vector3.Angle (m_selfTrans.forward, targetDir);
            // A target that drifts outside the lock cone is dropped permanently, and the shell
            // then flies on or falls ballistically.
            if (angle > m_maxLockAngle) {
                m_targetTrans = null;
                return;
            }
            Vector3 rotAxis = Vector3.Cross (m_selfTrans.forward, targetDir);
            // Caps the turn per step; at 360 degrees per second and a 0.02 second step, that is
            // 7.2 degrees.
            if (angle > rotAngle) {
                angle = rotAngle;
            }

            m_selfTrans.RotateAround (m_selfTrans.position, rotAxis, angle);
        }

        m_lastPos = m_selfTrans.position;
    }

    #endregion
}
