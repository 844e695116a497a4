using UnityEngine;


public class KDetectCptAutoSelect : KDetectCptSphereTrigger
{
	// 侦测结束消息.
	KMsgHandler0 m_onChangeTarget;

	/// <summary>
	/// Never used in the shown code; the 0.1 second cadence comes from m_updateTimer.
	/// </summary>
	KTimer m_updateUILockTimer = new KTimer(0.1f);

	// 侦测更新计时器.
	KTimer m_updateTimer = new KTimer(0.1f);


	/// <summary>
	/// Unit 组件初始化.
	/// </summary>
	public override void OnInitUnitComponent(KUnit _unit)
	{
		base.OnInitUnitComponent(_unit);

		m_onChangeTarget = new KMsgHandler0(OnChangeTarget);
		m_onChangeTarget.SubscribeMsg("OnChangeTarget", m_unit.gameObject);
	}


	// 目标离开碰撞体.
	protected override void OnTriggerExit(Collider _otherCollider)
	{
		// A zero mask means initialisation has not run yet, so trigger events are ignored until it
		// has.
		if (m_targetLayerMask == 0)
			return;

        KUnitCollider uc = _otherCollider.GetComponent<KUnitCollider>();
        if (uc == null || !uc.m_canAim)
            return;

		// The layer of the unit's main object is tested, not that of the collider that touched the
		// sphere.
		int targetLayerMask = 1 << uc.m_mainGO.layer;

		if ((m_targetLayerMask.value & targetLayerMask) != 0)
		{
			RemoveTargetCollider(uc);

			// Extends the base exit handling by also clearing the head marker for the local
			// player.
			if (m_unit.m_pi == KGameManager.Get().m_combatState.m_localPI)
				uc.m_unit.m_uiHeadInfo.SetLockState(KGuiHeadInfo.EState.eCanNotBeLocked);
		}
	}


	/// <summary>
	/// 侦测组件更新.
	/// </summary>
	protected override void OnUpdate()
	{
		if (m_unit.m_isAI)
		{
			// 每 0.1 秒更新一次, 不然会在好几百个单位卡.
			if (m_updateTimer.Update())
			{
				// 当目标消除了, 或当前目标为空时, 从当前目标给的临时队列来检测是否有新的目标, 然后选择优先级最高的目标.
				if (m_targetInfo.m_targetGO == null)
				{
					OnAIDetermineNextPriorityTarget();
				}
				else
				{
					// The last position is refreshed on every tick the target exists, even when it
					// is then lost, so a following step has somewhere to look.
					m_lastTargetInfo.m_hasTargetLastPos = true;
					m_lastTargetInfo.m_lastTargetPos = m_targetInfo.m_targetGO.transform.position;

					// 重新判断当前是否能看到这个单位.
					if (!CanSeeTarget())
					{
						OnAIDetermineNextPriorityTarget();
					}
				}
			}
		}
		else
		{
			// 每 0.1 秒更新一次, 不然会在好几百个单位卡.
			if (m_updateTimer.Update())
			{
				// 当目标消除了, 或当前目标为空时, 从当前目标给的临时队列来检测是否有新的目标, 然后选择优先级最高的目标.
				if (m_targetInfo.m_targetGO == null)
				{
					OnUserDetermineNextPriorityTarget();
				}
				else
				{
					m_lastTargetInfo.m_hasTargetLastPos = true;
					m_lastTargetInfo.m_lastTargetPos = m_targetInfo.m_targetGO.transform.position;

					// 重新判断当前是否能看到这个单位.
					if (!CanSeeTarget())
					{
						OnUserDetermineNextPriorityTarget();
						return;
					}

					// 保证可以看到的状态下也能将可锁定的状态更新
					OnUserUpdateLockFlag();
				}
			}
		}
	}


	/// <summary>
	/// 当任务死亡发出这个消息的时间.
	/// </summary>
	void OnChangeTarget()
	{
		if (m_unit.m_isAI)
			OnAIDetermineNextPriorityTarget();
		else
			OnUserDetermineNextPriorityTarget();
	}
}
