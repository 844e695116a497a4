using UnityEngine;

public class KGameStatistic : MonoBehaviour
{
    public int m_toalFrameCnt;
    public int m_fps;
    public int m_pingIdx = 0;
    public int m_ping;
    public int m_avgPing;

    int m_frameCnt;
    KTimer m_fpsTimer = new KTimer(1.0f);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The tick frame itself is not counted, so m_fps and the total frame count run one frame
        // low per second.
        if (m_fpsTimer.Update())
        {
            m_fps = m_frameCnt;

            m_frameCnt = 0;
        }
        else
        {
            m_frameCnt++;
            m_toalFrameCnt++;    
        }
	}

    void OnGUI()
    {
        GUI.color = Color.red;
        string frameStr = Screen.width.ToString() + "X" + Screen.height.ToString() + ": " + m_fps.ToString() + "  ping:   " + m_ping.ToString();

        // The label is 100 pixels wide at the right edge, so a long string is clipped.
        GUI.Label(new Rect(Screen.width - 100, 0, 100, 20), frameStr);

        string statistic = "idx:  " + m_pingIdx.ToString() + "   ping:   " + m_ping.ToString() + "   avgPing:   " + m_avgPing.ToString();

        GUI.Label(new Rect(Screen.width - 200, 20, 300, 20), statistic);

    }
}
