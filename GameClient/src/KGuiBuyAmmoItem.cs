using UnityEngine;

public class KGuiBuyAmmoItem : MonoBehaviour
{
    public string m_ammoName;
    public UISprite m_ammoSprite;

    public string m_requireTechName;

    public UILabel m_labelQuantity;
    public UILabel m_labelUnitPrice;

    public GameObject m_ammoInfo;
    public KGuiTab m_ammoTabBtn;

    public int m_tabIdx = -1;
    public int m_pageIdx = -1;
}
