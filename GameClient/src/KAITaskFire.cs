using UnityEngine;

// engage enemy under distance
public class KAITaskFire : KAITask {

	public override void UpdateTask ()
	{
		// engage
		if (m_unit.m_isAI)
		{

			if (m_unit.m_curIsInStrikeRange)
			{
				if (m_unit.m_isNewTarget)
				{	// for ignite all weapon exactly at same times
					m_unit.m_fireCtlSysCpt.EngageTarget();
					m_unit.m_isNewTarget = false;
				}
				else if (m_unit.m_lastIsInStrikeRange == false)
				{	// for ignite all weapon exactly at same times
					m_unit.m_fireCtlSysCpt.EngageTarget();
				}
			}
			
			if (m_unit.m_lastIsInStrikeRange == true && m_unit.m_curIsInStrikeRange == false)
			{
				m_unit.m_fireCtlSysCpt.DisengageTarget();
			}
		}

		// Updated for non-AI units as well, so the edge checks stay valid when AI control resumes.
		m_unit.m_lastIsInStrikeRange = m_unit.m_curIsInStrikeRange;
	}
}
