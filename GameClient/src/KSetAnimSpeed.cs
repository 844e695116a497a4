using UnityEngine;

public class KSetAnimSpeed : MonoBehaviour
{
	public AnimationClip m_targetClip;
	public float m_speed = 0.5f;

	// Use this for initialization
	void Start()
	{
		// The clip must exist on this object's legacy Animation component.
		animation[m_targetClip.name].speed = m_speed;
	}
}
