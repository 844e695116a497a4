using UnityEngine;

public class KWheelController : MonoBehaviour {

	public Transform m_refTrans;

	Transform m_trans;
	float m_radius;

	Vector3 m_lastPos;
	Vector3 m_lastForward;

	bool m_isVisible;
	bool m_isClose = true;

	// Use this for initialization
	void Start () {
		m_trans = transform;
		m_lastPos = m_trans.position;
		m_lastForward = m_refTrans.forward.normalized;
		// The radius is half the mesh height in local space, so scaling the wheel changes the real
		// radius without changing this value.
		m_radius = GetComponent<MeshFilter>().sharedMesh.bounds.extents.y;
	}

	void OnBecameVisible()
	{
		m_isVisible = true;
	}

	void OnBecameInvisible()
	{
		m_isVisible = false;
	}

	public void SetCloseFlag(bool _isClose)
	{
		m_isClose = _isClose;
	}

	// Update is called once per frame
	void FixedUpdate () {	// Attention!! use FixedUpdate
		if (!m_isVisible)
		{
			return;
		}

		if (!m_isClose)
		{
			return;
		}

		if (m_trans.position != m_lastPos)
		{	
			Vector3 move = m_trans.position - m_lastPos;
			
			if (move != Vector3.zero)
			{

				// Only forward travel turns the wheel; sideways motion adds nothing and reversing
				// gives a negative angle.
				float dis = Vector3.Dot(move, m_lastForward);
				// Distance over circumference gives turns: moving 3.14 with radius 0.5 gives 1
				// turn.
				float lap = dis / (2f * Mathf.PI * m_radius);
				// The turn count is multiplied by 360, so 1 turn gives 360 degrees.
				float degree = 360f * lap;

				m_trans.Rotate(Vector3.right, degree);
			}

			m_lastPos = m_trans.position;
			m_lastForward = m_refTrans.forward;
		}
	}
}
