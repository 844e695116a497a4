using UnityEngine;

public class KCrashInAir : MonoBehaviour 
{

    public float m_initSpd;

    public GameObject m_crashPrefab;

    private Rigidbody m_rb;

    public float m_rotUpSpd;

    public float m_rotForwardSpd;

    private Transform m_selfTrans;

    private ConstantForce m_cf;

    private Vector3 m_power;

    public Collider[] m_clders;

    public Renderer[] m_rdrs;

    private Light[] m_lights;
    private ParticleSystem[] m_pss;
    private AudioSource[] m_audioSources;

    private bool m_isHit = false;

    private bool m_firstHit = true;

    private KTimer m_maxLiftTimer = new KTimer(15.0f);
    private KTimer m_delayDestoryTimer = new KTimer(5.0f);

    void Awake()
    {
        m_selfTrans = GetComponent<Transform>();
        m_cf = GetComponent<ConstantForce>();
        m_rb = GetComponent<Rigidbody>();
        // Launch speed is set once; after that the physics drives the motion.
        m_rb.velocity = m_selfTrans.forward * m_initSpd;

        m_lights = GetComponentsInChildren<Light>();
        m_pss = GetComponentsInChildren<ParticleSystem>();
        m_audioSources = GetComponentsInChildren<AudioSource>();
    }

	void FixedUpdate () 
    {
        if (m_isHit)
        {
            if (m_delayDestoryTimer.Update())
            {
                // Destroy self
                GameObject.Destroy(gameObject);
            }
        }
        else
        {
            if (m_rotUpSpd != 0)
            {
                // New random thrust and yaw each physics step give the crash an erratic wobble.
                float mRotY = Random.Range(0f, m_rotUpSpd) * Time.deltaTime;

                m_power = m_selfTrans.forward.normalized * Random.Range(1f, 50f);
                m_power.y = Random.Range(0f, 9);
                m_cf.force = m_power;

                // Yaw rotation
                m_selfTrans.RotateAround(m_selfTrans.position, Vector3.up, mRotY);
            }

            if (m_rotForwardSpd != 0)
            {
                float mRotZ = m_rotForwardSpd * Time.deltaTime;
                m_selfTrans.RotateAround(m_selfTrans.position, m_selfTrans.forward, mRotZ);
            }

            // Destroyed after 15 s even if nothing is ever hit.
            if (m_maxLiftTimer.Update())
            {
                GameObject.Destroy(gameObject);
            }
        }



		
	}

    private void OnCollisionEnter(Collision _collision)
    {
        // Only the first collision counts; later contacts do nothing.
        if (m_firstHit)
        {
            m_firstHit = false;

            foreach (Renderer mR in m_rdrs)
            {
                Destroy(mR);
            }

            foreach (Collider mC in m_clders)
            {
                Destroy(mC);
            }

            // Physics components are removed so the wreck stops moving while the effects fade out.
            Destroy(m_cf);
            Destroy(m_rb);

            for (int i = 0; i != m_lights.Length; ++i)
            {
                m_lights[i].enabled = false;
            }

            for (int i = 0; i != m_pss.Length; ++i)
            {
                // Emission stops but live particles remain until the object is destroyed 5 s
                // later.
                m_pss[i].enableEmission = false;
            }

            for (int i = 0; i != m_audioSources.Length; ++i)
            {
                m_audioSources[i].enabled = false;
            }


            GameObject.Instantiate(m_crashPrefab, m_selfTrans.position, m_selfTrans.rotation);

            m_isHit = true;
        }
    }
}
