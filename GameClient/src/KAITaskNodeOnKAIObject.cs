using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One step in a chain of task nodes linked through m_nextTN. The last node in the chain ends the
/// whole tree.
/// </summary>
public class KAITaskNode : KAIObject
{
    public KAITaskNode m_nextTN;
    public List<KAITask> m_tasks;
    public bool m_updateNextTaskNode;
    public KAITaskNode()
    {
        m_tasks = new List<KAITask>();
    }

    /// <summary>
    /// Every node starts disabled and only ticks its successor after it is enabled, so only the
    /// head of the chain does any work at first.
    /// </summary>
    public void Init()
    {
        m_updateNextTaskNode = false;
        foreach (KAITask _task in m_tasks)
        {
            _task.Init(OnTaskEnd,this);
        }
    }
    public void UnIntit()
    {
        
    }

    /// <summary>
    /// The log line does not return, so a null parent still throws on the next check.
    /// </summary>
    public void OnTaskEnd(KAITask _task)
    {
        if (_task.IsRunning())
        {
            _task.EndTask();
        }
        if (_task.m_parentTaskNode == null)
        {
            Debug.LogError("parentTaskNode can not be null.");
        }
        // The parent node is the one checked, which can be a different node from this one.
        if(_task.m_parentTaskNode.CheckTaskNodeIsFinish())
        {
            OnTaskNodeEnd();
        }
    }
    public virtual void OnEnableNextTaskNode()
    {
        m_updateNextTaskNode = true;
    }
    public void OnTaskNodeEnd()
    {
        if (m_nextTN == null)
        {
            BehaviorTreeMgr.Instance.EndTaskTree(false);
        }
        else
        {
            // Stops this node from ticking the next node again, because that node is now enabled
            // directly.
            m_updateNextTaskNode = false;
            m_nextTN.OnEnableNextTaskNode();
        }
    }
    /// <summary>
    /// An empty task list counts as finished.
    /// </summary>
    public bool CheckTaskNodeIsFinish()
    {
        bool _finish = true;
        foreach (KAITask _task in m_tasks)
        {
            if (_task.IsRunning())
            {
                _finish = false;
            }
        }
        return _finish;
    }
    public virtual void UpdateTaskNode()
    { 

    }
}
