using UnityEngine;

[System.Serializable]
public class KGuiBuildingResearch
{
	/// <summary>
	/// Lookup key matched against the building's type name.
	/// </summary>
	public string		m_buildingTypeName;
	public string		m_buildingName;
	public GameObject	m_researchGO;
}
