using UnityEngine;

public class KWheelControllerSke : MonoBehaviour {

	public Transform m_refTrans;
	public float m_radius;

	Transform m_trans;

	Vector3 m_lastPos;
	Vector3 m_lastForward;

	KTimer m_updateTimer = new KTimer(0.5f);

	bool m_isClose = true;

	// Use this for initialization
	void Start () {
		// Without an explicit reference, the parent's forward defines rolling direction.
		if (m_refTrans == null)
		{
			this.m_refTrans = transform.parent;
		}
		m_trans = transform;
		m_lastPos = m_trans.position;
		m_lastForward = m_refTrans.forward.normalized;
	}

	void OnDeactive()
	{
		this.enabled = false;
	}

	public void SetCloseFlag(bool _isClose)
	{
		m_isClose = _isClose;
	}

	// Update is called once per frame
	void Update () {	
		// Distance is checked every 0.5 s, not every frame; Camera.main must exist.
		if (m_updateTimer.Update())
		{
			float sqrDis = (m_trans.position - Camera.main.transform.position).sqrMagnitude;

			// 1600 is the squared distance, so wheels animate within 40 units of the camera.
			if (sqrDis <= 1600f)
			{
				m_isClose = true;
			}
			else
			{
				m_isClose = false;
			}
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
				
				float dis = Vector3.Dot(move, m_lastForward);
				// m_radius must be set in the inspector; 0 gives an infinite angle.
				float lap = dis / (2f * Mathf.PI * m_radius);
				float degree = 360f * lap;
				
				m_trans.Rotate(Vector3.right, degree);
			}
			
			m_lastPos = m_trans.position;
			m_lastForward = m_refTrans.forward;
		}
	}
}
