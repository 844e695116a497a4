using UnityEngine;

/// <summary>
/// Slides between two local positions on a message, taking 0.25 seconds per trip and emitting an
/// optional message on arrival.
/// </summary>
public class KGuiMove : MonoBehaviour
{
    public string m_revMsg;
    public string m_arrivePos1Msg;
    public string m_arrivePos2Msg;

    KMsgHandler0 m_msgMove;
    public Vector3 m_pos1;
    public Vector3 m_pos2;

    Transform m_selfTrans;

    public enum EState
    {
        eAtPos1,
        eMoveToPos2,
        eAtPos2,
        eMoveToPos1
    }
    public EState m_eState;
    public KTimer m_moveTimer = new KTimer(0.25f);

    void Start()
    {
        m_msgMove = new KMsgHandler0(OnShrink);
        // Unsubscribed in OnDestroy so the message manager keeps no handler for a destroyed
        // object.
        m_msgMove.SubscribeMsg(m_revMsg, -1);

        m_selfTrans = transform;
    }

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgMove);
    }

    /// <summary>
    /// The second check sees the state set by the first, but eMoveToPos2 is not eAtPos2, so one
    /// message starts only one trip; messages during a move are ignored.
    /// </summary>
    void OnShrink()
    {
        if (m_eState == EState.eAtPos1)
            m_eState = EState.eMoveToPos2;

        if (m_eState == EState.eAtPos2)
            m_eState = EState.eMoveToPos1;
    }

    void Update()
    {
        switch (m_eState)
        {
            case EState.eMoveToPos2:
                if (m_moveTimer.Update())
                {
                    m_eState = EState.eAtPos2;

                    // Arrival message names must be non-null; an empty name means no message.
                    if (m_arrivePos2Msg.Length != 0)
                    {
                        KMsg msg = new KMsg(m_arrivePos2Msg);
                        msg.Emit();
                    }
                }
                else
                {
                    // Rate is the elapsed fraction of the timer, 0 to 1; e.g. at 0.1 s of 0.25 s
                    // the object is 40 % of the way.
                    float rate = m_moveTimer.GetRate();
                    Vector3 pos = new Vector3();
                    pos.x = Mathf.Lerp(m_pos1.x, m_pos2.x, rate);
                    pos.y = Mathf.Lerp(m_pos1.y, m_pos2.y, rate);
                    pos.z = Mathf.Lerp(m_pos1.z, m_pos2.z, rate);
                    m_selfTrans.localPosition = pos;
                }
                break;

            case EState.eMoveToPos1:
                if (m_moveTimer.Update())
                {
                    m_eState = EState.eAtPos1;

                    if (m_arrivePos1Msg.Length != 0)
                    {
                        KMsg msg = new KMsg(m_arrivePos1Msg);
                        msg.Emit();
                    }
                }
                else
                {
                    float rate = m_moveTimer.GetRate();
                    Vector3 pos = new Vector3();
                    pos.x = Mathf.Lerp(m_pos2.x, m_pos1.x, rate);
                    pos.y = Mathf.Lerp(m_pos2.y, m_pos1.y, rate);
                    pos.z = Mathf.Lerp(m_pos2.z, m_pos1.z, rate);
                    m_selfTrans.localPosition = pos;
                }
                break;
        }
    }
}
