using UnityEngine;

/// <summary>
/// Turns the camera rig about world up by mouse drag or single-finger swipe.
/// </summary>
public class KCameraControl : MonoBehaviour
{
    public bool m_startRot;
    Transform m_selfTrans;

	// Use this for initialization
	void Start ()
    {
        m_selfTrans = transform;
	}

    // Update is called once per frame
    void Update ()
    {
        if( KGameManager.Get().m_playerSetting.m_useTouch == false )
        {
            if( Input.GetKeyDown( KeyCode.Mouse1 ) )
            {
                m_startRot = true;
            }

            if( Input.GetKeyUp( KeyCode.Mouse1 ) )
            {
                m_startRot = false;
            }

            // Right-button drag turns 2 degrees per unit of the Mouse X axis.
            if( m_startRot == true )
            {
                float mouseX = Input.GetAxis( "Mouse X" );
                float deg = mouseX * 2.0f;
                m_selfTrans.Rotate( Vector3.up, deg );
            }
        }
        else
        {
            // Only the first touch steers; with no touches the rotation flag keeps its last value.
            if( Input.touchCount == 0 )
                return;

            if( Input.touches[0].phase == TouchPhase.Began )
            {
                m_startRot = true;
            }
            if( Input.touches[0].phase == TouchPhase.Ended )
            {
                m_startRot = false;
            }

            if( m_startRot == true )
            {
                float touchX = Input.touches[0].deltaPosition.x;
                // Swipe pixels scale by the player's m_slideHCoef, e.g. 10 px at 0.2 turns 2
                // degrees.
                float deg = touchX * KGameManager.Get().m_playerSetting.m_slideHCoef;
                m_selfTrans.Rotate( Vector3.up, deg );
            }
        }
    }
}
