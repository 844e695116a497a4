using UnityEngine;

public class KGuiCombatAmmoItem : MonoBehaviour
{
	public UILabel m_ammoNameLabel;
	public UILabel m_ammoDamageLabel;
	public UILabel m_ammoCountLabel;
	public KGuiString m_ammoName;
	public UIButton m_btn;
	public UILabel m_buy;
	public UILabel m_noNeedBuy;

	public KGuiCombatAmmoItem ()
	{
	}

	public void ShowBuyBtn()
	{
		m_btn.isEnabled = true;
		m_buy.enabled = true;
		m_noNeedBuy.enabled = false;
	}

	/// <summary>
	/// The button is disabled and its colour refreshed right away, so it looks disabled at once.
	/// </summary>
	public void ShowNoNeedBuy()
	{
		m_btn.isEnabled = false;
		m_btn.UpdateColor (false, true);
		m_buy.enabled = false;
		m_noNeedBuy.enabled = true;
	}
}
