using UnityEngine;

/// <summary>
/// Serializable so Unity can store and edit these in inspector lists.
/// </summary>
[System.Serializable]
public class KMapItem  {
	public string m_mapName;
	public string m_mapID;
	public string m_iconName;
}
