using UnityEngine;

/// <summary>
/// Holds one server entry's address and its list widgets, with no logic.
/// </summary>
public class KServerItem : MonoBehaviour
{
	public string m_serverIP;
	public UISprite m_bk;
	public UILabel m_serverDescLabel;


}
