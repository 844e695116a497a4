using System;

/// <summary>
/// A name paired with its m_guid value.
/// </summary>
[System.Serializable]
public class KGuidInfo
{
    public string m_guid;
    public string m_name;
};
