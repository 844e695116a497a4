using UnityEngine;

/// <summary>
/// Pulses the emission of every material on this renderer by ramping "g_emitCoef" up, then down,
/// flipping direction each time the timer fires.
/// </summary>
public class KEmissionEffect : MonoBehaviour
{
	public Material[] m_mtls;
	public KTimer m_updateTimer = new KTimer(0.2f);
	public enum EState
	{
		eBrighten = 0,
		eDarken,
	}
	public EState m_eState = EState.eBrighten;
	public void Start()
	{
		// Reading renderer.materials gives this renderer its own material copies, so the pulse
		// does not change other objects that share the material.
		m_mtls = this.renderer.materials;
	}
	void Update()
	{
		if (m_mtls == null) return;
		if (m_updateTimer.Update())
		{
			switch (m_eState)
			{
				case EState.eBrighten:
					m_eState = EState.eDarken;
					break;
				case EState.eDarken:
					m_eState = EState.eBrighten;
					break;
			}
		}
		else
		{
			switch (m_eState)
			{
				case EState.eBrighten:
					var val = m_updateTimer.GetRate();
					for (int i = 0; i != m_mtls.Length; ++i)
					{
						m_mtls[i].SetFloat("g_emitCoef", val);
					}
					break;
				case EState.eDarken:
					var val2 = 1.0f - m_updateTimer.GetRate();
					for (int i = 0; i != m_mtls.Length; ++i)
					{
						m_mtls[i].SetFloat("g_emitCoef", val2);
					}
					break;
			}
		}
	}
}
