using UnityEngine;


public class KEMC : KProjectile
{
    public KTimer m_attenuationTimer = new KTimer(0.2f);
    public float m_texTileXRatio = 0.1f;            // 射线纹理的平铺系数.
    public float m_texOffsetXSpd = 10.0f;           // 射线纹理的偏移速度.
    LineRenderer m_lineRdrer;
    Material m_emcMtl;
    Color m_orgClr;


    protected override void OnStart()
    {
        base.OnStart();

        // Parented to the launch point so the beam moves with the firing unit while it fades.
        m_selfTrans.parent = m_launchTrans;

        m_lineRdrer = GetComponent<LineRenderer>();
        m_emcMtl = m_lineRdrer.material;
        // The original tint is kept so that only alpha changes as the beam fades.
        m_orgClr = m_emcMtl.GetColor("_TintColor");

        Ray ray = new Ray();

        ray.origin = m_selfTrans.position;
        ray.direction = m_selfTrans.forward;

        RaycastHit hitInfo;

        // Hit once at start, so the beam is instant; its length and the hit point are set here and
        // never updated.
        if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, KGameManager.Get().m_hitLayerMask.value))
        {
            Vector3 vec = hitInfo.point - m_selfTrans.position;
            float lineLen = vec.magnitude;

            // A local position along forward, since the line renderer points are local to the
            // beam.
            Vector3 desPos = new Vector3(0.0f, 0.0f, lineLen);

            m_lineRdrer.SetPosition(1, desPos);
            // Texture tiling grows with length so the pattern keeps a fixed size: a beam 50 long
            // with ratio 0.1 tiles 5 times.
            m_emcMtl.mainTextureScale = new Vector2(lineLen * m_texTileXRatio, 1.0f);

            m_hitInfo.transform.localPosition = desPos;
        }
        else
        {
            // On a miss the beam is drawn 1000 units long, with the hit point placed at its end.
            m_lineRdrer.SetPosition(1, new Vector3(0.0f, 0.0f, 1000.0f));
            m_emcMtl.mainTextureScale = new Vector2(1000.0f * m_texTileXRatio, 1.0f);

            m_hitInfo.transform.localPosition = new Vector3(0.0f, 0.0f, 1000.0f);
        }
    }


    /// <summary>
    /// 重写 KProjectile 初始状态.
    /// </summary>
    protected override void OnInitState()
    {
        // Skips the flight state entirely; the next update goes straight to the hit.
        m_eState = EState.eHit;
    }


    /// <summary>
    /// 重写 KProjectile 飞行状态.
    /// </summary>
    protected override void OnFlyingState()
    {
    }


    /// <summary>
    /// 重写 KProjectile 命中状态.
    /// </summary>
    protected override void OnHitState()
    {
        // 逻辑已经在初始化中处理.
        // 该步骤主要用于 KProjectile 的需要移动的弹道.
        m_eState = EState.eDead;
        m_hitInfo.OnHit();
    }


    /// <summary>
    /// 重写 KProjectile 死亡状态.
    /// </summary>
    protected override void OnDeadState()
    {
        if (m_attenuationTimer.Update())
        {
            Destroy(gameObject);
        }
        else
        {
            // Alpha falls linearly from 1 to 0 over the timer, 0.2 seconds by default, before the
            // object is destroyed.
            m_orgClr.a = 1.0f - m_attenuationTimer.GetRate();
            m_emcMtl.SetColor("_TintColor", m_orgClr);

            Vector2 offset = m_emcMtl.mainTextureOffset;
            // Scrolling the texture while fading makes the beam appear to flow.
            offset.x += Time.deltaTime * m_texOffsetXSpd;

            m_emcMtl.mainTextureOffset = offset;
        }
    }


    /// <summary>
    /// 当弹匣组件初始化弹头时候使用, 通知弹头设置弹头初速度.
    /// </summary>
    /// <param name="_ejectSpd"></param>
    public override void SetEjectSpeed(float _ejectSpd)
    {
    }
}
