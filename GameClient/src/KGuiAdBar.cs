using UnityEngine;

public class KGuiAdBar : MonoBehaviour 
{
    public Camera m_cam;

    Transform m_abTrans;

    void Awake()
    {
        m_abTrans = transform;
    }

	void OnEnable()
	{
		Debug.Log ("ShowAD");
		KGameManager.Get ().m_networkService.ShowAD ();
	}
	
	void OnDisable()
	{
		Debug.Log ("HideAD");
		KGameManager.Get ().m_networkService.HideAD ();
	}

    /// <summary>
    /// Each frame passes the banner's screen position with y measured from the top, since Unity
    /// screen y counts from the bottom.
    /// </summary>
    void LateUpdate()
    {
        Vector3 screenPos = m_cam.WorldToScreenPoint(m_abTrans.position);

        float x = screenPos.x;
        float y = Screen.height - screenPos.y;

		// Arguments are passed as y then x.
		KGameManager.Get ().m_networkService.SetPosition (y, x);
    }
}
