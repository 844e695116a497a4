using UnityEngine;

/// <summary>
/// Holds references for one chat line and has no logic of its own.
/// </summary>
public class KGuiChatItem : MonoBehaviour
{
	public UISprite m_rankSprite;
	public UILabel m_userName;
	public UILabel m_text;
	public GameObject m_addFriendBtn;
	public KGuiString m_param;

}
