using UnityEngine;

// ai task for avoid enemy
public class KAITaskAvoid : KAITask {

	public KTimer m_avoidTimer = new KTimer(5f);

	public override void UpdateTask ()
	{
		// Avoid ends after 5 s or when navigation stops.
		if (m_avoidTimer.Update() || m_unit.m_navCpt.IsStop())
		{	// times up
			m_tn.EnableNextTaskNode();
			// The next node is re-enabled before EndTask clears m_isRunning.
			EndTask();	// call after task node
			return;
		}
	}

	public override void StartTask ()
	{
		if (!m_unit.m_isAI)
		{	// avoid is for AI only
			return;
		}

		// m_isRunning stops a repeat call from picking a new flee point or resetting the timer.
		if (m_unit.m_navCpt == null || m_isRunning)
		{
			return;
		}

		base.StartTask ();

		Vector3 dstPos = KAuxLib.RandomPosition(transform.position, 20f, 40f);
		m_unit.m_navCpt.SetDestination(dstPos);
		m_unit.m_navCpt.BeginSpeedUp();
		
		m_avoidTimer.Reset();
		
		// While fleeing, nodes further along the chain are blocked.
		m_tn.DisableNextTaskNode();
	}
}
