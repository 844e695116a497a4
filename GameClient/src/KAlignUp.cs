using UnityEngine;

public class KAlignUp : MonoBehaviour 
{
    private Transform m_selfTrans;

    public float m_rotSpd = 180f;

	// Use this for initialization
	void Start () 
    {
        m_selfTrans = transform;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Aligns up with world up in one frame; m_rotSpd is not used. When already upright the
        // axis is zero.
        float mAngleDiff = Vector3.Angle(m_selfTrans.up, Vector3.up);
        Vector3 mRotAxis = Vector3.Cross(m_selfTrans.up, Vector3.up);

        m_selfTrans.RotateAround(m_selfTrans.position, mRotAxis, mAngleDiff);
	}
}
