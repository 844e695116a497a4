using System;
using System.Collections.Generic;

/// <summary>
/// A friend entry whose online state decides which of the user's online or offline lists it sits
/// in.
/// </summary>
[System.Serializable]
public class KDBPerson
{
    public bool m_hasNewMsg;
    public bool m_isSelect;
    public enum EState
    {
        eUndetermine = 0,
        eOnline = 1,
        eOffline = 2,
    }
    /// <summary>
    /// Starts undetermined, so the first IsOnline assignment adds the person to a list instead of
    /// moving it.
    /// </summary>
    EState m_eState = EState.eUndetermine;
    public bool IsOnline
    {
        get
        {
            if (m_eState == EState.eOnline)
                return true;
            return false;
        }
        // Moves the person between the online and offline lists only when the state changes;
        // setting the current state again leaves the lists unchanged.
        set
        {
            switch(m_eState)
            {
                case EState.eUndetermine:
                    if (value)
                    {
                        // First placement adds at the end, so the initial load keeps its order.
                        KGameManager.Get().m_dbUserInfo.m_dbOnlineFriendList.AddLast(this);
                        m_eState = EState.eOnline;
                    }
                    else
                    {
                        KGameManager.Get().m_dbUserInfo.m_dbOfflineFriendList.AddLast(this);
                        m_eState = EState.eOffline;
                    }
                    break;
                case EState.eOnline:
                    if (!value)
                    {
                        KGameManager.Get().m_dbUserInfo.m_dbOnlineFriendList.Remove(this);
                        // A change of state puts the person at the front of the new list.
                        KGameManager.Get().m_dbUserInfo.m_dbOfflineFriendList.AddFirst(this);
                        m_eState = EState.eOffline;
                    }
                    break;
                case EState.eOffline:
                    if (value)
                    {
                        KGameManager.Get().m_dbUserInfo.m_dbOfflineFriendList.Remove(this);
                        KGameManager.Get().m_dbUserInfo.m_dbOnlineFriendList.AddFirst(this);
                        m_eState = EState.eOnline;
                    }
                    break;
            }
            // Runs even when the state did not change, so the item display always shows the value
            // just set.
            if (m_guiPI != null)
                m_guiPI.UpdateOnlineStatus(value);
        }
    }
    public string m_id;
    public string m_name;
    public int m_headIconIdx;
    public string m_rank;

    public KGuiPersonItem m_guiPI;
    public LinkedList<KDBChat> m_chatList = new LinkedList<KDBChat>();
    /// <summary>
    /// Adds a chat line. With _hasNewMsg the person moves to the front of its current list;
    /// _insertFirst puts the line at the start of the history.
    /// </summary>
    public void AddPersonChat(string _userName, string _rank, string _chat, string _sendTime, bool _hasNewMsg = true, bool _insertFirst = false)
    {
        m_hasNewMsg = _hasNewMsg;
        if(m_hasNewMsg)
        {
            // An undetermined person is taken as offline here and is added to the offline list,
            // since Remove does nothing for a missing item and AddFirst still runs.
            if(m_eState == EState.eOnline)
            {
                KGameManager.Get().m_dbUserInfo.m_dbOnlineFriendList.Remove(this);
                KGameManager.Get().m_dbUserInfo.m_dbOnlineFriendList.AddFirst(this);
            }else
            {
                KGameManager.Get().m_dbUserInfo.m_dbOfflineFriendList.Remove(this);
                KGameManager.Get().m_dbUserInfo.m_dbOfflineFriendList.AddFirst(this);
                m_eState = EState.eOffline;
            }
        }
        KDBChat dbChat = new KDBChat();
        dbChat.m_userName = _userName;
        dbChat.m_rank = _rank;
        dbChat.m_text = _chat;
        dbChat.m_sendTime = _sendTime;
        if(_insertFirst)
        {
            m_chatList.AddFirst(dbChat);
        }else
        {
            m_chatList.AddLast(dbChat);
        }
        // Caps the history at m_maxChatItem by dropping the first entry, even when the new line
        // was just inserted there.
        if (m_chatList.Count > KGameManager.Get().m_dbUserInfo.m_maxChatItem)
        {
            m_chatList.RemoveFirst();
        }
        if (m_guiPI != null)
        {
            if (m_eState == EState.eOnline)
                m_guiPI.UpdateOnlineStatus(true);
            else
                m_guiPI.UpdateOnlineStatus(false);
        }
        // Notifies listeners that this person's chat content changed.
        var msg = new KMsg1("UpdatePersonChatContent", this);
        msg.Emit(-1, true);
    }
};
