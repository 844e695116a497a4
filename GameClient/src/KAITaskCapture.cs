using UnityEngine;

// ai task for capture resource building (by a commander)
public class KAITaskCapture : KAITask {

	KMsgHandler2<KCmdUnitInfo, KCmdRBInfo> m_msgCapture;
	KCmdUnitInfo m_cui;
	KCmdRBInfo m_rbi;
	
	public override void InitTask(KAITaskMgrCpt _taskMgrCpt)
	{
		base.InitTask(_taskMgrCpt);

		m_msgCapture = new KMsgHandler2<KCmdUnitInfo, KCmdRBInfo>(OnTaskCapture);
		m_msgCapture.SubscribeMsg("OnTaskCapture", m_unit.gameObject);
	}
	
	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_msgCapture);
	}


	public override void UpdateTask ()
	{
		// update state
		if (m_rbi.m_rb.m_ownFacLayer == m_unit.gameObject.layer)
		{	// capture successfully

			m_tn.SendMessage("ClearTask");
			// Releasing the building lets the commander assign another unit to it.
			m_rbi.m_assignUnit = null;
			m_cui.m_eTaskType = KCmdUnitInfo.ETaskType.eUnAssign;
		}
	}

	// should be invoked by cmder
	void OnTaskCapture(KCmdUnitInfo _cui, KCmdRBInfo _rbi)
	{
		this.m_cui = _cui;
		this.m_rbi = _rbi;
		m_unit.m_navCpt.SetDestination(_rbi.m_rb.m_captureTrans.position);

		m_tn.SendMessage("SelectTask", this);
	}

	public override void StartTask ()
	{
		base.StartTask ();

		// random assign can or not can engage
		int rd = Random.Range(0, 100);
		if (rd >= 50)
		{
			m_unit.m_canEngage = true;
		}
		else
		{
			m_unit.m_canEngage = false;
		}
	}
	
	public override void EndTask ()
	{
		base.EndTask ();

		m_unit.m_canEngage = true;
	}

	public override void ResumeTask()
	{
		base.ResumeTask();
		m_unit.m_navCpt.SetDestination(m_rbi.m_rb.m_captureTrans.position);
	}
}
