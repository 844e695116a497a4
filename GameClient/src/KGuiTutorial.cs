using UnityEngine;

public class KGuiTutorial : MonoBehaviour 
{
    public GameObject[]     m_twinklingGOList;

    public KTimer           m_updateTimer = new KTimer(0.25f);
    
    void Update()
    {
        if (m_updateTimer.Update())
        {
            for (int i = 0; i != m_twinklingGOList.Length; i++)
            {
                // Each object's own activeSelf flips, so objects that start in different states
                // blink alternately.
                m_twinklingGOList[i].SetActive(!m_twinklingGOList[i].activeSelf);
            }
        }
    }
}
