using UnityEngine;

// ai task for assult enemy RB (by a commander)
public class KAITaskAssult : KAITask {

	KMsgHandler2<KCmdUnitInfo, Vector3> m_msgAssult;
	KCmdUnitInfo m_cui;	// assign
	Vector3 m_assultPos;
	
	public override void InitTask(KAITaskMgrCpt _taskMgrCpt)
	{
		base.InitTask(_taskMgrCpt);

		// Subscribed on the unit object, so the commander sends "OnTaskAssult" to the unit, not to
		// the task.
		m_msgAssult = new KMsgHandler2<KCmdUnitInfo,Vector3>(OnTaskAssult);
		m_msgAssult.SubscribeMsg("OnTaskAssult", m_unit.gameObject);
	}

	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_msgAssult);
	}

	public override void UpdateTask ()
	{
		// Reaching the destination, or navigation stopping for any reason, ends the assault and
		// frees the unit for a new assignment.
		if (m_unit.m_navCpt.IsStop())
		{
			m_tn.SendMessage("ClearTask");
			m_cui.m_eTaskType = KCmdUnitInfo.ETaskType.eUnAssign;
		}
	}

	// should be invoked by cmder
	void OnTaskAssult(KCmdUnitInfo _cui, Vector3 _pos)
	{
		this.m_cui = _cui;
		this.m_assultPos = _pos;

		// The unit goes to a random point within 5 to 50 of the target position, and gets a new
		// random point on resume.
		Vector3 destPos = KAuxLib.RandomPosition(_pos, 5f, 50f);
		m_unit.m_navCpt.SetDestination(destPos);

		m_tn.SendMessage("SelectTask", this);
	}

	public override void EndTask ()
	{

		base.EndTask ();
	}
	
	public override void ResumeTask()
	{
		base.ResumeTask();

		Vector3 destPos = KAuxLib.RandomPosition(m_assultPos, 5f, 50f);
		m_unit.m_navCpt.SetDestination(destPos);
	}
}
