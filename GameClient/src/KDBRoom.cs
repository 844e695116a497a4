using System;

/// <summary>
/// A room name paired with its m_guid value.
/// </summary>
[System.Serializable]
public class KDBRoom
{
    public string m_name;
    public string m_guid;
};
