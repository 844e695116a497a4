using UnityEngine;

/// <summary>
/// Rocks about the local right axis between plus and minus m_maxSwingAngle.
/// </summary>
public class KSwing : MonoBehaviour
{
    public enum EDirection
    {
        ePositive,
        eNegative,
    }

    private Transform       m_refTrans;
    private Transform       m_selfTrans;

    public float            m_maxSwingAngle = 30f;
    public float            m_rotSpd = 60f;
    public float            m_curSwingAngle;
    private EDirection      m_eDir;


    #region callback

    private void Start ()
    {
        m_selfTrans = transform;
        m_refTrans = m_selfTrans.parent;
    }

    private void Update ()
    {
        switch (m_eDir) {
        case EDirection.ePositive:
            float rotAngle = m_rotSpd * Time.deltaTime;
            m_curSwingAngle += rotAngle;
            if (m_curSwingAngle > m_maxSwingAngle) {
                rotAngle -= m_curSwingAngle - m_maxSwingAngle;
                // The angle is counted from the start pose and clamped at each turn, so the swing
                // reverses exactly at plus or minus max.
                m_curSwingAngle = m_maxSwingAngle;
                m_eDir = EDirection.eNegative;
            }
            m_selfTrans.Rotate (m_selfTrans.right, rotAngle);
            break;
        case EDirection.eNegative:
            rotAngle = -m_rotSpd * Time.deltaTime;
            m_curSwingAngle += rotAngle;
            if (m_curSwingAngle < -m_maxSwingAngle) {
                rotAngle -= m_curSwingAngle + m_maxSwingAngle;
                m_curSwingAngle = -m_maxSwingAngle;
                m_eDir = EDirection.ePositive;
            }
            m_selfTrans.Rotate (m_selfTrans.right, rotAngle);
            break;
        }
    }
    #endregion
}
