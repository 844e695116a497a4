using UnityEngine;

// a longtime-fire task
public class KAITaskGuard : KAITask {

	public override void UpdateTask ()
	{
		// for disable ai control in engage game stage
		if (!m_unit.m_isAI)
		{
			return;
		}
		
		if (m_unit.m_curHasTarget && m_unit.m_canEngage)
		{
			// ai is here
			KAITask tsk = m_taskMgrCpt.QueryTask("taskEngage");
			m_tn.SendMessage("SelectTask", tsk);
			return;
		}
	}
}
