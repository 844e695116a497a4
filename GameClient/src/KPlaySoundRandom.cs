using UnityEngine;
using System.Xml.Serialization;

public class KPlaySoundRandom : MonoBehaviour
{
    public string m_sndLibName = null;
    public bool m_playOnStart = false;

    private AudioSource m_as;

    void Start()
    {
        m_as = GetComponent<AudioSource>();
        // Called in Start, not Awake, so KGameManager.Get() is expected to be ready by then; an
        // AudioSource must be on this object or this line throws.
        m_as.clip = KGameManager.Get().QuerySoundLibrary(m_sndLibName);
        if ( m_playOnStart == true)
        {
            PlaySound();
        }
    }

    /// <summary>
    /// Replays the clip chosen in Start; it is not re-queried on each call.
    /// </summary>
    public void PlaySound()
    {
        m_as.Play();
    }
}
