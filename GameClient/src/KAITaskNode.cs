using UnityEngine;

// basic ai task(behavior) node, a node combine one or more task
public class KAITaskNode : MonoBehaviour {

	public KAITask[] m_tasks;

	public KAITaskNode m_nextTN;
	public bool m_updateNextTaskNode = true;

	// call derived class to do something per frame
	public virtual void UpdateTaskNode()
	{

	}

	public void EnableNextTaskNode()
	{
		m_updateNextTaskNode = true;

		if (m_nextTN != null)
		{	// update a chain of TaskNode
			// Passing on through the virtual hook lets a subclass stop or change it; a loop in the
			// chain would recurse without end.
			m_nextTN.OnEnableNextTaskNode();
		}
	}
	
	public void DisableNextTaskNode()
	{
		m_updateNextTaskNode = false;

		if (m_nextTN != null)
		{	// update a chain of TaskNode
			m_nextTN.OnDisableNextTaskNode();
		}
	}

	public virtual void OnEnableNextTaskNode()
	{
		EnableNextTaskNode();
	}

	public virtual void OnDisableNextTaskNode()
	{
		DisableNextTaskNode();
	}
}
