using UnityEngine;

public class KGuiActiveBtn : MonoBehaviour 
{
    public KGuiActiveBtnManager m_actBtnMgr;
    public GameObject[] m_activeGOList;
    public GameObject[] m_deactiveGOList;

	/// <summary>
	/// With a manager, only one button of the group is active at a time; without one, clicking only
	/// activates and never toggles back.
	/// </summary>
	void OnClick()
	{
        if (m_actBtnMgr != null)
        {
            m_actBtnMgr.OnClickBotton(this);
        }
        else
        {
            OnActive();
        }
	}

    public void OnActive()
    {
        // Deactivation runs before activation so an object listed in both arrays ends up active.
        for (int i = 0; i != m_deactiveGOList.Length; i++)
            m_deactiveGOList[i].SetActive(false);

        for (int i = 0; i != m_activeGOList.Length; i++)
            m_activeGOList[i].SetActive(true);
    }

    public void OnDeactive()
    {
        for (int i = 0; i != m_deactiveGOList.Length; i++)
            m_deactiveGOList[i].SetActive(true);

        for (int i = 0; i != m_activeGOList.Length; i++)
            m_activeGOList[i].SetActive(false);
    }
}
