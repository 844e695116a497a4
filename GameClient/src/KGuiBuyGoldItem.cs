using UnityEngine;

public class KGuiBuyGoldItem : MonoBehaviour
{
    public UILabel m_goldCountLabel;
    public UILabel m_priceLabel;
    public float m_dollar;
}
