using UnityEngine;

/// <summary>
/// Holds a label reference; Update does nothing each frame.
/// </summary>
public class KGuiLabelVerify : MonoBehaviour
{
    public UILabel          m_label;

    void Update()
    {
    }
}
