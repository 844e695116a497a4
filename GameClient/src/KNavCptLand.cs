/*
 * Moves a land unit with a NavMeshAgent and copies its movement commands to other peers through
 * RPCs. OnAwake subscribes the three Sync handlers as messages, and OnDestroy unsubscribes them.
 * OnInitUnitComponent sets up the agent's speed, acceleration and turn rate. SetDestination flags
 * a pending sync that OnUpdate sends after a delay, while Stop sends its RPC at once. Receiving
 * peers apply the same agent calls in the Sync handlers. Speed-up, the maneuverability bonus and
 * vehicle simulation all write agent speed from m_velSpd, and vehicle simulation rewrites it every
 * frame.
 */
using UnityEngine;
using GameClient;
using ProtoBuf;

public class KNavCptLand : KNavigationCpt
{
	public	float			m_velSpd = 6.0f;
	public	float			m_accSpd = 8.0f;
	public  float           m_rotSpd = 360.0f;

	[HideInInspector]
	public	Transform		m_selfTrans;

    [HideInInspector]
	public	NavMeshAgent	m_navAgent;
	
	public	ParticleSystem	m_evadeEffect;
	
	public	bool			m_simulateVehicle=	false;
	
	KMsgHandler3<Vector3, Quaternion, Vector3>	m_rpcSyncInitNavCptLand;
	KMsgHandler1<Vector3>						m_rpcSyncSetDestination;
	KMsgHandler0								m_rpcSyncStop;
	
	protected override void OnAwake()
    {
        base.OnAwake();
		
		m_selfTrans	=	transform;
		
		m_rpcSyncInitNavCptLand = new KMsgHandler3<Vector3, Quaternion, Vector3>( SyncInitNavCptLand );
		m_rpcSyncInitNavCptLand.SubscribeMsg( "SyncInitNavCptLand", gameObject);
		
		m_rpcSyncSetDestination	= new KMsgHandler1<Vector3>( SyncSetDestination );
		m_rpcSyncSetDestination.SubscribeMsg( "SyncSetDestination", gameObject );
		
		m_rpcSyncStop	=	new KMsgHandler0( SyncStop );
		m_rpcSyncStop.SubscribeMsg( "SyncStop", gameObject );
		
    }
    void OnDestroy()
    {
		KMessageManager.UnSubscribeMsg( m_rpcSyncInitNavCptLand );

		KMessageManager.UnSubscribeMsg( m_rpcSyncSetDestination );

		KMessageManager.UnSubscribeMsg( m_rpcSyncStop );
    }

    public override void OnInitUnitComponent(KUnit _unit)
    {
        base.OnInitUnitComponent( _unit );
		
        // The unit is expected to carry a NavMeshAgent, and the inspector values are copied onto
        // it here.
        m_navAgent = m_unit.GetComponent<NavMeshAgent>();
		
		m_navAgent.speed = m_velSpd;
		m_navAgent.acceleration = m_accSpd;
        m_navAgent.angularSpeed = m_rotSpd;

        // Read after the agent speed has been set, then applied to the agent straight away.
        if(m_unit.m_dbUnit != null)
            m_velSpd = m_unit.m_dbUnit.m_speed;
        m_navAgent.speed = m_velSpd;
		
    }
	public override void NotifyInitUnitComponent( GameClient.NetworkPlayer _np)
	{
		// Gives a newly joined peer this unit's current pose and destination so its copy starts in
		// the same state.
		m_nv.RPC( "SyncInitNavCptLand", _np, m_unit.m_selfTrans.position, m_unit.m_selfTrans.rotation, m_navAgent.destination );
	}
	
	[RPC]
	void SyncInitNavCptLand( Vector3 _pos, Quaternion _rot, Vector3 _destPos )
	{
		// The agent is disabled while teleporting so it does not snap the unit back onto its old
		// navmesh position.
		m_navAgent.enabled				=	false;
		m_unit.m_selfTrans.position		=	_pos;
		m_unit.m_selfTrans.rotation		=	_rot;
		m_navAgent.enabled				=	true;

		m_navAgent.destination	=	_destPos;
	}
	
	public override void OnBonusManeuverability(float _rate)
    {
        //  加大最大速度
        m_velSpd *= (1.0f + _rate * 0.01f);

        m_navAgent.speed = m_velSpd;
    }

	public override void OnDeactive()
	{
		base.OnDeactive();
		
		m_navAgent.enabled = false;
	}

    protected override void OnUpdate()
    {
		if ( m_needSyncPos )
		{
			// Destination changes made before the timer fires are sent as one RPC carrying only
			// the latest destination.
			if( m_delaySyncPosTimer.Update())
			{
				m_nv.RPC( "SyncSetDestination", RPCMode.Others, m_navAgent.destination );
				m_needSyncPos	=	false;
			}
			
		}
        //  模拟车辆
        if(m_simulateVehicle)
        {
            // steeringTarget is the next corner on the path, so the angle measures how far the
            // unit must still turn to face it.
            Vector3 seg = m_navAgent.steeringTarget - m_unit.m_selfTrans.position;

            float angle = Vector3.Angle(m_unit.m_selfTrans.forward, seg);

            //  控制角追加减速
            if (angle > 45.0f)
            {
                // Turns sharper than 45 degrees crawl at speed 1 until the heading lines up, which
                // keeps the vehicle from cutting tight corners at full speed.
                m_navAgent.speed = 1.0f;
            }
            else
            {
                m_navAgent.speed = m_velSpd;
            }
        }
    }
    public override bool SetDestination(Vector3 _destPos)
    {
		// A disabled agent, for example after deactivation, refuses destinations and returns
		// false.
		if( !m_navAgent.enabled )
		{
			return false;	
		}		
		
		m_navAgent.destination = _destPos;
		// Resume is called because a Stop call leaves the agent halted even after it gets a new
		// destination.
		m_navAgent.Resume();
		
		// The sync is left to OnUpdate instead of being sent from here.
		m_needSyncPos  = true;

        return true;
    }
	
	[RPC]
	void SyncSetDestination( Vector3 _destPos )
	{
		m_navAgent.destination = _destPos;
		m_navAgent.Resume();
	}
	
    public override void Stop()
    {
		if( !m_navAgent.enabled )
		{
			return;
		}
		
        m_navAgent.Stop();
		
		// Unlike destinations, a stop is sent to other peers right away.
		m_nv.RPC( "SyncStop", RPCMode.Others );
    }
	
	[RPC]
	void SyncStop()
	{
		m_navAgent.Stop();
	}
	
	public override void BeginSpeedUp()
	{
		// With the default values and a ratio of 2, speed becomes 12 and acceleration 16.
		// EndSpeedUp restores both.
		m_navAgent.speed = m_velSpd * m_speedupRatio;
		
		m_navAgent.acceleration = m_accSpd * m_speedupRatio;
		if( m_evadeEffect != null )
		{
			m_evadeEffect.enableEmission = true;
		}
	}
	
	public override void EndSpeedUp()
	{
		m_navAgent.speed = m_velSpd;
		
		m_navAgent.acceleration = m_accSpd;
		if( m_evadeEffect != null )
		{
			m_evadeEffect.enableEmission = false;
		}
	}
	
    public override bool IsStop()
    {
		if( !m_navAgent.enabled )
		{
			return true;
		}
		
        // While a path is still being computed, remainingDistance is not valid, so the unit counts
        // as moving.
        if ( !m_navAgent.pathPending )
        {
            // With a stoppingDistance of 0.5, a remaining distance of 0.4 counts as stopped.
            if ( m_navAgent.remainingDistance <= m_navAgent.stoppingDistance )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
		
        return false;
    }
}
