using UnityEngine;

/// <summary>
/// Slides a panel between expand and shrink positions; when shrunk it hides itself and shows the
/// expand button instead.
/// </summary>
public class KGuiShrinkManager : MonoBehaviour
{
    public GameObject m_expandBtn;

    public Vector3 m_expandPos;
    public Vector3 m_shrinkPos;


    Transform m_selfTrans;

    public enum EState
    {
        eAtExpandPos,
        eMoveToShrinkPos,
        eAtShrinkPos,
        eMoveToExpandPos
    }
    public EState m_eState;
    public KTimer m_moveTimer = new KTimer(0.25f);

    void Start()
    {
        m_selfTrans = transform;

        // Update runs only while moving; OnShrink and OnExpand re-enable the component.
        enabled = false;
    }

    void OnDestroy()
    {
    }

    public void OnShrink()
    {
        // Requests made mid-move or from the wrong end are ignored.
        if (m_eState == EState.eAtExpandPos)
        {
            m_eState = EState.eMoveToShrinkPos;
            enabled = true;
        }
    }

    public void OnExpand()
    {
        if (m_eState == EState.eAtShrinkPos)
        {
            m_eState = EState.eMoveToExpandPos;
            enabled = true;
        }
    }

    void Update()
    {
        switch (m_eState)
        {
            case EState.eMoveToShrinkPos:
                if (m_moveTimer.Update())
                {
                    m_eState = EState.eAtShrinkPos;
                    // Order matters: the position is set after the object is deactivated so it
                    // reopens from the shrink position.
                    enabled = false;
                    m_expandBtn.SetActive(true);
                    gameObject.SetActive(false);
                    m_selfTrans.localPosition = m_shrinkPos;
                }
                else
                {
                    // Rate is the timer's elapsed fraction; e.g. halfway through the 0.25 s move
                    // the panel is midway.
                    float rate = m_moveTimer.GetRate();
                    Vector3 pos = new Vector3();
                    pos.x = Mathf.Lerp(m_expandPos.x, m_shrinkPos.x, rate);
                    pos.y = Mathf.Lerp(m_expandPos.y, m_shrinkPos.y, rate);
                    pos.z = Mathf.Lerp(m_expandPos.z, m_shrinkPos.z, rate);
                    m_selfTrans.localPosition = pos;
                }
                break;

            case EState.eMoveToExpandPos:
                if (m_moveTimer.Update())
                {
                    m_eState = EState.eAtExpandPos;
                    enabled = false;
                    m_selfTrans.localPosition = m_expandPos;
                }
                else
                {
                    float rate = m_moveTimer.GetRate();
                    Vector3 pos = new Vector3();
                    pos.x = Mathf.Lerp(m_shrinkPos.x, m_expandPos.x, rate);
                    pos.y = Mathf.Lerp(m_shrinkPos.y, m_expandPos.y, rate);
                    pos.z = Mathf.Lerp(m_shrinkPos.z, m_expandPos.z, rate);
                    m_selfTrans.localPosition = pos;
                }
                break;
        }
    }
}
