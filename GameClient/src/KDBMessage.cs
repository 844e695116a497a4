using System;

/// <summary>
/// One line of the world chat channel.
/// </summary>
[System.Serializable]
public class KDBWorldChat
{
    public string m_userName;
    public string m_rank;
    public string m_text;
    public string m_timeStamp;
};

/// <summary>
/// One line of a private chat with a friend, kept in KDBPerson.m_chatList.
/// </summary>
[System.Serializable]
public class KDBChat
{
    public string m_userName;
    public string m_rank;
    public string m_sendTime;
    public string m_text;
};
