using System;
using System.Collections.Generic;

[System.Serializable]
public class KDBAttachment
{
    /// <summary>
    /// Number of items this attachment grants.
    /// </summary>
    public int m_count = 0;

    public string m_attachmentType = string.Empty;
    public string m_ammoName  = string.Empty;
    public string m_desc = string.Empty;
};

[System.Serializable]
public class KDBMsg
{
    public string m_msgType;
    public string m_sender;
    public string m_sendDate;
    public string m_message;
    public bool   m_isRead;

    /// <summary>
    /// Never null on a new message; it is empty when the mail has no attachments.
    /// </summary>
    public List< KDBAttachment > m_dbAttachmentList = new List< KDBAttachment >();
}
