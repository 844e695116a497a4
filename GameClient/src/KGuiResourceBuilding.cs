using UnityEngine;

public class KGuiResourceBuilding : KGui3DFollowTarget
{	
	public UISprite m_captureForeground;
	public GameObject m_captureUI;
	public KTimer m_captureTimer = new KTimer(1.0f);
	
	public UILabel m_resBuildingName;
	public UISlider m_captureSlider;
	
	public Color m_friendClr;
	public Color m_enemyClr;
	
	public UILabel m_resProduction;

	void Start()
	{ }
	
	void Update()
	{
		if(m_captureUI.activeInHierarchy)
		{
			// When the timer expires the bar hides and the timer is reset, so each capture starts
			// from zero.
			if(m_captureTimer.Update())
			{
				HideCaptureProgressBar();
			}
			else
			{
				m_captureSlider.sliderValue = m_captureTimer.GetRate();
			}
		}
	}
	
	public void HideCaptureProgressBar()
	{
		m_captureUI.SetActive(false);
		m_captureTimer.Reset();
	}
	
	public void ShowCaptureProgressBar()
	{
		m_captureUI.SetActive(true);
	}
	
	public void ChangeColor(bool _isFriend)
	{
		if(_isFriend)
		{
			m_resBuildingName.color = m_friendClr;
			m_resProduction.color = m_friendClr;
		}
		else
		{
			m_resBuildingName.color = m_enemyClr;
			m_resProduction.color = m_enemyClr;
		}
	}
}
