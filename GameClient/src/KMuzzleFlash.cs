using UnityEngine;

/// <summary>
/// Flickers the renderer and light together at m_flashTimer's rate and randomizes the grey tint
/// every frame, until OnEndEffect is called.
/// </summary>
public class KMuzzleFlash : MonoBehaviour
{
	public enum EState
	{
		eStandBy,
		eUpdate
	}

	Renderer m_rdr;
	Light m_lit;
	public EState m_eState;
	public float m_angleSpd = 30f;
	public KTimer m_lastTimer = new KTimer(0.5f);
	public KTimer m_flashTimer = new KTimer(0.02f);

	void Awake()
	{
		m_rdr = GetComponent<Renderer>();
		m_lit = GetComponent<Light>();
	}

	void Start()
	{
	}

	void OnDeactive()
	{
		m_lit.enabled = false;
		m_rdr.enabled = false;
		enabled = false;
	}

	void Update()
	{
		switch (m_eState)
		{
			case EState.eStandBy:
				break;
			case EState.eUpdate: {
				// 到達生命期
				if (m_lastTimer.Update())
				{
					m_rdr.enabled = false;
					m_lit.enabled = false;
				}
				// 重新啓動光源與mesh(重新)
				if (m_flashTimer.Update())
				{
					m_rdr.enabled = !m_rdr.enabled;
					m_lit.enabled = !m_lit.enabled;
				}

				// 天光霧效果發生
				float randomIntensity = Random.Range(0f, 0.6f);
				Color c;
				c = new Color();
				c.r = randomIntensity;
				c.g = randomIntensity;
				c.b = randomIntensity;
				c.a = 1f;
				// Accessing Renderer.materials makes per-instance copies of the materials.
				for (int ii = 0; ii != m_rdr.materials.Length; ++ii)
				{
					m_rdr.materials[ii].SetColor("_TintColor", c);
				}
			}
			break;
		}
	}

	// 閃光開始
	public void OnBeginEffect()
	{
		// Restarting the lifetime makes every new trigger extend the flash.
		m_lastTimer.Reset();
		m_rdr.enabled = true;
		m_lit.enabled = true;
		m_eState = EState.eUpdate;
	}

	// 閃光結束
	public void OnEndEffect()
	{
		m_rdr.enabled = false;
		m_lit.enabled = false;
		m_eState = EState.eStandBy;
	}
}
