using UnityEngine;

/// <summary>
/// The target a unit's detection has locked (KDetectCpt.m_targetInfo, shared with its weapons and
/// turrets): the target's main object and its collider; m_targetGO is null when there is none.
/// </summary>
public class KTargetInfo
{
    public GameObject m_targetGO;
    public KUnitCollider m_uc;
}

/// <summary>
/// One unit collider in detection range, and whether it has been picked as a target.
/// </summary>
public class KDetectInfo
{
    public KUnitCollider m_uc;
    public bool m_hasSelect;
}

/// <summary>
/// Where the last target was seen, so that a unit can go after it once it is lost.
/// </summary>
public class KLastTargetInfo
{
    public bool m_hasTargetLastPos;
    public Vector3 m_lastTargetPos;
}
