using UnityEngine;

public class KGuiEquipment : MonoBehaviour 
{
	public string m_equipName;
	public GameObject m_btnMount;
	public GameObject m_btnUnmount;
	public GameObject m_requireLabel;
	public GameObject m_otherMountLabel;
	public GameObject m_notMatchUnitLabel;
	public UISprite m_equipIcon;
	public UILabel m_equipLabel;
	public GameObject m_okSprite;
	public UILabel m_bonusLabel;

	/// <summary>
	/// Each Show method switches off every other state object before turning its own on, so only
	/// one state shows at a time.
	/// </summary>
	public  void ShowMountBotton()
	{
		m_requireLabel.SetActive(false);
		m_btnUnmount.SetActive(false);
		m_otherMountLabel.SetActive(false);
		m_notMatchUnitLabel.SetActive(false);

		m_okSprite.SetActive(false);
		m_btnMount.SetActive(true);
	}

	public void ShowUnmountBotton()
	{
		m_requireLabel.SetActive(false);

		m_btnMount.SetActive(false);
		m_otherMountLabel.SetActive(false);
		m_notMatchUnitLabel.SetActive(false);

		// The ok sprite is shown only in the unmount and other-mount states.
		m_okSprite.SetActive(true);
		m_btnUnmount.SetActive(true);
	}

	public void ShowOtherMountLabel()
	{
		m_requireLabel.SetActive(false);
		m_btnMount.SetActive(false);
		m_btnUnmount.SetActive(false);
		m_notMatchUnitLabel.SetActive(false);

		m_okSprite.SetActive(true);
		m_otherMountLabel.SetActive(true);
	}

	public void ShowRequireLabel()
	{
		m_btnMount.SetActive(false);
		m_btnUnmount.SetActive(false);
		m_otherMountLabel.SetActive(false);
		m_notMatchUnitLabel.SetActive(false);

		m_okSprite.SetActive(false);
		m_requireLabel.SetActive(true);
	}

	public void ShowNotMatchUnitLabel()
	{
		m_requireLabel.SetActive(false);
		m_btnMount.SetActive(false);
		m_btnUnmount.SetActive(false);
		m_otherMountLabel.SetActive(false);

		m_okSprite.SetActive(false);
		m_notMatchUnitLabel.SetActive(true);
	}

	/// <summary>
	/// Hides every state object and leaves none visible.
	/// </summary>
	void Reset()
	{
		m_requireLabel.SetActive(false);
		m_btnMount.SetActive(false);
		m_btnUnmount.SetActive(false);
		m_otherMountLabel.SetActive(false);
		m_notMatchUnitLabel.SetActive(false);
		
		m_okSprite.SetActive(false);
	}
}
