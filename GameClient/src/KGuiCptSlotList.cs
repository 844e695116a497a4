using System.Collections.Generic;
using UnityEngine;

public class KGuiCptSlotList : MonoBehaviour 
{
	public KDBUnit m_curDBUnit;
	public KGuiSlot[] m_guiSlot;

	public int m_requestBuySlotIdx = -1;

	private KMsgHandler1<int> m_msgOnBuySlot;
	private KMsgHandler1<bool> m_msgBuySlotInvoke;

	void Awake()
	{
		m_msgOnBuySlot = new KMsgHandler1<int>(OnBuySlot);
		m_msgOnBuySlot.SubscribeMsg("OnBuySlot");

		m_msgBuySlotInvoke = new KMsgHandler1<bool>(BuySlotInvoke);
		m_msgBuySlotInvoke.SubscribeMsg("BuySlotInvoke");
	}

	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_msgOnBuySlot);
		KMessageManager.UnSubscribeMsg(m_msgBuySlotInvoke);
	}

	/// <summary>
	/// Refreshes every slot from the user's rank and the unit's data. The first pass sets lock
	/// state and default names, and the second pass then overwrites the icon and label of any slot
	/// that holds a technology, so the two passes must stay in this order.
	/// </summary>
	public void UpdateAllCptSlotUI(KDBUserInfo _dbUserInfo, KDBRank _dbUserRank, KDBUnit _curDBUnit, Dictionary<string, KGuiEquipment> _mapGuiEquipment)
	{
		m_curDBUnit = _curDBUnit;
		// 设置车组的插槽
		for (int idx = 0; idx != m_guiSlot.Length; ++idx)
		{
			KGuiSlot guiSlot = m_guiSlot[idx];

			if (guiSlot.m_eSlotType == KGuiSlot.ESlotType.eFreeSlot)
			{
				// m_rankSlot is indexed like m_guiSlot, so it must have an entry for every free
				// slot index.
				KDBRank guiSlotRank = _dbUserInfo.GetRank(_dbUserInfo.m_rankSlot[idx]);

				if (_dbUserRank.m_rankLevel < guiSlotRank.m_rankLevel) //锁
				{
					guiSlot.m_slotSprite.spriteName = m_guiSlot[idx].m_spriteLock;
					guiSlot.m_rankDesc.enabled = true;
					guiSlot.m_rankLabel.enabled = true;
					guiSlot.m_rankLabel.text = _dbUserInfo.GetRankLocalizeID(guiSlotRank.m_rankName);
					guiSlot.m_rankSprite.enabled = true;
					guiSlot.m_rankSprite.spriteName = _dbUserInfo.GetRankSpriteID(guiSlotRank.m_rankName);
					guiSlot.m_btnCollider.enabled = false;
				}
				else //没锁
				{
					m_guiSlot[idx].m_slotSprite.spriteName = m_guiSlot[idx].m_spriteUnlock;
					guiSlot.m_rankDesc.enabled = false;
					guiSlot.m_rankLabel.enabled = false;
					guiSlot.m_rankSprite.enabled = false;
					guiSlot.m_btnCollider.enabled = true;
				}
			}
			else if (guiSlot.m_eSlotType == KGuiSlot.ESlotType.ePaySlot)
			{
				// Pay slots start at index 6 of m_guiSlot, so gui slot 6 reads m_paySlot[0]. A
				// value of 0 means the slot has not been bought.
				int payIdx = idx - 6;
				if (_curDBUnit.m_paySlot[payIdx] == 0)
				{
					guiSlot.m_slotSprite.spriteName = m_guiSlot[idx].m_spriteLock;
					guiSlot.m_btnCollider.enabled = false;
					guiSlot.m_buySlotBtn.SetActive(true);
				}
				else
				{
					m_guiSlot[idx].m_slotSprite.spriteName = m_guiSlot[idx].m_spriteUnlock;
					guiSlot.m_btnCollider.enabled = true;
					guiSlot.m_buySlotBtn.SetActive(false);
				}
			}

			m_guiSlot[idx].m_slotDescLabel.text = m_guiSlot[idx].m_slotName;
		}

		// m_slots is indexed like m_guiSlot, so it must not be longer. Every tech name found here
		// must be a key in _mapGuiEquipment, or the lookup throws.
		for (int idx = 0; idx != _curDBUnit.m_slots.Length; ++idx)
		{
			// 设置唯一插槽的配件
			KDBTechnology dbTech = _curDBUnit.m_slots[idx];
			if (dbTech != null)
			{
				KGuiEquipment guiEquipment = (KGuiEquipment)_mapGuiEquipment[dbTech.m_techName];
				m_guiSlot[idx].m_slotSprite.spriteName = guiEquipment.m_equipIcon.spriteName;
				m_guiSlot[idx].m_slotDescLabel.text = KLocalizeManager.GetLocalizeText("eTech_"+guiEquipment.m_equipName);
			}
		}
	}

	public void UpdateCptSlotUI(int _idx, KGuiEquipment _guiEquip)
	{
		m_guiSlot[_idx].m_slotSprite.spriteName = _guiEquip.m_equipIcon.spriteName;
		m_guiSlot[_idx].m_slotDescLabel.text = _guiEquip.m_equipLabel.text;
	}

	public void ResetCptSlotUI(int _idx)
	{
		m_guiSlot[_idx].m_slotSprite.spriteName = m_guiSlot[_idx].m_spriteUnlock;
		m_guiSlot[_idx].m_slotDescLabel.text = m_guiSlot[_idx].m_slotName;
	}

	void OnBuySlot(int _idx)
	{
		// The index is stored before the gold check, so ConfirmBuySlot and BuySlotInvoke later use
		// whatever slot was requested last.
		m_requestBuySlotIdx = _idx;
		KHintService hintMgr = KGameManager.Get().m_hintService;

		if (KGameManager.Get().m_dbUserInfo.m_gold < KGameManager.Get().m_dbUserInfo.m_buySlotCost)
		{
			hintMgr.ShowError(KLocalizeManager.EMsgID.eDesc_NotEnough50GoldToBuySlot);
			return;
		}

		hintMgr.ShowQuestion(KLocalizeManager.EMsgID.eDesc_QuestBuySlot);
		// The callbacks are given by method name on this GameObject, so ConfirmBuySlot and
		// CancelLottery must keep these names.
		hintMgr.m_callBackGO = gameObject;
		hintMgr.m_yesCallBack = "ConfirmBuySlot";
		hintMgr.m_noCallBack = "CancelLottery";
	}

	void ConfirmBuySlot()
	{
		Debug.Log("BuySlot: "+m_curDBUnit.m_unitID + " : "+m_requestBuySlotIdx);
		GameClient.NetworkHelper.BuySlot(m_curDBUnit.m_unitID, m_requestBuySlotIdx);
		KGameManager.Get().m_hintService.ShowBusy(true, KLocalizeManager.EMsgID.eWaitForSyncNetworkData);
	}

	void CancelLottery()
	{
	}

	void BuySlotInvoke(bool _isOK)
	{
		KGameManager.Get().m_hintService.ShowBusy(false, KLocalizeManager.EMsgID.eInvalidID);

		if (_isOK == true)
		{
			// The requested index is one-based here. For example, request 7 gives gui slot 6 and
			// m_paySlot[0]. Gold is only deducted locally after the server reports success.
			int idx = m_requestBuySlotIdx-1;
			// 设置车组的插槽
			m_curDBUnit.m_paySlot[idx - 6] = 1;
			m_guiSlot[idx].m_slotSprite.spriteName = m_guiSlot[idx].m_spriteUnlock;
			m_guiSlot[idx].m_btnCollider.enabled = true;
			m_guiSlot[idx].m_buySlotBtn.SetActive(false);
			KGameManager.Get().m_dbUserInfo.ModifyGold(-KGameManager.Get().m_dbUserInfo.m_buySlotCost);
		}
	}
}
