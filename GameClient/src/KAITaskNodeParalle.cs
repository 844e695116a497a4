using UnityEngine;

/// <summary>
/// Runs every task in the node side by side; the node counts as finished only once none of its
/// tasks is still running.
/// </summary>
public class KAITaskNodeParalle : KAITaskNode
{
    public KAITaskNodeParalle()
    {

    }
    public override void UpdateTaskNode()
    {
        foreach (KAITask _task in m_tasks)
        {
            if (_task.m_isRunning)
            {
                _task.UpdateTask();
            }
        }
        // The next node is ticked only after OnEnableNextTaskNode has set m_updateNextTaskNode, so
        // a node stays idle until the one before it ends.
        if (m_nextTN != null && m_updateNextTaskNode)
        {
            m_nextTN.UpdateTaskNode();
        }
    }
    public override void OnEnableNextTaskNode()
    {
        foreach (KAITask _task in m_tasks)
        {
            if (_task.m_isRunning)
            {
                _task.ResumeTask();
            }
        }
        base.OnEnableNextTaskNode();
    }
}
