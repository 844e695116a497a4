using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 侦测组件, Unit 的侦测器官.
/// </summary>
public class KDetectCpt : KUnitComponent 
{
	// 侦测半径.
	public float m_detectRadius = 100;

	// 隐身单位的识别距离.
	public float m_stealthRecognitionDistanceSq = 2500;

	// 侦测目标的信息.
	public List<KDetectInfo> m_targetDetectInfo = new List<KDetectInfo>();

	// 当前攻击目标信息.
	public KTargetInfo m_targetInfo = new KTargetInfo();

	// 侦测器中心点.
	public Transform m_eyeTrans = null;

	// 侦测角度.
	public float m_maxDetectAngle = 180;

    // 视线锥体上的一些目标点.
    public List<KUnitCollider> m_aimColliderList = new List<KUnitCollider>();

	// 侦测目标的类型.
	public ETargetType m_eTargetType = ETargetType.eTargetAll;

	// 射线 Layer 掩码.
	public LayerMask m_targetLayerMask;

    // 记录上一次的目标的最后位置.
    public KLastTargetInfo m_lastTargetInfo = new KLastTargetInfo();

	// RPC同步消息.
	KMsgHandler0 m_rpcSyncTargetInfoNull;
	/// <summary>
	/// Both handlers are subscribed on awake and unsubscribed in OnDestroy; the pairs must stay
	/// matched or messages reach a destroyed component.
	/// </summary>
	KMsgHandler1<GameClient.NetworkViewID> m_rpcSyncTargetInfo;


	// Unit 初始化.
	protected override void OnAwake()
	{
		base.OnAwake();

		m_rpcSyncTargetInfoNull = new KMsgHandler0(SyncTargetInfoNull);
		m_rpcSyncTargetInfoNull.SubscribeMsg("SyncTargetInfoNull", gameObject);

		m_rpcSyncTargetInfo = new KMsgHandler1<GameClient.NetworkViewID>(SyncTargetInfo);
		m_rpcSyncTargetInfo.SubscribeMsg("SyncTargetInfo", gameObject);
	}


	// 销毁
	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_rpcSyncTargetInfoNull);
		KMessageManager.UnSubscribeMsg(m_rpcSyncTargetInfo);
	}


	/// <summary>
	/// Unit 组件初始化.
	/// </summary>
	/// <param name="_unit"></param>
	public override void OnInitUnitComponent(KUnit _unit)
	{
		base.OnInitUnitComponent(_unit);

		_unit.m_detectCpt = this;
		// Layer bit 1 plus the enemy faction bits; the raycasts below also add bit 0, so the
		// default layer can block line of sight.
		m_targetLayerMask = (1 | (int)m_unit.m_enemyFaction);

		if (m_unit.m_dbUnit != null)
			m_detectRadius = m_unit.m_dbUnit.m_detectRange;
	}


	/// <summary>
	/// 目标单位初始化.
	/// 当后加入的玩家发现当前单位有目标时, 就会执行这个.
	/// </summary>
	/// <param name="_np"></param>
	public override void NotifyInitUnitComponent(GameClient.NetworkPlayer _np)
	{
		// Sends the current choice so a player who joins late sees the same target; a null target
		// is sent as its own message because there is no view ID to pass.
		if (m_targetInfo.m_targetGO == null)
			m_nv.RPC("SyncTargetInfoNull", GameClient.RPCMode.Others);
		else
			m_nv.RPC("SyncTargetInfo", GameClient.RPCMode.Others, m_targetInfo.m_uc.m_nv.viewID);
	}


	/// <summary>
	/// 侦测范围加成.
	/// </summary>
	/// <param name="_totalBonusDetectRange"></param>
	public virtual void OnBonusDetect(float _totalBonusDetectRange)
	{
	}


	/// <summary>
	/// 效果 : 切换侦测对象类型.
	/// 当改变后, 如果当前目标不是切换后的目标, 重新判断最近的目标.
	/// </summary>
	/// <param name="_eTargetType"></param>
	public void ChangeTargetType(ETargetType _eTargetType)
	{
		m_eTargetType = _eTargetType;

        if (m_targetInfo.m_targetGO == null)
            return;

		// Unit types are bit flags; a target whose type shares no bit with the new filter is
		// dropped and a fresh one is picked.
		if (((int)m_targetInfo.m_uc.m_unit.m_eUnitType & (int)_eTargetType) == 0)
		{
            if (m_unit.m_isAI)
                OnAIDetermineNextPriorityTarget();
            else
                OnUserDetermineNextPriorityTarget();
		}
	}


	/// <summary>
	/// 改变侦测范围, 有改变技能后的武器标准距离使用.
	/// </summary>
	/// <param name="_range"></param>
	public virtual void ChangeDetectRange(float _range)
	{
		m_detectRadius = _range;
	}


	/// <summary>
	/// 侦测组件更新.
	/// </summary>
	protected override void OnUpdate()
	{
		OnDetermineTopPriorityTarget();
	}


	/// <summary>
	/// 设置 Target Actor.
	/// </summary>
	/// <param name="_uc"></param>
	public virtual void SetTargetInfo(KUnitCollider _uc)
	{
		m_targetInfo.m_targetGO = _uc.m_mainGO;
        m_targetInfo.m_uc = _uc;
	}


    /// <summary>
    /// 检测是否能重复看到 Target.
    /// </summary>
    /// <returns></returns>
    protected bool CanSeeTarget()
    {
        // A target that cannot be locked is only seen within the stealth distance, compared
        // squared to avoid a square root; 2500 means 50 units.
        if (!m_targetInfo.m_uc.m_canLock)
        {
            Vector3 detectVec = m_targetInfo.m_uc.GetAimPos() - m_unit.m_selfTrans.position;
            if (detectVec.sqrMagnitude > m_stealthRecognitionDistanceSq)
                return false;
        }

        KUnitCollider uc = m_targetInfo.m_uc;
        Vector3 worldPos = uc.m_collider.bounds.center;
        Vector3 vec = worldPos - m_eyeTrans.position;

        // Vector3.Angle returns 0 to 180 degrees, so the default of 180 accepts every direction
        // and 90 gives a forward half-space.
        float leftDot = Vector3.Angle(vec, m_eyeTrans.forward);
        if (leftDot > m_maxDetectAngle)
            return false;

        Ray ray = new Ray();
        ray.origin = m_eyeTrans.position;
        ray.direction = vec;

        RaycastHit hit = new RaycastHit();
        int layerMask = 1 << 0 | m_targetLayerMask.value;
        // The ray has no length limit; it counts as sight only when the first thing hit belongs to
        // the same unit as the target, so any nearer collider blocks it.
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerMask))
        {
            KUnitCollider go = hit.collider.gameObject.GetComponent<KUnitCollider>();
            if (go == null || go.m_unit != uc.m_unit)
            {
                return false;
            }
            else
            {
                if (!m_targetInfo.m_uc.m_canLock)
                {
                    // 当玩家找到隐身单位的时候, 直接解除隐身.
                    m_targetInfo.m_uc.m_unit.ShutdownStealth();
                }

                return true;
            }
        }
        else
        {
            return false;
        }
    }


	/// <summary>
	/// 判断当前优先目标.
	/// </summary>
	protected void OnDetermineTopPriorityTarget()
	{
		// Squared distances are compared, which keeps the nearest pick without square roots.
		float nearestDist = float.MaxValue;
		KUnitCollider selUnitCollider = null;

		bool hasInvalid = false;

        // 侦测逻辑, 根据侦测距离, 已经是否能看见物体, 选择/取消当前的攻击目标.
        for (int i = 0; i != m_targetDetectInfo.Count; i++)
		{
			KDetectInfo curTargetDetectInfo = m_targetDetectInfo[i];
			KUnitCollider uc = curTargetDetectInfo.m_uc;

			// Entries whose collider was destroyed are skipped now and removed after the loop, so
			// the list is never changed while it is iterated.
			if (uc == null)
			{
				hasInvalid = true;
				continue;
			}
			else if (!uc.m_canLock)
			{
				Vector3 detectVec = uc.GetAimPos() - m_unit.m_selfTrans.position;
				if (detectVec.sqrMagnitude > m_stealthRecognitionDistanceSq)
					continue;
			}

			if (((int)uc.m_unit.m_eUnitType & (int)m_eTargetType) == 0)
				continue;

			Vector3 worldPos = uc.m_collider.bounds.center;
			Vector3 vec = worldPos - m_eyeTrans.position;
			float leftDot = Vector3.Angle(vec, m_eyeTrans.forward);

			if (leftDot <= m_maxDetectAngle)
			{
				Ray ray = new Ray();
				ray.origin = m_eyeTrans.position;
				ray.direction = vec;

				RaycastHit hit = new RaycastHit();
				int layerMask = 1 << 0 | m_targetLayerMask.value;

				if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerMask))
				{
					KUnitCollider go = hit.collider.gameObject.GetComponent<KUnitCollider>();
					if (go == null || go.m_unit != uc.m_unit)
					{
						continue;
					}
					else
					{
						float distSqr = KAuxLib.GetDistSq(m_eyeTrans.position, go.m_collider.bounds.center);
						if (distSqr < nearestDist)
						{
							selUnitCollider = go;
							nearestDist = distSqr;
						}
					}
				}
			}
		}

		// 如果找不到目标, 将目标重置为空.
		if (selUnitCollider == null)
		{
			m_targetInfo.m_targetGO = null;
		}
		else if (m_targetInfo.m_targetGO != null && m_targetInfo.m_uc != null && CanSeeTarget())
		{
			// 当前目标仍可见, 保留当前目标.
			m_lastTargetInfo.m_hasTargetLastPos = true;
			m_lastTargetInfo.m_lastTargetPos = m_targetInfo.m_targetGO.transform.position;
		}
		else // 选择了新的目标
		{
			m_targetInfo.m_targetGO = selUnitCollider.m_mainGO;
			m_unit.m_isNewTarget = true;

			m_targetInfo.m_uc = selUnitCollider;
            m_lastTargetInfo.m_hasTargetLastPos = true;
            m_lastTargetInfo.m_lastTargetPos = m_targetInfo.m_targetGO.transform.position;

            Vector3 dir = m_targetInfo.m_uc.GetAimPos() - m_eyeTrans.position;
            Debug.DrawRay(m_eyeTrans.position, dir, Color.red);
		}

		if (hasInvalid)
			m_targetDetectInfo.RemoveAll(IsDetectInfoInvalid);
	}


    /// <summary>
    /// 用于 AI 侦测当前最优目标.
    /// </summary>
    protected void OnAIDetermineNextPriorityTarget()
    {
        // Counts targets that passed every check this pass; zero means nothing new was found and
        // the selected flags are cleared below.
        int lockCount = 0;
        float nearestDist = float.MaxValue;
        KDetectInfo selDetectInfo = null;

		bool hasInvalid = false;

        for (int i = 0; i != m_targetDetectInfo.Count; i++)
        {
            KDetectInfo curTargetDetectInfo = m_targetDetectInfo[i];
            KUnitCollider uc = curTargetDetectInfo.m_uc;

            if (uc == null)
            {
				hasInvalid = true;
                continue;
            }
            else if (!uc.m_canLock)
            {
                Vector3 detectVec = uc.GetAimPos() - m_unit.m_selfTrans.position;
                if (detectVec.sqrMagnitude > m_stealthRecognitionDistanceSq)
                {
                    curTargetDetectInfo.m_hasSelect = false;
                    continue;
                }
            }

            int targetUnitType = (int)curTargetDetectInfo.m_uc.m_unit.m_eUnitType;
            int eTargetType = (int)m_eTargetType;

            if ((targetUnitType & eTargetType) == 0)
            {
                curTargetDetectInfo.m_hasSelect = false;
                continue;
            }

            Vector3 worldPos = uc.m_collider.bounds.center;
            Vector3 vec = worldPos - m_eyeTrans.position;

            float leftDot = Vector3.Angle(vec, m_eyeTrans.forward);
            if (leftDot > m_maxDetectAngle)
            {
                curTargetDetectInfo.m_hasSelect = false;
                continue;
            }

            // Targets already chosen once are skipped, so repeated calls move on to the next
            // nearest unit instead of picking the same one again.
            if (curTargetDetectInfo.m_hasSelect)
                continue;

            Ray ray = new Ray();
            ray.origin = m_eyeTrans.position;
            ray.direction = vec;

            RaycastHit hit = new RaycastHit();
            int layerMask = 1 << 0 | m_targetLayerMask.value;

            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerMask))
            {
                KUnitCollider go = hit.collider.gameObject.GetComponent<KUnitCollider>();
                if (go == null || go.m_unit != uc.m_unit)
                {
                    curTargetDetectInfo.m_hasSelect = false;
                }
                else
                {
					if (!uc.m_canLock)
					{
						// 当平民单位找到隐身单位的时候, 直接解除隐身.
						uc.m_unit.ShutdownStealth();
					}

                    lockCount++;
                    float distSqr = KAuxLib.GetDistSq(m_eyeTrans.position, go.m_collider.bounds.center);
                    if (distSqr < nearestDist)
                    {
                        selDetectInfo = curTargetDetectInfo;
                        nearestDist = distSqr;
                    }
                }
            }
            else
            {
                curTargetDetectInfo.m_hasSelect = false;
            }
        }

        // 如果找不到目标, 将目标重置为空.
        if (selDetectInfo == null)
        {
			// The null message is only sent when a target was held, so other players are not sent
			// repeated clears.
			if (m_targetInfo.m_targetGO != null)
                m_nv.RPC("SyncTargetInfoNull", GameClient.RPCMode.Others);

            m_targetInfo.m_targetGO = null;
            m_unit.DisableLaserSights();
		}
        else // 选择了新的目标
        {
            // Others are told before the local state changes; they resolve the view ID into the
            // same collider themselves.
            m_nv.RPC("SyncTargetInfo", GameClient.RPCMode.Others, selDetectInfo.m_uc.m_nv.viewID);

            m_targetInfo.m_targetGO = selDetectInfo.m_uc.m_mainGO;
            m_targetInfo.m_uc = selDetectInfo.m_uc;

            m_unit.m_isNewTarget = true;
            selDetectInfo.m_hasSelect = true;

            m_unit.EnableLaserSights();
        }

		if (hasInvalid)
			m_targetDetectInfo.RemoveAll(IsDetectInfoInvalid);

        // 如果锁定数为 0. 就重置这个值.
        if (lockCount == 0)
        {
            // Once every visible target has been chosen in turn, clearing the flags lets the cycle
            // start again from the nearest.
            for (int i = 0; i != m_targetDetectInfo.Count; i++)
            {
                m_targetDetectInfo[i].m_hasSelect = false;
            }
        }
    }


    /// <summary>
    /// 用于 User 侦测当前最优目标.
    /// </summary>
    protected void OnUserDetermineNextPriorityTarget()
    {
        int lockCount = 0;
        float nearestDist = float.MaxValue;
        KDetectInfo selDetectInfo = null;

		bool hasInvalid = false;

        for (int i = 0; i != m_targetDetectInfo.Count; i++)
        {
            KDetectInfo curTargetDetectInfo = m_targetDetectInfo[i];
            KUnitCollider uc = curTargetDetectInfo.m_uc;

            if (uc == null)
            {
				hasInvalid = true;
                continue;
            }
            else if (!uc.m_canLock)
            {
                Vector3 detectVec = uc.GetAimPos() - m_unit.m_selfTrans.position;
                if (detectVec.sqrMagnitude > m_stealthRecognitionDistanceSq)
                {
                    curTargetDetectInfo.m_hasSelect = false;
                    continue;
                }
            }

            int targetUnitType = (int)curTargetDetectInfo.m_uc.m_unit.m_eUnitType;
            int eTargetType = (int)m_eTargetType;

            if ((targetUnitType & eTargetType) == 0)
            {
                ResetTargetDetectInfo(curTargetDetectInfo);
                continue;
            }

            Vector3 worldPos = uc.m_collider.bounds.center;
            Vector3 vec = worldPos - m_eyeTrans.position;

            float leftDot = Vector3.Angle(vec, m_eyeTrans.forward);
            if (leftDot > m_maxDetectAngle)
            {
                ResetTargetDetectInfo(curTargetDetectInfo);
                continue;
            }

            Ray ray = new Ray();
            ray.origin = m_eyeTrans.position;
            ray.direction = vec;

            RaycastHit hit = new RaycastHit();
            int layerMask = 1 << 0 | m_targetLayerMask.value;

            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerMask))
            {
                KUnitCollider go = hit.collider.gameObject.GetComponent<KUnitCollider>();
                if (go == null || go.m_unit != uc.m_unit)
                {
                    // Only the user path updates head markers, so the local player sees which
                    // units can be locked.
                    curTargetDetectInfo.m_uc.m_unit.m_uiHeadInfo.SetLockState(KGuiHeadInfo.EState.eCanNotBeLocked);
                    curTargetDetectInfo.m_hasSelect = false;
                }
                else
                {
					if (!uc.m_canLock)
					{
						// 当玩家找到隐身单位的时候, 直接解除隐身.
						uc.m_unit.ShutdownStealth();
					}

                    curTargetDetectInfo.m_uc.m_unit.m_uiHeadInfo.SetLockState(KGuiHeadInfo.EState.eCanLock);
                    // Already chosen targets still get their marker refreshed above before being
                    // skipped.
                    if (curTargetDetectInfo.m_hasSelect)
                        continue;

                    lockCount++;
                    float distSqr = KAuxLib.GetDistSq(m_eyeTrans.position, go.m_collider.bounds.center);
                    if (distSqr < nearestDist)
                    {
                        selDetectInfo = curTargetDetectInfo;
                        nearestDist = distSqr;
                    }
                }
            }
            else
            {
                ResetTargetDetectInfo(curTargetDetectInfo);
            }
        }

        // 如果找不到目标, 将目标重置为空.
        if (selDetectInfo == null)
        {
            if (m_targetInfo.m_targetGO != null)
            {
                m_nv.RPC("SyncTargetInfoNull", GameClient.RPCMode.Others);
                KGameManager.Get().m_combatState.m_guiCombatUser.m_guiEnemyUnitParam.gameObject.SetActive(false);
                
                // 修正在备战状态下, 取消锁定的提示不工作.
                if (m_targetInfo.m_uc.m_unit.m_eUnitState == KUnit.EUnitState.eAlive)
                    m_unit.m_uiHeadInfo.HintLostTarget();
            }

            m_unit.DisableLaserSights();
            m_targetInfo.m_targetGO = null;
        }
        else // 选择了新的目标
        {
            m_nv.RPC("SyncTargetInfo", GameClient.RPCMode.Others, selDetectInfo.m_uc.m_nv.viewID);

            m_targetInfo.m_targetGO = selDetectInfo.m_uc.m_mainGO;

            m_unit.m_isNewTarget = true;
            m_targetInfo.m_uc = selDetectInfo.m_uc;
            m_targetInfo.m_uc.m_unit.m_uiHeadInfo.SetLockState(KGuiHeadInfo.EState.eIsLocked);
            selDetectInfo.m_hasSelect = true;

            m_unit.EnableLaserSights();
            m_unit.m_uiHeadInfo.HintLockTarget(selDetectInfo.m_uc.m_unit);

            KGameManager.Get().m_combatState.m_guiCombatUser.m_guiEnemyUnitParam.gameObject.SetActive(true);
            KGameManager.Get().m_combatState.m_guiCombatUser.m_guiEnemyUnitParam.UpdateUnitParam(selDetectInfo.m_uc.m_unit);
        }

		if (hasInvalid)
			m_targetDetectInfo.RemoveAll(IsDetectInfoInvalid);

        // 如果锁定数为 0, 就重置这个值.
        if (lockCount == 0)
        {
            for (int i = 0; i != m_targetDetectInfo.Count; i++)
            {
                m_targetDetectInfo[i].m_hasSelect = false;
            }
        }
    }


    /// <summary>
    /// 更新锁直的标识.
    /// </summary>
    protected void OnUserUpdateLockFlag()
	{
		for (int i = 0; i != m_targetDetectInfo.Count; i++)
		{
			KDetectInfo targetDetectInfo = m_targetDetectInfo[i];
			// The current target is skipped so its locked marker is not overwritten with the
			// lockable one.
			if (targetDetectInfo.m_uc == m_targetInfo.m_uc)
				continue;

			KUnitCollider uc = targetDetectInfo.m_uc;
			if (uc == null)
				continue;

			if (!uc.m_canLock)
			{
				Vector3 detectVec = uc.GetAimPos() - m_unit.m_selfTrans.position;
				if (detectVec.sqrMagnitude > m_stealthRecognitionDistanceSq)
				{
					targetDetectInfo.m_hasSelect = false;
					continue;
				}
			}

			int targetUnitType = (int)targetDetectInfo.m_uc.m_unit.m_eUnitType;
			int eTargetType = (int)m_eTargetType;

			if ((targetUnitType & eTargetType) == 0)
			{
				ResetTargetDetectInfo(targetDetectInfo);
				continue;
			}

			Vector3 worldPos = uc.m_collider.bounds.center;
			Vector3 vec = worldPos - m_eyeTrans.position;

			float leftDot = Vector3.Angle(vec, m_eyeTrans.forward);
			if (leftDot > m_maxDetectAngle)
			{
				ResetTargetDetectInfo(targetDetectInfo);
				continue;
			}

			Ray ray = new Ray();
			ray.origin = m_eyeTrans.position;
			ray.direction = vec;

			RaycastHit hit = new RaycastHit();
			int layerMask = 1 << 0 | m_targetLayerMask.value;

			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerMask))
			{
				KUnitCollider go = hit.collider.gameObject.GetComponent<KUnitCollider>();

				if (go == null || go.m_unit != uc.m_unit)
				{
					ResetTargetDetectInfo(targetDetectInfo);
				}
				else
				{
					targetDetectInfo.m_uc.m_unit.m_uiHeadInfo.SetLockState(KGuiHeadInfo.EState.eCanLock);
					if (!uc.m_canLock)
					{
						// 当玩家找到隐身单位的时候, 直接解除隐身.
						uc.m_unit.ShutdownStealth();
					}
				}
			}
			else
			{
				ResetTargetDetectInfo(targetDetectInfo);
			}
		}
	}


    /// <summary>
    /// 当玩家手动选择锁定对象.
    /// </summary>
    /// <param name="_unit"></param>
    public void OnUserSelectTarget(KUnit _unit)
    {
        for (int i = 0; i != m_targetDetectInfo.Count; i++)
        {
            KDetectInfo targetDetectInfo = m_targetDetectInfo[i];

            if (targetDetectInfo.m_uc.m_unit != _unit)
                continue;

            // A manual pick is refused for units whose marker says they cannot be locked, so the
            // player cannot select what detection rejected.
            if (targetDetectInfo.m_uc.m_unit.m_uiHeadInfo.m_eLockState == KGuiHeadInfo.EState.eCanNotBeLocked)
                continue;

            // 记录好旧的目标为可锁定.
            if (m_targetInfo.m_targetGO != null)
                m_targetInfo.m_uc.m_unit.m_uiHeadInfo.SetLockState(KGuiHeadInfo.EState.eCanLock);

            m_nv.RPC("SyncTargetInfo", GameClient.RPCMode.Others, targetDetectInfo.m_uc.m_nv.viewID);

            m_targetInfo.m_targetGO = targetDetectInfo.m_uc.m_mainGO;
            m_unit.m_isNewTarget = true;

            m_targetInfo.m_uc = targetDetectInfo.m_uc;
            m_targetInfo.m_uc.m_unit.m_uiHeadInfo.SetLockState(KGuiHeadInfo.EState.eIsLocked);
            targetDetectInfo.m_hasSelect = true;

            m_unit.EnableLaserSights();
            m_unit.m_uiHeadInfo.HintLockTarget(targetDetectInfo.m_uc.m_unit);

            KGameManager.Get().m_combatState.m_guiCombatUser.m_guiEnemyUnitParam.gameObject.SetActive(true);
            KGameManager.Get().m_combatState.m_guiCombatUser.m_guiEnemyUnitParam.UpdateUnitParam(targetDetectInfo.m_uc.m_unit);

            break;
        }
    }


    [RPC]
	void SyncTargetInfoNull()
	{
		m_targetInfo.m_targetGO = null;
		m_unit.DisableLaserSights();
	}


	[RPC]
	void SyncTargetInfo(GameClient.NetworkViewID _nvi)
	{
		// The view ID may no longer resolve on this client; the call is then ignored and the
		// previous target stays.
		KUnitCollider uc = KUnitCollider.CovertFromNetworkViewID(_nvi);
		if (uc == null)
			return;

		m_targetInfo.m_uc = uc;
		m_targetInfo.m_targetGO = uc.m_mainGO;

		m_lastTargetInfo.m_hasTargetLastPos = true;
		m_lastTargetInfo.m_lastTargetPos = m_targetInfo.m_targetGO.transform.position;

		m_unit.EnableLaserSights();
	}


	/// <summary>
	/// 添加侦测到的目标碰撞体.
	/// </summary>
	/// <param name="_collider"></param>
	protected void AddTargetCollider(KUnitCollider _collider)
	{
		// 创建侦测信息.
		KDetectInfo detectInfo = new KDetectInfo();
		detectInfo.m_uc = _collider;
		m_targetDetectInfo.Add(detectInfo);
	}


	/// <summary>
	/// 移除侦测到的目光碰撞体.
	/// </summary>
	/// <param name="_collider"></param>
	protected void RemoveTargetCollider(KUnitCollider _collider)
	{
		// Matched by unit, not by collider, because one unit can own several colliders.
		if (m_targetInfo.m_uc != null && m_targetInfo.m_uc.m_unit == _collider.m_unit)
		{
			m_targetInfo.m_targetGO = null;
			m_targetInfo.m_uc = null;

			// 解决某些时候, 目标移走了, 但 GUI 却没有跟随关闭的 BUG.
			if (m_unit.m_pi == KGameManager.Get().m_combatState.m_localPI)
			{
				KGameManager.Get().m_combatState.m_guiCombatUser.m_guiEnemyUnitParam.gameObject.SetActive(false);
			}
		}

		KDetectInfo targetDetectInfo = null;

		// 移除移走的侦测目标.
		for (int i = 0; i != m_targetDetectInfo.Count; i++)
		{
			KDetectInfo curTargetDetectInfo = m_targetDetectInfo[i];
			if (curTargetDetectInfo.m_uc == _collider)
			{
				targetDetectInfo = curTargetDetectInfo;
				break;
			}
		}

		// If the collider was never added, this removes null and changes nothing.
		m_targetDetectInfo.Remove(targetDetectInfo);
	}


	/// <summary>
	/// 将 NetworkViewID 转换为侦测组件
	/// 对应物体本身必须带有侦测组件, 否则返回 null.
	/// </summary>
	/// <param name="_nvi"></param>
	/// <returns></returns>
	public static KDetectCpt CovertFromNetworkViewID(GameClient.NetworkViewID _nvi)
	{
		GameClient.NetworkView nv = GameClient.NetworkView.Find(_nvi);
		if (nv == null)
			return null;

		KDetectCpt dc = nv.GetComponent<KDetectCpt>();
		return dc;
	}



    /// <summary>
    /// 检测当前的目标是否存在.
    /// </summary>
    /// <param name="_di"></param>
    /// <returns></returns>
    public static bool IsDetectInfoInvalid(KDetectInfo _di)
    {
        if (_di.m_uc == null)
            return true;

        return false;
    }


    /// <summary>
    /// 侦测器消亡.
    /// </summary>
    public override void OnDeactive()
    {
        base.OnDeactive();

        for (int i = 0; i != m_targetDetectInfo.Count; i++)
        {
            if (m_targetDetectInfo[i].m_uc == null)
                continue;

            // Only the local player's detector changes head markers, since they belong to that
            // player's screen.
            if (m_unit.m_pi == KGameManager.Get().m_combatState.m_localPI)
                m_targetDetectInfo[i].m_uc.m_unit.m_uiHeadInfo.SetLockState(KGuiHeadInfo.EState.eCanNotBeLocked);
        }
    }


    /// <summary>
    /// 重置侦测信息.
    /// </summary>
    /// <param name="_di"></param>
    void ResetTargetDetectInfo(KDetectInfo _di)
    {
        _di.m_uc.m_unit.m_uiHeadInfo.SetLockState(KGuiHeadInfo.EState.eCanNotBeLocked);
        _di.m_hasSelect = false;
    }


    /// <summary>
    /// 设置瞄准列表的锁直效果.
    /// </summary>
    /// <param name="_canLock"></param>
    public void SetAimColliderLockFlag(bool _canLock)
    {
        for (int i = 0; i != m_aimColliderList.Count; i++)
        {
            m_aimColliderList[i].m_canLock = _canLock;
        }
    }
}
