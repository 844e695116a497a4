using System;

/// <summary>
/// A pending friend request from another user.
/// </summary>
[System.Serializable]
public class KDBRequestFriend
{
    public string m_userID;
    public string m_name;
    public string m_rankID;
    public string m_headIcon;
    public string m_verifyMsg;
    /// <summary>
    /// An int flag, not a bool.
    /// </summary>
    public int m_isOnline;
};
