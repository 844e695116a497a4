using UnityEngine;

public class KDamageEffect : MonoBehaviour 
{
    private Material[] m_mtls;

    public float m_maxDamageCoef = 0.6f;

    // Use this for initialization
    public void Start()
    {
        m_mtls = renderer.materials;
    }

    private void OnDeactive()
    {
        enabled = false;
    }

    /// <summary>
    /// Ignored before Start has cached the materials.
    /// </summary>
    public void OnDamage(float _damageCoef)
    {
        if (m_mtls == null)
        {
            return;
        }

        // Capped at m_maxDamageCoef, so full damage never sets the shader above 0.6.
        float mDamageCoef = Mathf.Clamp(_damageCoef, 0.0f, m_maxDamageCoef);

        foreach (Material mM in m_mtls)
        {
            mM.SetFloat("g_detailCoef", mDamageCoef);
        }
    }

}
