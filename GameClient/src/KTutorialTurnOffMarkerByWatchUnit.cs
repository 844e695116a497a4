using UnityEngine;

/// <summary>
/// DO NOT forget to tweak the local position to make the bottom of marker aligned to the ground
/// </summary>
public class KTutorialTurnOffMarkerByWatchUnit : MonoBehaviour 
{
    // The unit support this marker
    public KUnit m_watchUnit;

    /// <summary>
    /// Watches the last unit whose collider entered; any other object is ignored.
    /// </summary>
    protected void OnTriggerEnter(Collider _otherCollider)
    {
        KUnitCollider mKuc = _otherCollider.GetComponent<KUnitCollider>();

        if (mKuc == null)
        {
            return;
        }

        m_watchUnit = mKuc.m_unit;
    }

	// Update is called once per frame
	void Update () {

        // The marker hides once the watched unit leaves the normal state.
        if (m_watchUnit != null && m_watchUnit.m_eUnitState != KUnit.EUnitState.eAlive)
        {
            gameObject.SetActive(false);
        }

    }
}
