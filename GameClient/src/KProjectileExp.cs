using UnityEngine;

/// <summary>
/// Explosive shell that hides its visuals on impact and lingers for m_destroyTimer so trailing
/// effects can finish before destruction.
/// </summary>
public class KProjectileExp : KProjectile
{
    protected ConstantForce     m_cf;
    protected Rigidbody         m_rb;
    protected Renderer          m_render;
    protected Collider          m_collider;
    protected Light             m_lit;

    public bool                 m_usePhysic = true;
    public KTimer               m_destroyTimer = new KTimer (5f);

    public GameObject           m_rearSmokeGO;
    public ParticleSystem[]     m_psRearSmokes;            

    #region callback

    protected override void OnAwake ()
    {
        base.OnAwake ();
        m_render = GetComponent<Renderer> ();
        m_rb = GetComponent<Rigidbody> ();
        m_collider = GetComponent<Collider> ();
        m_lit = GetComponentInChildren<Light> ();
        m_cf = GetComponent<ConstantForce> ();
        // When physics is off, motion comes from code in a subclass, so the constant force must
        // not also push the shell.
        if (!m_usePhysic) {
            // m_cf is dereferenced unchecked here, so a prefab with m_usePhysic false needs a
            // ConstantForce.
            m_cf.enabled = false;
        }
    }

    protected override void OnInitState ()
    {
        m_eState = EState.eFlying;
    }

    protected override void OnFlyingState ()
    {
        if (m_maxFlyTimer.Update ()) {
            m_eState = EState.eDead;
            Destroy (gameObject);
        }
    }

    protected override void OnHitState ()
    {
        if (m_destroyTimer.Update ()) {
            m_eState = EState.eDead;
            Destroy (gameObject);
        }
    }

    private void OnCollisionEnter (Collision _collision)
    {
        // Guards against a second hit from later contacts or a detonation, so OnHit fires once per
        // shell.
        if (m_eState == EState.eHit) {
            return;
        }
        OnProjectileHit ();
        m_eState = EState.eHit;
        m_hitInfo.OnHit ();

    }

    public override void DetonateProjectile ()
    {
        if (m_eState == EState.eHit) {
            return;
        }
        OnProjectileHit ();
        m_eState = EState.eHit;
        m_hitInfo.OnHit ();
    }

    public override void SetEjectSpeed (float _ejectSpd)
    {
        m_ejectSpd = _ejectSpd;
        // A ConstantForce takes priority; the speed becomes a forward force in local space rather
        // than an initial velocity.
        if (m_cf != null) {
            Vector3 relativePosition = new Vector3 (0f, 0f, _ejectSpd);
            m_cf.relativeForce = relativePosition;
        } else if (m_rb != null) {
            m_rb.velocity = m_selfTrans.forward * _ejectSpd;
        }
    }

    #endregion

    private void OnProjectileHit ()
    {
        if (m_render != null) {
            m_render.enabled = false;
        }

        if (m_lit != null) {
            m_lit.enabled = false;
        }

        if (m_rearSmokeGO != null) {
            m_rearSmokeGO.SetActive (false);
        }

        // m_psRearSmokes is indexed without a null check, so it must be at least an empty array.
        for (int i = 0; i != m_psRearSmokes.Length; ++i) {
            m_psRearSmokes [i].enableEmission = false;
        }

        if (m_collider != null) {
            m_collider.enabled = false;
        }
    }
}
