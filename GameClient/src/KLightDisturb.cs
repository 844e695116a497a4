using UnityEngine;

/// <summary>
/// Changes the light's intensity every frame by up to ±2 around its starting value.
/// </summary>
public class KLightDisturb : MonoBehaviour
{
	Light m_lit;
	float m_orgIndensity;

	// Use this for initialization
	void Start ()
	{
		m_lit = GetComponent<Light>();
		m_orgIndensity = m_lit.intensity;
	}
	
	// Update is called once per frame
	void Update () {
		m_lit.intensity = m_orgIndensity + Random.Range(-2f, 2f);
	}
}
