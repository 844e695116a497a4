using UnityEngine;

[System.Serializable]
public class KRequestAddAmmoItem
{
    public string m_ammoName;
    public int m_checkNum;
    public int m_needSupply;
}

public class KTutorialCheckAmmo : MonoBehaviour
{
    public KRequestAddAmmoItem[] m_requestAAI;
    /// <summary>
    /// Requests are handled one at a time; the next one is sent only after the previous reply
    /// arrives.
    /// </summary>
    int m_curAAI;

    KMsgHandler1<bool> m_msgAddAmmoInvoke;

    void Awake()
    {
        m_msgAddAmmoInvoke = new KMsgHandler1<bool>(AddAmmoInvoke);
        m_msgAddAmmoInvoke.SubscribeMsg("AddAmmoInvoke");

        m_curAAI = 0;
        SendRequestAmmoSupply(m_curAAI);
    }

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgAddAmmoInvoke);
    }

    void SendRequestAmmoSupply(int _idx)
    {
        KDBAmmo ammo = KGameManager.Get().m_dbUserInfo.GetAmmo(m_requestAAI[_idx].m_ammoName);
        // Only tops up the shortfall. With a check number of 10 and a stock of 4, it requests 6.
        // If nothing is sent, no reply comes, so it moves straight on to the next item.
        if (ammo.m_quantity < m_requestAAI[_idx].m_checkNum)
        {
            m_requestAAI[_idx].m_needSupply = m_requestAAI[_idx].m_checkNum - ammo.m_quantity;
            GameClient.NetworkHelper.AddAmmo(m_requestAAI[_idx].m_needSupply, ammo.m_ammoID);
        }
        else
        {
            m_curAAI = _idx + 1;
            if (m_curAAI < m_requestAAI.Length)
            {
                SendRequestAmmoSupply(m_curAAI);
            }
        }
    }

    /// <summary>
    /// Adds the requested amount locally whether or not _isOK is true. An empty request array
    /// throws in Awake.
    /// </summary>
    public void AddAmmoInvoke(bool _isOK) {
        if (!gameObject.activeSelf) {
            return;
        }
        KDBAmmo ammo = KGameManager.Get().m_dbUserInfo.GetAmmo(m_requestAAI[m_curAAI].m_ammoName);
        // The need-supply amount is not cleared after it is applied.
        ammo.m_quantity += m_requestAAI[m_curAAI].m_needSupply;

        m_curAAI += 1;
        if (m_curAAI == m_requestAAI.Length)
        {
            return;
        }
        SendRequestAmmoSupply(m_curAAI);
    }
}
