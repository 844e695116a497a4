using UnityEngine;

// according to differ tactics, pursuit, hold, seek enemy (set destination)
// multiplex task that tranform in pursuit, hold, seek manner according to specfic situation
public class KAITaskEngage : KAITask {

	public enum EState
	{
		eNoRunning,
		ePursuit,		// chase enemy
		eHold,			// engage enemy in distance
		eSeek,			// keep engage enemy in near and queit
	}
	public EState m_eLastState = EState.eNoRunning;
	public EState m_eCurState = EState.eNoRunning;

	public KTimer m_pursuitTimer = new KTimer(1f);
	public bool m_canHold = true;		// some unit need hold, ex. rocket launcher, not cannon

	public override void UpdateTask ()
	{
		if (!m_unit.m_canEngage)
		{	// if AI cant engage, change to guard
			// "taskGuard" must be registered with the manager; a missing task sends null to
			// SelectTask.
			KAITask tsk = m_taskMgrCpt.QueryTask("taskGuard");
			m_tn.SendMessage("SelectTask", tsk);
			return;
		}	
		
		if (!m_unit.m_curHasTarget)
		{	// no target, seek
			m_eCurState = EState.eSeek;
		}
		else
		{	// pursuit or hold deside
			if (m_canHold)
			{	// can hold it??
				if (m_unit.m_curIsInStrikeRange)
				{
					m_eCurState = EState.eHold;
				}
				else
				{
					m_eCurState = EState.ePursuit;
				}
			}
			else
			{	// non-holdable
				m_eCurState = EState.ePursuit;
			}
		}
		
		// switch
		switch (m_eCurState)
		{
		case EState.ePursuit:
			if (m_eLastState != EState.ePursuit)
			{	// reset to immediate action
				// Reset on entering pursuit so the first destination update follows the timer from
				// this point, then repeats every 1 s.
				m_pursuitTimer.Reset();
			}
			
			if (m_pursuitTimer.Update())
			{
				m_unit.m_navCpt.SetDestination(m_unit.m_detectCpt.m_lastTargetInfo.m_lastTargetPos);
			}
			break;
		case EState.eHold:		// make sure once
			if (m_eLastState != EState.eHold)
			{	
				// Stop is sent once on entering hold, not every frame.
				m_unit.m_navCpt.Stop();
			}
			
			break;
		case EState.eSeek:
			if (m_eLastState != EState.eSeek)
			{
				// Seek goes once to the last known target position; arriving with no target hands
				// over to guard.
				m_unit.m_navCpt.SetDestination(m_unit.m_detectCpt.m_lastTargetInfo.m_lastTargetPos);
			}
			else if (m_unit.m_navCpt.IsStop())
			{	// cant seek enemy, maybe time passed
				KAITask tsk = m_taskMgrCpt.QueryTask("taskGuard");
				m_tn.SendMessage("SelectTask", tsk);
				return;
			}
			break;
		}
		
		m_eLastState = m_eCurState;
	}

	// task manager call it, so this is not initiative call
	public override void StartTask ()	
	{
		base.StartTask ();
		m_tn.DisableNextTaskNode();
	}

	public override void EndTask ()
	{
		base.EndTask ();
		// Clearing both states makes the next start behave as a fresh entry into whichever state
		// it picks.
		m_eLastState = EState.eNoRunning;
		m_eCurState = EState.eNoRunning;

		m_pursuitTimer.Reset();

		m_tn.EnableNextTaskNode();
	}

}
