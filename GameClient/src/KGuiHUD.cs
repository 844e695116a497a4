using UnityEngine;

public class KGuiHUD : MonoBehaviour
{
	public GameObject m_flagFac0Prefab;
	public GameObject m_flagFac1Prefab;
	public GameObject m_headInfoPrefab;
	public GameObject m_reloadPrefab;
	public GameObject m_resourceBuildingInfoPrefab;
	
	private Transform m_selfTrans;
	
	private KMsgHandler2<int, KUnit> m_msgOnAddFactionFlag;
	private KMsgHandler1<KResourceBuilding> m_msgOnCreateResourceBuildingUI;
	
	//------------------------------------------------------------------
	void Awake()
	{
		m_selfTrans = transform;
		
		m_msgOnAddFactionFlag = new KMsgHandler2<int, KUnit>(OnAddFactionFlag);
		m_msgOnAddFactionFlag.SubscribeMsg("OnAddFactionFlag");
		
		m_msgOnCreateResourceBuildingUI = new KMsgHandler1<KResourceBuilding>(OnCreateResourceBuildingUI);
		m_msgOnCreateResourceBuildingUI.SubscribeMsg("OnCreateResourceBuildingUI");
	}
	
	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_msgOnAddFactionFlag);
		KMessageManager.UnSubscribeMsg(m_msgOnCreateResourceBuildingUI);
	}
	
	void Update()
	{}
	
	private void OnAddFactionFlag(int _facID, KUnit _unit)
	{
		GameObject newGO = (GameObject)Instantiate(m_headInfoPrefab);
		KGuiHeadInfo guiHeadInfo = newGO.GetComponentInChildren<KGuiHeadInfo>();
		
		Transform curTrans = newGO.transform;
		// Parenting after Instantiate leaves the world transform as it was, so local position and
		// scale are reset here to sit at the HUD origin at unit scale.
		curTrans.parent = m_selfTrans;
		curTrans.localPosition = Vector3.zero;
		curTrans.localScale = Vector3.one;
			
		// Binding the unit last means the tag starts following only after it is parented under the
		// HUD.
		guiHeadInfo.SetOwnerUnit(_unit);
	}
	
	private void OnCreateResourceBuildingUI(KResourceBuilding _rb)
	{
		GameObject newGO = (GameObject)Instantiate(m_resourceBuildingInfoPrefab);
		KGuiResourceBuilding guiRes = newGO.GetComponent<KGuiResourceBuilding>();
		guiRes.m_resBuildingName.text = KLocalizeManager.GetLocalizeText(_rb.m_name);
		
		guiRes.m_resProduction.text = "+$" + _rb.m_productionBonus.ToString();
		
		guiRes.m_followTargetTrans = _rb.m_uiTrans;
		// Copies only the interval; the widget keeps its own timer instance and counts separately
		// from the building's timer.
		guiRes.m_captureTimer.m_fInterval = _rb.m_captureTimer.m_fInterval;
		// Stores the widget on the building so the building can later drive its capture bar and
		// colours.
		_rb.m_uiRB = guiRes;
		
		Transform curTrans = newGO.transform;
		curTrans.parent = m_selfTrans;
		curTrans.localPosition = Vector3.zero;
		curTrans.localScale = Vector3.one;
	}
}
