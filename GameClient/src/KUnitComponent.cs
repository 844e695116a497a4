using UnityEngine;

public abstract class KUnitComponent : MonoBehaviour
{
	public KUnit m_unit;
	bool m_initUnitComponent;

	public GameClient.NetworkView m_nv;

	void Awake()
	{
		OnAwake();
	}

	public virtual void OnInitUnitComponent(KUnit _unit)
	{
		m_unit = _unit;
		m_initUnitComponent = true;
	}

	public virtual void OnLateInitUnitComponent()
	{
		// add content before game start
	}

	public virtual void NotifyInitUnitComponent(GameClient.NetworkPlayer _np)
	{

	}

	public virtual void OnDeactive()
	{
		// Disabling stops Update and LateUpdate; overrides must call the base.
		this.enabled = false;
	}

	// Use this for initialization
	void Start () {
		OnStart();
	}
	
	// Update is called once per frame
	void Update () {
		if (!m_initUnitComponent)
		{
			return;
		}

		OnUpdate();
	}

	void LateUpdate()
	{
		if (!m_initUnitComponent)
		{
			return;
		}

		OnLateUpdate();
	}

	protected virtual void OnAwake()
	{
		m_nv = this.GetComponent<GameClient.NetworkView>();
	}

	protected virtual void OnStart()
	{

	}

	protected virtual void OnUpdate()
	{
	}

	protected virtual void OnLateUpdate()
	{
	}
}
