using UnityEngine;


// 在给定时间后破坏自己或者自己的父物体, 原则是第一父物体持有多子物体的话就只销毁自己
public class KDestroyObject : MonoBehaviour
{
    public enum EDestroyStyle
    {
        eLocalDestory,				// 自己在本地销毁
        eLocalDestoryParent,		// 如果只有一个子集的物体, 销毁父物体, 否则, 销毁自身.
    }


    public float m_randomRange = 0.0f;
    public EDestroyStyle m_eDestoryStyle = EDestroyStyle.eLocalDestory;
    public KTimer m_countdownTimer = new KTimer(5.0f);
    private bool m_isDestory = false;


	// Use this for initialization
	void Start () 
    {
        // The random extra is added once at start, so the lifetime ranges from the interval up to
        // interval plus m_randomRange; a range of 0 keeps it fixed.
        m_countdownTimer.m_fInterval += Random.Range(0.0f, m_randomRange);
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Destroy only takes effect at the end of the frame, so this flag stops a second Destroy
        // call in the meantime.
        if (m_isDestory)
            return;

        if (m_countdownTimer.Update())
        {
            switch (m_eDestoryStyle)
            {
                case EDestroyStyle.eLocalDestory:
                    m_isDestory = true;
                    Destroy(gameObject);
                    break;
                case EDestroyStyle.eLocalDestoryParent:
                    {
                        Transform parentTrans = transform.parent;
                        m_isDestory = true;

                        // The parent goes only when this is its sole child, so siblings under a
                        // shared parent are never destroyed with it.
                        if (parentTrans != null && parentTrans.childCount == 1)
                            Destroy(parentTrans.gameObject);
                        else
                            Destroy(gameObject);

                        break;
                    }
            }
        }
	}
}
