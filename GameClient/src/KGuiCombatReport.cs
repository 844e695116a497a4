using UnityEngine;
using GameClient;
using ElnoRa;

/// <summary>
/// 战斗结果框。
/// </summary>
/// 
public class KGuiCombatReport : MonoBehaviour
{
    
    //---------------------------------------------------------------
    // 引用。
    //---------------------------------------------------------------

    public UISprite m_combatReport = null;
    public UILabel m_exp = null;
    public UILabel m_money = null;
    public UISprite m_failureIcon = null;
    public UILabel  m_useExp2Cnt = null;
    public UILabel  m_remainingExp2Cnt = null;

    //---------------------------------------------------------------
    // 方法。
    // (1) 刷新面板内容。
    //---------------------------------------------------------------

     /// <summary>
    /// 刷新最终战报。
    /// </summary>
    /// 
    public void UpdateFinalReport()
    {
        // Each call spends play and double-experience counters and sends the result again, so it
        // must run once per combat.
        Debug.Log("UpdateFinalReport");

        {
            int exp  = 50;
            KDBUserInfo userInfo = KGameManager.Get().m_dbUserInfo;

            // Single-player spends a free play before a paid card; with neither, nothing is spent
            // or reported.
            if( KGameManager.Get().m_combatState.m_ePlayMode == KCombatState.EPlayMode.eSinglePlayerMode )
            {
                if( userInfo.m_freeSpNum > 0 )
                {
                    NetworkHelper.CheckSingleByFree();
                    userInfo.m_freeSpNum--;
                }
                else if( userInfo.m_spCardNum > 0 ) 
                {
                    NetworkHelper.CheckSingleByPaid();
                    userInfo.m_spCardNum--;
                }
            }

            bool exp2 = false;
            // One double-experience item is spent per report whatever the outcome; without one,
            // both labels read "0".
            if( userInfo.m_exp2Num > 0  )
            {
                userInfo.m_exp2Num--;
                exp2 = true;
                m_useExp2Cnt.text = "1";
                m_remainingExp2Cnt.text = userInfo.m_exp2Num.ToString();
            }
            else
            {
                m_useExp2Cnt.text = "0";
                m_remainingExp2Cnt.text = "0";
            }
            
            // A failure faction of -1 means a draw, which uses the failure ratio and counts as a
            // defeat.
            if( KGameManager.Get().m_combatState.m_failureFaction == -1 )
            {   // ---------- 平局 ----------
                m_combatReport.spriteName = "combatReport_draw";

                KPlayerInfo pi = KGameManager.Get().m_combatState.m_localPI;
                // Integer division truncates, and a zero ratio throws. Example: score 305, ratio
                // 10, ratio-to-ore 3 gives 30+50=80 experience and 240 ore, or 120 in
                // single-player.
                int scoreExp = pi.m_score / userInfo.m_expFailureRatio + exp;
                int money = scoreExp * userInfo.m_oreRatio;

                if( KGameManager.Get().m_combatState.m_ePlayMode == KCombatState.EPlayMode.eSinglePlayerMode )
                {
                    money /= 2;
                }

                if( exp2 )
                {
                    int scoreExp2 = 2 * scoreExp;
                    m_exp.text = scoreExp.ToString() + " X 2 = " + scoreExp2.ToString();
                    userInfo.m_exp += scoreExp2;
                }
                else
                {
                    m_exp.text = scoreExp.ToString() + " X 1 = " + scoreExp.ToString();
                    userInfo.m_exp += scoreExp;
                }

                m_money.text = money.ToString();
                userInfo.ModifyOre( money );

                var batchInfos = userInfo.GetFinalAmmoConsumeInfo();
                // The server gets the undoubled experience plus the exp2 flag, while the local
                // total was already doubled.
                NetworkHelper.UpgradeUserForResult( money, scoreExp, batchInfos, false, exp2 );

                userInfo.m_defeatCnt++;
            }
            else if( KGameManager.Get().m_combatState.m_failureFaction == KGameManager.Get().m_combatState.m_localPI.m_facID )
            {   // ---------- 失败 ----------
                m_combatReport.spriteName = "combatReport_failure";
                m_failureIcon.enabled = true;

                KPlayerInfo pi = KGameManager.Get().m_combatState.m_localPI;
                int scoreExp= pi.m_score / userInfo.m_expFailureRatio + exp;
                int money = scoreExp * userInfo.m_oreRatio;

                if( KGameManager.Get().m_combatState.m_ePlayMode == KCombatState.EPlayMode.eSinglePlayerMode )
                {
                    money /= 2;
                }

                if( exp2 )
                {
                    int scoreExp2 = 2 * scoreExp;
                    m_exp.text = scoreExp.ToString() + " X 2 = " + scoreExp2.ToString();
                    userInfo.m_exp += scoreExp2;
                }
                else
                {
                    m_exp.text = scoreExp.ToString() + " X 1 = " + scoreExp.ToString();
                    userInfo.m_exp += scoreExp;
                }

                m_money.text = money.ToString();
                userInfo.ModifyOre( money );

                var batchInfos = userInfo.GetFinalAmmoConsumeInfo();
                NetworkHelper.UpgradeUserForResult( money, scoreExp, batchInfos, false, exp2 );

                userInfo.m_defeatCnt++;
            }
            else
            {   // ---------- 胜利 ----------
                m_combatReport.spriteName = "combatReport_victory";
                m_failureIcon.enabled = false;

                KPlayerInfo pi = KGameManager.Get().m_combatState.m_localPI;
                int scoreExp= pi.m_score / userInfo.m_expVictoryRatio + exp;
                if( KGameManager.Get().m_combatState.m_ePlayMode == KCombatState.EPlayMode.eSinglePlayerMode )
                {
                    // Single-player victory ignores the score, so experience is fixed at 500 and
                    // ore at 500 * ratio / 2.
                    scoreExp = 500;
                }

                int money = scoreExp * userInfo.m_oreRatio;

                if( KGameManager.Get().m_combatState.m_ePlayMode == KCombatState.EPlayMode.eSinglePlayerMode )
                {
                    money /= 2;
                }

                if( exp2 )
                {
                    int scoreExp2 = 2 * scoreExp;
                    m_exp.text = scoreExp.ToString() + " X 2 = " + scoreExp2.ToString();
                    userInfo.m_exp += scoreExp2;
                }
                else
                {
                    m_exp.text = scoreExp.ToString() + " X 1 = " + scoreExp.ToString();
                    userInfo.m_exp += scoreExp;
                }

                m_money.text = money.ToString();
                userInfo.ModifyOre( money );

                var batchInfos = userInfo.GetFinalAmmoConsumeInfo();
                // Only this branch reports a victory to the server.
                NetworkHelper.UpgradeUserForResult( money, scoreExp, batchInfos, true, exp2 );

                userInfo.m_victoryCnt++;
            }
        }
    }
}
