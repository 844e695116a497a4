using UnityEngine;
using GameClient;

public abstract class KNavigationCpt : KUnitComponent
{
	public float	m_speedupRatio = 2.0f;
    protected Transform		m_navTrans;
	/// <summary>
	/// Delay before a new destination is broadcast to other players.
	/// </summary>
	public	KTimer		m_delaySyncPosTimer	=	new KTimer( 0.1f );
	
	public	bool		m_needSyncPos		=	false;

    /// <summary>
    /// Registers this component as the unit's navigator and moves the unit's transform directly.
    /// </summary>
    public override void OnInitUnitComponent(KUnit _unit)
    {
        base.OnInitUnitComponent(_unit);
        _unit.m_navCpt = this;

        m_navTrans = _unit.m_selfTrans;
    }

    public abstract bool SetDestination(Vector3 _destPos);

    public abstract void Stop();

    public abstract bool IsStop();
	
	public virtual void BeginSpeedUp(){}
	
	public virtual void EndSpeedUp(){}

    public virtual void OnBonusManeuverability(float _rate)
    { }
}
