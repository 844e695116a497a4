using UnityEngine;

public class KTest : MonoBehaviour {

	public string       m_address;
    public GameObject m_prefab;
	public int          m_port = 12345;

	// Use this for initialization
	void Start ()
	{
	// Logs once on start and again each time the object is enabled.
	Debug.Log("KTest");
    }
	
	// Update is called once per frame
	void Update() {
		
	}

    void OnEnable()
    {
	Debug.Log("KTest");
    }
}
