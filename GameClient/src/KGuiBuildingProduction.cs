using UnityEngine;

[System.Serializable]
public class KGuiBuildingProduction
{
	/// <summary>
	/// Lookup key matched against the template's building name.
	/// </summary>
	public string			m_buildingTypeName;
	public string			m_buildingName;
	public GameObject 		m_productionGO;
}
