using UnityEngine;

/// <summary>
/// Runs at most one task at a time; picking a new task ends the current one first.
/// </summary>
public class KAITaskNodeSelector : KAITaskNode
{
    public KAITask m_defaultSelectTask;
    public KAITask m_curSelectTask;
    public KAITaskNodeSelector()
    {

    }
    public override void UpdateTaskNode()
    {
        if (m_curSelectTask != null && m_curSelectTask.m_isRunning)
        {
            m_curSelectTask.UpdateTask();
        }
        if (m_nextTN != null && m_updateNextTaskNode)
        {
            m_nextTN.UpdateTaskNode();
        }
    }
    /// <summary>
    /// ClearTask must run before the assignment, or the old task would never get EndTask and would
    /// keep running beside the new one.
    /// </summary>
    public void SelectTask(KAITask _task)
    {
        ClearTask();
        m_curSelectTask = _task;
        // _task must not be null here, although ClearTask accepts a null current task.
        _task.StartTask();
    }
    public void ClearTask()
    {
        if (m_curSelectTask != null)
        {
            m_curSelectTask.EndTask();
        }
        m_curSelectTask = null;
    }
    public override void OnEnableNextTaskNode()
    {
        if (m_curSelectTask != null)
        {
            m_curSelectTask.ResumeTask();
        }
        base.OnEnableNextTaskNode();
    }
}
