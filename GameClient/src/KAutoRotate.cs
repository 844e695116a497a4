using UnityEngine;

public class KAutoRotate : MonoBehaviour 
{

    public enum ERotAxis
    {
        eLocalForward,
        eLocalForwardNegative,
        eLocalUp,
        eLocalUpNegative,
        eLocalRight,
        eLocalRightNegative,
    }

    public ERotAxis m_eLocalRotAxis;

    private Transform m_selfTrans;

    public float m_rotSpd = 720f * 2.0f;

    private Vector3 m_euler = Vector3.zero;

	// Use this for initialization
	void Start () 
    {
        m_selfTrans = transform;
	}

	void FixedUpdate()
    {
        // Clear the euler
        m_euler = Vector3.zero;

        // Degrees per physics step; the default is 1440 degrees a second.
        float mEulerSpd = m_rotSpd * Time.deltaTime;

        if (m_eLocalRotAxis == ERotAxis.eLocalForward)
        {
            m_euler.z = mEulerSpd;
        }

        if (m_eLocalRotAxis == ERotAxis.eLocalForwardNegative)
        {
            m_euler.z = -mEulerSpd;
        }

        if (m_eLocalRotAxis == ERotAxis.eLocalRight)
        {
            m_euler.x = mEulerSpd;
        }

        if (m_eLocalRotAxis == ERotAxis.eLocalRightNegative)
        {
            m_euler.x = -mEulerSpd;
        }

        if (m_eLocalRotAxis == ERotAxis.eLocalUp)
        {
            m_euler.y = mEulerSpd;
        }

        if (m_eLocalRotAxis == ERotAxis.eLocalUpNegative)
        {

            m_euler.y = -mEulerSpd;
        }

        // Multiplying on the right turns about the object's own local axis.
        m_selfTrans.localRotation *= Quaternion.Euler(m_euler);

	}
}
