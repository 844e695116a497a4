using UnityEngine;

/// <summary>
/// Progress bar and name label for a building under construction, positioned over it by the base
/// class.
/// </summary>
public class KGuiConstructionBar : KGui3DFollowTarget
{
	public UILabel m_buildingNameLabel;
	public UILabel m_progressBarLabel;
	public UISlider m_progressSlider;
	public GameObject m_progressGO;

	public KGuiConstructionBar ()
	{
	}
}
