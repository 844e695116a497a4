using GameClient;
using System.Collections.Generic;
using UnityEngine;
using NetworkView = GameClient.NetworkView;
using Network = GameClient.Network;
using NetworkViewID = GameClient.NetworkViewID;

/// <summary>
/// Per-player score, money and respawn state. Each Sync* method is an RPC that runs on every peer,
/// except the price sync, which runs on the others only. Every peer applies the same deltas so the
/// copies stay in step.
/// </summary>
public class KPlayerInfo : MonoBehaviour
{
    public enum EPlayerRole
    {
        eMobileUnit,
        eDefensiveUnit,
        eHQUnit,
    }

    public enum EState
    {
        eIdle,
        eWaitForRespawn,
        eWaitForProduce,
        eCountdownDestory,
    }

    // network view for this object
    public NetworkView m_nv;

    // reference
    public KUnit m_unit;        // current in-game unit

    // scores
    public int m_score;
    public int m_money;
    public int m_killCnt;
    public int m_deadCnt;
    public int m_curUnitPrice;
    // other info
    public int m_headIconIdx = 1;
    public string m_rank = "PVT";
    public bool m_isAI;
    public int m_facID = -1;
    public int m_facLayer = -1;

    // state
    public EState m_eState;

    // timers
    public KTimer m_waitForRespawnTimer = new KTimer(5.0f);
    public KTimer m_waitForProduceTimer = new KTimer(1f);

    // role of player in the battle field
    public EPlayerRole m_ePlayerRole;

    // defensive slot
    public int m_defensiveSlot = -1;

    // last preorder unit
    public KDBUnit m_lastPreorderUnit;

    // bool flags
    public bool m_canBuyUnit = true;
    public bool m_canProduceUnit = true;

    KMsgHandler2<int, bool> m_msgFirstCaptureBonus;
    KMsgHandler2<int, bool> m_msgProductionBonus;

    KMsgHandler0 m_rpcSyncDeactivePlayerInfo;
    KMsgHandler0 m_rpcSyncAddDeadCnt;
    KMsgHandler1<int> m_rpcSyncSetFactionID;
    KMsgHandler3<int, bool, int> m_rpcSyncModifyMoney;
    KMsgHandler1<int> m_rpcSyncBonusHit;
    KMsgHandler1<int> m_rpcSyncBonusKill;
    KMsgHandler1<int> m_rpcSyncSetCurrentUnitPrice;
    KMsgHandler1<string> m_rpcSyncDetornateBase;

    void Awake()
    {
        // Groups every player info object under the game manager's player list transform.
        transform.parent = KGameManager.Get().m_playerListTrans;

        m_nv = gameObject.GetComponent<NetworkView>();

        // The message names must match the RPC strings passed to m_nv.RPC below.
        m_rpcSyncDeactivePlayerInfo = new KMsgHandler0(SyncDeactivePlayerInfo);
        m_rpcSyncDeactivePlayerInfo.SubscribeMsg("SyncDeactivePlayerInfo", gameObject);

        m_rpcSyncAddDeadCnt = new KMsgHandler0(SyncAddDeadCnt);
        m_rpcSyncAddDeadCnt.SubscribeMsg("SyncAddDeadCnt", gameObject);

        m_rpcSyncSetFactionID = new KMsgHandler1<int>(SyncSetFactionID);
        m_rpcSyncSetFactionID.SubscribeMsg("SyncSetFactionID", gameObject);

        m_rpcSyncModifyMoney = new KMsgHandler3<int, bool, int>(SyncModifyMoney);
        m_rpcSyncModifyMoney.SubscribeMsg("SyncModifyMoney", gameObject);

        m_rpcSyncBonusHit = new KMsgHandler1<int>(SyncBonusHit);
        m_rpcSyncBonusHit.SubscribeMsg("SyncBonusHit", gameObject);

        m_rpcSyncBonusKill = new KMsgHandler1<int>(SyncBonusKill);
        m_rpcSyncBonusKill.SubscribeMsg("SyncBonusKill", gameObject);

        m_rpcSyncSetCurrentUnitPrice = new KMsgHandler1<int>(SyncSetCurrentUnitPrice);
        m_rpcSyncSetCurrentUnitPrice.SubscribeMsg("SyncSetCurrentUnitPrice", gameObject);

        m_rpcSyncDetornateBase = new KMsgHandler1<string>(SyncDetornateBase);
        m_rpcSyncDetornateBase.SubscribeMsg("SyncDetornateBase", gameObject);
    }

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgFirstCaptureBonus);
        KMessageManager.UnSubscribeMsg(m_msgProductionBonus);
        KMessageManager.UnSubscribeMsg(m_rpcSyncDeactivePlayerInfo);
        KMessageManager.UnSubscribeMsg(m_rpcSyncAddDeadCnt);
        KMessageManager.UnSubscribeMsg(m_rpcSyncModifyMoney);
        KMessageManager.UnSubscribeMsg(m_rpcSyncBonusHit);
        KMessageManager.UnSubscribeMsg(m_rpcSyncBonusKill);
        KMessageManager.UnSubscribeMsg(m_rpcSyncSetCurrentUnitPrice);
        KMessageManager.UnSubscribeMsg(m_rpcSyncDetornateBase);
        KMessageManager.UnSubscribeMsg(m_rpcSyncSetFactionID);
    }

    public void InitPlayerInfo(int _role, string _rank, string _name, int _headIconIdx, int _facID, int _isAI)
    {
        m_ePlayerRole = (EPlayerRole)_role;
        m_rank = _rank;
        name = _name;
        m_headIconIdx = _headIconIdx;
        m_facID = _facID;
        // Faction layer is the faction start ID offset by the faction, e.g. start ID 8 and faction
        // 1 give layer 9.
        m_facLayer = KGameManager.Get().m_factionStartID + _facID;

        if (Network.isServer)
        {
            // Unsubscribe first so that calling this again does not leave two income handlers on
            // the layer.
            KMessageManager.UnSubscribeMsg(m_msgProductionBonus);
            m_msgProductionBonus = new KMsgHandler2<int, bool>(ResourceBuildingIncome);
            m_msgProductionBonus.SubscribeMsg("ProductionBonus", m_facLayer);
            Debug.Log("register msgHandler------ProductionBonus");
        }

        // Any nonzero _isAI marks the player as AI.
        if (_isAI == 0)
        {
            m_isAI = false;
        }
        else
        {
            m_isAI = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Update runs only on the owning peer until SyncDeactivePlayerInfo turns it on everywhere.
        enabled = m_nv.isMine;

        if (Network.isServer)
        {
            // Capture bonuses are handled only on the server, which then broadcasts them through
            // ModifyMoney.
            m_msgFirstCaptureBonus = new KMsgHandler2<int, bool>(FirstCaptureResourceBuilding);
            m_msgFirstCaptureBonus.SubscribeMsg("FirstCaptureBonus", gameObject);
        }
    }

    public void DeactivePlayerInfo()
    {
        m_nv.RPC("SyncDeactivePlayerInfo", RPCMode.All);
    }

    [RPC]
    void SyncDeactivePlayerInfo()
    {
        if (Network.isServer)
        {
            KGameManager.Get().m_combatState.m_playerInfoList.Remove(this);
        }

        // delay destroy
        enabled = true;
        m_eState = EState.eCountdownDestory;
    }

    KTimer m_countdownTimer = new KTimer(10.0f);
    // Update is called once per frame
    void Update()
    {
        // Once combat is over, buying and production stop, and the current unit holds fire every
        // frame.
        if (KGameManager.Get().m_combatState.m_combatOver)
        {
            m_canBuyUnit = false;
            m_canProduceUnit = false;
            if (m_unit != null && m_unit.m_fireCtlSysCpt != null)
            {
                m_unit.m_fireCtlSysCpt.HoldFire(true);
            }
        }
        switch (m_eState)
        {
            case EState.eWaitForRespawn:
                if (m_waitForRespawnTimer.Update())
                {
                    // The state stays eWaitForRespawn, so nothing is bought until buying is
                    // allowed again.
                    if (m_canBuyUnit == false)
                    {
                        return;
                    }
                    if (m_isAI == true)
                    {
                        KDBUnit dbUnit = KGameManager.Get().m_combatState.ChooseUnitByAI(this);
                        // If the AI finds no unit, the state stays eWaitForRespawn and it tries
                        // again when the timer next fires.
                        if (dbUnit != null)
                        {
                            SetPreorderUnit(dbUnit);
                        }
                    }
                    else
                    {
                        KGameManager.Get().m_combatState.OnOpenFactoryPanel();
                        m_eState = EState.eIdle;
                    }
                }
                break;
            case EState.eWaitForProduce:
                // Production is paused here and the produce timer does not advance.
                if (m_canProduceUnit == false)
                {
                    return;
                }
                if (m_waitForProduceTimer.Update())
                {
                    KGameManager.Get().m_combatState.CreatePlayerUnit(this, m_lastPreorderUnit, m_isAI);
                    m_eState = EState.eIdle;
                }
                break;
            case EState.eCountdownDestory:
                if (m_countdownTimer.Update())
                {
                    Destroy(gameObject);
                }
                break;
        }
    }

    public void SetPreorderUnit(KDBUnit _dbUnit)
    {
        m_lastPreorderUnit = _dbUnit;

        KCombatState combatState = KGameManager.Get().m_combatState;
        // Elapsed time is reset so the full production time for this unit and player is counted
        // from now.
        m_waitForProduceTimer.m_fInterval = combatState.GetUnitProduceTime(_dbUnit, this);
        m_waitForProduceTimer.m_fElps = 0.0f;

        SetCurrentUnitPrice(_dbUnit.m_price);
        // The price is charged when the order is placed and is not counted towards score. Money is
        // not checked and can go below zero.
        ModifyMoney(-_dbUnit.m_price, false);

        m_eState = EState.eWaitForProduce;
    }

    public KUnit RespawnUnitImmediately(KDBUnit _dbUnit)
    {
        m_lastPreorderUnit = _dbUnit;

        KCombatState combatState = KGameManager.Get().m_combatState;
        // A zero interval with the idle state means Update will not create a second unit. The unit
        // is created directly below.
        m_waitForProduceTimer.m_fInterval = 0.0d;
        m_waitForProduceTimer.m_fElps = 0.0d;

        SetCurrentUnitPrice(_dbUnit.m_price);
        ModifyMoney(-_dbUnit.m_price, false);
        m_eState = EState.eIdle;

        KUnit newUnit = combatState.CreatePlayerUnit(this, m_lastPreorderUnit, m_isAI);
        return newUnit;
    }

    public void RespawnUnit()
    {
        m_eState = EState.eWaitForRespawn;
        m_nv.RPC("SyncAddDeadCnt", RPCMode.All);

        // Only an HQ unit's death triggers the base detonation, and only while no faction has been
        // marked as failed (-1).
        if (m_ePlayerRole == EPlayerRole.eHQUnit && KGameManager.Get().m_combatState.m_failureFaction == -1)
        {
            // For example, faction 1 gives the signal "DetornateBase1".
            string signal = "DetornateBase" + m_facID.ToString();
            m_nv.RPC("SyncDetornateBase", RPCMode.All, signal);
        }
    }

    [RPC]
    void SyncDetornateBase(string _signal)
    {
        KMsg msg = new KMsg(_signal);
        msg.Emit(-1, true);

        // Marking the failed faction on every peer stops later HQ deaths from detonating again.
        KGameManager.Get().m_combatState.m_failureFaction = m_facID;
    }

    [RPC]
    void SyncAddDeadCnt()
    {
        ++m_deadCnt;
    }

    public void SetFactionID(int _facID)
    {
        m_nv.RPC("SyncSetFactionID", RPCMode.All, _facID);
    }

    [RPC]
    void SyncSetFactionID(int _facID)
    {
        // Team sizes change only for factions 0 and 1. Any other old or new ID, such as the
        // initial -1, leaves the counts as they are. This must run before m_facID is overwritten
        // below.
        if (Network.isServer)
        {
            KCombatState combatState = KGameManager.Get().m_combatState;
            if (m_facID == 0)
                combatState.m_fac0TeamSize--;
            if (m_facID == 1)
                combatState.m_fac1TeamSize--;
            if (_facID == 0)
                combatState.m_fac0TeamSize++;
            if (_facID == 1)
                combatState.m_fac1TeamSize++;

            KMessageManager.UnSubscribeMsg(m_msgProductionBonus);
            m_msgProductionBonus = new KMsgHandler2<int, bool>(ResourceBuildingIncome);
            // Moves the income subscription to the new faction's layer.
            m_msgProductionBonus.SubscribeMsg("ProductionBonus", KGameManager.Get().m_factionStartID + _facID);
            Debug.Log("register msgHandler------ProductionBonus");
        }

        m_facID = _facID;
        m_facLayer = KGameManager.Get().m_factionStartID + _facID;
    }

    /// <summary>
    /// Hint type 1 shows the capture bonus, 2 shows resource income, and 0 shows no hint.
    /// </summary>
    public void FirstCaptureResourceBuilding(int _bonus, bool _isScore)
    {
        ModifyMoney(_bonus, _isScore, 1);
    }

    public void ResourceBuildingIncome(int _bonus, bool _isScore)
    {
        ModifyMoney(_bonus, _isScore, 2);
    }

    public void ModifyMoney(int _bonus, bool _isScore, int _hintType = 0)
    {
        m_nv.RPC("SyncModifyMoney", RPCMode.All, _bonus, _isScore, _hintType);
    }

    [RPC]
    void SyncModifyMoney(int _bonus, bool _isScore, int _hintType)
    {
        m_money += _bonus;
        if (_isScore == true)
        {
            m_score += _bonus;
        }

        if (_hintType == 1)
        {
            // Only the local player's own head UI shows the hint.
            if (KGameManager.Get().m_combatState.m_localPI == this && m_unit != null)
                m_unit.m_uiHeadInfo.CaptureResourceBuildingBonus(_bonus);
        }
        else if (_hintType == 2)
        {
            if (KGameManager.Get().m_combatState.m_localPI == this && m_unit != null)
                m_unit.m_uiHeadInfo.ResourceBuildingIncome(_bonus);
        }
    }

    public void BonusHit(int _bonus)
    {
        m_nv.RPC("SyncBonusHit", RPCMode.All, _bonus);
    }

    [RPC]
    void SyncBonusHit(int _bonus)
    {
        m_score += _bonus;
        // Score gets the full bonus and money gets a fifth, using integer division. For example,
        // 12 gives 2 money, and anything below 5 gives none.
        int moneyBonus = _bonus / 5;
        m_money += moneyBonus;

        // This hint shows on every peer where the unit exists, not only for the local player.
        if (m_unit != null)
        {
            m_unit.m_uiHeadInfo.AddHitUnitBonus(moneyBonus);
        }
    }

    public void BonusKill(int _bonus)
    {
        m_nv.RPC("SyncBonusKill", RPCMode.All, _bonus);
    }

    [RPC]
    void SyncBonusKill(int _bonus)
    {
        int moneyBonus = _bonus / 5;
        m_money += moneyBonus;
        m_score += _bonus;
        m_killCnt += 1;

        if (m_unit != null)
        {
            m_unit.m_uiHeadInfo.AddKillUnitBonus(moneyBonus);
        }
    }

    //-------------------------------------------------------------------
    // for displaying
    public void SetCurrentUnitPrice(int _price)
    {
        m_curUnitPrice = _price;
        // Others only, because the local value is already set above.
        m_nv.RPC("SyncSetCurrentUnitPrice", RPCMode.Others, m_curUnitPrice);
    }

    [RPC]
    private void SyncSetCurrentUnitPrice(int _price)
    {
        m_curUnitPrice = _price;
    }

    public static bool IsNullPlayerInfo(KPlayerInfo _pi)
    {
        // Unity's overloaded == also treats a destroyed object as null.
        if (_pi == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns null if no view has this ID or if the view has no KPlayerInfo.
    /// </summary>
    public static KPlayerInfo CovertFromNetworkViewID(NetworkViewID _nvi)
    {
        NetworkView nv = NetworkView.Find(_nvi);
        if (nv == null)
        {
            return null;
        }
        KPlayerInfo playerInfo = nv.GetComponent<KPlayerInfo>();
        return playerInfo;
    }
}
