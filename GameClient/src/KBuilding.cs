using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene-side view of one building; KDBBuilding owns the state and timers and calls the On* hooks
/// here every frame while a phase runs.
/// </summary>
public class KBuilding : MonoBehaviour
{
    public enum EBuildingType
    {
        eCoreType = 0,
        eResourceType,
        eResearchType,
        eProductionType
    }

    public Color m_validClr = new Color( 0.0f, 1.0f, 0.0f, 0.5f);
    public Color m_invalidClr = new Color( 1.0f, 0.0f, 0.0f, 0.5f);
    public bool m_isPlacing = true;

    public KDBUserInfo m_dbUserInfo;
    public KDBBuilding m_dbBuilding;
    public KConstructState m_constructState;
    public Renderer m_baseRdr;
    public List<Collider> m_colliders;
    public Transform m_selfTrans;
    public Transform m_wallTrans;
    public Transform m_frameTrans;
    public Transform m_buildGrpTrans;

    public float m_wallStartY;
    public float m_wallEndY;
    public float m_constructionStartY;
    public float m_constructionEndY;
    public float m_frameStartY;
    public float m_frameEndY;

    KGuiConstructionBar m_constructionBar;
    public Transform m_flagTrans;
    public Transform m_observeTrans;

    public EBuildingType m_eBuildingType;

    void Awake()
    {
        m_selfTrans = transform;
        m_dbUserInfo = KGameManager.Get().m_dbUserInfo;
        m_constructState = KGameManager.Get().m_constructState;
        // Registers under the GameObject name, so two buildings with the same name collide in
        // m_mapBaseBuilding; naming must be unique before Awake runs.
        m_constructState.m_mapBaseBuilding.Add( name, this );
    }

    void Update()
    {
        // Only while placing does the base tint follow overlaps each frame; after InitState the
        // tint is driven by neighbours' trigger events instead.
        if( m_isPlacing == true )
            OnPlacing();
    }

    public void OnPlacing()
    {
        // Any overlapping collider, from a building or not, makes the footprint red; an empty list
        // is the only valid placement.
        if( m_colliders.Count != 0 )
            m_baseRdr.material.SetColor( "_Color", m_invalidClr );
        else
            m_baseRdr.material.SetColor( "_Color", m_validClr );
    }

    public void OnEstablishWall()
    {
        Vector3 startPos = new Vector3( m_wallTrans.localPosition.x, m_wallStartY, m_wallTrans.localPosition.z );
        Vector3 endPos = new Vector3( m_wallTrans.localPosition.x, m_wallEndY, m_wallTrans.localPosition.z );

        // The rate runs from 0 to 1 over the wall timer, raising the wall from m_wallStartY to
        // m_wallEndY; x and z stay as they are.
        Vector3 destPos = Vector3.Lerp( startPos, endPos, m_dbBuilding.m_establishWallTimer.GetRate() );
        m_wallTrans.localPosition = destPos;
    }

    public void OnEndConstruction()
    {
        // Hides the bar before the label is rewritten, so the last progress text is not shown next
        // to the plain name.
        m_constructionBar.m_progressGO.SetActive( false );
        ResetConstructionBarBuildingName();
    }

    public void OnConstruction()
    {
        Vector3 startPos = new Vector3( m_buildGrpTrans.localPosition.x, m_constructionStartY, m_buildGrpTrans.localPosition.z );
        Vector3 endPos = new Vector3( m_buildGrpTrans.localPosition.x, m_constructionEndY, m_buildGrpTrans.localPosition.z );

        // Slider and model height share one rate, e.g. 2.5 s into the default 10 s interval both
        // sit at 0.25.
        Vector3 destPos = Vector3.Lerp( startPos, endPos, m_dbBuilding.m_constructionTimer.GetRate() );
        m_buildGrpTrans.localPosition = destPos;

        m_constructionBar.m_progressSlider.sliderValue = m_dbBuilding.m_constructionTimer.GetRate();
        // Remaining seconds are truncated to int, so 3.9 s shows as 3.
        m_constructionBar.m_progressBarLabel.text = KAuxLib.FormatSeconds( (int)m_dbBuilding.m_constructionTimer.GetRemainingTime() );
    }

    public void OnRemoveFrame()
    {
        Vector3 startPos = new Vector3( m_frameTrans.localPosition.x, m_frameStartY, m_frameTrans.localPosition.z );
        Vector3 endPos = new Vector3( m_frameTrans.localPosition.x, m_frameEndY, m_frameTrans.localPosition.z );

        Vector3 destPos = Vector3.Lerp( startPos, endPos, m_dbBuilding.m_removeFrameTimer.GetRate() );
        m_frameTrans.localPosition = destPos;
    }

    /// <summary>
    /// Same endpoints as OnEstablishWall but swapped, so the wall sinks back from m_wallEndY to
    /// m_wallStartY.
    /// </summary>
    public void OnRemoveWall()
    {
        Vector3 startPos = new Vector3( m_wallTrans.localPosition.x, m_wallEndY, m_wallTrans.localPosition.z );
        Vector3 endPos = new Vector3( m_wallTrans.localPosition.x, m_wallStartY, m_wallTrans.localPosition.z );

        Vector3 destPos = Vector3.Lerp( startPos, endPos, m_dbBuilding.m_removeWallTimer.GetRate() );
        m_wallTrans.localPosition = destPos;
    }

    public void OnUpGrading()
    {
        m_constructionBar.m_progressSlider.sliderValue = m_dbBuilding.m_upgradeTimer.GetRate();
        m_constructionBar.m_progressBarLabel.text = KAuxLib.FormatSeconds( (int)m_dbBuilding.m_upgradeTimer.GetRemainingTime() );
    }

    public void OnEndUpGrading()
    {
        ResetConstructionBarBuildingName();
        m_constructionBar.m_progressGO.SetActive( false );
    }

    public void OnProducingOre()
    {
        m_constructionBar.m_progressSlider.sliderValue = m_dbBuilding.m_produceOreTimer.GetRate();
        m_constructionBar.m_progressBarLabel.text = KAuxLib.FormatSeconds( (int)m_dbBuilding.m_produceOreTimer.GetRemainingTime() );
    }

    public void OnEndProducingOre()
    {
        ResetConstructionBarBuildingName();
        m_constructionBar.m_progressGO.SetActive( false );
    }

    public void OnProductingPower()
    {
        m_constructionBar.m_progressSlider.sliderValue = m_dbBuilding.m_producePowerTimer.GetRate();
        m_constructionBar.m_progressBarLabel.text = KAuxLib.FormatSeconds( (int)m_dbBuilding.m_producePowerTimer.GetRemainingTime() );
    }

    public void OnEndProductingPower()
    {
        ResetConstructionBarBuildingName();
        m_constructionBar.m_progressGO.SetActive( false );
    }

    public void OnProducingAmmo()
    {
        m_constructionBar.m_progressSlider.sliderValue = m_dbBuilding.m_produceAmmoTimer.GetRate();
        m_constructionBar.m_progressBarLabel.text = KAuxLib.FormatSeconds( (int)m_dbBuilding.m_produceAmmoTimer.GetRemainingTime() );
    }

    public void OnEndProducingAmmo()
    {
        ResetConstructionBarBuildingName();
        m_constructionBar.m_progressGO.SetActive( false );
    }

    public void OnResearching()
    {
        m_constructionBar.m_progressSlider.sliderValue = m_dbBuilding.m_researchTimer.GetRate();
        m_constructionBar.m_progressBarLabel.text = KAuxLib.FormatSeconds( (int)m_dbBuilding.m_researchTimer.GetRemainingTime() );
    }

    public void OnEndResearching()
    {
        ResetConstructionBarBuildingName();
        m_constructionBar.m_progressGO.SetActive( false );
    }

    public void BindConstructionBar( KGuiConstructionBar _bar )
    {
        m_constructionBar = _bar;
        // The bar tracks the flag transform; every progress and label call below needs this bound
        // first or m_constructionBar is null.
        m_constructionBar.m_followTargetTrans = m_flagTrans;
    }

    public void Rotation( float _angle )
    {
        m_selfTrans.Rotate( Vector3.up, _angle );
    }

    /// <summary>
    /// Called on an already placed building that a building being placed overlaps; the placing
    /// building's own base is left to OnPlacing.
    /// </summary>
    public void ShowOverlapColor()
    {
        if( m_isPlacing == false )
        {
            m_baseRdr.enabled = true;
            m_baseRdr.material.SetColor( "_Color", m_invalidClr );
        }
        
    }

    public void HideBaseColor()
    {
        if( m_isPlacing == false )
            m_baseRdr.enabled = false;
    }

    /// <summary>
    /// Only colliders whose direct parent carries a KBuilding get tinted; the collider is still
    /// recorded either way so placement stays invalid.
    /// </summary>
    void OnNotifyTriggerEnter( Collider _otherCollider )
    {
        Transform parentTS = _otherCollider.transform.parent;
        if( parentTS != null )
        {
            KBuilding building = parentTS.GetComponent<KBuilding>();
            if( building != null )
            {
                building.ShowOverlapColor();
            }
        }

        // Enter and exit must pair up: List.Add keeps duplicates and Remove drops one entry, so an
        // unmatched enter leaves placement red.
        m_colliders.Add( _otherCollider );
    }

    void OnNotifyTriggerExit( Collider _otherCollider )
    {
        Transform parentTS = _otherCollider.transform.parent;
        if( parentTS != null )
        {
            KBuilding building = parentTS.GetComponent<KBuilding>();
            if( building != null )
            {
                building.HideBaseColor();
            }
        }
        // Removing a collider that is not in the list is a no-op.
        m_colliders.Remove( _otherCollider );
    }

    /// <summary>
    /// The interval is set before the state is read by KDBBuilding.Update on the next frame; the
    /// timer itself is not reset here.
    /// </summary>
    public void BeginConstruction( float _constructPeriod )
    {
        m_dbBuilding.m_eState = KDBBuilding.EState.eUnderConstruction;
        m_baseRdr.enabled = false;
        m_frameTrans.gameObject.SetActive( true );
        m_wallTrans.gameObject.SetActive( true );
        m_dbBuilding.m_constructionTimer.m_fInterval = _constructPeriod;
        m_constructionBar.m_progressGO.SetActive( true );
        // Localization keys are built as "eID_" plus the template building name, so names must
        // match the localization table.
        m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( "eID_" + m_dbBuilding.m_dbBuildingTpl.m_buildingName ) + "   [" + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_UnderConstruction ) + "]";
    }

    public void BeginUpgrade( float _upgradePeriod )
    {
        m_dbBuilding.m_eState = KDBBuilding.EState.eUpGrading;
        m_dbBuilding.m_upgradeTimer.m_fInterval = _upgradePeriod;
        m_constructionBar.m_progressGO.SetActive( true );
        m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( "eID_" + m_dbBuilding.m_dbBuildingTpl.m_buildingName ) + "   [" + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Upgrading ) + "]";
    }

    public void BeginResearch( float _researchPeroid, KDBTechnology _curDBTech )
    {
        m_dbBuilding.m_researchTimer.m_fInterval = _researchPeroid;
        m_dbBuilding.m_curDBTech = _curDBTech;
        // Tech is marked researching at start; KDBBuilding flips it to eAlreadyResearch when the
        // timer fires.
        m_dbBuilding.m_curDBTech.m_eResearchState = KDBTechnology.EResearchState.eResearching;
        m_dbBuilding.m_eState = KDBBuilding.EState.eResearching;
        m_constructionBar.m_progressGO.SetActive( true );
        m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Researching ) + ": " + KLocalizeManager.GetLocalizeText( "eTech_" + m_dbBuilding.m_curDBTech.m_techName );
    }

    public void BeginProduceOre( float _producePeriod )
    {
        m_dbBuilding.m_produceOreTimer.m_fInterval = _producePeriod;
        m_dbBuilding.m_eState = KDBBuilding.EState.eProducingOre;
        m_constructionBar.m_progressGO.SetActive( true );
        m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Producing ) + ": " + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eID_Ore );
    }

    public void BeginProducePower( float _producePeriod )
    {
        m_dbBuilding.m_producePowerTimer.m_fInterval = _producePeriod;
        m_dbBuilding.m_eState = KDBBuilding.EState.eProducingPower;
        m_constructionBar.m_progressGO.SetActive( true );
        m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Producing ) + ": " + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eID_Power );
    }

    public void BeginProduceAmmo( float _producePeriod, KDBAmmo _curDBAmmo )
    {
        m_dbBuilding.m_produceAmmoTimer.m_fInterval = _producePeriod;
        m_dbBuilding.m_curDBAmmo = _curDBAmmo;
        m_dbBuilding.m_eState = KDBBuilding.EState.eProducingAmmo;
        m_constructionBar.m_progressGO.SetActive( true );
        // The ammo must be assigned before the label, which reads its localized name.
        m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Producing ) + ": " + m_dbBuilding.m_curDBAmmo.GetLocalizeText();
    }

    void ResetConstructionBarBuildingName()
    {
        // Single-level buildings show no level tag; others show the current level index as stored,
        // without adding one.
        if( m_dbBuilding.m_dbBuildingTpl.m_totalLevels == 1 )
        {
            m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( "eID_" + m_dbBuilding.m_dbBuildingTpl.m_buildingName );
        }
        else
        {
            m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( "eID_" + m_dbBuilding.m_dbBuildingTpl.m_buildingName ) + " [" + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Level ) + m_dbBuilding.m_curLevelIdx.ToString() + "]";
        }
    }

    /// <summary>
    /// Restores a loaded building to match its saved state; the construction bar must already be
    /// bound.
    /// </summary>
    public void InitState( KDBBuilding _dbBuilding )
    {
        m_dbBuilding = _dbBuilding;
        m_dbBuilding.m_building = this;
        // Clearing m_isPlacing first lets HideBaseColor actually hide the base.
        m_isPlacing = false;
        switch( m_dbBuilding.m_eState )
        {
            case KDBBuilding.EState.eUnderConstruction:
                HideBaseColor();
                m_frameTrans.gameObject.SetActive( true );
                m_wallTrans.gameObject.SetActive( true );
                m_constructionBar.m_progressGO.SetActive( true );
                m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( "eID_" + m_dbBuilding.m_dbBuildingTpl.m_buildingName ) + "   [" + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_UnderConstruction ) + "]";
                break;
            // Frame and wall removal only show the plain name here; the frame and wall objects are
            // not reactivated, so those animations move hidden objects.
            case KDBBuilding.EState.eRemoveFrame:
            case KDBBuilding.EState.eRemoveWall:
            case KDBBuilding.EState.eIdle:
                HideBaseColor();
                m_constructionBar.m_progressGO.SetActive( false );
                ResetConstructionBarBuildingName();
                break;
            case KDBBuilding.EState.eUpGrading:
                HideBaseColor();
                m_constructionBar.m_progressGO.SetActive( true );
                m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( "eID_" + m_dbBuilding.m_dbBuildingTpl.m_buildingName ) + "   [" + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Upgrading ) + "]";
                break;
            case KDBBuilding.EState.eResearching:
                HideBaseColor();
                m_constructionBar.m_progressGO.SetActive( true );
                m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Researching ) + ": " + KLocalizeManager.GetLocalizeText( "eTech_" + m_dbBuilding.m_curDBTech.m_techName );
                break;
            case KDBBuilding.EState.eProducingOre:
                HideBaseColor();
                m_constructionBar.m_progressGO.SetActive( true );
                m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Producing ) + ": " + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eID_Ore );
                break;
            case KDBBuilding.EState.eProducingPower:
                HideBaseColor();
                m_constructionBar.m_progressGO.SetActive( true );
                m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Producing ) + ": " + KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eID_Power );
                break;
            case KDBBuilding.EState.eProducingAmmo:
                HideBaseColor();
                m_constructionBar.m_progressGO.SetActive( true );
                m_constructionBar.m_buildingNameLabel.text = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_Producing ) + ": " + m_dbBuilding.m_curDBAmmo.GetLocalizeText();
                break;
        }
    }

    /// <summary>
    /// Clears the red tint this footprint put on neighbours; the collider list itself is not
    /// emptied.
    /// </summary>
    public void OnCancelBuild()
    {
        for( int i = 0; i != m_colliders.Count; ++i )
        {
            Transform parentTS = m_colliders[i].transform.parent;
            if( parentTS != null )
            {
                KBuilding building = parentTS.GetComponent<KBuilding>();
                if( building != null )
                {
                    building.HideBaseColor();
                }
            }
        }
    }
}
