using System;
using UnityEngine;

public class KGui3DFollowTarget : MonoBehaviour
{
	public Transform m_followTargetTrans;
	public Vector3 m_screenPos;
	public Transform m_selfTrans;
	public bool m_destroyWhenFollowTargetIsNull = true;

	public KGui3DFollowTarget ()
	{
	}
	
	void Awake()
	{
		OnAwake ();
	}

	protected virtual void OnAwake()
	{
		m_selfTrans = transform;
	}

	/// <summary>
	/// Destroys itself once its target is gone, unless m_destroyWhenFollowTargetIsNull is turned
	/// off.
	/// </summary>
	void LateUpdate ()
	{
		if (m_destroyWhenFollowTargetIsNull && m_followTargetTrans == null) {
			UnityEngine.Object.Destroy (gameObject);
			return;
		}
		OnLateUpdate ();
	}

	protected virtual void OnLateUpdate()
	{
		if (m_followTargetTrans == null) {
			return;
		}
		Vector3 _target3DPos = m_followTargetTrans.position;
		m_screenPos = Camera.main.WorldToScreenPoint (_target3DPos);
		// Points behind the camera have negative z; moving them to x = -10000 keeps them off
		// screen rather than mirrored.
		if (m_screenPos.z < 0.0f) {
			m_screenPos.x = -10000;
		} else {
			// Converts to coordinates centred on the screen, assuming the parent's origin is the
			// screen centre.
			m_screenPos.x -= Screen.width / 2;
			m_screenPos.y -= Screen.height / 2;
		}
		m_selfTrans.localPosition = m_screenPos;
		m_selfTrans.localScale = Vector3.one;
	}
}
