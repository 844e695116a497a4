using UnityEngine;

public class KInitScene : MonoBehaviour 
{
    public string m_initMsg;

	// Use this for initialization
	void Start () 
    {
        // Sends the inspector-set message once, when the scene starts.
        KMsg msg = new KMsg(m_initMsg);
        msg.Emit(-1, true);
	}
}
