using UnityEngine;

public class KGuiRespawnUnit : MonoBehaviour
{
	public UISlider m_cutdownSlider;
	public UILabel m_cutdownLabel;
	
	public UISprite m_unitIcon;
	public UILabel m_unitName;
	
	public void ShowRespawnInfo(KDBUnit _dbUnit)
	{
		m_unitIcon.spriteName = _dbUnit.m_unitName;
		m_unitName.text = _dbUnit.m_unitName;
	
	    gameObject.SetActive(true);
	}
	
	void Update()
	{
	    KPlayerInfo localPI = KGameManager.Get().m_combatState.m_localPI;
	    if(localPI.m_eState == KPlayerInfo.EState.eWaitForProduce) {
	        // Seconds are truncated, so 2.9 seconds remaining shows as "2".
	        m_cutdownLabel.text = ((int)localPI.m_waitForProduceTimer.GetRemainingTime()).ToString();
	        m_cutdownSlider.sliderValue = 1.0f - localPI.m_waitForProduceTimer.GetRate();
	    }
	    else {
	        // Hides itself once the local player leaves the waiting state; ShowRespawnInfo shows
	        // it again.
	        gameObject.SetActive(false);
	    }
	}
}
