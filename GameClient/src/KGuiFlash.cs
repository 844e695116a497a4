using UnityEngine;

/// <summary>
/// Toggles every listed sprite and label every 0.2 seconds, so they blink with a 0.4 second period.
/// </summary>
public class KGuiFlash : MonoBehaviour 
{
        public UISprite[] m_spriteGrp;
        public UILabel[] m_labelGrp;

        public KTimer m_updateTimer = new KTimer(0.2f);

        void Update()
        {
            if (m_updateTimer.Update())
            {
                for (int i = 0; i != m_spriteGrp.Length; i++)
                    m_spriteGrp[i].enabled = !m_spriteGrp[i].enabled;
                for (int i = 0; i != m_labelGrp.Length; i++)
                    m_labelGrp[i].enabled = !m_labelGrp[i].enabled;
            }
        }
}
