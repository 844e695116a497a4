using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Radial action menu that follows a building on screen and fans its buttons out in a circle.
/// </summary>
public class KGuiBuildingMenu : KGui3DFollowTarget
{
	public enum EState
	{
		eHide,
		eUpdate,
		eShow,
	}
	
	public Transform	m_btnInfoTrans;
    public Transform	m_btnUpgradeTrans;
    public Transform	m_btnResearchTrans;
    public Transform	m_btnProductTrans;
    public Transform	m_btnDestroyTrans;
    
	List<Transform>	m_transList = new List<Transform>();
	
	public KBuilding		m_building;
	
	public EState			m_eState;
	
	KTimer					m_updateTimer 	= new KTimer( 0.1f );
	/// <summary>
	/// Button distance from the centre, in UI units.
	/// </summary>
	float					m_radius = 80.0f;
	
	///////////
	public void	SetBuilding( KBuilding _building )
	{
		// Clears buttons from any previously selected building first.
		Reset();

		m_building		= _building;
		m_followTargetTrans	= m_building.m_selfTrans;
		
		switch ( _building.m_eBuildingType )
		{
		case KBuilding.EBuildingType.eCoreType:
			{
				m_btnInfoTrans.gameObject.SetActive( true );
				m_transList.Add( m_btnInfoTrans );
				
				m_btnUpgradeTrans.gameObject.SetActive( true );
				m_transList.Add( m_btnUpgradeTrans );
			}
			break;
		case KBuilding.EBuildingType.eResourceType:
			{
				m_btnInfoTrans.gameObject.SetActive( true );
				m_transList.Add( m_btnInfoTrans );
				
				m_btnUpgradeTrans.gameObject.SetActive( true );
				m_transList.Add( m_btnUpgradeTrans );
				
				m_btnProductTrans.gameObject.SetActive( true );
				m_transList.Add( m_btnProductTrans );
			}
			break;
		case KBuilding.EBuildingType.eResearchType:
			{
				m_btnInfoTrans.gameObject.SetActive( true );
				m_transList.Add( m_btnInfoTrans );
				
				m_btnResearchTrans.gameObject.SetActive( true );
				m_transList.Add( m_btnResearchTrans );
			}
			break;
		case KBuilding.EBuildingType.eProductionType:
			{
				m_btnInfoTrans.gameObject.SetActive( true );
				m_transList.Add( m_btnInfoTrans );

				m_btnUpgradeTrans.gameObject.SetActive( true );
				m_transList.Add( m_btnUpgradeTrans );
				
				m_btnProductTrans.gameObject.SetActive( true );
				m_transList.Add( m_btnProductTrans );
			}
			break;
		}

		m_eState			= EState.eUpdate;
	}
	

	
	///////////
	void Update() 
	{
		switch( m_eState )
		{
		case EState.eHide:
			break;
		case EState.eUpdate:
			{
				if ( m_updateTimer.Update() )
				{
				    // Spreads the buttons evenly clockwise from the top, for example 3 buttons at
				    // 0, 120 and 240 degrees.
				    float angle		= 360.0f / m_transList.Count;
				    for ( int i = 0; i != m_transList.Count; ++i )
				    {
					    Vector3 v		= Vector3.zero;
				        v.x		= m_radius * Mathf.Sin( angle * i * Mathf.Deg2Rad );
				        v.y		= m_radius * Mathf.Cos( angle * i * Mathf.Deg2Rad );
				        m_transList[i].localPosition	= v;
				    }
				    
				    m_eState	= EState.eShow;
				}
				else
				{
				    // While the timer runs, the buttons slide out from the centre by its rate; the
				    // branch above snaps them to their final spots.
				    float angle		= 360.0f / m_transList.Count;
				    for ( int i = 0; i != m_transList.Count; ++i )
				    {
					    Vector3 v		= Vector3.zero;
				        v.x		= m_radius * Mathf.Sin( angle * i * Mathf.Deg2Rad );
				        v.y		= m_radius * Mathf.Cos( angle * i * Mathf.Deg2Rad );
						
						Vector3 lerpv = Vector3.Lerp( Vector3.zero, v, m_updateTimer.GetRate() );
						
				        m_transList[i].localPosition	= lerpv;
				    }
				}
			}
			break;
		case EState.eShow:
			break;
		}
	}
	
	///////////
	public void Reset()
	{
		// An already hidden menu is left as it is, so Reset is cheap to call repeatedly.
		if ( m_eState == EState.eHide ) return;

		m_followTargetTrans	= null;
		m_building			= null;

		m_transList.Clear();
		
		m_eState		= EState.eHide;
		m_updateTimer.Reset();
		
		m_btnInfoTrans.gameObject.SetActive( false );
		m_btnInfoTrans.localPosition		= Vector3.zero;

		m_btnUpgradeTrans.gameObject.SetActive( false );
		m_btnUpgradeTrans.localPosition		= Vector3.zero;

		m_btnResearchTrans.gameObject.SetActive( false );
		m_btnResearchTrans.localPosition	= Vector3.zero;

		m_btnProductTrans.gameObject.SetActive( false );
		m_btnProductTrans.localPosition		= Vector3.zero;

		m_btnDestroyTrans.gameObject.SetActive( false );
		m_btnDestroyTrans.localPosition		= Vector3.zero;
	}
}
