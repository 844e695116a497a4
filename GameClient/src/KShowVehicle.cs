using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class KVehicleInfo
{
	public string m_vehicleName;
	public GameObject m_vehicle;
}

public class KShowVehicle : MonoBehaviour
{
	void Awake()
	{
		m_msgShowVehicle = new KMsgHandler1<string>(ShowVehicle);
		m_msgShowVehicle.SubscribeMsg("ShowVehicle", -1);

		// Names must be unique; a duplicate name makes Dictionary.Add throw.
		for (int i = 0; i != m_showVehicles.Length; i++)
		{
			m_mapVehicle.Add(m_showVehicles[i].m_vehicleName, m_showVehicles[i]);
		}
	}

	void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg(m_msgShowVehicle);
	}

	void ShowVehicle(string _vehicleName)
	{
		// m_curShowVehicle must be assigned before the first call. An unknown name throws
		// KeyNotFoundException after the current vehicle is already hidden.
		m_curShowVehicle.SetActive(false);
		KVehicleInfo vehicleInfo = m_mapVehicle[_vehicleName];
		m_curShowVehicle = vehicleInfo.m_vehicle;
		m_curShowVehicle.SetActive(true);
	}

	public KVehicleInfo[] m_showVehicles;
	public GameObject m_curShowVehicle;
	Dictionary<string, KVehicleInfo> m_mapVehicle = new Dictionary<string, KVehicleInfo>();
	KMsgHandler1<string> m_msgShowVehicle;
}
