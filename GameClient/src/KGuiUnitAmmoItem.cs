using UnityEngine;


/// <summary>
/// One ammo entry with its name, icon, count and button; m_ammoNameParam stores a parameter for the
/// button's handler.
/// </summary>
public class KGuiUnitAmmoItem : MonoBehaviour
{
	public UILabel m_ammoNameLabel;
	public UISprite m_ammoIcon;
	public UILabel m_ammoCntLabel;
	public UISprite m_bkIcon;
	public UIButton m_btn;
	public KGuiString m_ammoNameParam;
}
