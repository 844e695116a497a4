using UnityEngine;

/// <summary>
/// A prefab and the launch points it is created at, taken in turn.
/// </summary>
[System.Serializable]
public class KInstantiateInfo
{
    public GameObject m_prefabGO;
    public Transform[] m_transList;
    int m_selectIdx;

    /// <summary>
    /// Moves on to the next launch point.
    /// </summary>
    public void SelectTransform()
    {
        m_selectIdx = (m_selectIdx + 1) % m_transList.Length;
    }

    public Transform GetSelectTransform()
    {
        return m_transList[m_selectIdx];
    }
}

/// <summary>
/// One kind of ammo of a launcher (KLauncherLOS.m_ammoList), set in the inspector; count, damage,
/// target type and scatter are then filled from the unit's data.
/// </summary>
[System.Serializable]
public class KAmmoInfo
{
    public KInstantiateInfo m_ammo;
    public KInstantiateInfo[] m_fireEffectList;
    public int m_ammoIdx;
    public int m_ammoCnt;
    public float m_decHealth;
    public float m_ejectSpd;
    public float m_offsetZFromLaunchTrans;
    public ETargetType m_eTargetType;
    public float m_scatterCoef;
    public float m_targetSkyUnitScatterRatio;

    // Shots per trigger pull, fired m_burstTimer apart.
    public int m_burstCnt = 1;
    public int m_curBurstIdx;
    public KTimer m_burstTimer = new KTimer(0.1f);

    public bool m_isNLOS;
    public bool m_useHighTrajectory;
    public bool m_useAimLineTrans;
    public bool m_syncAmmo;
    public bool m_canSuicide;
    public KRecoil m_recoil;
    public AudioSource m_sndLaunch;
}
