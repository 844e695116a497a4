using UnityEngine;

/// <summary>
/// Flies toward m_destPos at a fixed horizontal speed, yaws toward it, banks while turning, and
/// levels out when aligned. It also keeps its height inside a randomized band above the terrain.
/// </summary>
public class KNavCptAir : MonoBehaviour
{
	/// <summary>
	/// 最底層移動狀態
	/// </summary>
	struct EMoveState
	{
		public static int eStop = 0x1;
		public static int eHover = 0x2;

		public static int eMoveForward = 0x4;
		public static int eMoveReverse = 0x8;
		public static int eMoveRight = 0x10;
		public static int eMoveLeft = 0x20;
		public static int eMoveUp = 0x40;
		public static int eMoveDown = 0x80;

		public static int eTurnUpCW = 0x100;
		public static int eTurnUpCCW = 0x200;
		public static int eTurnRightCW = 0x400;
		public static int eTurnRightCCW = 0x800;
		public static int eTurnForwardCW = 0x1000;
		public static int eTurnForwardCCW = 0x2000;
	};

	public Transform m_navTrans;

	public bool m_isJet;

	public float m_curPitch = 0f;
	public float m_curRoll =0f;

	protected Vector3 m_destPos = Vector3.zero;

	public float m_xzVelSpd = 100f;

	public float m_yVelSpd = 2f;
	public float m_rotSpd = 25f;
	public float m_maxPitch = 15f;
	public float m_maxRoll = 30f;
	public float m_minRoll = -30f;
	public float m_rollSpd = 20f;
	public float m_minOffsetHeight = 15f;
	public float m_maxOffsetHeight = 25f;

	private float m_curMinOffsetHeight;
	private float m_curMaxOffsetHeight;
	private KTimer m_heightUpdateTimer = new KTimer(3f);

	private int m_iMoveState = EMoveState.eHover;

	public Vector3 m_lastPos;
	private KMsgHandler4<Vector3, Quaternion, Vector3, float> m_rpcSyncInitNavCptLand;
	private KMsgHandler1<Vector3> m_rpcSyncSetDestination;


	protected void Awake()
	{
		// Starts pitched by m_maxPitch, and the non-jet speed below depends on that pitch.
		m_navTrans.RotateAround(m_navTrans.position, m_navTrans.right, m_maxPitch);
		Vector3 offsetPos = Vector3.zero;
		m_navTrans.position += offsetPos;
		m_curPitch = m_maxPitch;
		m_destPos = m_navTrans.position;
		m_lastPos = m_navTrans.position;
	}

	void OnDestroy()
	{
	}

	[RPC]
	void SyncInitNavCptLand(Vector3 _pos, Quaternion _rot, Vector3 _destPos, float _curRoll)
	{
		m_destPos = _destPos;
		m_curRoll = _curRoll;
	}

	public bool SetDestination(Vector3 _destPos)
	{
		m_destPos = _destPos;
		return true;
	}

	[RPC]
	void SyncSetDestination(Vector3 _destPos)
	{
		m_destPos = _destPos;
	}

	public void Stop()
	{
		
	}

	public bool IsStop()
	{
		return true;
	}

	public bool _isUp = false;
	public bool _isDown = false;
	public float m_angle;
	public float m_speedupRatio = 2;
	public Vector3 _heights = Vector3.zero;
	protected void Update()
	{
		// init state
		int iMoveState = EMoveState.eMoveForward | EMoveState.eTurnRightCW ;
		m_iMoveState = iMoveState;
		Vector3 directionDelta = m_destPos - m_navTrans.position;

		// xz方向趨近目的地判斷
		float xzMagnitude = directionDelta.x * directionDelta.x + directionDelta.z * directionDelta.z;

		Vector3 vecForwardProj = KAuxLib.GetHorizontal(m_navTrans.forward, Vector3.up);
		Vector3 vecDestProj = KAuxLib.GetHorizontal(directionDelta, Vector3.up);

		// 轉向主要判斷依據是vecForwardProj與vecDestProj
		Vector3 rotAxis = Vector3.Cross(vecForwardProj, vecDestProj);

		float angle = Vector3.Angle(vecForwardProj, vecDestProj);
		m_angle = angle;
		// 10000 is a squared distance, about 100 units horizontally. Both branches do the same
		// thing.
		if (xzMagnitude >= 10000) 
		{
			// Yaws toward the destination while banking into the turn. Within 5 degrees it rolls
			// back toward level.
			if (angle > 5) // 轉換容錯degree
			{ // 左轉或右轉 並停止rolling
				if (rotAxis.y > 0)
				{
					m_iMoveState |= EMoveState.eTurnUpCW;
					m_iMoveState &= ~EMoveState.eTurnUpCCW;

					m_iMoveState |= EMoveState.eTurnForwardCCW;
					m_iMoveState &= ~EMoveState.eTurnForwardCW;
				}
				else
				{
					m_iMoveState |= EMoveState.eTurnUpCCW;
					m_iMoveState &= ~EMoveState.eTurnUpCW;

					m_iMoveState |= EMoveState.eTurnForwardCW;
					m_iMoveState &= ~EMoveState.eTurnForwardCCW;
				}
			} 
			else 
			{ // 往目的地直線移動

				if (m_curRoll != 0) 
				{
					if (m_curRoll < 0)
					{
						m_iMoveState |= EMoveState.eTurnForwardCW;
						m_iMoveState &= ~EMoveState.eTurnForwardCCW;
					}

					if (m_curRoll > 0)
					{
						m_iMoveState |= EMoveState.eTurnForwardCCW;
						m_iMoveState &= ~EMoveState.eTurnForwardCW;
					}
				}
			}
		}
		else 
		{ // 到達目的地xz方向

			if (angle > 5) // 轉換容錯degree
			{ // 左轉或右轉 並停止rolling
				if (rotAxis.y > 0)
				{
					m_iMoveState |= EMoveState.eTurnUpCW;
					m_iMoveState &= ~EMoveState.eTurnUpCCW;

					m_iMoveState |= EMoveState.eTurnForwardCCW;
					m_iMoveState &= ~EMoveState.eTurnForwardCW;
				}
				else
				{
					m_iMoveState |= EMoveState.eTurnUpCCW;
					m_iMoveState &= ~EMoveState.eTurnUpCW;

					m_iMoveState |= EMoveState.eTurnForwardCW;
					m_iMoveState &= ~EMoveState.eTurnForwardCCW;
				}
			} 
			else 
			{ // 往目的地直線移動

				if (m_curRoll != 0) 
				{
					if (m_curRoll < 0)
					{
						m_iMoveState |= EMoveState.eTurnForwardCW;
						m_iMoveState &= ~EMoveState.eTurnForwardCCW;
					}

					if (m_curRoll > 0)
					{
						m_iMoveState |= EMoveState.eTurnForwardCCW;
						m_iMoveState &= ~EMoveState.eTurnForwardCW;
					}
				}
			}
		}

		Vector3 dirXZ = new Vector3(m_navTrans.forward.x, 0, m_navTrans.forward.z);
		if (m_isJet)
		{
			m_navTrans.position += m_xzVelSpd * dirXZ.normalized * Time.deltaTime;
		}
		else
		{
			// Horizontal speed times cos(90 - pitch): with a pitch of 15, speed is about 0.26 of
			// m_xzVelSpd.
			m_navTrans.position += m_xzVelSpd * dirXZ.normalized * Time.deltaTime * Mathf.Cos((Mathf.PI / 180f) * (90f - m_curPitch));
		}

		// Every 3 s the height band is re-rolled, e.g. with defaults min 15–25 and max 25–35 above
		// the ground.
		if (m_heightUpdateTimer.Update())
		{
			m_curMinOffsetHeight = Random.Range(m_minOffsetHeight, m_minOffsetHeight + 10);
			m_curMaxOffsetHeight = Random.Range(m_maxOffsetHeight, m_maxOffsetHeight + 10);
		}

		// 高度最高最低值判斷
		Vector3 sampleHeightPos = m_navTrans.position + m_navTrans.forward * 50f;
		float sampleHeight = Terrain.activeTerrain.SampleHeight(sampleHeightPos);
		float maxHeight = sampleHeight + m_curMaxOffsetHeight;
		float minHeight = sampleHeight + m_curMinOffsetHeight;
		_heights.x = minHeight;
		_heights.z = maxHeight;
		_heights.y = m_navTrans.position.y;

		if (m_navTrans.position.y > maxHeight)
		{
			m_iMoveState |= EMoveState.eMoveDown;
			m_iMoveState &= ~EMoveState.eMoveUp;
		}
		if (m_navTrans.position.y < minHeight)
		{
			m_iMoveState |= EMoveState.eMoveUp;
			m_iMoveState &= ~EMoveState.eMoveDown;
		}

		_isUp = false;
		_isDown = false;
		if ((m_iMoveState & EMoveState.eMoveUp) != 0)
		{
			_isUp = true;
			// 上升
			float newHeight = m_navTrans.position.y + m_yVelSpd * Time.deltaTime;
			m_navTrans.position = new Vector3(m_navTrans.position.x, newHeight, m_navTrans.position.z);
		}
		if ((m_iMoveState & EMoveState.eMoveDown) != 0)
		{
			_isDown = true;
			// 下降
			float newHeight = m_navTrans.position.y - m_yVelSpd * Time.deltaTime;
			m_navTrans.position = new Vector3(m_navTrans.position.x, newHeight, m_navTrans.position.z);
		}

		if ((m_iMoveState & EMoveState.eTurnUpCW) != 0)
		{
			float offsetAngle = m_rotSpd * Time.deltaTime;
			m_navTrans.RotateAround(m_navTrans.position, Vector3.up, offsetAngle);
		}
		if ((m_iMoveState & EMoveState.eTurnUpCCW) != 0)
		{
			float offsetAngle = m_rotSpd * Time.deltaTime;
			m_navTrans.RotateAround(m_navTrans.position, Vector3.up, -offsetAngle);
		}
		if ((m_iMoveState & EMoveState.eTurnForwardCW) != 0)
		{
			float offsetAngle = m_rollSpd * Time.deltaTime;
			m_curRoll += offsetAngle;
			// At the roll limit the roll value is clamped without rotating the transform, so
			// m_curRoll tracks the visible bank only up to the limit.
			if (m_curRoll > m_maxRoll)
			{
				m_curRoll = m_maxRoll;
			}
			else
			{
				m_navTrans.RotateAround(m_navTrans.position, m_navTrans.forward, offsetAngle);
			}
		}
		if ((m_iMoveState & EMoveState.eTurnForwardCCW) != 0)
		{
			float offsetAngle = m_rollSpd * Time.deltaTime;
			m_curRoll -= offsetAngle;
			if (m_curRoll < m_minRoll)
			{
				m_curRoll = m_minRoll;
			}
			else
			{
				m_navTrans.RotateAround(m_navTrans.position, m_navTrans.forward, -offsetAngle);
			}
		}
	}
}
