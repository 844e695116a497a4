using UnityEngine;

public class KBullet : KProjectile 
{
    public bool m_rndTracerClr = true;

    // Only executed in OnStart
    protected override void OnStart()
    {
        base.OnStart();

        // Make all the materials random color
        if (m_rndTracerClr)
        {
            Renderer mRenderer = GetComponent<Renderer>();
            Color mClr = new Color();
            // One value for all three channels gives a random grey.
            float mV = Random.Range(0.0f, 1.0f);
			
			mClr.r = mV;
			mClr.g = mV;
			mClr.b = mV;
			mClr.a = 1.0f;
			
			// Reading materials gives this renderer its own copies, so the tint stays on this
			// bullet.
			for (int i = 0; i != mRenderer.materials.Length; ++i)
			{
				mRenderer.materials[i].SetColor("_TintColor", mClr);
			}
        }

        // Compute the maximum flying time here.
        Ray mRay = new Ray();
        mRay.origin = m_launchTrans.position;
        mRay.direction = m_selfTrans.forward;
        RaycastHit mRayHitInfo;
        // The flight time is set so the bullet disappears where the ray hit, e.g. 100 m at 50 m/s
        // is 2 s.
        if (Physics.Raycast(mRay, out mRayHitInfo, Mathf.Infinity, KGameManager.Get().m_hitLayerMask.value))
        {
            Vector3 mDiff = mRayHitInfo.point - m_launchTrans.position;
            m_maxFlyTimer.m_fInterval = mDiff.magnitude / m_ejectSpd;

            m_hitInfo.SendMessage("SetRaycastHit", mRayHitInfo, SendMessageOptions.DontRequireReceiver);
        }
    }

    protected override void OnInitState()
    {
        m_eState = EState.eFlying;
    }

    protected override void OnFlyingState()
    {
        if (m_maxFlyTimer.Update())
        {
            m_eState = EState.eHit;
        }
        else
        {
            // The bullet flies straight with no physics, so only the start ray decides what it
            // hits.
            m_selfTrans.position += m_selfTrans.forward * m_ejectSpd * Time.deltaTime;
        }
    }

    protected override void OnHitState()
    {
        m_eState = EState.eDead;

        // The hit is applied before the object is destroyed.
        m_hitInfo.OnHit();

        // Do this logic outside explosion logic
        GameObject.Destroy(gameObject);
    }

    public override void SetEjectSpeed(float _ejectSpd)
    {
        m_ejectSpd = _ejectSpd;
    }
}
