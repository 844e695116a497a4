using UnityEngine;

public class KGuiStarManager : MonoBehaviour
{
    public string m_fullStarSpriteName;
    public string m_halfStarSpriteName;
    public string m_emptyStarSpriteName;

    public UISprite[] m_starSprites;

    /// <summary>
    /// Value 2.5 with five sprites gives two full, one half and two empty stars; the value must not
    /// exceed the sprite count, and a fraction needs one spare sprite.
    /// </summary>
    public void ShowStar(float _value)
    {
        int idx = (int)_value;
        for (int i = 0; i != idx; i++)
            m_starSprites[i].spriteName = m_fullStarSpriteName;

        float halfVal = _value - idx;
        // Any nonzero fraction, however small, shows a half star.
        if (halfVal > 0)
        {
            m_starSprites[idx].spriteName = m_halfStarSpriteName;
            idx++;
        }

        for (; idx < m_starSprites.Length; idx++)
            m_starSprites[idx].spriteName = m_emptyStarSpriteName;
    }
}
