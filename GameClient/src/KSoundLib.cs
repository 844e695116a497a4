using UnityEngine;
using System.Collections.Generic;

public class KSoundLib : MonoBehaviour
{
	public AudioClip[] m_snds;
	List<AudioClip> m_candidateSnds = new List<AudioClip>();
	public string m_sndLibName;

	/// <summary>
	/// Draws without repeats until every clip has been used, then refills the pool. An empty m_snds
	/// makes Random.Range return 0 and the index throw.
	/// </summary>
	public AudioClip GetRandomSound()
	{
		if (m_candidateSnds.Count == 0)
		{
			m_candidateSnds.AddRange(m_snds);
		}
		int rand = Random.Range(0, m_candidateSnds.Count);
		AudioClip retSnd = m_candidateSnds[rand];
		m_candidateSnds.RemoveAt(rand);
		return retSnd;
	}
}
