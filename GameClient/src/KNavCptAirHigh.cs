using System;
using UnityEngine;
using ProtoBuf;
using GameClient;

public class KNavCptAirHigh : KNavigationCpt
{
    /// <summary>
    /// Bit flags combined into one int per frame; each value is a distinct power of two so states
    /// can be OR-ed and cleared independently.
    /// </summary>
    private struct EMoveState
    {
        public static int eStop = 1;
        public static int eHover = 2;
        public static int eMoveForward = 4;
        public static int eMoveReverse = 8;
        public static int eMoveRight = 16;
        public static int eMoveLeft = 32;
        public static int eMoveUp = 64;
        public static int eMoveDown = 128;
        public static int eTurnUpCW = 256;
        public static int eTurnUpCCW = 512;
        public static int eTurnRightCW = 1024;
        public static int eTurnRightCCW = 2048;
        public static int eTurnForwardCW = 4096;
        public static int eTurnForwardCCW = 8192;
    }

	protected Vector3 m_destPos = Vector3.zero;

    public float m_xzVelSpd = 100.0f;
	public float m_yVelSpd = 2.0f;
	public float m_rotSpd = 25.0f;
    public	float	m_maxPitch		=	15;
    [HideInInspector]
	public  float   m_curPitch;
	public	float	m_maxRoll		=	30;
	public  float	m_minRoll		=	-30;
	public	float	m_rollSpd		=	20;
    [HideInInspector]
	public	float	m_curRoll;

	public	float	m_minOffsetHeight	=	15;
	public	float	m_maxOffsetHeight	=	25;
	KTimer			m_heightUpdateTimer	=	new KTimer( 3.0f );
    float			m_curMinOffsetHeight;
    float			m_curMaxOffsetHeight;
	
	int				m_iMoveState		=	EMoveState.eHover;
	
	public	bool	m_isJet	= false;
	
	/// <summary>
	/// Message name "SyncInitNavCptLand" is shared with the land component, so this handler takes
	/// the extra roll argument that only this class sends.
	/// </summary>
	KMsgHandler4<Vector3, Quaternion, Vector3, float>	m_rpcSyncInitNavCptLand;
	KMsgHandler1<Vector3>								m_rpcSyncSetDestination;
	
	public	bool	_isUp;
	public	bool	_isDown;
	
	protected override void OnAwake()
    {
        base.OnAwake();
		
		m_rpcSyncInitNavCptLand = new KMsgHandler4<Vector3, Quaternion, Vector3, float>( SyncInitNavCptLand );
		m_rpcSyncInitNavCptLand.SubscribeMsg( "SyncInitNavCptLand", gameObject );
		
		m_rpcSyncSetDestination	= new KMsgHandler1<Vector3>( SyncSetDestination );
		m_rpcSyncSetDestination.SubscribeMsg( "SyncSetDestination", gameObject );
		
    }
    void OnDestroy()
    {
		KMessageManager.UnSubscribeMsg( m_rpcSyncInitNavCptLand );
		KMessageManager.UnSubscribeMsg( m_rpcSyncSetDestination );
    }
	
	public	Vector3		_heights	=	Vector3.zero;
	
	public	Vector3	m_lastPos;
	
	public	float	m_angle;
	
	public override void OnInitUnitComponent(KUnit _unit)
	{
		base.OnInitUnitComponent( _unit );
		
		// Starts the unit pitched by m_maxPitch about its own right axis; m_curPitch is set to
		// match below.
		m_navTrans.RotateAround( m_navTrans.position, m_navTrans.right, m_maxPitch );
		Vector3	segout	=	Vector3.zero;
		
		m_navTrans.position += segout;
		
		m_curPitch			=	m_maxPitch;
		m_destPos			=	m_navTrans.position;
		
		m_lastPos			=	m_navTrans.position;
        if(m_unit.m_dbUnit != null)
        {
            if (m_isJet)
            {
                m_xzVelSpd = m_unit.m_dbUnit.m_speed;
            }
            else
            {
                // Cosine of (90 - pitch) degrees equals sine of pitch, e.g. pitch 15 gives about
                // 0.259, so speed 10 becomes about 38.6; the same factor is multiplied back in
                // during movement so ground speed equals the table speed.
                float denan = Mathf.Cos((float)(Mathf.PI / 180.0f) * (float)(90 - m_maxPitch));
                m_xzVelSpd = m_unit.m_dbUnit.m_speed / denan;
            }
        }
	}
	public override void NotifyInitUnitComponent( GameClient.NetworkPlayer _np)
	{
		// Sends current pose, destination and roll so a newly joined player starts from the same
		// banking state.
		m_nv.RPC( "SyncInitNavCptLand", _np, m_unit.m_selfTrans.position, m_unit.m_selfTrans.rotation, m_destPos, m_curRoll );	
	}
	
	[RPC]
	void SyncInitNavCptLand( Vector3 _pos, Quaternion _rot, Vector3 _destPos, float _curRoll )
	{
		m_unit.m_selfTrans.position	=	_pos;
		m_unit.m_selfTrans.rotation	=	_rot;
		m_destPos					=	_destPos;
		m_curRoll					=	_curRoll;
	}
	
	public override void OnBonusManeuverability(float _rate)
    {
		//  加速速度上限

        m_xzVelSpd *= (1.0f + _rate * 0.01f);

        m_rotSpd *= (1.0f + _rate * 0.01f);
    }
	public override bool SetDestination(Vector3 _destPos)
	{
		m_destPos 		= _destPos;
		// Destination is broadcast later from OnUpdate after the shared delay timer, not
		// immediately.
		m_needSyncPos 	= true;
		return true;
	}

	[RPC]
	void SyncSetDestination(Vector3 _destPos)
	{
		m_destPos = _destPos;
	}

	public override void Stop()
	{}

    /// <summary>
    /// Always reports stopped, so callers never wait for this unit to arrive.
    /// </summary>
    public override bool IsStop()
    {
        //  飞行单位一直处于飞行状态
        return true;
    }

    protected override void OnUpdate()
	{
		if ( m_needSyncPos )
		{
			if( m_delaySyncPosTimer.Update())
			{
				m_nv.RPC( "SyncSetDestination", RPCMode.Others, m_destPos );
				m_needSyncPos	=	false;
			}
			
		}
		
		// Forward and roll-right flags are always set first; the branches below add yaw and roll
		// direction on top.
		int	iMoveState	=	EMoveState.eMoveForward | EMoveState.eTurnRightCW;
		
		m_iMoveState	=	iMoveState;

		Vector3	seg		=	m_destPos - m_navTrans.position;
		
		// Squared horizontal distance; 10000 corresponds to 100 units. Both branches currently
		// apply the same rules.
		float	dis		=	seg.x * seg.x + seg.z * seg.z; 
		
		Vector3	nfv		=	KAuxLib.GetHorizontal( m_navTrans.forward, Vector3.up );
		
		Vector3	ntd		=	KAuxLib.GetHorizontal( seg, Vector3.up );
		
		Vector3	axis	=	Vector3.Cross( nfv, ntd );
		
		float	ang		=	Vector3.Angle( nfv, ntd );
		
		m_angle			=	ang;
			
		if( dis >= 10000 )
		{		
			// Within 5 degrees of the target heading the unit stops yawing and only rolls back
			// toward level.
			if( ang > 5.0f )
			{
				// Positive cross-product y means the target lies clockwise seen from above, so yaw
				// that way and bank into the turn.
				if( axis.y > 0 )
				{
					m_iMoveState	|=	EMoveState.eTurnUpCW;
					m_iMoveState	&=	~EMoveState.eTurnUpCCW;
					
					m_iMoveState	|=	EMoveState.eTurnForwardCCW;
					m_iMoveState	&=	~EMoveState.eTurnForwardCW;
				}
				else
				{
					m_iMoveState	|=	EMoveState.eTurnUpCCW;
					m_iMoveState	&=	~EMoveState.eTurnUpCW;
					
					m_iMoveState	|=	EMoveState.eTurnForwardCW;
					m_iMoveState	&=	~EMoveState.eTurnForwardCCW;
				}
			}
			else if( m_curRoll != 0.0f )
			{
				if( m_curRoll < 0 )
				{
					m_iMoveState	|=	EMoveState.eTurnForwardCW;
					m_iMoveState	&=	~EMoveState.eTurnForwardCCW;
				}
				if( m_curRoll > 0 )
				{
					m_iMoveState	|=	EMoveState.eTurnForwardCCW;
					m_iMoveState	&=	~EMoveState.eTurnForwardCW;
				}
			}
		}
		else
		{
			if( ang > 5.0f )
			{
				if( axis.y > 0 )
				{
					m_iMoveState	|=	EMoveState.eTurnUpCW;
					m_iMoveState	&=	~EMoveState.eTurnUpCCW;
					
					m_iMoveState	|=	EMoveState.eTurnForwardCCW;
					m_iMoveState	&=	~EMoveState.eTurnForwardCW;
				}
				else
				{
					m_iMoveState	|=	EMoveState.eTurnUpCCW;
					m_iMoveState	&=	~EMoveState.eTurnUpCW;
					
					m_iMoveState	|=	EMoveState.eTurnForwardCW;
					m_iMoveState	&=	~EMoveState.eTurnForwardCCW;
				}
			}
			else if( m_curRoll != 0.0f )
			{
				if( m_curRoll < 0 )
				{
					m_iMoveState	|=	EMoveState.eTurnForwardCW;
					m_iMoveState	&=	~EMoveState.eTurnForwardCCW;
				}
				if( m_curRoll > 0 )
				{
					m_iMoveState	|=	EMoveState.eTurnForwardCCW;
					m_iMoveState	&=	~EMoveState.eTurnForwardCW;
				}
			}
		}
		
		Vector3	forwardDir	=	new Vector3( m_navTrans.forward.x, 0, m_navTrans.forward.z );

        if (m_isJet)
        {
            m_navTrans.position += m_xzVelSpd * forwardDir.normalized * Time.deltaTime;
        }
        else
        {
            // Non-jets move at m_xzVelSpd scaled by sine of the current pitch, undoing the
            // division done at init.
            m_navTrans.position += m_xzVelSpd * forwardDir.normalized * Time.deltaTime * Mathf.Cos((float)(Mathf.PI / 180.0f) * (float)(90 - m_curPitch));
        }
		
		// Every 3 seconds the height band is re-rolled up to 10 units above each configured offset
		// so flight altitude wanders.
		if( m_heightUpdateTimer.Update())
		{
			m_curMinOffsetHeight	=	UnityEngine.Random.Range( m_minOffsetHeight, m_minOffsetHeight + 10 );
			
			m_curMaxOffsetHeight	=	UnityEngine.Random.Range( m_maxOffsetHeight, m_maxOffsetHeight + 10 );
			
		}
		
		// Terrain is sampled 50 units ahead along the facing direction, so the unit climbs before
		// reaching a rise; requires an active terrain.
		Vector3	fp			=	m_navTrans.position + m_navTrans.forward * 50.0f;
		
		float	terrainY	=	Terrain.activeTerrain.SampleHeight( fp );
		
		float	maxOffY		=	terrainY + m_curMaxOffsetHeight;
		
		float	minOffY		=	terrainY + m_curMinOffsetHeight;
		
		_heights.x			=	minOffY;
		
		_heights.z			=	maxOffY;
		
		_heights.y			=	m_navTrans.position.y;

		// Between the two heights neither flag is set and altitude holds; if the band is inverted,
		// the climb check wins.
		if( m_navTrans.position.y > maxOffY )
		{
			m_iMoveState	 |=	EMoveState.eMoveDown;	
			m_iMoveState	&= ~EMoveState.eMoveUp;	
		}
		
		if( m_navTrans.position.y < minOffY )
		{
			m_iMoveState	|=	EMoveState.eMoveUp;	
			m_iMoveState	&=	~EMoveState.eMoveDown;	
		}
		
		_isUp = false;
		_isDown = false;
		
		if(( m_iMoveState & EMoveState.eMoveUp ) != 0 )
		{
			_isUp = true;
			
			float 	polateY	=	m_navTrans.position.y + m_yVelSpd * Time.deltaTime;
			m_navTrans.position	=	new Vector3( m_navTrans.position.x,  polateY,  m_navTrans.position.z );
		}
		if(( m_iMoveState & EMoveState.eMoveDown ) != 0 )
		{
			_isDown = true;
			
			float 	polateY	=	m_navTrans.position.y - m_yVelSpd * Time.deltaTime;
			m_navTrans.position	=	new Vector3( m_navTrans.position.x,  polateY,  m_navTrans.position.z );
		}
		if(( m_iMoveState & EMoveState.eTurnUpCW ) != 0 )
		{
			float rot = m_rotSpd * Time.deltaTime;
			
			m_navTrans.RotateAround( m_navTrans.position, Vector3.up, rot );
		}
		if(( m_iMoveState & EMoveState.eTurnUpCCW ) != 0 )
		{
			float rot = m_rotSpd * Time.deltaTime;
			
			m_navTrans.RotateAround( m_navTrans.position, Vector3.up, -rot );
		}
		if(( m_iMoveState & EMoveState.eTurnForwardCW ) != 0 )
		{
			float rot = m_rollSpd * Time.deltaTime;
			
			m_curRoll	+=	rot;
			
			// Roll is clamped to [m_minRoll, m_maxRoll]; the visual rotation is skipped on the
			// clamping frame so the transform does not pass the limit.
			if( m_curRoll > m_maxRoll )
			{
				m_curRoll	=	m_maxRoll;
			}
			else
			{
				m_navTrans.RotateAround( m_navTrans.position, m_navTrans.forward, rot );
			}
		}
		if(( m_iMoveState & EMoveState.eTurnForwardCCW ) != 0 )
		{
			float rot = m_rollSpd * Time.deltaTime;
			
			m_curRoll	-=	rot;
			
			if( m_curRoll < m_minRoll )
			{
				m_curRoll = m_minRoll;
			}
			else
			{
				m_navTrans.RotateAround( m_navTrans.position, m_navTrans.forward, -rot );
			}
		}
	}
}
