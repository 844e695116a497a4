using UnityEngine;

public class KTutorialModifyDetectRange : MonoBehaviour 
{
    public float m_detectRange;

	/// <summary>
	/// Reapplied every frame, so it also covers a local unit that appears later or respawns.
	/// </summary>
	void Update () 
    {
        KUnit mUnit = KGameManager.Get().m_combatState.m_localPI.m_unit;

        if (mUnit != null)
        {
            mUnit.m_detectCpt.ChangeDetectRange(m_detectRange);
        }
	}
}
