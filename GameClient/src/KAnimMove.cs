using UnityEngine;

public class KAnimMove : MonoBehaviour 
{
    public Animation m_animation;
    public AnimationClip m_animIdleClip;
    public AnimationClip m_animWalkClip;
    public AnimationClip m_animRunClip;

    public float m_runSpd = 7f;
    public float m_walkSpd = 7f;
    public float m_speedThreshold = 0.05f;

    private AnimationState m_animIdleState;
    private AnimationState m_animWalkState;
    private AnimationState m_animRunState;

    private Vector3 m_lastPos;
    private Transform m_selfTrans;

	// Use this for initialization
	void Start ()
    {
        m_animIdleState = m_animation[m_animIdleClip.name];
        m_animWalkState = m_animation[m_animWalkClip.name];
        m_animRunState = m_animation[m_animRunClip.name];

        m_animation.Play(m_animIdleState.name);

        m_selfTrans = transform;
        m_lastPos = m_selfTrans.position;
	}

    public Vector3 _velocityXZ;
    public float _speed;

	// Update is called once per frame
	void Update ()
    {
        // The speed uses only X and Z, so falling or climbing does not count.
        Vector3 mVelocityXZ = m_selfTrans.position - m_lastPos;
        _velocityXZ = new Vector3(mVelocityXZ.x / Time.deltaTime, 0.0f, mVelocityXZ.z / Time.deltaTime);
        _speed = _velocityXZ.magnitude;

        m_lastPos = m_selfTrans.position;

        m_animRunState.speed = _speed / m_runSpd;
        m_animWalkState.speed = _speed / m_walkSpd;

		// Run starts above the average of the run and walk speeds, e.g. 7 with the defaults.
		if (_speed > (m_runSpd+m_walkSpd)/2)
        {
            m_animation.CrossFade(m_animRunState.name);
        }
        else if (_speed > m_speedThreshold)
        {
            m_animation.CrossFade(m_animWalkState.name);
        }
        else
        {
            // Idle stops every other clip so walk and run are not left blended.
            m_animation.CrossFade(m_animIdleState.name, 0.1f, PlayMode.StopAll);
        }
	}
}
