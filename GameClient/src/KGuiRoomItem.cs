using UnityEngine;

/// <summary>
/// One room entry; the room guid goes into m_param, which the click handler can read.
/// </summary>
public class KGuiRoomItem : MonoBehaviour 
{
	public UILabel m_hostNameLabel;
	public KGuiString m_param;
    public KDBRoom m_dbRoom;
	
    public void ShowRoomItem(KDBRoom _dbRoom)
    {
        m_dbRoom = _dbRoom;
        m_hostNameLabel.text = _dbRoom.m_name;
        m_param.m_param1 = _dbRoom.m_guid;
    }
}
