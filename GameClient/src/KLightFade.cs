using UnityEngine;


/// <summary>
/// Fades the light linearly to zero over m_fadeTimer, then turns it off.
/// </summary>
public class KLightFade : MonoBehaviour
{
	Light m_lit;
	public KTimer m_fadeTimer = new KTimer(1.0f);
	float m_originLitIntensity;

	void Start()
	{
		m_lit = GetComponent<Light>();
		m_originLitIntensity = m_lit.intensity;
	}

	void Update()
	{
		if (m_fadeTimer.Update())
		{
			m_lit.enabled = false;
			return;
		}
		m_lit.intensity = m_originLitIntensity * (1f - m_fadeTimer.GetRate());
	}
}
