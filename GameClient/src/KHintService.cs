using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows busy, hint, error and yes/no question popups and a floating HUD text, and restores stacked
/// objects when a popup closes.
/// </summary>
public class KHintService : MonoBehaviour
{
    public GameObject m_hint;
    public UILabel m_hintLabel;
    public GameObject m_hintBusy;
    public UILabel m_busyLabel;
    public GameObject m_hintError;
    public UILabel m_errorLabel;
    KMsgHandler0 m_msgOnCloseHint;
    KMsgHandler0 m_msgOnCloseHintError;

    public GameObject m_hintQuestion;
    public UILabel m_questDescLabel;
    public GameObject m_callBackGO;
    public string m_yesCallBack;
    public string m_noCallBack;
    KMsgHandler0 m_msgYesCallBack;
    KMsgHandler0 m_msgNoCallBack;

    public HUDText m_hudText;
    public List<GameObject> m_stackGOList = new List<GameObject>();
    public List<string> m_callbackMsgList = new List<string>();
    // Use this for initialization
    void Awake ()
    {
	    // Subscribed in Awake, not Start, so close messages sent during the first frame are
	    // already handled.
	    m_msgOnCloseHint = new KMsgHandler0(this.OnCloseHint);
        m_msgOnCloseHint.SubscribeMsg("OnCloseHint", -1);

        m_msgOnCloseHintError = new KMsgHandler0(this.OnCloseHintError);
        m_msgOnCloseHintError.SubscribeMsg("OnCloseHintError", -1);

        m_msgYesCallBack = new KMsgHandler0(this.YesCallBack);
        m_msgYesCallBack.SubscribeMsg("YesCallBack", -1);

        m_msgNoCallBack = new KMsgHandler0(this.NoCallBack);
        m_msgNoCallBack.SubscribeMsg("NoCallBack", -1);
	}

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgOnCloseHint);
        KMessageManager.UnSubscribeMsg(m_msgOnCloseHintError);
        KMessageManager.UnSubscribeMsg(m_msgYesCallBack);
        KMessageManager.UnSubscribeMsg(m_msgNoCallBack);
    }

    public void Reset ()
    {
        m_hintBusy.SetActive(false);
        m_hint.SetActive(false);
        m_hintError.SetActive(false);
        m_hintQuestion.SetActive(false);
    }

    public void ShowBusy (bool _isBusy, KLocalizeManager.EMsgID _eMsgID = KLocalizeManager.EMsgID.none)
    {
        m_hintBusy.SetActive(_isBusy);

        // With no message ID the busy label is cleared instead of keeping old text.
        if (_eMsgID == KLocalizeManager.EMsgID.none)
            m_busyLabel.text = string.Empty;
        else
            m_busyLabel.text = KLocalizeManager.GetLocalizeText(_eMsgID);   
    }

    public void ShowHUDHint(KLocalizeManager.EMsgID _eMsgID, Color _clr)
    {
        m_hudText.Add(KLocalizeManager.GetLocalizeText(_eMsgID), _clr, 1.0f);
    }

    public void ShowHUDHint(string _hintMsg, Color _clr)
    {
        m_hudText.Add(_hintMsg, _clr, 1.0f);
    }

    public void ShowHint (KLocalizeManager.EMsgID _eMsgID)
    {
        m_hintLabel.text = KLocalizeManager.GetLocalizeText(_eMsgID);
        m_hint.SetActive(true);
    }

    public void ShowHint (string _hintMsg)
    {
        m_hintLabel.text = _hintMsg;
        m_hint.SetActive(true);
    }

    public void ShowError (string _errorMsg)
    {
        m_errorLabel.text = _errorMsg;
        m_hintError.SetActive(true);
    }

    public void ShowError (KLocalizeManager.EMsgID _eMsgID)
    {
        ShowError(KLocalizeManager.GetLocalizeText(_eMsgID));
    }

    /// <summary>
    /// Hides the object now and reactivates it when the next hint, error or question closes.
    /// </summary>
    public void AddStackGameObject(GameObject _go)
    {
        _go.SetActive(false);
        m_stackGOList.Add(_go);
    }
    public void AddCallbackMsg(string _msg)
    {
        m_callbackMsgList.Add(_msg);
    }

    void OnCloseHint ()
    {
        m_hint.SetActive(false);

        // In the login state the stacked objects stay hidden and the queued messages are not sent,
        // yet both lists are cleared anyway.
        if (KGameManager.Get().m_actGameState != KGameManager.Get().m_loginState)
        {
            foreach (GameObject go in m_stackGOList)
            {
                go.SetActive(true); 
            }
            // Queued messages are sent in the order they were added, after the stacked objects are
            // reactivated.
            foreach(string msg in m_callbackMsgList)
            {
                KMsg hintMsg = new KMsg(msg);
                hintMsg.Emit(-1, true);
            }
        }
        // Clearing after every close makes each stacked object and message apply to one popup
        // only.
        m_stackGOList.Clear();
        m_callbackMsgList.Clear();
    }

    void OnCloseHintError()
    {
        m_hintError.SetActive(false);

        if (KGameManager.Get().m_actGameState != KGameManager.Get().m_loginState)
        {
            foreach (GameObject go in m_stackGOList)
            {
                go.SetActive(true);
            }
            foreach (string msg in m_callbackMsgList)
            {
                KMsg hintMsg = new KMsg(msg);
                hintMsg.Emit(-1, true);
            }
        }
        m_stackGOList.Clear();
        m_callbackMsgList.Clear();
    }

    public void ShowQuestion(KLocalizeManager.EMsgID _eMsgID)
    {
        m_questDescLabel.text = KLocalizeManager.GetLocalizeText(_eMsgID);
        m_hintQuestion.SetActive(true);
    }

    public void ShowQuestion(string _question)
    {
        m_questDescLabel.text = _question;
        m_hintQuestion.SetActive(true);
    }

    void OnCloseQuestion()
    {
        m_hintQuestion.SetActive(false);

        if (KGameManager.Get().m_actGameState != KGameManager.Get().m_loginState)
        {
            foreach (GameObject go in m_stackGOList)
            {
                go.SetActive(true);
            }
            foreach (string msg in m_callbackMsgList)
            {
                KMsg hintMsg = new KMsg(msg);
                hintMsg.Emit(-1, true);
            }
        }
        m_stackGOList.Clear();
        m_callbackMsgList.Clear();
    }

    /// <summary>
    /// The question closes and the stacked objects are restored before the receiver method is
    /// called.
    /// </summary>
    void YesCallBack()
    {
        OnCloseQuestion();
        // An empty name skips the call; a null name would throw here. A receiver without the
        // method is ignored.
        if (m_yesCallBack.Length > 0)
            m_callBackGO.SendMessage(m_yesCallBack, null, SendMessageOptions.DontRequireReceiver);
    }

    void NoCallBack()
    {
        OnCloseQuestion();
        if (m_noCallBack.Length > 0)
            m_callBackGO.SendMessage(m_noCallBack, null, SendMessageOptions.DontRequireReceiver);
    }
};
