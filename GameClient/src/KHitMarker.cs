using UnityEngine;

public class KHitMarker : MonoBehaviour 
{
    Transform m_selfTrans;
    public AnimationClip m_animClip;
    AnimationState m_animState;
    Animation m_anim;
	// Use this for initialization
	void Awake () 
    {
        m_selfTrans = transform;
        m_anim = animation;
        // The clip must be on this object's Animation component, or the state lookup gives null.
        m_animState = m_anim[m_animClip.name];
        // Runs once in Awake, so the marker animation always plays at twice its normal speed.
        m_animState.speed *= 2.0f;
	}
	
    public void ShowMarker(Vector3 _pos)
    {
        gameObject.SetActive(true);
        m_selfTrans.position = _pos;
        // StopAll restarts the marker from the beginning on every show.
        m_anim.Play(m_animState.name, PlayMode.StopAll);
    }

    public void HideMarker ()
    {
        gameObject.SetActive(false);
    }

}
