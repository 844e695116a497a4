using UnityEngine;

public class KDebugDetectTarget : MonoBehaviour
{
    /// <summary>
    /// Toggles the line renderer on each tick of this 0.05 second timer, so the debug line blinks
    /// while a target is tracked.
    /// </summary>
    public KTimer m_flashTimer = new KTimer(0.05f);
    public LineRenderer m_lineRdr;
    Transform m_srcTrans;
    Transform m_dstTrans;
    
    public void Disable()
    {
        m_srcTrans = null;
        m_dstTrans = null;
    }

    /// <summary>
    /// Activates the object itself, so Update can run even after it turned itself off.
    /// </summary>
    public void SetTargetPosition (Transform _srcTrans, Transform _dstTrans)
    {
        gameObject.SetActive(true);
        m_srcTrans = _srcTrans;
        m_dstTrans = _dstTrans;   
    }
	
	// Update is called once per frame
	void Update ()
    {
        // A destroyed source or target compares equal to null in Unity, so the line hides itself
        // once either end is gone.
        if (m_srcTrans == null || m_dstTrans == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        m_lineRdr.SetPosition(0, m_srcTrans.position);
        m_lineRdr.SetPosition(1, m_dstTrans.position);

        if (m_flashTimer.Update())
            m_lineRdr.enabled = !m_lineRdr.enabled;
	}
}
