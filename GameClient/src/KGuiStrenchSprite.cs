using UnityEngine;

public class KGuiStrenchSprite : MonoBehaviour
{
    Transform m_selfTrans;

    KMsgHandler2<int, int> m_onUpdateUIScale;

    void Start()
    {
        m_selfTrans = transform;

        m_onUpdateUIScale = new KMsgHandler2<int, int>(OnUpdateUIScale);
        m_onUpdateUIScale.SubscribeMsg("OnUpdateUIScale", -1);

        OnUpdateUIScale(Screen.width, Screen.height);
    }

    private void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_onUpdateUIScale);
    }

    void OnUpdateUIScale(int _width, int _height)
    {
        // Width scale is the screen width in 800-pixel-height units; e.g. 1600 by 800 gives 1600,
        // 1920 by 1200 gives 1200. Y scale is kept.
        float newWidth = _width / (_height / 800f);
        float scaleY = m_selfTrans.localScale.y;
        m_selfTrans.localScale = new Vector3(newWidth, scaleY, 1.0f);
    }
}
