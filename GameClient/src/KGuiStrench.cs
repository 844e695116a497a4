using UnityEngine;

[System.Serializable]
public class KStrenchItem
{
    public string m_watchName;
    public Transform[] m_watchTransList;
}

[System.Serializable]
public class KStrenchScrollViewItem
{
    public string m_watchName;
    public UIPanel m_scrollPanel;
    public Vector4 m_orgClipRange;
}

public class KGuiStrench : MonoBehaviour
{
    public KStrenchItem[] m_strenchItems;
    public KStrenchScrollViewItem[] m_strenchScrollViewItems;

    /// <summary>
    /// Scale relative to an 800 pixel tall screen; e.g. a 1200 pixel screen gives 1.5.
    /// </summary>
    public float m_heightRatio;
    public float m_scaleCoef = 1.0f;

    KMsgHandler2<int, int> m_onUpdateUIScale;
    float[] m_orgScrollY;

    private void Awake()
    {
        m_onUpdateUIScale = new KMsgHandler2<int, int>(OnUpdateUIScale);
        m_onUpdateUIScale.SubscribeMsg("OnUpdateUIScale", -1);

        // Applied once immediately so the layout is right before any rescale message arrives.
        OnUpdateUIScale(Screen.width, Screen.height);
    }

    private void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_onUpdateUIScale);
    }

    void OnUpdateUIScale(int _width, int _height)
    {
        m_scaleCoef = 1.0f;
        m_heightRatio = m_scaleCoef * _height / 800f;

        for (int tlIdx = 0; tlIdx != m_strenchItems.Length; tlIdx++)
        {
            KStrenchItem tl = m_strenchItems[tlIdx];
            for (int tldx = 0; tldx != tl.m_watchTransList.Length; tldx++)
            {
                tl.m_watchTransList[tldx].localScale = new Vector3(m_heightRatio, m_heightRatio, 1.0f);
            }
        }

        if (m_orgScrollY == null)
        {
            m_orgScrollY = new float[m_strenchScrollViewItems.Length];
            for (int i = 0; i != m_strenchScrollViewItems.Length; i++)
                m_orgScrollY[i] = m_strenchScrollViewItems[i].m_scrollPanel.transform.localPosition.y;
        }

        for (int tlIdx = 0; tlIdx != m_strenchScrollViewItems.Length; tlIdx++)
        {
            Vector3 scrollPos = m_strenchScrollViewItems[tlIdx].m_scrollPanel.transform.localPosition;
            // Each call scales the original y, so repeated messages do not compound the offset.
            scrollPos.y = m_orgScrollY[tlIdx] * m_heightRatio;
            m_strenchScrollViewItems[tlIdx].m_scrollPanel.transform.localPosition = scrollPos;

            Vector4 clipRange = m_strenchScrollViewItems[tlIdx].m_orgClipRange;
            // The stored original clip range is scaled, then shifted by the panel offset so the
            // visible area stays in place after moving the panel.
            clipRange *= m_heightRatio;
            clipRange.y += -scrollPos.y;
            m_strenchScrollViewItems[tlIdx].m_scrollPanel.clipRange = clipRange;
        }
    }
}
