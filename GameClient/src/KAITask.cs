using UnityEngine;

// basic ai task(behavior)
public class KAITask : MonoBehaviour 
{
	public string m_taskName;

	// related custom component
	public KUnit m_unit;
	public KAITaskMgrCpt m_taskMgrCpt;
	public KAITaskNode m_tn;

	public KTimer m_updateTimer = new KTimer(1f);

	public bool m_isRunning;		// indicate that is task is running now (ai doed it)

	// override by derived method on initial para
	public virtual void InitTask(KAITaskMgrCpt _taskMgrCpt)
	{
		m_unit = _taskMgrCpt.m_unit;
		m_taskMgrCpt = _taskMgrCpt;

		// The task node must be on the same GameObject, or m_tn is null and task switching fails.
		m_tn = GetComponent<KAITaskNode>();
	}

	// override by derived method on alloc per frame
	public virtual void UpdateTask()
	{
	}

	// call when task is selected
	public virtual void StartTask()		
	{
		m_isRunning = true;
	}

	// call when task was be replaced by other task
	public virtual void EndTask()		// for general thinking
	{
		m_isRunning = false;
	}

	public virtual void ResumeTask()
	{

	}
}
