using UnityEngine;

public class KFreeCamera : MonoBehaviour {

    public KNavCptAir m_navCpt;

    private float mRotY = 0.0f;

	public float m_camSpeed = 5.0f;
	public float m_accRatio = 2.0f;
	
	public float m_sensitivityX = 5f;
	public float m_sensitivityY = 5f;
	
	public bool m_useMovement = true;
	
	void Start()
	{
	}
	
	void Update()
	{
		float mSpd = m_camSpeed;
		if (Input.GetKey(KeyCode.LeftShift))
		{
			// Holding Shift multiplies the speed, e.g. 5 × 2 = 10 units per second.
			mSpd *= m_accRatio;
		}
		
		if (Input.GetKey(KeyCode.W))
		{
			transform.position += transform.forward * mSpd * Time.deltaTime;
		}
		
		if (Input.GetKey(KeyCode.S))
		{
			transform.position += -transform.forward * mSpd * Time.deltaTime;
		}
		
		if (Input.GetKey(KeyCode.A))
		{
			transform.position += -transform.right * mSpd * Time.deltaTime;
		}
		
		if (Input.GetKey(KeyCode.D))
		{
			transform.position += transform.right * mSpd * Time.deltaTime;
		}
		
		if (Input.GetKey(KeyCode.Q))
		{
			transform.position += transform.up * mSpd * Time.deltaTime;
		}
		
		if (Input.GetKey(KeyCode.Z))
		{
			transform.position += -transform.up * mSpd * Time.deltaTime;
		}
		
		// Right mouse button down
        if (Input.GetKey(KeyCode.Mouse1))
		{
			float mRotX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * m_sensitivityX;

			// Pitch is kept in a field and never clamped, so it can turn past straight up or down.
			mRotY += Input.GetAxis("Mouse Y") * m_sensitivityY;
			
			// Negated so moving the mouse up tilts the view up; roll stays zero.
			transform.localEulerAngles = new Vector3(-mRotY, mRotX, 0);
		}


        if (Input.GetKey(KeyCode.Mouse2))
		{
			Vector3 mPos = transform.localPosition;
						
			// The middle mouse pans in local X and Z with a fixed gain of 10 and no time scaling.
			mPos.x += Input.GetAxis("Mouse X")*10.0f;
			mPos.z += Input.GetAxis("Mouse Y")*10.0f;
			
			transform.localPosition = mPos;
		}

        if (Input.GetKey(KeyCode.Mouse0))
        {
       
               
                Ray mRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit mHitInfo;
                mHitInfo = new RaycastHit();

                // Only layer 0 is hit, because the mask value is 1.
                if (Physics.Raycast(mRay, out mHitInfo, Mathf.Infinity, 1))
                {
                    m_navCpt.SetDestination(mHitInfo.point);
                }
        }
    }
}
