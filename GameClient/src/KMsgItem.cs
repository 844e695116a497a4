using UnityEngine;

/// <summary>
/// One localised message: an ID with English and Chinese text.
/// </summary>
[System.Serializable]
public class KMsgItem 
{
    public string m_msgID;
    public string m_en;
    public string m_chn;
}
