using ThinksquirrelSoftware.Utilities;
using UnityEngine;

/// <summary>
/// The camera rig pivot follows the player unit. The child camera sits m_lookAtRadius back along
/// its own forward.
/// </summary>
public class KRTSCamera : MonoBehaviour
{
    public enum ECamState
    {
        eUndetermined,
        eRotCam,
        eZoomCam,
    }

    public bool m_followCamRot;

    Transform m_selfTrans;
    public Camera m_cam;
    public Transform m_camTrans;
    public Transform m_baseOnTimeTrans;
    public Transform m_targetTrans;
    bool m_moveToTarget;

    Quaternion m_oldRot;
    Vector3 m_oldPos;
    Vector3 m_oldForward;

    public Transform m_playerUnitTrans;

    bool m_rotCamCW;
    bool m_rotCamCCW;

    KMsgHandler1<bool> m_onRotCamCW;
    KMsgHandler1<bool> m_onRotCamCCW;

    KMsgHandler0 m_onCamDistChange;

    public float m_lookAtRadius = 50.0f;

    public ECamState m_eCamState;

    KTimer m_moveTimer = new KTimer(2.0f);

    int m_camDistState = 1;     // 0=near, 1=medium, 2=far

    public Vector2 m_touchTotalDelta = Vector2.zero;
    public float m_slideThreshold = 4.0f;

    void Start()
    {
        KGameManager.Get().m_combatState.m_rtsCam = this;
        m_cam = GetComponentInChildren<Camera>();
        m_camTrans = m_cam.transform;
        m_selfTrans = transform;
        // Pulls the camera back from the pivot once, by the starting radius.
        m_camTrans.position -= m_camTrans.forward * m_lookAtRadius;

        m_onRotCamCW = new KMsgHandler1<bool>(OnRotCamCW);
        m_onRotCamCW.SubscribeMsg("OnRotCamCW", -1);

        m_onRotCamCCW = new KMsgHandler1<bool>(OnRotCamCCW);
        m_onRotCamCCW.SubscribeMsg("OnRotCamCCW", -1);

        m_onCamDistChange = new KMsgHandler0(OnCamDistChange);
        m_onCamDistChange.SubscribeMsg("OnCamDistChange", -1);
    }

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_onRotCamCW);
        KMessageManager.UnSubscribeMsg(m_onRotCamCCW);
        KMessageManager.UnSubscribeMsg(m_onCamDistChange);
    }

    void LateUpdate()
    {
        // During a transition the camera is detached and following, touch input and button
        // rotation are all skipped. Once the timer finishes, the camera keeps its last
        // interpolated pose and this branch keeps returning.
        if (m_moveToTarget == true)
        {
            if (m_moveTimer.UpdateNoReset() == false)
            {
                float t = m_moveTimer.GetRate();
                // Position follows a Hermite curve from the old pose to the target, using both
                // forwards as tangents. Rotation is lerped by the same rate.
                m_cam.transform.position = KAuxLib.HermiteCurve(m_oldPos, m_oldForward, m_targetTrans.position, m_targetTrans.forward, t);
                Quaternion interpolatedRot = Quaternion.Lerp(m_oldRot, m_targetTrans.rotation, t);
                m_cam.transform.rotation = interpolatedRot;
            }
            return;
        }
        else
        {
            if (m_playerUnitTrans != null)
            {
                if (m_followCamRot == true)
                {
                    Vector3 forward = m_playerUnitTrans.forward;
                    // Flattening y makes the pivot only yaw, so the unit's pitch never tilts the
                    // camera.
                    forward.y = 0;
                    m_selfTrans.forward = forward;
                }
                m_selfTrans.position = m_playerUnitTrans.position;
            }

            if (KGameManager.Get().m_playerSetting.m_useTouch == true && Input.touchCount != 0)
            {
                // When the touch ends, the gesture is reset and button rotation is cleared. The
                // return skips OnRotateCamera for this frame.
                if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    m_eCamState = ECamState.eUndetermined;
                    m_touchTotalDelta = Vector2.zero;
                    OnRotCamCCW(false);
                    OnRotCamCW(false);
                    return;
                }
                else if (Input.touches[0].phase == TouchPhase.Moved)
                {
                    m_touchTotalDelta.x += Input.touches[0].deltaPosition.x;
                    m_touchTotalDelta.y += Input.touches[0].deltaPosition.y;
                }

                switch (m_eCamState)
                {
                    case ECamState.eUndetermined:
                        // A squared threshold of 4 means a total slide of 2 pixels. After that the
                        // gesture is locked to rotate or zoom by the dominant axis until the touch
                        // ends, and ties go to zoom.
                        if (m_touchTotalDelta.sqrMagnitude >= m_slideThreshold)
                        {
                            float x = Mathf.Abs(m_touchTotalDelta.x);
                            float y = Mathf.Abs(m_touchTotalDelta.y);
                            if (x > y)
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
                        float slideH = Input.touches[0].deltaPosition.x;
                        float hRot = slideH * KGameManager.Get().m_playerSetting.m_slideHCoef;
                        m_selfTrans.Rotate(Vector3.up, hRot);
                        break;
                    case ECamState.eZoomCam:
                        m_lookAtRadius += Input.touches[0].deltaPosition.y * KGameManager.Get().m_playerSetting.m_slideVCoef;
                        // Same 20 to 120 range as OnCamZoom and the distance presets.
                        m_lookAtRadius = Mathf.Clamp(m_lookAtRadius, 20, 120);
                        m_camTrans.position = m_selfTrans.position - m_camTrans.forward * m_lookAtRadius;
                        break;
                }

            }
        }

        OnRotateCamera();
    }

    public void OnRotCamCW(bool _bRot)
    {
        m_rotCamCW = _bRot;
    }

    public void OnRotCamCCW(bool _bRot)
    {
        m_rotCamCCW = _bRot;
    }

    void OnCamDistChange()
    {
        // Cycles medium, far, near: 70, 120, 20. The starting radius is 50 while the state starts
        // at 1, so the first press goes to far.
        ++m_camDistState;
        if (m_camDistState == 3)
        {
            m_camDistState = 0;
        }

        switch (m_camDistState)
        {
            case 0:
                m_lookAtRadius = 20;
                m_camTrans.position = m_selfTrans.position - m_camTrans.forward * m_lookAtRadius;
                break;
            case 1:
                m_lookAtRadius = 70;
                m_camTrans.position = m_selfTrans.position - m_camTrans.forward * m_lookAtRadius;
                break;
            case 2:
                m_lookAtRadius = 120;
                m_camTrans.position = m_selfTrans.position - m_camTrans.forward * m_lookAtRadius;
                break;
        }
    }

    public void OnCamZoom(float _coef)
    {
        m_lookAtRadius += _coef;
        if (m_lookAtRadius < 20)
        {
            m_lookAtRadius = 20;
        }
        else if (m_lookAtRadius > 120)
        {
            m_lookAtRadius = 120;
        }
        m_camTrans.position = m_selfTrans.position - m_camTrans.forward * m_lookAtRadius;
    }

    public void OnRotateCamera()
    {
        if (m_rotCamCW == true)
        {
            // RotateAroundLocal takes radians, so this is 3 rad/s (about 172°/s). With both flags
            // set, the two rotations cancel.
            m_selfTrans.RotateAroundLocal(Vector3.up, 3.0f * Time.deltaTime);
        }
        if (m_rotCamCCW == true)
        {
            m_selfTrans.RotateAroundLocal(-Vector3.up, 3.0f * Time.deltaTime);
        }
    }

    public void ShakeCam(int _numOfShake, Vector3 _shakeAmount, Vector3 _rotAmount, float _dist, float _speed, float _decay)
    {
        CameraShake.Shake(_numOfShake, _shakeAmount, _rotAmount, _dist, _speed, _decay, 1.0f, true, null);
    }

    public void MoveToTarget(Transform _trans)
    {
        // Stores the start pose and detaches the camera, so the pivot's following does not move it
        // during the transition.
        m_moveToTarget = true;
        m_targetTrans = _trans;
        m_oldPos = m_cam.transform.position;
        m_oldRot = m_cam.transform.rotation;
        m_oldForward = m_cam.transform.forward;
        m_cam.transform.parent = null;
    }

    public void MoveToScoreTrans()
    {
        MoveToTarget(m_baseOnTimeTrans);
    }
}
