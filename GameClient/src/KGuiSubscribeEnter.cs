using UnityEngine;

public class KGuiSubscribeEnter : MonoBehaviour
{
    public UIInput m_uiInput;
    public string m_msgID;

    void Update()
    {
        // Enter with an empty input emits nothing.
        if (m_uiInput.text.Length != 0 && Input.GetKeyDown(KeyCode.Return))
        {
            KMsg msg = new KMsg(m_msgID);
            msg.Emit();
        }
    }
}
