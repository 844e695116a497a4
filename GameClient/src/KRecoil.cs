using UnityEngine;

/// <summary>
/// Kicks the object backward along its forward axis and springs it back, moving it by offsets
/// rather than setting a position.
/// </summary>
public class KRecoil : MonoBehaviour
{
    private Transform           m_selfTrans;
    public float                m_curDist;
    public float                m_maxRecoilDist = -0.25f;
    private float               m_curVel;
    public float                m_recoilSpd = 10f;
    public float                m_acc = 100f;

    #region callback
    private void Start ()
    {
        m_selfTrans = transform;
    }
    #endregion

    private void OnDeactive ()
    {
        enabled = false;
    }

    public void AddRecoil ()
    {
        // Velocity is negative toward the recoil limit; the positive m_acc pulls it back to rest.
        m_curVel -= m_recoilSpd;
    }

    private void FixedUpdate ()
    {
        // At rest no work is done, so the first AddRecoil restarts motion.
        if (m_curVel == 0f && m_curDist == 0f) {
            return;
        }

        m_curVel += m_acc * Time.deltaTime;
        float offset = m_curVel * Time.deltaTime;
        m_curDist += offset;

        if (m_curDist < m_maxRecoilDist) {
            float diff = m_curDist - m_maxRecoilDist;
            // Trims the step so the object stops exactly at the limit, which keeps the applied
            // offsets summing to m_curDist.
            offset -= diff;
            m_curVel = 0f;
            m_curDist = m_maxRecoilDist;
        } else if (m_curDist > 0f) {
            // Overshooting past rest is cut off, so the part never moves forward of its home
            // position.
            offset -= m_curDist;
            m_curVel = 0f;
            m_curDist = 0f;
        }

        m_selfTrans.position += m_selfTrans.forward * offset;
    }
}
