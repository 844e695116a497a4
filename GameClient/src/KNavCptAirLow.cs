using UnityEngine;
using ProtoBuf;


public class KNavCptAirLow : KNavigationCpt
{
	/// <summary>
	/// Waypoints are lifted this far above the navmesh corners unless a ceiling is closer.
	/// </summary>
	public	float				m_terrainFollowHeight	=	4.5f;
	public	float				m_navOffset				=	2.0f;
	public	float				m_terrainFollowSpd		=	6.0f;
	public	float				m_terrainFollowRot		=	90.0f;
	public	float				m_sphereCastRadius		=	1.0f;
	public	float				m_maxPitch = 15;
	
	UnityEngine.Vector3[]		m_corners;
	int							m_curCornerIdx;
	int							m_nextCornerIdx;
	
	UnityEngine.Vector3			m_relocatePos;
	
	UnityEngine.Vector3			m_climpVel			=	Vector3.zero;
	public override void OnInitUnitComponent(KUnit _unit)
	{
		base.OnInitUnitComponent(_unit);

        m_navTrans.RotateAround(m_navTrans.position, m_navTrans.right, m_maxPitch);
	}
	
	bool				m_isStop			=	true;
	
	protected override void OnUpdate()
	{
		if( m_isStop == false )
		{
			UpdatePos();
		}
	}
	
	public override bool SetDestination(Vector3 _destPos)
	{
		if( GeneratePath( _destPos ) )
		{
			m_isStop	=	false;
		}
		return m_isStop == false;
	}
	public override void Stop()
	{
		m_isStop	=	true;
	}

    public override bool IsStop()
    {
		return m_isStop;
    }
	
	/// <summary>
	/// Always returns true; an invalid path falls back to a single point above the destination.
	/// </summary>
	bool	GeneratePath( UnityEngine.Vector3 _dstPos )
	{
		m_curCornerIdx	=	0;
		m_nextCornerIdx	=	0;
		
		UnityEngine.RaycastHit	hitinfo;
		// Layer mask 1 is only the Default layer; if nothing is hit, hitinfo.point stays zero.
		UnityEngine.Physics.Raycast( m_navTrans.position, -UnityEngine.Vector3.up, out hitinfo, Mathf.Infinity, 1 );
		
		UnityEngine.NavMeshPath	path	=	new UnityEngine.NavMeshPath();

        UnityEngine.NavMesh.CalculatePath(hitinfo.point, _dstPos, 65535, path);
		
		if( path.status == UnityEngine.NavMeshPathStatus.PathInvalid )
		{
			m_corners		=	new UnityEngine.Vector3[1];
			
			m_corners[0]	=	_dstPos + Vector3.up * m_terrainFollowHeight;
		}
		else
		{
			for( int i = 0; i != path.corners.Length; ++i )
			{
				float	terrainOffset	=	m_terrainFollowHeight;

				Ray		ray				=	new Ray( path.corners[i], UnityEngine.Vector3.up );
				
				if( UnityEngine.Physics.Raycast( ray,out hitinfo, Mathf.Infinity, 1 ) )
				{
					// Under a low ceiling the waypoint is placed 1.5 units below the obstruction
					// instead.
					if( hitinfo.distance < m_terrainFollowHeight )
					{
						terrainOffset	=	hitinfo.distance - 1.5f;
					}
				}
				
				path.corners[i]	+=	UnityEngine.Vector3.up * terrainOffset;
			}
			
			// 移航点
			m_corners	=	( UnityEngine.Vector3[] )path.corners.Clone();

			for( int i = 0; i != m_corners.Length; ++i )
			{
				if( i > 0 && i < m_corners.Length - 1 )
				{
					// First and last corners keep their position; inner corners are pushed by
					// m_navOffset.
					m_corners[i]	=	KAuxLib.RelocateCorner( path.corners[i-1], path.corners[i], path.corners[i+1], m_navOffset, true );
				}
			} 
		}
 
		m_relocatePos	=	m_corners[0];
		
		return true;
	}

	bool	UpdatePos( )
	{
		if( m_curCornerIdx == m_corners.Length )
		{
			m_isStop	=	true;
			
			return false;
		}
		
		// Probes one corner further each frame; if the sphere cast to it is clear, intermediate
		// corners are skipped.
		m_nextCornerIdx++;
		
		// 超出点， 直接最到下一个点
		if( m_nextCornerIdx >= m_corners.Length )
		{
			m_nextCornerIdx	=	m_curCornerIdx + 1;

        }
		
		// 判断索引数组终点 
		if( m_nextCornerIdx < m_corners.Length )
		{
            Vector3	moveDir			=	m_corners[m_nextCornerIdx] - m_navTrans.position;
            Ray		ray				=	new Ray(m_navTrans.position, moveDir);
            // 上一帧直接到达下个拐角
            if (!Physics.SphereCast(ray, m_sphereCastRadius, moveDir.magnitude, 1))
            {
				m_curCornerIdx	=	m_nextCornerIdx;
				
				m_relocatePos	=	m_corners[m_curCornerIdx];
			}
		}
		
		Vector3		posDir	=	(m_relocatePos - m_navTrans.position);

		// A corner counts as reached within 3 units (squared distance 9).
		if(  posDir.sqrMagnitude <= 9 )
		{
			m_curCornerIdx++;
			
			if( m_curCornerIdx != m_corners.Length )
			{
				m_nextCornerIdx			=	m_curCornerIdx + 1;
				
				m_relocatePos			=	m_corners[m_curCornerIdx];
			}
		}
		else
		{
            Debug.DrawLine(m_navTrans.position, m_relocatePos, Color.red);

            Vector3	forward			=	m_navTrans.forward;
			
			forward.y				=	0;

			Vector3	seg				=	m_relocatePos - m_navTrans.position;

            float	curHeight		=	seg.y;
			
			seg.y					=	0;

            float	angle			=	Vector3.Angle( forward, seg );
			
			Vector3	axis			=	Vector3.Cross( forward, seg );
			
			float	rot				=	m_terrainFollowRot * Time.deltaTime;
			
			// Turn step is capped by the remaining angle so the heading does not overshoot.
			if( rot > angle )
			{
				rot					=	angle;
			}
			
			m_navTrans.RotateAround( m_navTrans.position, axis, rot );

            float	moveTime		=	(seg.magnitude / m_terrainFollowSpd);

            if (moveTime == 0)
            {
				m_climpVel.y			=	0;	
			}
			else
			{
				// Vertical speed is set so the height difference closes in the time the horizontal
				// distance takes at m_terrainFollowSpd.
				m_climpVel.y			=	curHeight / moveTime;
			}
			
			Vector3	polDir			=	forward.normalized * m_terrainFollowSpd * Time.deltaTime + m_climpVel * Time.deltaTime;

			m_navTrans.position		+=	polDir;			
		}
		
		return true;
	}

}
