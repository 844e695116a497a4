using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The only responsiblity of this script is to setup, manage the combat rule in tutorial mode
/// </summary>
public class KTutorialCombatLogic : MonoBehaviour 
{
    /// <summary>
    /// Sets up tutorial combat rules through broadcast messages; enemy cannons and HQ start
    /// unlockable and are made lockable step by step.
    /// </summary>
    private KMsgHandler0 m_msgInitTutorialCombatLogic;

    public KUnit m_enemyHQ;
    public List<KUnit> m_enemyCannonList = new List<KUnit>();

    private KMsgHandler0 m_msgTurnOnAllEnemyCannonLockFlag;
    private KMsgHandler0 m_msgTurnOnEnemyHQLockFlag;

    void Awake()
    {
        m_msgInitTutorialCombatLogic = new KMsgHandler0(InitTutorialCombatLogic);
        m_msgInitTutorialCombatLogic.SubscribeMsg("InitTutorialCombatLogic", -1);

        m_msgTurnOnAllEnemyCannonLockFlag = new KMsgHandler0(TurnOnAllEnemyCannonLockFlag);
        m_msgTurnOnAllEnemyCannonLockFlag.SubscribeMsg("TurnOnAllEnemyCannonLockFlag", -1);

        m_msgTurnOnEnemyHQLockFlag = new KMsgHandler0(TurnOnEnemyHQLockFlag);
        m_msgTurnOnEnemyHQLockFlag.SubscribeMsg("TurnOnEnemyHQLockFlag", -1);

        // Announced after the subscriptions above, so a reply to this start message can already
        // reach them.
        KMsg mCombatTutorialStart = new KMsg("CombatTutorialStart");
        mCombatTutorialStart.Emit(-1, true);
    }

    void OnDestroy()
    {
        // Every handler subscribed in Awake is released here.
        KMessageManager.UnSubscribeMsg(m_msgInitTutorialCombatLogic);
        KMessageManager.UnSubscribeMsg(m_msgTurnOnAllEnemyCannonLockFlag);
        KMessageManager.UnSubscribeMsg(m_msgTurnOnEnemyHQLockFlag);
    }

    public void InitTutorialCombatLogic()
    {
        // The local player cannot buy units during the tutorial.
        KGameManager.Get().m_combatState.m_localPI.m_canBuyUnit = false;

        // Adjust the enemies' feature
        KUnit[] mUnits = FindObjectsOfType<KUnit>();
        for (int i = 0; i != mUnits.Length; ++i)
        {
            // Only faction 1 units are adjusted; a unit that is neither defensive nor HQ is left
            // as is.
            if (mUnits[i].m_pi.m_facID == 1)
            {
                if (mUnits[i].m_pi.m_ePlayerRole == KPlayerInfo.EPlayerRole.eDefensiveUnit)
                {
                    // Adjust the blood
                    mUnits[i].m_healthCpt.m_curHealth = 1000f;
                    mUnits[i].m_healthCpt.m_maxHealth = 1000f;

                    // Each call adds again, so running this twice lists every cannon twice.
                    m_enemyCannonList.Add(mUnits[i]);

                    // Pick the weapon and zero the scatter
                    ((KLauncherLOS)mUnits[i].m_fireCtlSysCpt.m_weaponList[0]).m_ammoList[0].m_scatterCoef = 0f;
                }

                // If several HQ units exist, the last one found is kept.
                if (mUnits[i].m_pi.m_ePlayerRole == KPlayerInfo.EPlayerRole.eHQUnit)
                {
                    m_enemyHQ = mUnits[i];

                    // Adjust the blood
                    mUnits[i].m_healthCpt.m_curHealth = 1500f;
                    mUnits[i].m_healthCpt.m_maxHealth = 1500f;
                }
            }

        }

        // Runs after the scan, so m_enemyHQ must have been found or the HQ loop has no target.
        TurnOffAllEnemyLockFlag();
    }

    public void TurnOffAllEnemyLockFlag()
    {
        for (int i = 0; i != m_enemyCannonList.Count; ++i)
        {
            m_enemyCannonList[i].m_detectCpt.SetAimColliderLockFlag(false);
        }

        // The HQ has no single lock switch, so every KUnitCollider under it is cleared.
        KUnitCollider[] mColliders =  m_enemyHQ.GetComponentsInChildren<KUnitCollider>();
        for (int i = 0; i != mColliders.Length; ++i)
        {
            mColliders[i].m_canLock = false;
        }
    }

    /// <summary>
    /// Cannons become targetable before the HQ; the two switches are driven by separate messages.
    /// </summary>
    public void TurnOnAllEnemyCannonLockFlag()
    {
        for (int i = 0; i != m_enemyCannonList.Count; ++i)
        {
            m_enemyCannonList[i].m_detectCpt.SetAimColliderLockFlag(true);
        }
    }

    public void TurnOnEnemyHQLockFlag()
    {
        KUnitCollider[] mColliders = m_enemyHQ.GetComponentsInChildren<KUnitCollider>();
        for (int i = 0; i != mColliders.Length; ++i)
        {
            mColliders[i].m_canLock = true;
        }
    }
}
