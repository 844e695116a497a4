using UnityEngine;

/// <summary>
/// An equipment slot, either free or paid, with separate sprites for its locked and unlocked
/// states.
/// </summary>
public class KGuiSlot : MonoBehaviour
{
	public enum ESlotType
	{
		eFreeSlot = 0,
		ePaySlot,
	};
	public ESlotType m_eSlotType;
	public Collider m_btnCollider;
	public string m_spriteLock;
	public string m_spriteUnlock;
	
	public UISprite m_slotSprite;
	public UILabel m_rankDesc;
	public UILabel m_rankLabel;
	public UISprite m_rankSprite;
	public UILabel m_slotDescLabel;
	public string m_slotName;
    public GameObject m_buySlotBtn;
}
