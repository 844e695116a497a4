using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs one tutorial. The steps are child objects keyed by object name, taken from the PC tree or
/// the mobile tree depending on the platform. The step name "-1" ends the tutorial.
/// </summary>
public class KGuiTutorialPanel : MonoBehaviour
{
    public GameObject m_stepPC;
    public GameObject m_stepMobile;

    public KDBUserInfo.ETutorial m_eFinishTutorial = KDBUserInfo.ETutorial.eNone;


    public string m_tutorialChannel;

    Dictionary<string, KGuiTutorialStep> m_mapStep = new Dictionary<string, KGuiTutorialStep>();
    public string m_firstStepName;
    public string m_lastStepName;

    /// <summary>
    /// Turns back on every button that the steps or hints had disabled, and then forgets them all.
    /// </summary>
    void UnRegisterAllButton()
    {
        for (int index = 0; index != m_btnList.Count; ++index)
        {
            m_btnList[index].isEnabled = true;
        }

        for (int index = 0; index != m_imgBtnList.Count; ++index)
        {
            m_imgBtnList[index].isEnabled = true;
        }
        m_btnList.Clear();
        m_imgBtnList.Clear();
    }

    KMsgHandler1<string> m_msgShowTutorial;

    void Awake()
    {
        m_msgShowTutorial = new KMsgHandler1<string>(ShowTutorial);
        // Subscribing on the panel's channel lets several tutorials listen for "ShowTutorial"
        // without clashing.
        m_msgShowTutorial.SubscribeMsg("ShowTutorial", m_tutorialChannel);

        m_mapStep.Clear();
        if (KGameManager.Get().m_playerSetting.m_isMobile) {
            KGuiTutorialStep[] mobileStepList = m_stepMobile.GetComponentsInChildren<KGuiTutorialStep>(true);
            for (int index = 0; index != mobileStepList.Length; ++index) {
                // Two steps with the same object name make Add throw.
                m_mapStep.Add(mobileStepList[index].gameObject.name, mobileStepList[index]);
                Debug.Log(mobileStepList[index].gameObject.name);
            }
        }
        else {
            KGuiTutorialStep[] pcStepList = m_stepPC.GetComponentsInChildren<KGuiTutorialStep>(true);
            for (int index = 0; index != pcStepList.Length; ++index) {
                m_mapStep.Add(pcStepList[index].gameObject.name, pcStepList[index]);
            }
        }
        Reset();
    }

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgShowTutorial);
    }

    public void Reset()
    {
        foreach (KeyValuePair<string, KGuiTutorialStep> kvp in m_mapStep)
        {
            kvp.Value.gameObject.SetActive(false);
        }

        ShowTutorial(m_firstStepName);
    }

    /// <summary>
    /// Ends the previous step before storing the new name. An empty name just stops at that point,
    /// and a name missing from the map throws KeyNotFoundException.
    /// </summary>
    public void ShowTutorial(string _stepName)
    {
        if (m_lastStepName != string.Empty)
        {
            // If m_lastStepName starts out null rather than empty, this lookup throws on the first
            // call from Reset.
            m_mapStep[m_lastStepName].OnEndTutorial();
        }

        m_lastStepName = _stepName;
        if (m_lastStepName == string.Empty)
        {
            return;
        }

        // "-1" marks the tutorial finished and hides the panel, and hiding it triggers OnDisable,
        // which re-enables all registered buttons.
        if (m_lastStepName == "-1") {
            if (m_eFinishTutorial != KDBUserInfo.ETutorial.eNone) {
                KGameManager.Get().m_dbUserInfo.FinishTutorial(m_eFinishTutorial);
            }
            gameObject.SetActive(false);
        }
        else {
            m_mapStep[m_lastStepName].OnStartTutorial();
        }

    }


    /// <summary>
    /// Buttons held disabled by the tutorial. The same button can be listed twice, and Remove takes
    /// out only one entry.
    /// </summary>
    public List<UIButton> m_btnList = new List<UIButton>();
    public List<UIImageButton> m_imgBtnList = new List<UIImageButton>();

    public void RegisterButton(UIButton _btn)
    {
        m_btnList.Add(_btn);
    }

    public void UnRegisterButton(UIButton _btn)
    {
        m_btnList.Remove(_btn);
    }

    public void RegisterImageButton(UIImageButton _imgBtn)
    {
        m_imgBtnList.Add(_imgBtn);
    }

    public void UnRegisterImageButton(UIImageButton _imgBtn)
    {
        m_imgBtnList.Remove(_imgBtn);
    }

    void OnDisable()
    {
        UnRegisterAllButton();
    }
}
