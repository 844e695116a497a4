using UnityEngine;

public class KShake : MonoBehaviour
{
    public int                  m_numOfShake = 2;
    public Vector3              m_shakeAmount = Vector3.one;
    public Vector3              m_rotAmount = Vector3.one;
    public float                m_dist = 1f;
    public float                m_speed = 50f;
    public float                m_decay = 0.5f;
    /// <summary>
    /// 22500 is 150 squared, so only cameras within 150 units shake.
    /// </summary>
    private float               m_shakeRadiusSq = 22500f;
    
    #region callback
    
    private void Start ()
    {
        KRTSCamera rtsCam = KGameManager.Get ().m_combatState.m_rtsCam;
        if (rtsCam == null) {
            return;
        }

        Vector3 dir = rtsCam.m_camTrans.position - transform.position;
        if (dir.sqrMagnitude > m_shakeRadiusSq) {
            return;
        }

        // Falls off with squared distance: at 75 units the intensity is 1 - 5625/22500 = 0.75.
        float intensity = 1f - dir.sqrMagnitude / m_shakeRadiusSq;
        rtsCam.ShakeCam (m_numOfShake, intensity * m_shakeAmount, intensity * m_rotAmount, intensity * m_dist, m_speed, m_decay);
    }
    #endregion
}
