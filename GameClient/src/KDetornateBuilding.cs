using UnityEngine;

public class KDetornateBuilding : MonoBehaviour 
{
    public enum EDestroyState
    {
        eWaitForDetornate,
        eDetornating,
        eDestroyed,
    }

    public GameObject m_expPrefab;
    public GameObject m_smokeFirePrefab;
    /// <summary>
    /// Kept as a float so the damage coefficient division below is not integer division; the int
    /// counter is compared to it for equality, so it should hold a whole number.
    /// </summary>
    public float m_expCnt = 5;
    public float m_radius;
    Transform m_selfTrans;
    int m_detornateIdx;
    Material[] m_mtls;

    /// <summary>
    /// Caps the shader damage coefficient; with five explosions it reads 0.2, 0.4, 0.6, 0.6, 0.6.
    /// </summary>
    float m_maxDamageCoef = 0.6f;

    public EDestroyState m_eDestroyState = EDestroyState.eWaitForDetornate;
    public KTimer m_delayTimer = new KTimer(0.0f);
    public KTimer m_updateTimer = new KTimer(1.0f);

	// Use this for initialization
	void Start ()
    {
        // Reading renderer.materials gives this renderer its own material instances, so changing
        // the coefficient here leaves other buildings alike unaffected.
        m_mtls = renderer.materials;
        m_selfTrans = transform;
	}
	
	// Update is called once per frame
	void Update ()
    {
        switch (m_eDestroyState)
        {
            case EDestroyState.eWaitForDetornate:
            {
                if (m_delayTimer.Update())
                    m_eDestroyState = EDestroyState.eDetornating;
            } break;
            case EDestroyState.eDetornating:
            {
                // Checked before the timer, so the smoke and fire prefab is spawned once, after
                // the last explosion, and the state then stops.
                if (m_detornateIdx == m_expCnt)
                {
                    m_eDestroyState = EDestroyState.eDestroyed;
                    GameObject.Instantiate(m_smokeFirePrefab, m_selfTrans.position, m_selfTrans.rotation);
                    break;
                }
                if (m_updateTimer.Update())
                {
                    Vector3 pos = KAuxLib.RandomPosition(m_selfTrans.position, m_radius);
                    m_detornateIdx++;
                    GameObject.Instantiate(m_expPrefab, pos, Quaternion.identity);

                    // Example: after the third of five explosions, coef is 3 / 5 = 0.6.
                    float coef = m_detornateIdx / m_expCnt;
                    float realCoef = Mathf.Clamp(coef, 0.0f, m_maxDamageCoef);
                    foreach (Material mtl in m_mtls)
                    {
                        mtl.SetFloat("g_detailCoef", realCoef); 
                    }
                }
            } break;
            case EDestroyState.eDestroyed:
            {

            } break;
        }
	}
}
