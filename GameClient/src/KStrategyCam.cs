using UnityEngine;

public class KStrategyCam : MonoBehaviour
{
	Transform m_selfTrans;
	public Camera m_cam;
	private bool m_canMove = true;

	Quaternion m_oldRot;
	Vector3 m_oldPos;
	Vector3 m_oldForward;
	Transform m_targetTrans;

	void Start()
	{
		m_selfTrans = transform;

		KGameManager.Get().m_constructState.m_strategyCam = this;
	}

	public Vector2 m_touchTotalDelta = Vector2.zero;

	public float m_slideThreshold = 4f;

	float m_edgePixel = 10f;
	float m_spd = 100f;
	public float m_moveSpeed = 80f;

	KTimer m_moveTimer = new KTimer(2f);
	string m_curBuildingName = "HQ";

	public enum ECamState
	{
		eUndetermined = 0,
		eRotCam,
		eZoomCam,
	}
	public ECamState m_eCamState;

	public enum EState
	{
		eStrategyView = 0,
		eMoveToPosition
	}
	public EState m_eState;

	void Update()
	{
		if(m_canMove == false)
		{
			return;
		}

		switch (m_eState)
		{
			case EState.eStrategyView:
				if (KGameManager.Get().m_playerSetting.m_useKeyBoard)
				{
					if (Input.GetKeyDown(KeyCode.A))
					{
						OnRotCamCCW(true);
					}

					if (Input.GetKeyUp(KeyCode.A))
					{
						OnRotCamCCW(false);
					}

					if (Input.GetKeyDown(KeyCode.D))
					{
						OnRotCamCW(true);
					}

					if (Input.GetKeyUp(KeyCode.D))
					{
						OnRotCamCW(false);
					}

					if (m_rotCamCW)
					{
						// The angle is in radians, 3 rad/s, unlike Rotate below, which uses
						// degrees.
						m_selfTrans.RotateAroundLocal(Vector3.up, 3f * Time.deltaTime);
					}
					if (m_rotCamCCW)
					{
						m_selfTrans.RotateAroundLocal(-Vector3.up, 3f * Time.deltaTime);
					}
				}

				if (KGameManager.Get().m_playerSetting.m_useTouch)
				{
					if (Input.touchCount != 0)
					{
						// Lifting the finger clears the gesture and stops any rotation.
						if (Input.touches[0].phase == TouchPhase.Ended)
						{
							m_eCamState = ECamState.eUndetermined;
							m_touchTotalDelta = Vector2.zero;
							OnRotCamCCW(false);
							OnRotCamCW(false);
							return;
						}
						if (Input.touches[0].phase == TouchPhase.Moved)
						{
							m_touchTotalDelta.x += Input.touches[0].deltaPosition.x;
							m_touchTotalDelta.y += Input.touches[0].deltaPosition.y;
						}

						switch (m_eCamState)
						{
							case ECamState.eUndetermined:
								// This compares squared distance, so the default 4 means a drag of
								// 2 pixels.
								if (m_touchTotalDelta.sqrMagnitude >= m_slideThreshold)
								{
									float absX = Mathf.Abs(m_touchTotalDelta.x);
									float absY = Mathf.Abs(m_touchTotalDelta.y);
									// The dominant axis decides the gesture once and keeps it
									// until the finger lifts. The zoom gesture has no action here.
									if (absX > absY)
									{
										m_eCamState = ECamState.eRotCam;
									}
									else
									{
										m_eCamState = ECamState.eZoomCam;
									}
								}
								break;
							case ECamState.eRotCam:
								// Only this frame's delta drives rotation, not the accumulated
								// total.
								float moveDir = Input.touches[0].deltaPosition.x;
								float rotSpd = moveDir * KGameManager.Get().m_playerSetting.m_slideHCoef;
								m_selfTrans.Rotate(Vector3.up, rotSpd);
								break;
						}
					}
				}
			break;
			case EState.eMoveToPosition:
				// Position follows a Hermite curve using the start and target forward vectors as
				// tangents, while rotation lerps by the same rate.
				if (m_moveTimer.Update() == false)
				{
					float rate = m_moveTimer.GetRate();
					m_selfTrans.position = KAuxLib.HermiteCurve(m_oldPos, m_oldForward, m_targetTrans.position, m_targetTrans.forward, rate);

					Quaternion endRot = Quaternion.Lerp(m_oldRot, m_targetTrans.rotation, rate);
					m_selfTrans.rotation = endRot;
				}
				else
				{
					m_eState = EState.eStrategyView;
				}
				break;
		}
	}

	bool m_rotCamCW = false;
	bool m_rotCamCCW = false;

	public void OnRotCamCW(bool _bRot)
	{
		m_rotCamCW = _bRot;
	}

	public void OnRotCamCCW(bool _bRot)
	{
		m_rotCamCCW = _bRot;
	}

	public void SetMoveFlag(bool _canMove)
	{
		m_canMove = _canMove;
	}

	public void MoveToBuilding(string _buildingName)
	{
		// Asking for the building the camera is already at does nothing. The start is "HQ".
		if (m_curBuildingName == _buildingName)
		{
			return;
		}
		m_curBuildingName = _buildingName;

		// Throws if the name is not in m_mapBaseBuilding.
		KBuilding kb = KGameManager.Get().m_constructState.m_mapBaseBuilding[_buildingName];
		m_targetTrans = kb.m_observeTrans;
		m_eState = EState.eMoveToPosition;
		m_oldPos = m_selfTrans.position;
		m_oldRot = m_selfTrans.rotation;
		m_oldForward = m_selfTrans.forward;
		Vector3 sub = m_targetTrans.position - m_selfTrans.position;
		// Duration scales with distance at a constant speed; for example, 160 units at 80 per
		// second gives 2 s. A zero distance gives an interval of zero.
		m_moveTimer.m_fInterval = sub.magnitude / m_moveSpeed;
		m_moveTimer.Reset();

		KDBUserInfo kuserInfo = KGameManager.Get().m_dbUserInfo;
		KConstructState kcs = KGameManager.Get().m_constructState;
	}
}
