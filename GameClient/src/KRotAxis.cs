using UnityEngine;

/// <summary>
/// Aiming-axis base with three states: track the target, return toward the fake target for
/// m_recoveryTimer, then idle.
/// </summary>
public class KRotAxis : MonoBehaviour
{
    public enum EState
    {
        eStandBy,
        eUpdate,
        eRecovery,
    }
    public Transform                m_refTrans;
    public Transform                m_selfTrans;
    public KTargetInfo              m_targetInfo;
    /// <summary>
    /// These behaviours are switched off while aiming and back on only after recovery ends.
    /// </summary>
    public MonoBehaviour[]          m_disableMonoBeh;
    protected Transform             m_fakeTargetTrans;
    public EState                   m_eState;
    public KTimer                   m_recoveryTimer = new KTimer (5f);

    private void Awake ()
    {
        OnAwake ();
    }

    private void OnDeactive ()
    {
        enabled = false;
    }

    private void LateUpdate ()
    {
        switch (m_eState) {
        case EState.eStandBy:
            OnStandBy ();
            break;
        case EState.eUpdate:
            // A lost target moves straight to recovery, which returns toward m_fakeTargetTrans;
            // that must be bound first.
            if (m_targetInfo.m_targetGO == null) {
                SetUpdateFlag (false);
                return;
            }
            OnUpdate ();
            break;
        case EState.eRecovery:
            OnRecovery ();
            break;
        }
    }

    protected virtual void OnAwake ()
    {
        m_selfTrans = transform;
        // Without a reference, angles are measured in the rotating object's own frame.
        if (m_refTrans == null) {
            m_refTrans = m_selfTrans;
        }
    }

    protected virtual void OnStandBy ()
    {

    }

    protected virtual void OnUpdate ()
    {

    }

    protected virtual void OnRecovery ()
    {

    }

    protected void OnBeginUpdate ()
    {
        for (int i = 0; i != m_disableMonoBeh.Length; ++i) {
            m_disableMonoBeh [i].enabled = false;
        }
    }

    protected void OnEndRecovery ()
    {
        for (int i = 0; i != m_disableMonoBeh.Length; ++i) {
            m_disableMonoBeh [i].enabled = true;
        }
    }

    public void SetUpdateFlag (bool _bUpdate)
    {
        if (_bUpdate) {
            m_eState = EState.eUpdate;
            OnBeginUpdate ();
        } else {
            m_eState = EState.eRecovery;
            m_recoveryTimer.Reset ();
        }

    }

    public void OnBindFakeTarget (Transform _fakeTargetTrans)
    {
        m_fakeTargetTrans = _fakeTargetTrans;
    }

}
