using UnityEngine;

public class KGuiResourcePanel : MonoBehaviour
{
	public UILabel m_oreLabel;
	public UILabel m_goldLabel;
	
	void Update()
	{
	    // Polled every frame with no change check.
	    KDBUserInfo dbPI = KGameManager.Get().m_dbUserInfo;
	    m_oreLabel.text = dbPI.m_ore.ToString();
	    m_goldLabel.text = dbPI.m_gold.ToString();
	}
	
}
