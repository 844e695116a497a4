using UnityEngine;

// aiming in AI manner
// when ai unit find a new enemy, so aiming
public class KAITaskAiming : KAITask {

	public override void UpdateTask ()
	{
		// Edge detection: the fire control is told only on the frame the target appears or
		// disappears.
		if (m_unit.m_lastHasTarget == false && m_unit.m_curHasTarget == true)
		{	// ai find a new enemy, so aiming
			m_unit.m_fireCtlSysCpt.OnDetectTarget();
		}
		
		if (m_unit.m_lastHasTarget == true && m_unit.m_curHasTarget == false)
		{	// ai lost a enemy
			m_unit.m_fireCtlSysCpt.OnLostTarget();
		}
		
		// Must run after both checks, or the transition is missed.
		m_unit.m_lastHasTarget = m_unit.m_curHasTarget;
	}
}
