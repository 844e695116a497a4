using UnityEngine;

/// <summary>
/// Plays the attached AudioSource's clip as a one-shot for each step, so steps can overlap.
/// </summary>
public class KLegHitSound : MonoBehaviour
{
	public AudioSource m_sndStep;

	// Use this for initialization
	void Start () {
		m_sndStep = GetComponent<AudioSource>();
	}
	
	void PlayStep () {
		m_sndStep.PlayOneShot(m_sndStep.clip);
	}
}
