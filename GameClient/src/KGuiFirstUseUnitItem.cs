using UnityEngine;

public class KGuiFirstUseUnitItem : MonoBehaviour
{
    public string m_unitName;
    public KDBUserInfo.ETutorial m_eFirstUseUnit;
}
