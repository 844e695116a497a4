using UnityEngine;

/// <summary>
/// Holds the background sprite for an icon entry.
/// </summary>
public class KGuiIconItem : MonoBehaviour
{
    public UISprite            m_iconBK;
}
