using UnityEngine;
using GameClient;

/// <summary>
/// Dialog for buying a unit for a fixed time. The chosen duration sets m_curBuyDay, m_curCostGold
/// and m_handSelRatio together, and ConfirmBuyUnit and BuyUnitByCoinsInvoke read all three later.
/// </summary>
public class KGuiUnitPurchasePanel : MonoBehaviour
{
	public GameObject m_uiGO;
	public UILabel m_unitNameLabel;
	public UISprite m_unitIcon;
	public UILabel m_costGoldLabel;

	public KGuiUnitHandselAmmoItem[] m_guiUnitHandselAmmoList;

	private KDBUnit m_dbUnit;

	private KMsgHandler0 m_msgOnBuyUnit;
	private KMsgHandler1<bool> m_msgBuyUnitByCoinsInvoke;

	/// <summary>
	/// The buy/recharge check runs when this timer fires, not on every frame.
	/// </summary>
	private KTimer m_updateTimer = new KTimer(0.1f);

	public GameObject m_btnPurchaseUnit;
	public GameObject m_btnRechargeGold;

	private KMsgHandler0 m_msgOnClick7Day;
	private KMsgHandler0 m_msgOnClick30Day;
	private KMsgHandler0 m_msgOnClick90Day;
	private KMsgHandler0 m_msgOnClick180Day;
	private KMsgHandler0 m_msgOnClick360Day;

	public KGuiTabManager	m_tabMgr;
	public KGuiTab	 m_defaultTab;

	private int m_curCostGold;
	private int m_curBuyDay;
	private int m_handSelRatio = 0;

	// Use this for initialization
	void Start ()
	{
		m_msgBuyUnitByCoinsInvoke = new KMsgHandler1<bool>(BuyUnitByCoinsInvoke);
		m_msgBuyUnitByCoinsInvoke.SubscribeMsg("BuyUnitByCoinsInvoke");

		// 以时间为理由购买坦克By Gold
		m_msgOnBuyUnit = new KMsgHandler0(OnBuyUnit);
		m_msgOnBuyUnit.SubscribeMsg("OnBuyUnit");

		m_msgOnClick7Day = new KMsgHandler0(OnClick7Day);
		m_msgOnClick7Day.SubscribeMsg("OnClick7Day");
		m_msgOnClick30Day = new KMsgHandler0(OnClick30Day);
		m_msgOnClick30Day.SubscribeMsg("OnClick30Day");
		m_msgOnClick90Day = new KMsgHandler0(OnClick90Day);
		m_msgOnClick90Day.SubscribeMsg("OnClick90Day");
		m_msgOnClick180Day = new KMsgHandler0(OnClick180Day);
		m_msgOnClick180Day.SubscribeMsg("OnClick180Day");
		m_msgOnClick360Day = new KMsgHandler0(OnClick360Day);
		m_msgOnClick360Day.SubscribeMsg("OnClick360Day");
	}

	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_msgBuyUnitByCoinsInvoke);
		KMessageManager.UnSubscribeMsg(m_msgOnBuyUnit);

		KMessageManager.UnSubscribeMsg(m_msgOnClick7Day);
		KMessageManager.UnSubscribeMsg(m_msgOnClick30Day);
		KMessageManager.UnSubscribeMsg(m_msgOnClick90Day);
		KMessageManager.UnSubscribeMsg(m_msgOnClick180Day);
		KMessageManager.UnSubscribeMsg(m_msgOnClick360Day);
	}

	void Update()
	{
		// Nothing is priced until BindUnit has run.
		if (m_dbUnit == null)
			return;

		if (m_updateTimer.Update() == true)
		{

			if (KGameManager.Get().m_dbUserInfo.m_gold >= m_curCostGold)
			{
				m_btnPurchaseUnit.SetActive(true);
				m_btnRechargeGold.SetActive(false);
			}
			else
			{
				m_btnPurchaseUnit.SetActive(false);
				m_btnRechargeGold.SetActive(true);
			}
		}
	}

	public void BindUnit(KDBUnit _dbUnit)
	{
		m_dbUnit = _dbUnit;
		m_unitNameLabel.text = _dbUnit.m_unitName;
		m_unitIcon.spriteName = _dbUnit.m_unitName;

		// Each bind resets to the default tab and the 7-day option, so the cost and gift labels
		// match the visible tab.
		m_tabMgr.ActiveTab(m_defaultTab);
		OnClick7Day();
	}

	void OnClick7Day()
	{
		m_curBuyDay = 7;
		m_curCostGold = m_dbUnit.m_costGold;
		m_costGoldLabel.text = m_curCostGold.ToString();
		UpdateHandSelAmmo(1);
	}

	void OnClick30Day()
	{
		m_curBuyDay = 30;
		// The base cost is scaled by a multiplier held in user info. For example, a base cost of
		// 200 with a ratio of 4 shows 800.
		m_curCostGold = m_dbUnit.m_costGold * KGameManager.Get().m_dbUserInfo.m_30dayRatio;
		m_costGoldLabel.text = m_curCostGold.ToString();
		// Gift ammo multiplier for this duration. It is separate from the gold ratio.
		const int ratio = 3;
		UpdateHandSelAmmo(ratio);
	}

	void OnClick90Day()
	{
		m_curBuyDay = 90;
		m_curCostGold = m_dbUnit.m_costGold * KGameManager.Get().m_dbUserInfo.m_90dayRatio;
		m_costGoldLabel.text = m_curCostGold.ToString();
		const int ratio = 9;
		UpdateHandSelAmmo(ratio);
	}

	void OnClick180Day()
	{
		m_curBuyDay = 180;
		m_curCostGold = m_dbUnit.m_costGold * KGameManager.Get().m_dbUserInfo.m_180dayRatio;
		m_costGoldLabel.text = m_curCostGold.ToString();
		const int ratio = 16;
		UpdateHandSelAmmo(ratio);
	}

	void OnClick360Day()
	{
		m_curBuyDay = 360;
		m_curCostGold = m_dbUnit.m_costGold * KGameManager.Get().m_dbUserInfo.m_360dayRatio;
		m_costGoldLabel.text = m_curCostGold.ToString();
		const int ratio = 28;
		UpdateHandSelAmmo(ratio);
	}

	void UpdateHandSelAmmo(int _handSelRatio)
	{
		int idx = 0;
		m_handSelRatio = _handSelRatio;

		// Fills one row per ammo type, so the unit must not have more ammo types than there are
		// rows. Gift count is m_minLoad * 100 * ratio; a min load of 2 on the 30-day option gives
		// 600 rounds.
		for (; idx != m_dbUnit.m_unitAmmoList.Count; ++idx)
		{
			m_guiUnitHandselAmmoList[idx].m_ammoNameLabel.text = KLocalizeManager.GetLocalizeAmmoText(m_dbUnit.m_unitAmmoList[idx].m_ammoName);
			m_guiUnitHandselAmmoList[idx].m_handselCntLabel.text = (m_dbUnit.m_unitAmmoList[idx].m_minLoad * 100 * _handSelRatio).ToString() + KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eDesc_Round);
		}

		// Leftover rows are blanked so that a previously bound unit's entries do not stay visible.
		for (; idx != m_guiUnitHandselAmmoList.Length; ++idx)
		{
			m_guiUnitHandselAmmoList[idx].m_ammoNameLabel.text = string.Empty;
			m_guiUnitHandselAmmoList[idx].m_handselCntLabel.text = string.Empty;
		}
	}

	void OnBuyUnit()
	{
		KHintService hintService = KGameManager.Get().m_hintService;
		hintService.AddStackGameObject(gameObject);
		hintService.m_callBackGO = gameObject;
		hintService.m_yesCallBack = "ConfirmBuyUnit";
		hintService.m_noCallBack = "CancelBuyUnit";
		hintService.ShowQuestion(KLocalizeManager.EMsgID.eDesc_QuestBuyUnit);
	}

	void ConfirmBuyUnit()
	{
		// This shared flag drops a confirm while any request is pending. BuyUnitByCoinsInvoke
		// clears it.
		if (KDBUserInfo.m_isSendingRequest)
			return;

		KDBUserInfo.m_isSendingRequest = true;

		GameClient.NetworkHelper.BuyUnitInTimeByCoins(m_curCostGold, m_dbUnit.m_unitID, m_curBuyDay);

		KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
	}

	void CancelBuyUnit()
	{
	}

	void BuyUnitByCoinsInvoke(bool _isOK)
	{
		KDBUserInfo.m_isSendingRequest = false;
		KGameManager.Get().m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);
		// Queued on both success and failure.
		KGameManager.Get().m_hintService.AddCallbackMsg("OnCloseUnitPurchasePanel");

		if (_isOK == false)
		{
			KGameManager.Get().m_hintService.AddStackGameObject(gameObject);
			KGameManager.Get().m_hintService.ShowHint(KLocalizeManager.EMsgID.eDesc_BuyUnitFailed);
		}
		else
		{
			KGameManager.Get().m_dbUserInfo.ModifyGold(-m_curCostGold);
			m_dbUnit.m_eLockType = KDBUnit.ELockType.eUnlockByTime;
			// The interval is in seconds: 30 days is 30*24*3600 = 2,592,000. Elapsed time restarts
			// at zero.
			m_dbUnit.m_unlockTimer.m_fInterval = m_curBuyDay * 24 * 3600;
			m_dbUnit.m_unlockTimer.m_fElps = 0.0f;

			for (int idx = 0; idx != m_dbUnit.m_unitAmmoList.Count; ++idx)
			{
				// Uses the same formula as the labels in UpdateHandSelAmmo, so the amount granted
				// matches the amount shown.
				int cnt = m_dbUnit.m_unitAmmoList[idx].m_minLoad * 100 * m_handSelRatio;
				m_dbUnit.m_unitAmmoList[idx].m_dbAmmo.m_quantity += cnt;

				GameClient.NetworkHelper.AddAmmo(cnt, m_dbUnit.m_unitAmmoList[idx].m_dbAmmo.m_ammoID);
			}

			KGameManager.Get().m_hintService.AddStackGameObject(gameObject);
			KGameManager.Get().m_hintService.ShowHint(KLocalizeManager.EMsgID.eDesc_BuyUnitSucceed);
			// Refreshes the lock overlays so the unit shows as unlocked by time.
			KGameManager.Get().m_entryState.UpdateGuiUnitLockInfo();
		}
	}
}
