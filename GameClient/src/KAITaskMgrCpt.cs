using UnityEngine;
using System.Collections.Generic;

public class KAITaskMgrCpt : KUnitComponent 
{
    public KAITaskNode m_rootTN;
    public KAICommander m_cmder;

    private Dictionary<string, KAITask> m_mapTask = new Dictionary<string,KAITask>();

    public override void	OnInitUnitComponent(KUnit _unit)
    {
        base.OnInitUnitComponent(_unit);

        _unit.m_taskMgrCpt = this;

        // Task names must be unique; a repeated name throws on Add.
        KAITask[] mTasks = GetComponentsInChildren<KAITask>();
        foreach (KAITask mTask in mTasks)
        {
            mTask.InitTask(this);
            m_mapTask.Add(mTask.m_taskName, mTask);
        }

        // Only the owner's copy updates the task tree.
        if (!m_nv.isMine)
            enabled = false;
    }

    public override void NotifyInitUnitComponent(GameClient.NetworkPlayer _np)
    {

    }
    #region [public]解析任务关卡关系
    protected override void OnUpdate()
    {
        m_rootTN.UpdateTaskNode();
    }
    #endregion

    #region 直接启动
    public void StartTask(string _taskName)
    {
        KAITask mTask = QueryTask(_taskName);

        if (mTask != null)
        {
            mTask.StartTask();
        }
    }
    #endregion

    #region 取得子任务
    /// <summary>
    /// Unknown names give null, which StartTask ignores.
    /// </summary>
    public KAITask QueryTask(string _taskName)
    {
        KAITask mTask = null;

        m_mapTask.TryGetValue(_taskName, out mTask);

        return mTask;
    }
    #endregion
}
