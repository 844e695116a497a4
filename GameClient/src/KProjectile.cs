using UnityEngine;

/// <summary>
/// Base projectile driven by a per-physics-step state machine; subclasses supply the behaviour of
/// each state.
/// </summary>
public abstract class KProjectile : MonoBehaviour
{
    public enum EState
    {
        eInit,
        eFlying,
        eHit,
        eDead,
    }

    public KOnHitInfo           m_hitInfo;
    public EState               m_eState;
    public Transform            m_targetTrans;
    protected Transform         m_selfTrans;
    public bool                 m_isOwner;
    public Transform            m_launchTrans;
    public KTimer               m_maxFlyTimer = new KTimer (20f);
    public float                m_ejectSpd = 100f;
    public Vector3              m_lastPos;

    private void Awake ()
    {
        OnAwake ();
    }

    private void Start ()
    {
        OnStart ();
    }

    private void FixedUpdate ()
    {
        switch (m_eState) {
        case EState.eInit:
            OnInitState ();
            break;
        case EState.eFlying:
            OnFlyingState ();
            break;
        case EState.eHit:
            OnHitState ();
            break;
        case EState.eDead:
            OnDeadState ();
            break;
        }
    }

    protected abstract void OnInitState ();

    protected abstract void OnFlyingState ();

    protected abstract void OnHitState ();

    /// <summary>
    /// Projectiles without their own collider skip this, so the launcher's colliders are then never
    /// excluded.
    /// </summary>
    public void IgnoreCollider (Collider[] _ignoreColliders)
    {
        Collider selfCollider = GetComponent<Collider> ();
        if (selfCollider == null) {
            return;
        }

        foreach (Collider c in _ignoreColliders) {
            Physics.IgnoreCollision (selfCollider, c);
        }
    }

    protected virtual void OnAwake ()
    {
        m_selfTrans = transform;
        // Seeds the previous position so the first trajectory-heading update has a valid reference
        // point.
        m_lastPos = m_selfTrans.position;
    }

    protected virtual void OnStart ()
    {

    }

    protected virtual void OnDeadState ()
    {

    }

    public virtual void DetonateProjectile ()
    {

    }

    /// <summary>
    /// Subclasses decide whether speed becomes a force, a velocity or manual motion.
    /// </summary>
    public abstract void SetEjectSpeed (float _ejectSpd);
}
