using UnityEngine;

public class KGuiClock : MonoBehaviour
{
	public UILabel m_clockLabel;
	private KTimer m_updateTimer = new KTimer(1.0f);
	
	public KGuiClock ()
	{
	}
	
	// Update is called once per frame
	void Update () {
		if (m_updateTimer.Update ()) {
			// Shows time since level load, refreshed once per second.
			m_clockLabel.text = KAuxLib.FormatSeconds ((int)Time.timeSinceLevelLoad);
		}
	}
}
