using UnityEngine;

public class KGuiProductItem : MonoBehaviour
{
	public string m_productName;
	public GameObject m_productInfoGO;
	public string m_requireTech;
	public UILabel m_countLabel;
	public UILabel m_oreConsumeLabel;
	public UISprite m_ammoSprite;
	public GameObject m_InProgressGO;
}
