using UnityEngine;

/// <summary>
/// Persistent building record that advances its own phase timers each frame even when no scene
/// object is bound.
/// </summary>
public class KDBBuilding : MonoBehaviour
{
    public enum EState
    {
        eUnderConstruction,
        eRemoveFrame,
        eRemoveWall,
        eIdle,
        eUpGrading,
        eProducingOre,
        eProducingPower,
        eProducingAmmo,
        eResearching,
        eDestroyed
    }

    public KBuilding m_building;
    public long m_buildingID;
    public KDBBuildingTemplate m_dbBuildingTpl;      
    public string m_userID;
    public Vector3 m_pos = Vector3.zero;
    public float m_angleY;
    public int m_totalPower;
    public int m_curLevelIdx;
    public EState m_eState = EState.eIdle;
    public string m_productID;
    public int m_remainingTime;
    public int m_costTime;

    /// <summary>
    /// Construction runs wall, build and frame timers in sequence: wall rises over 1 s while the 10
    /// s build runs, then frame 2 s, wall 1 s.
    /// </summary>
    public KTimer m_establishWallTimer = new KTimer( 1.0f );
    public KTimer m_constructionTimer = new KTimer( 10.0f );
    public KTimer m_removeFrameTimer = new KTimer( 2.0f );
    public KTimer m_removeWallTimer = new KTimer( 1.0f );
    public KTimer m_upgradeTimer = new KTimer( 1.0f );
    public KTimer m_researchTimer = new KTimer( 1.0f );
    public KTimer m_produceOreTimer = new KTimer( 1.0f );
    public KTimer m_producePowerTimer = new KTimer( 1.0f );
    public KTimer m_produceAmmoTimer = new KTimer( 1.0f );
    public KDBAmmo m_curDBAmmo;
    public KDBTechnology m_curDBTech;

    public void Update()
    {
        KGameManager gm = KGameManager.Get();
        KDBUserInfo dbUserInfo = gm.m_dbUserInfo;
        switch( m_eState )
        {
            case EState.eUnderConstruction:
                // UpdateNoReset keeps the wall timer at its end once done, so the wall stays
                // raised while construction continues.
                if( m_establishWallTimer.UpdateNoReset() == false &&
                    m_building != null )
                    m_building.OnEstablishWall();

                // Checked every frame independently of the wall timer; both advance together in
                // the first second.
                if( m_constructionTimer.Update() == true )
                {
                    m_eState = EState.eRemoveFrame;
                    if( m_building != null )
                        m_building.OnEndConstruction();
                }
                else
                {
                    if( m_building != null )
                        m_building.OnConstruction();
                }
                break;
            case EState.eRemoveFrame:
                if( m_removeFrameTimer.Update() == true )
                    m_eState = EState.eRemoveWall;
                else
                {
                    if(m_building != null )
                            m_building.OnRemoveFrame();
                }
                break;
            case EState.eRemoveWall:
                if( m_removeWallTimer.Update() == true )
                    m_eState = EState.eIdle;
                else
                {
                    if( m_building != null )
                        m_building.OnRemoveWall();
                }
                break;
            case EState.eIdle:
                break;
            case EState.eUpGrading:
                if( m_upgradeTimer.Update() == true )
                {
                    m_eState = EState.eIdle;
                    // The level rises only when the upgrade completes, so GetNextLevel during
                    // upgrading still points at the target level.
                    ++m_curLevelIdx;
                    if( m_building != null )
                        m_building.OnEndUpGrading();
                }
                else
                {
                    if( m_building != null )
                        m_building.OnUpGrading();
                }
                break;
            case EState.eProducingOre:
                if( m_produceOreTimer.Update() == true )
                {
                    m_eState = EState.eIdle;
                    // Yield comes from the current level's efficiency; GetCurrentLevel returns
                    // null for a level index missing from the map.
                    int oreQuan = GetCurrentLevel().m_efficiency;
                    dbUserInfo.ModifyOre( oreQuan );
                    if( m_building != null )
                        m_building.OnEndProducingOre();
                }
                else
                {
                    if( m_building != null )
                        m_building.OnProducingOre();
                }
                break;
            case EState.eProducingPower:
                if( m_producePowerTimer.Update() == true )
                {
                    m_eState = EState.eIdle;
                    int powerQuan = GetCurrentLevel().m_efficiency;
                    dbUserInfo.ModifyPower( powerQuan );
                    if( m_building != null )
                        m_building.OnEndProductingPower();
                }
                else
                {
                    if( m_building != null )
                        m_building.OnProductingPower();
                }
                break;
            case EState.eProducingAmmo:
                if( m_produceAmmoTimer.Update() == true )
                {
                    m_eState = EState.eIdle;
                    // Yield is level efficiency times the ammo's ratio, e.g. 5 times 3 gives 15
                    // rounds.
                    int ammoQuan = m_dbBuildingTpl.m_mapLevel[m_curLevelIdx].m_efficiency * m_curDBAmmo.m_productRatio;
                    m_curDBAmmo.m_quantity += ammoQuan;
                    if( m_building != null )
                        m_building.OnEndProducingAmmo();
                    // Only the active game state gets a UI refresh; in combat the rounds also go
                    // straight into the local unit's fire control.
                    if( gm.m_actGameState == KGameManager.Get().m_entryState )
                    {
                        gm.m_entryState.m_guiAmmoList.RefreshUnitAmmoListUI();
                    }
                    else if( gm.m_actGameState == KGameManager.Get().m_combatState &&
                             gm.m_combatState.m_localPI.m_unit != null )
                    {
                        gm.m_combatState.m_localPI.m_unit.m_fireCtlSysCpt.AddAmmo( m_curDBAmmo.m_ammoName, ammoQuan );
                        gm.m_combatState.m_guiCombatUser.UpdateAmmoCount();
                    }
                }
                else
                {
                    if( m_building != null )
                        m_building.OnProducingAmmo();
                }
                break;
            case EState.eResearching:
                if( m_researchTimer.Update() == true )
                {
                    m_eState = EState.eIdle;
                    m_curDBTech.m_eResearchState = KDBTechnology.EResearchState.eAlreadyResearch;
                    if( m_building != null )
                        m_building.OnEndResearching();
                }
                else
                {
                    if( m_building != null )
                        m_building.OnResearching();
                }
                break;
        }
    }

    /// <summary>
    /// Returns null instead of throwing when the template has no entry for the index.
    /// </summary>
    public KDBLevel GetCurrentLevel()
    {
        KDBLevel dbLevel = null;
        m_dbBuildingTpl.m_mapLevel.TryGetValue( m_curLevelIdx, out dbLevel );
        return dbLevel;
    }

    public KDBLevel GetNextLevel()
    {
        KDBLevel dbLevel = null;
        m_dbBuildingTpl.m_mapLevel.TryGetValue( (m_curLevelIdx + 1), out dbLevel );
        return dbLevel;
    }

    public string GetBuildingTemplateID()
    {
        return m_dbBuildingTpl.m_buildingTemplateID;
    }

    public int GetNextLevelIndex()
    {
        return m_curLevelIdx + 1;
    }
}
