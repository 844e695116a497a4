using UnityEngine;

public class KGuiCamZoom : MonoBehaviour
{
	public UISprite m_zoomSprite;
	public string m_curZoom;
	public string m_zoom1;
	public string m_zoom2;
	public string m_zoom4;
	private KMsgHandler0 m_msgHandler;

	public KGuiCamZoom ()
	{
	}

	private void Start()
	{
		m_msgHandler = new KMsgHandler0(CameraZoom);
		m_msgHandler.SubscribeMsg("OnCamDistChange", -1);
	}

	private void OnDestroy()
	{
		KMessageManager.UnSubscribeMsg (m_msgHandler);
	}

	/// <summary>
	/// Each camera distance change steps the icon through the cycle 1 → 4 → 2 → 1; any other
	/// m_curZoom value leaves it unchanged.
	/// </summary>
	private void CameraZoom()
	{
		if (m_curZoom == m_zoom1) {
			m_zoomSprite.spriteName = m_zoom4;
			m_curZoom = m_zoom4;
		} else if (m_curZoom == m_zoom4) {
			m_zoomSprite.spriteName = m_zoom2;
			m_curZoom = m_zoom2;
		} else if (m_curZoom == m_zoom2) {
			m_zoomSprite.spriteName = m_zoom1;
			m_curZoom = m_zoom1;
		}
	}

	public void Reset()
	{
		m_curZoom = m_zoom2;
		m_zoomSprite.spriteName = m_zoom2;
	}
}
