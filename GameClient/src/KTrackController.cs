using UnityEngine;

/// <summary>
/// Scrolls track textures in step with the distance moved along the vehicle's forward axis.
/// </summary>
public class KTrackController : MonoBehaviour
{
    public enum EOffsetDir
    {
        eOffsetX,
        eOffsetY,
    }

    public Transform            m_refTrans;
    public EOffsetDir           m_eOffsetDir = EOffsetDir.eOffsetY;
    public bool                 m_needScrollNormalMap = false;

    private Transform           m_trans;
    private Material            m_mtl;
    private Vector3             m_lastPos;
    private Vector3             m_lastForward;
    private bool                m_isVisible = false;
    /// <summary>
    /// Each world unit moved scrolls the texture by 0.75 UV units.
    /// </summary>
    private float               m_trackCoef = 0.75f;
    private bool                m_isClose = true;

    #region callback

    private void Start ()
    {
        if (m_refTrans == null) {
            m_refTrans = transform.parent;
        }
        m_trans = transform;
        m_lastPos = m_trans.position;
        m_lastForward = m_refTrans.forward.normalized;
        // renderer.material makes a per-instance copy, so each track scrolls on its own.
        m_mtl = renderer.material;
    }

    private void OnBecameVisible ()
    {
        m_isVisible = true;
    }

    private void OnBecameInvisible ()
    {
        m_isVisible = false;
    }

    #endregion

    public void SetCloseFlag (bool _isClose)
    {
        m_isClose = _isClose;
    }

    private void FixedUpdate ()
    {
        // While hidden or not close, m_lastPos is not updated, so the first visible step scrolls
        // by all movement made meanwhile.
        if (!m_isVisible) {
            return;
        }

        if (!m_isClose) {
            return;
        }

        if (m_trans.position != m_lastPos) {
            Vector3 diffDir = m_trans.position - m_lastPos;
            // Uses the previous step's forward, so reversing gives a negative dot and scrolls the
            // other way.
            float dot = Vector3.Dot (diffDir, m_lastForward);

            if (m_eOffsetDir == EOffsetDir.eOffsetX) {
                Vector2 mainTexOffset = m_mtl.GetTextureOffset ("_MainTex");
                mainTexOffset.x += dot * m_trackCoef;
                m_mtl.SetTextureOffset ("_MainTex", mainTexOffset);
                if (m_needScrollNormalMap) {
                    mainTexOffset = m_mtl.GetTextureOffset ("_BumpMap");
                    mainTexOffset.x += dot * m_trackCoef;
                    m_mtl.SetTextureOffset ("_BumpMap", mainTexOffset);
                }

            } else if (m_eOffsetDir == EOffsetDir.eOffsetY) {
                Vector2 mainTexOffset = m_mtl.GetTextureOffset ("_MainTex");
                mainTexOffset.y += dot * m_trackCoef;
                m_mtl.SetTextureOffset ("_MainTex", mainTexOffset);
                if (m_needScrollNormalMap) {
                    mainTexOffset = m_mtl.GetTextureOffset ("_BumpMap");
                    mainTexOffset.y += dot * m_trackCoef;
                    m_mtl.SetTextureOffset ("_BumpMap", mainTexOffset);
                }

            }

            m_lastPos = m_trans.position;
            m_lastForward = m_refTrans.forward.normalized;
        }
    }
}
