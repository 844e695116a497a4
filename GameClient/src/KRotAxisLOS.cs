using UnityEngine;
/// <summary>
/// 直射類
/// </summary>
public class KRotAxisLOS : KRotAxis
{
    public enum ERotAxis
    {
        eLocalForward,
        eLocalUp,
        eLocalRight,
    }

    /// <summary>
    /// Selects which local axis of m_refTrans to rotate about, and the reference direction lying in
    /// that plane.
    /// </summary>
    public ERotAxis         m_eLocalRotAxis;
    public float            m_angleSpd = 120f;
    public float            m_curRotAngle;
    public bool             m_limitRotAngle = true;
    public float            m_maxCWAngle = 180f;
    public float            m_maxCCWAngle = -180f;
    private Vector3         m_rotAxis;
    private Vector3         m_refDir;

    #region callback

    protected override void OnAwake ()
    {
        base.OnAwake ();
    }

    protected override void OnUpdate ()
    {
        if (m_eLocalRotAxis == ERotAxis.eLocalUp) {
            m_rotAxis = m_refTrans.up;
            m_refDir = m_refTrans.forward;
        } else if (m_eLocalRotAxis == ERotAxis.eLocalRight) {
            m_rotAxis = m_refTrans.right;
            m_refDir = m_refTrans.forward;
        } else if (m_eLocalRotAxis == ERotAxis.eLocalForward) {
            m_rotAxis = m_refTrans.forward;
            m_refDir = m_refTrans.up;
        }
        Vector3 targetDir = m_targetInfo.m_uc.GetAimPos () - m_refTrans.position;
        // Projects the target onto the plane normal to the rotation axis, so only the angle about
        // that axis is compared.
        Vector3 horizontalTargetDir = KAuxLib.GetHorizontal (targetDir, m_rotAxis);
        float angle = Vector3.Angle (m_refDir, horizontalTargetDir);
        Vector3 rotAxis;
        // The cross product's sign along m_rotAxis gives the turn direction, and it is also the
        // axis RotateAround uses.
        rotAxis = Vector3.Cross (m_refDir, horizontalTargetDir);

        float rotAngle = m_angleSpd * Time.deltaTime;
        if (angle > rotAngle) {
            angle = rotAngle;
        }

        if (m_limitRotAngle) {
            // A positive dot means a turn in the positive sense about m_rotAxis, which is counted
            // toward m_maxCWAngle.
            float dot = Vector3.Dot (m_rotAxis, rotAxis);
            float lastAngle = m_curRotAngle;
            if (dot > 0f) {
                m_curRotAngle += angle;
            } else {
                m_curRotAngle -= angle;
            }

            // A step that would leave the allowed range is dropped whole, so the axis stops short
            // of the limit instead of clamping onto it.
            if (m_curRotAngle <= m_maxCWAngle && m_curRotAngle >= m_maxCCWAngle) {
                m_selfTrans.RotateAround (m_selfTrans.position, rotAxis, angle);
            } else {
                m_curRotAngle = lastAngle;
            }

        } else {
            m_selfTrans.RotateAround (m_selfTrans.position, rotAxis, angle);
        }

    }

    protected override void OnRecovery ()
    {
        // Recovery ends by time alone, whether or not the fake target direction has been reached.
        if (m_recoveryTimer.Update ()) {
            m_eState = EState.eStandBy;
            OnEndRecovery ();
            return;
        }

        if (m_eLocalRotAxis == ERotAxis.eLocalUp) {
            m_rotAxis = m_refTrans.up;
            m_refDir = m_refTrans.forward;
        } else if (m_eLocalRotAxis == ERotAxis.eLocalRight) {
            m_rotAxis = m_refTrans.right;
            m_refDir = m_refTrans.forward;
        } else if (m_eLocalRotAxis == ERotAxis.eLocalForward) {
            m_rotAxis = m_refTrans.forward;
            m_refDir = m_refTrans.up;
        }
        // m_fakeTargetTrans must have been bound through OnBindFakeTarget, or this throws.
        Vector3 targetDir = m_fakeTargetTrans.position - m_refTrans.position;
        Vector3 horizontalTargetDir = KAuxLib.GetHorizontal (targetDir, m_rotAxis);
        float angle = Vector3.Angle (m_refDir, horizontalTargetDir);
        Vector3 rotAxis;
        rotAxis = Vector3.Cross (m_refDir, horizontalTargetDir);

        float rotAngle = m_angleSpd * Time.deltaTime;
        if (angle > rotAngle) {
            angle = rotAngle;
        }

        if (m_limitRotAngle) {
            float dot = Vector3.Dot (m_rotAxis, rotAxis);
            float lastAngle = m_curRotAngle;
            if (dot > 0f) {
                m_curRotAngle += angle;
            } else {
                m_curRotAngle -= angle;
            }

            if (m_curRotAngle <= m_maxCWAngle && m_curRotAngle >= m_maxCCWAngle) {
                m_selfTrans.RotateAround (m_selfTrans.position, rotAxis, angle);
            } else {
                m_curRotAngle = lastAngle;
            }

        } else {
            m_selfTrans.RotateAround (m_selfTrans.position, rotAxis, angle);
        }
    }

    #endregion
}
