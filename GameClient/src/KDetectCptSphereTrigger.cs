using UnityEngine;


public class KDetectCptSphereTrigger : KDetectCpt
{
    SphereCollider m_sphereCollider;


    /// <summary>
    /// Unit 组件初始化.
    /// </summary>
    public override void OnInitUnitComponent(KUnit _unit)
    {
        base.OnInitUnitComponent(_unit);

        m_sphereCollider = GetComponent<SphereCollider>();
        // The trigger sphere is the outer filter: units enter the candidate list only inside this
        // radius, and cone and ray checks run after.
        m_sphereCollider.radius = m_detectRadius;

        // Only the owner runs detection; other clients get the target through the sync messages.
        if (!m_nv.isMine)
        {
            m_sphereCollider.enabled = false;
            this.enabled = false;
        }
    }


	/// <summary>
	/// 侦测范围加成.
	/// </summary>
	/// <param name="_totalBonusDetectRange"></param>
	public override void OnBonusDetect(float _totalBonusDetectRange)
	{
		base.OnBonusDetect(_totalBonusDetectRange);

		// The bonus is a percentage of the current radius and stacks on each call: radius 100 with
		// a bonus of 20 becomes 120.
		m_detectRadius *= (1.0f + _totalBonusDetectRange * 0.01f);
		// Stealthed units are recognised within a quarter of the radius: 120 gives 30, stored
		// squared as 900.
		float distance = m_detectRadius * 0.25f;

		m_stealthRecognitionDistanceSq = distance * distance;
		m_sphereCollider.radius = m_detectRadius;
	}


    /// <summary>
    /// 侦测器被废除时, 关闭球体碰撞.
    /// </summary>
    public override void OnDeactive()
    {
        base.OnDeactive();
        m_sphereCollider.enabled = false;
    }


    /// <summary>
    /// 改变侦测组件的侦测范围.
    /// </summary>
    /// <param name="_range"></param>
    public override void ChangeDetectRange(float _range)
    {
        base.ChangeDetectRange(_range);
        m_sphereCollider.radius = _range;
    }


    // 目标进入碰撞体.
    protected virtual void OnTriggerEnter(Collider _otherCollider)
    {
        if (m_targetLayerMask == 0)
            return;

        KUnitCollider uc = _otherCollider.GetComponent<KUnitCollider>();
        // A disabled collider is ignored on entry, yet exit does not check this, so removal still
        // happens.
        if (uc == null || !uc.m_collider.enabled || !uc.m_canAim)
            return;

        int targetLayerMask = 1 << uc.m_mainGO.layer;

        if ((m_targetLayerMask.value & targetLayerMask) != 0)
        {
            AddTargetCollider(uc);
        }
    }


    // 目标离开碰撞体.
    protected virtual void OnTriggerExit(Collider _otherCollider)
    {
        if (m_targetLayerMask == 0)
            return;

        KUnitCollider uc = _otherCollider.GetComponent<KUnitCollider>();
        if (uc == null || !uc.m_canAim)
            return;

        int targetLayerMask = 1 << uc.m_mainGO.layer;

        if ((m_targetLayerMask.value & targetLayerMask) != 0)
        {
            RemoveTargetCollider(uc);
        }
    }
}
