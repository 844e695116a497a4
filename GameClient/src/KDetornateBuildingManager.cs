using UnityEngine;
using System.Collections.Generic;

public class KDetornateBuildingManager : MonoBehaviour 
{
    public enum EState
    {
        eWaitForDetornate,
        eCountdownDetornate,
        eDetornating,
    }

    public string m_subscribeMsg;
    public KDetornateBuilding[] m_detornateBuildings;
    List<KDetornateBuilding> m_dbs;
    KMsgHandler0 m_msgDetornateBuildings;
    public KTimer m_detorTimer = new KTimer(1.0f);
    public KTimer m_coutdownTimer = new KTimer(1.0f);
    public Transform m_viewTrans;


    public EState m_eState = EState.eWaitForDetornate;

	// Use this for initialization
	void Start ()
    {
        // Works on a copy so that buildings can be removed as they detonate while the inspector
        // array stays whole.
        m_dbs = new List<KDetornateBuilding>(m_detornateBuildings);
        m_msgDetornateBuildings = new KMsgHandler0(this.DetornateBuildings);
        m_msgDetornateBuildings.SubscribeMsg(m_subscribeMsg, -1);
	}

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgDetornateBuildings);
    }
	
	// Update is called once per frame
	void Update () 
    {
        switch (m_eState)
        {
            case EState.eWaitForDetornate:
            {
            }break;
            case EState.eCountdownDetornate:
            {
                // Waits one timer period after the message, then moves the camera and announces
                // the end of combat before any building blows up.
                if (m_coutdownTimer.Update())
                {
                    KGameManager.Get().m_combatState.m_rtsCam.MoveToTarget(m_viewTrans);
                    KMsg msgEndScene = new KMsg("EndCombatScene");
                    msgEndScene.Emit(-1, true);
                    m_eState = EState.eDetornating;
                }
            }break;
            case EState.eDetornating:
            {
                // All buildings have been set off; the state then stays idle.
                if (m_dbs.Count == 0)
                    return;

                if (m_detorTimer.Update())
                {
                    // Random.Range with int bounds excludes the maximum, so the index is always
                    // valid; each building is enabled once, in random order, one per timer tick.
                    int randomIdx = Random.Range(0, m_dbs.Count);
                    m_dbs[randomIdx].enabled = true;
                    m_dbs.RemoveAt(randomIdx);
                }

            }break;
        }

	}

    void DetornateBuildings()
    {
        m_eState = EState.eCountdownDetornate;
    }
}
