using UnityEngine;

public class KExplosion : MonoBehaviour 
{
	public Transform m_expTrans;
	public KOnExplosionHitInfo m_onEHI;

	/// <summary>
	/// Applies the explosion's hit once, when the object starts.
	/// </summary>
	private void Start()
	{
		m_onEHI.OnHit();
	}
}
