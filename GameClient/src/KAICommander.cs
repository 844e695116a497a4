using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs a resource building with the unit sent to capture it; null means it is free.
/// </summary>
[System.Serializable]
public class KCmdRBInfo
{
    public KResourceBuilding m_rb;
    public KUnit m_assignUnit;
}

[System.Serializable]
public class KCmdUnitInfo
{
    public KUnit m_unit;

    public enum ETaskType
    {
        eUnAssign,
        eCapture,
        eDefend,
        eAssult,
        ePatrol,
    }
    public ETaskType m_eTaskType;

    public bool m_assignGuardRes;
}

/// <summary>
/// Computer opponent for one faction: pays periodic income and, every 5 s, gives out capture or
/// assault tasks.
/// </summary>
public class KAICommander : MonoBehaviour 
{
    public int m_facID = -1;
    public List<KCmdUnitInfo> m_units = new List<KCmdUnitInfo>();
    public KTimer m_updateTimer = new KTimer(5.0f);

    public GameObject m_rbsGrp;
    private KCmdRBInfo[] m_cris;

    public Transform m_ownBaseTrans;
    public Transform m_enemyBaseTrans;

    #region Money income(all RB)
    private KTimer m_addMoneyTimer = new KTimer(30.0f);
    public int m_addMoney;
    public List<KPlayerInfo> m_aiMobilePI = new List<KPlayerInfo>();
    #endregion

    void Awake()
    {
        
    }

	void Start () 
    {
        // All resource buildings under m_rbsGrp are collected once; buildings added later are
        // never seen.
        KResourceBuilding[] mRBs = m_rbsGrp.GetComponentsInChildren<KResourceBuilding>();
        m_cris = new KCmdRBInfo[mRBs.Length];
        for (int i = 0; i != m_cris.Length; ++i)
        {
            KCmdRBInfo mCRI = new KCmdRBInfo();
            mCRI.m_rb = mRBs[i];
            mCRI.m_assignUnit = null;
            m_cris[i] = mCRI;
        }
    }
	
	void Update () {

        KCombatState mCS = KGameManager.Get().m_combatState;
        // Income is paid only in the two friend modes; tasks are handed out in every mode.
        if (mCS.m_ePlayMode == KCombatState.EPlayMode.eFriendCooperationMode
            || mCS.m_ePlayMode == KCombatState.EPlayMode.eFriendChallengeMode)
        {
            if (m_addMoneyTimer.Update())
            {
                m_addMoney = 0;

                // Grab RB, compute the resource
                for (int i = 0; i != m_cris.Length; ++i)
                {
                    KResourceBuilding mRB = m_cris[i].m_rb;

                    // Unowned buildings and those held by the local player earn nothing.
                    if (mRB.m_ownFacLayer == -1 || mRB.m_ownFacLayer == mCS.m_localPI.m_facLayer)
                    {
                        continue;
                    }

                    m_addMoney += mRB.m_productionBonus;
                }

                // Fewer opposing players means a larger divisor, e.g. 100 with 4 opponents pays
                // 25, and 3 or fewer pays none.
                int mRBCoef = 0;
                if (m_facID == 0)
                {
                    if (mCS.m_fac1TeamSize >= 7)
                    {
                        mRBCoef = 1;
                    }
                    else if (mCS.m_fac1TeamSize >= 5)
                    {
                        mRBCoef = 2;
                    }
                    else if (mCS.m_fac1TeamSize >= 4)
                    {
                        mRBCoef = 4;
                    }
                    else
                    {
                        // No mRBCoef
                    }
                }
                else if (m_facID == 1)
                {
                    if (mCS.m_fac0TeamSize >= 7)
                    {
                        mRBCoef = 1;
                    }
                    else if (mCS.m_fac0TeamSize >= 5)
                    {
                        mRBCoef = 2;
                    }
                    else if (mCS.m_fac0TeamSize >= 4)
                    {
                        mRBCoef = 4;
                    }
                    else
                    {
                        // No mRBCoef
                    }
                }

                // Integer division rounds down, e.g. 30 / 4 gives 7.
                if (mRBCoef == 0)
                {
                    m_addMoney = 0;
                }
                else
                {
                    m_addMoney /= mRBCoef;
                }


                // Every 30s, assign the money to all player
                for (int i = 0; i != m_aiMobilePI.Count; ++i)
                {
                    m_aiMobilePI[i].m_money += m_addMoney;
                }
            }
        }

		// At most one unit gets a task per tick, because a successful assignment returns out of
		// Update.
		if (m_updateTimer.Update())
        {
            for (int i = 0; i != m_units.Count; ++i)
            {
                KCmdUnitInfo mCUI = m_units[i];

                if (mCUI.m_eTaskType == KCmdUnitInfo.ETaskType.eUnAssign)
                {
                    // Underwater units never get a task.
                    switch (mCUI.m_unit.m_eUnitType)
                    {
                        case EUnitType.eSurfaceUnit:
                            {
                                if (AssignCaptureTask(mCUI))
                                {
                                    return;
                                }

                                if (AssignAssultTask(mCUI))
                                {
                                    return;
                                }

                                break;
                            }
                        case EUnitType.eSkyUnit:
                            {
                                if (AssignAssultTask(mCUI))
                                {
                                    return;
                                }

                                break;
                            }
                        case EUnitType.eUnderWaterUnit:
                            {
                                break;
                            }
                    }
                }
            }
        }
	}

    public void RegisterUnit(KUnit _unit)
    {
        KCmdUnitInfo mCUI = new KCmdUnitInfo();
        mCUI.m_unit = _unit;

        m_units.Add(mCUI);
    }

    public void UnRegisterUnit(KUnit _unit)
    {
        KCmdUnitInfo mCUI = null;
        for (int i = 0; i != m_units.Count; ++i)
        {
            if (m_units[i].m_unit == _unit)
            {
                mCUI = m_units[i];
                break;
            }
        }

        if (mCUI != null)
        {
            // Only the first entry for the unit is removed.
            m_units.Remove(mCUI);
        }
    }

    // Means no tasks
    public KCmdUnitInfo GetIdleUnit()
    {
        for (int i = 0; i != m_units.Count; ++i)
        {
            KCmdUnitInfo mCUI = m_units[i];

            if (mCUI.m_eTaskType == KCmdUnitInfo.ETaskType.eUnAssign)
            {
                return mCUI;
            }
        }

        return null;
    }

    private bool AssignCaptureTask(KCmdUnitInfo _cui)
    {
        KCmdRBInfo mSelectedCRI = null;
        float mNearestDist = float.MaxValue;

        for (int i = 0; i != m_cris.Length; ++i)
        {
            KCmdRBInfo mCRI = m_cris[i];

            // Buildings already held by this commander's layer are skipped.
            if (mCRI.m_rb.m_ownFacLayer == gameObject.layer)
            {
                continue;
            }

            if (mCRI.m_assignUnit != null)
            {
                continue;
            }

            Vector3 mDiff = _cui.m_unit.m_selfTrans.position - mCRI.m_rb.m_captureTrans.position;
            float mSqrDist = mDiff.sqrMagnitude;
            // A nearer building is kept only when a navmesh path to it exists.
            if(mSqrDist < mNearestDist)
            {
                NavMeshPath mPath = new NavMeshPath();
                if (NavMesh.CalculatePath(_cui.m_unit.m_selfTrans.position, mCRI.m_rb.m_captureTrans.position, 65535, mPath))
                {
                    mSelectedCRI = mCRI;
                    mNearestDist = mSqrDist;
                }
            }
        }

        if (mSelectedCRI == null)
        {
            return false;
        }


        // The building is reserved only here, so two units are never sent to the same free
        // building.
        _cui.m_eTaskType = KCmdUnitInfo.ETaskType.eCapture;
        KMsg2 mOnTaskCapture = new KMsg2("OnTaskCapture", _cui, mSelectedCRI);
        mOnTaskCapture.Emit(_cui.m_unit.gameObject, true);

        mSelectedCRI.m_assignUnit = _cui.m_unit;
        // Moves the unit to the end of the list, so idle units nearer the front are tried first
        // next time.
        m_units.Remove(_cui); ;
        m_units.Add(_cui);

        return true;
    }

    private bool AssignAssultTask(KCmdUnitInfo _cui)
    {
        Vector3 mMoveDest = m_enemyBaseTrans.position;

        // The first assault goes to a random building to guard it; after that, assaults target the
        // enemy base.
        if (_cui.m_assignGuardRes == false)
        {
            // Select a random one to guard
            int mIndex = UnityEngine.Random.Range(0, m_cris.Length);
            mMoveDest = m_cris[mIndex].m_rb.m_captureTrans.position;

            _cui.m_assignGuardRes = true;
        }

        _cui.m_eTaskType = KCmdUnitInfo.ETaskType.eAssult;
        KMsg2 mOnTaskAssult = new KMsg2("OnTaskAssult", _cui, mMoveDest);
        mOnTaskAssult.Emit(_cui.m_unit.gameObject, true);

        m_units.Remove(_cui); ;
        m_units.Add(_cui);

        return true;
    }

    private bool AssignDefendTask(KCmdUnitInfo _cui)
    {
        return false;
    }
}
