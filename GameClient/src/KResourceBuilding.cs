using UnityEngine;
using System.Collections.Generic;
using GameClient;

/// <summary>
/// Capturable building; the server runs the capture state machine and pushes ownership to clients
/// over the network view.
/// </summary>
public class KResourceBuilding : MonoBehaviour
{
	public string m_name;
	public Transform m_uiTrans;
	public Transform m_captureTrans;
	public KGuiResourceBuilding m_uiRB;
	public int m_firstCaptureBonus;
	public int m_productionBonus;

	void Start()
	{
		m_nv = GetComponent<NetworkView>();

		m_rpcRequestInitResourceBuilding = new KMsgHandler1<NetworkPlayer>(RequestInitResourceBuilding);
		m_rpcRequestInitResourceBuilding.SubscribeMsg("RequestInitResourceBuilding", gameObject);

		m_rpcShowCaptureProgressBar = new KMsgHandler0(ShowCaptureProgressBar);
		m_rpcShowCaptureProgressBar.SubscribeMsg("ShowCaptureProgressBar", gameObject);

		m_rpcHideCaptureProgressBar = new KMsgHandler0(HideCaptureProgressBar);
		m_rpcHideCaptureProgressBar.SubscribeMsg("HideCaptureProgressBar", gameObject);

		m_rpcSetOwnerFaction = new KMsgHandler1<int>(SetOwnerFaction);
		m_rpcSetOwnerFaction.SubscribeMsg("SetOwnerFaction", gameObject);

		// Production per minute. With the default 30 s production timer and a bonus of 5, this is
		// 5 * (60 / 30) = 10.
		m_efficiency = m_productionBonus * (60f / (float)m_productionTimer.m_fInterval);

		// Counted into the total whether or not anyone owns the building.
		KGameManager.Get().m_combatState.m_totalProduct += m_efficiency;
	}

	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_rpcRequestInitResourceBuilding);
		KMessageManager.UnSubscribeMsg(m_rpcShowCaptureProgressBar);
		KMessageManager.UnSubscribeMsg(m_rpcHideCaptureProgressBar);
		KMessageManager.UnSubscribeMsg(m_rpcSetOwnerFaction);
	}

	/// <summary>
	/// Despite the name, this returns true for units to drop from the trigger list, meaning null or
	/// counting down to destruction.
	/// </summary>
	bool IsValidUnit(KUnit _unit)
	{
		if (_unit == null || _unit.m_eUnitState == KUnit.EUnitState.eCountdownDestory)
		{
			return true;
		}

		return false;
	}

	void Update()
	{
		if (KGameManager.Get().m_combatState.m_startCombat == false)
		{
			return;
		}
		// Prune dead units first so the counts and the [0] index below only see live units.
		m_triggerUnitList.RemoveAll(IsValidUnit);

		switch (m_eState)
		{
			case EState.eUnInit:
				if (Network.peerType == NetworkPeerType.Server)
				{
					m_eState = EState.eUnCapture;

					KMsg1 msg = new KMsg1("OnCreateResourceBuildingUI", this);
					msg.Emit(-1, true);
				}
				else if (Network.peerType == NetworkPeerType.Client)
				{
					m_eState = EState.eUnCapture;

					KMsg1 msg = new KMsg1("OnCreateResourceBuildingUI", this);
					msg.Emit(-1, true);

					// A client asks the server for the current owner and then disables itself, so
					// only the server runs the capture logic.
					m_nv.RPC("RequestInitResourceBuilding", RPCMode.Server, Network.player);

					this.enabled = false;
				}
				break;
			case EState.eUnCapture:
				if (m_triggerUnitList.Count != 0)
				{
					m_eState = EState.eBeingCapture;
				}
				break;
			case EState.eBeingCapture:
				if (m_triggerUnitList.Count == 0)
				{
					// If no units are left, the building falls back to the state it had before the
					// capture began.
					if(m_ownFacLayer == -1)
					{
						m_eState = EState.eUnCapture;
					}
					else
					{
						m_eState = EState.eCaptured;
					}

					m_nv.RPC("HideCaptureProgressBar", RPCMode.All);
					m_isShowCaptureProgress = false;
					m_captureTimer.Reset();
					return;
				}

				int enemyCount = 0;
				int friendCount = 0;
				foreach (KUnit tmpUnit in m_triggerUnitList)
				{
					// Friend and enemy are judged against the local player's faction; the capture
					// only needs the units to be all one side.
					if(tmpUnit.gameObject.layer == KGameManager.Get().m_combatState.m_localPI.m_facLayer)
					{
						friendCount++;
					}
					else
					{
						enemyCount++;
					}
				}
				// Contested capture stops the timer; an unopposed one runs it for one second by
				// default.
				if (enemyCount == 0 || friendCount == 0)
				{
					if (m_captureTimer.Update())
					{
						m_nv.RPC("HideCaptureProgressBar", RPCMode.All);
						m_isShowCaptureProgress = false;
						// The first unit's layer is taken as the new owner, which is valid because
						// every unit here is on the same side.
						SetOwnerFaction(m_triggerUnitList[0].gameObject.layer);
						m_nv.RPC("SetOwnerFaction", RPCMode.Others, m_ownFacLayer);
						m_eState = EState.eCaptured;

						KMsg2 msg = new KMsg2("FirstCaptureBonus", m_firstCaptureBonus, true);
						msg.Emit(m_triggerUnitList[0].m_pi.gameObject, true);
					}
					else
					{
						// The flag keeps the show RPC from being sent every frame.
						if (m_isShowCaptureProgress == false)
						{
							m_nv.RPC("ShowCaptureProgressBar", RPCMode.All);
							m_isShowCaptureProgress = true;
						}
					}
				}
				else
				{
					m_nv.RPC("HideCaptureProgressBar", RPCMode.All);
					m_isShowCaptureProgress = false;
					m_captureTimer.Reset();
				}
				break;
			case EState.eCaptured:
				if (m_productionTimer.Update())
				{
					KMsg2 msg = new KMsg2("ProductionBonus", m_productionBonus, false);
					// This fires every production interval while the building is owned.
					msg.Emit(m_ownFacLayer, true);
				}

				//如果存活怪物均为敌方，允许夺取
				int leaveFriendCount = 0;
				int leaveEnemyCount = 0;
				foreach (KUnit tmpUnit in m_triggerUnitList)
				{
					if(tmpUnit.gameObject.layer == m_ownFacLayer)
					{
						leaveFriendCount++;
					}
					else
					{
						leaveEnemyCount++;
					}
				}
				// Ownership can only be challenged when no owner units remain inside.
				if (leaveFriendCount == 0 && leaveEnemyCount != 0)
				{
					m_eState = EState.eBeingCapture;
				}
				break;
		}
	}

	bool m_isShowCaptureProgress = false;
	NetworkView m_nv;
	KMsgHandler1<NetworkPlayer> m_rpcRequestInitResourceBuilding;
	KMsgHandler0 m_rpcShowCaptureProgressBar;
	KMsgHandler0 m_rpcHideCaptureProgressBar;
	KMsgHandler1<int> m_rpcSetOwnerFaction;

	[RPC]
	void RequestInitResourceBuilding(NetworkPlayer _np)
	{
		m_nv.RPC("SetOwnerFaction", _np, m_ownFacLayer);
	}

	[RPC]
	void ShowCaptureProgressBar()
	{
		m_uiRB.ShowCaptureProgressBar();
	}

	[RPC]
	void HideCaptureProgressBar()
	{
		m_uiRB.HideCaptureProgressBar();
	}

	/// <summary>
	/// Layers 8 and 9 map to faction 0 and faction 1. The old owner's share is removed before the
	/// new one is added, so the per-faction totals stay consistent; -1 means unowned.
	/// </summary>
	[RPC]
	void SetOwnerFaction(int _facID)
	{
		if (m_ownFacLayer == 8)
		{
			KGameManager.Get().m_combatState.m_fac0OwnProduct -= m_efficiency;
		}
		if(m_ownFacLayer == 9)
		{
			KGameManager.Get().m_combatState.m_fac1OwnProduct -= m_efficiency;
		}
		if (_facID == 8)
		{
			KGameManager.Get().m_combatState.m_fac0OwnProduct += m_efficiency;
		}
		if (_facID == 9)
		{
			KGameManager.Get().m_combatState.m_fac1OwnProduct += m_efficiency;
		}
		m_ownFacLayer = _facID;
		if(m_ownFacLayer == -1)
		{
			return;
		}

		if(m_ownFacLayer == KGameManager.Get().m_combatState.m_localPI.m_facLayer)
		{
			m_uiRB.ChangeColor(true);
		}
		else
		{
			m_uiRB.ChangeColor(false);
		}
	}

	void OnNotifyTriggerEnter(Collider _otherCollider)
	{
		KUnitCollider kuc = _otherCollider.GetComponent<KUnitCollider>();
		if (kuc == null || kuc.m_unit == null)
		{
			return;
		}
		// A unit with several colliders can be added more than once, and each exit removes only
		// one entry.
		m_triggerUnitList.Add(kuc.m_unit);
	}

	void OnNotifyTriggerExit(Collider _otherCollider)
	{
		KUnitCollider kuc = _otherCollider.GetComponent<KUnitCollider>();
		if (kuc == null || kuc.m_unit == null)
		{
			return;
		}
		m_triggerUnitList.Remove(kuc.m_unit);
	}

	public enum EState
	{
		eUnInit,
		eUnCapture,
		eBeingCapture,
		eCaptured,
	}

	public EState m_eState;
	public KTimer m_productionTimer = new KTimer(30f);
	public KTimer m_captureTimer = new KTimer(1f);
	List<KUnit> m_triggerUnitList = new List<KUnit>();
	public int m_ownFacLayer = -1;

	public float m_efficiency;
}
