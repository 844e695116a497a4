using UnityEngine;

public class KTrigger : MonoBehaviour
{
	/// <summary>
	/// Trigger events are forwarded to m_notifyGO, such as a resource building, so the trigger
	/// collider can sit on a child object. DontRequireReceiver stops an error when the target has
	/// no handler.
	/// </summary>
	private void OnTriggerEnter(Collider _otherCollider)
	{
		this.m_notifyGO.SendMessage("OnNotifyTriggerEnter", _otherCollider, SendMessageOptions.DontRequireReceiver);
	}

	private void OnTriggerExit(Collider _otherCollider)
	{
		this.m_notifyGO.SendMessage("OnNotifyTriggerExit", _otherCollider, SendMessageOptions.DontRequireReceiver);
	}

	public GameObject m_notifyGO;
}
