using UnityEngine;
using System.Collections.Generic;

public class KGuiPlayerSetting : MonoBehaviour
{
    public GameObject m_uiGO;
    private string m_selItem = string.Empty;
    private Dictionary<string, Resolution> m_mapResolution = new Dictionary<string, Resolution>();

    public bool m_isMobile;
    public bool m_useTouch;
    public bool m_useKeyBoard;
    public bool m_showTouchUI;
    public bool m_showHalfResolution;
    public bool m_useDoubleTouch;

    public AudioSource m_backgroundMusicAS;

    public GameObject m_quitBtnGO;
    public GameObject m_quitCombatSceneBtnGO;

    public UISprite m_shadowFlagSprite;
    public UISprite m_fullScreenFlagSprite;
    public UISprite m_doubleTouchSprite;

    public UIPopupList m_uiPopupList;

    public UISlider m_backGroundMouseSlider;

    private KMsgHandler0 m_onSwitchShadow;
    private KMsgHandler0 m_onSwitchFullScreen;
    private KMsgHandler0 m_onSwitchTouchUI;

    private string m_halfResolutionItem;

    public UISlider m_sliderH;
    public UISlider m_sliderV;
    public float m_slideHCoef = 1.0f;
    public float m_slideVCoef = 2.0f;

    private KMsgHandler0 m_msgOpenBBS;
    public GameObject m_btnDenote;

    private KMsgHandler1<string> m_msgOpenDonateURL;

    void Awake()
    {
        // The donate button is shown only on Android.
        if (Application.platform != RuntimePlatform.Android)
        {
            m_btnDenote.SetActive(false);
        }
        else
        {
            m_btnDenote.SetActive(true);
        }

        // These keys must match the ones written in OnApplicationQuit. Missing keys leave the
        // inspector values in place.
        if (PlayerPrefs.HasKey("SliderH"))
        {
            m_sliderH.sliderValue = PlayerPrefs.GetFloat("SliderH");
        }
        if (PlayerPrefs.HasKey("SliderV"))
        {
            m_sliderV.sliderValue = PlayerPrefs.GetFloat("SliderV");
        }

        if (PlayerPrefs.HasKey("DoubleTouch"))
        {
            int intVal = PlayerPrefs.GetInt("DoubleTouch");
            if (intVal == 0)
            {
                m_useDoubleTouch = false;
            }
            else
            {
                m_useDoubleTouch = true;
            }
        }
    
        if (PlayerPrefs.HasKey("BackgroundMusic"))
        {
            // The saved value is the music volume, but it is loaded into this slider.
            m_backGroundMouseSlider.sliderValue = PlayerPrefs.GetFloat("BackgroundMusic");
        }

        #region Check Platform
        // Windows 8 returns early and skips the platform switch, so slider enabling, m_isMobile
        // and m_showHalfResolution keep their inspector values.
        if (SystemInfo.operatingSystem.Contains("Windows 8"))
        {
            m_useKeyBoard = true;
            m_showTouchUI = true;
            return;
        }

        switch(Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.OSXPlayer:
                m_useKeyBoard = true;
                m_sliderH.enabled = false;
                m_sliderV.enabled = false;
                m_isMobile = false;
                break;
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                m_useTouch = true;
                m_showTouchUI = true;
                m_showHalfResolution = true;
                m_sliderH.enabled = true;
                m_sliderV.enabled = true;
                m_isMobile = true;
                break;
        }
        #endregion
    }

	void Start () 
    {
        m_onSwitchShadow = new KMsgHandler0(OnSwitchShadow);
        m_onSwitchShadow.SubscribeMsg("OnSwitchShadow", -1);
        m_onSwitchFullScreen = new KMsgHandler0(OnSwitchFullScreen);
        m_onSwitchFullScreen.SubscribeMsg("OnSwitchFullScreen", -1);
        

        // The flag sprites are set once from the current state. The toggle handlers later flip
        // them rather than reread the state, so this start value must match.
        m_shadowFlagSprite.enabled = IsShadowOn();
        m_fullScreenFlagSprite.enabled = Screen.fullScreen;
        m_doubleTouchSprite.enabled = m_useDoubleTouch;
        KGameManager.Get().m_combatState.m_guiCombatUser.SetFireControlUI(m_useDoubleTouch);

        m_onSwitchTouchUI = new KMsgHandler0(OnSwitchTouchUI);
        m_onSwitchTouchUI.SubscribeMsg("OnSwitchTouchUI", -1);

        m_msgOpenBBS = new KMsgHandler0(OpenBBS);
        m_msgOpenBBS.SubscribeMsg("OpenBBS", -1);
        m_msgOpenDonateURL = new KMsgHandler1<string>(OpenDonateURL);
        m_msgOpenDonateURL.SubscribeMsg("OpenDonateURL", -1);

        m_uiPopupList.items.Clear();
        // Sizes are keyed by "WxH", so modes that differ only in refresh rate appear once in the
        // list.
        for (int i = 0; i != Screen.resolutions.Length; ++i)
        {
            Resolution res = Screen.resolutions[i];
            string strRes = res.width.ToString() + "x" + res.height.ToString();
            if (m_mapResolution.ContainsKey(strRes))
            {
                continue;
            }
            m_uiPopupList.items.Add(strRes);
            m_mapResolution.Add(strRes, res);
        }

        string curResolution = Screen.width.ToString() + "x" + Screen.height.ToString();
        // The current size may not be in Screen.resolutions, for example in a window. It is added
        // so the selection below always names a listed item.
        if (!m_mapResolution.ContainsKey(curResolution))
        {
            Resolution res = new Resolution();
            res.width = Screen.width;
            res.height = Screen.height;
            m_mapResolution.Add(curResolution, res);
            m_uiPopupList.items.Add(curResolution);
        }
        m_uiPopupList.selection = curResolution;
        m_selItem = curResolution;

        // The half size uses integer division, for example 2048x1536 gives "1024x768".
        if (m_showHalfResolution)
        {
            Resolution halfResolution = new Resolution();
            halfResolution.width = Screen.width / 2;
            halfResolution.height = Screen.height / 2;
            m_halfResolutionItem = halfResolution.width.ToString() + "x" + halfResolution.height.ToString();
            if (!m_mapResolution.ContainsKey(m_halfResolutionItem))
            {
                m_mapResolution.Add(m_halfResolutionItem, halfResolution);
                m_uiPopupList.items.Add(m_halfResolutionItem);
            }
        }

        // A saved size missing from the list is rebuilt from the text. "1280x720" splits into 1280
        // and 720, and text without an 'x' or with non-numbers throws here.
        if (PlayerPrefs.HasKey("resolution"))
        {
            string strRes = PlayerPrefs.GetString("resolution");
            if (!m_mapResolution.ContainsKey(strRes))
            {
                string[] wXh = strRes.Split(new char[]{'x'});
                Resolution res = new Resolution();
                res.width = int.Parse(wXh[0]);
                res.height = int.Parse(wXh[1]);
                m_mapResolution.Add(strRes, res);
                m_uiPopupList.items.Add(strRes);
            }
            m_uiPopupList.selection = strRes;
            m_selItem = strRes;
        }
        else
        {
            // The half-size default is applied only when no size has been saved.
            OnCheckHighResolution();
        }
	}

    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_onSwitchShadow);
        KMessageManager.UnSubscribeMsg(m_onSwitchFullScreen);
        KMessageManager.UnSubscribeMsg(m_onSwitchTouchUI);
        KMessageManager.UnSubscribeMsg(m_msgOpenBBS);
        KMessageManager.UnSubscribeMsg(m_msgOpenDonateURL);
    }

    /// <summary>
    /// Settings are saved only on quit, under the same keys Awake reads. Double touch is stored as
    /// 1 or 0.
    /// </summary>
    void OnApplicationQuit()
    {
        PlayerPrefs.SetFloat("SliderH", m_sliderH.sliderValue);
        PlayerPrefs.SetFloat("SliderV", m_sliderV.sliderValue);

        if (m_useDoubleTouch)
        {
            PlayerPrefs.SetInt("DoubleTouch", 1);
        }
        else
        {
            PlayerPrefs.SetInt("DoubleTouch", 0);
        }
        PlayerPrefs.SetFloat("BackgroundMusic", m_backgroundMusicAS.volume);
    }

    /// <summary>
    /// Only quality level 3 counts as shadows on. Every other level reports off.
    /// </summary>
    public bool IsShadowOn()
    {
        if (QualitySettings.GetQualityLevel() == 3)
        {
            return true;
        }
        else if (QualitySettings.GetQualityLevel() == 2)
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// This toggles between levels 3 and 2. From any other level the first switch goes to 3.
    /// </summary>
    void OnSwitchShadow()
    {
        bool shadowEnabled = IsShadowOn();
        if (!shadowEnabled)
        {
            QualitySettings.SetQualityLevel(3);
            m_shadowFlagSprite.enabled = true;
        }
        else
        {
            QualitySettings.SetQualityLevel(2);
            m_shadowFlagSprite.enabled = false;
        }
    }

    void OnSwitchTouchUI()
    {
        // The sprite and the flag are flipped separately. They stay matched only because Start
        // sets the sprite from the flag.
        m_doubleTouchSprite.enabled = !m_doubleTouchSprite.enabled;
        m_useDoubleTouch = !m_useDoubleTouch;
        KGameManager.Get().m_combatState.m_guiCombatUser.SetFireControlUI(m_useDoubleTouch);
    }

    void OnBackGroundMusicChange(float _val)
    {
        m_backgroundMusicAS.volume = _val;
    }

    public void OnCheckHighResolution()
    {
        // This only changes the popup selection and m_selItem. It does not call SetResolution
        // itself.
        if (m_showHalfResolution && Screen.width >= 2000)
        {
            m_uiPopupList.selection = m_halfResolutionItem;
            m_selItem = m_halfResolutionItem;
        }
    }

    void OnSelectionChange(string _item)
    {
        // m_selItem is empty until Start fills it, so selection changes made before then are
        // ignored.
        if (m_selItem == string.Empty)
        {
            return;
        }
        // Reselecting the current item does nothing, so SetResolution is not called again.
        if (m_selItem == _item)
        {
            return;
        }
        // _item must be a key added in Start, or this lookup throws.
        Resolution res = m_mapResolution[_item];
        PlayerPrefs.SetString("resolution", _item);
        OnChangeResolution(res.width, res.height);
        m_selItem = _item;
    }

    public void OnChangeResolution(int _width, int _height)
    {
        // The requested size is sent with the message rather than read back from Screen.
        Screen.SetResolution(_width, _height, Screen.fullScreen);
        KMsg2 msgOnChangeResolution = new KMsg2("OnUpdateUIScale", _width, _height);
        msgOnChangeResolution.Emit();
    }

    public void ShowUI()
    {
        // The UI scale is refreshed with the current size before the panel is shown.
        KMsg2 msgOnChangeResolution = new KMsg2("OnUpdateUIScale", Screen.width, Screen.height);
        msgOnChangeResolution.Emit();
        m_uiGO.SetActive(true);

        // In combat, the combat-quit button is shown only in single player mode and the general
        // quit button is hidden. Outside combat it is the other way round.
        if (KGameManager.Get().m_actGameState == KGameManager.Get().m_combatState)
        {
            if (KGameManager.Get().m_combatState.m_ePlayMode == KCombatState.EPlayMode.eSinglePlayerMode)
            {
                m_quitCombatSceneBtnGO.SetActive(true);
            }
            else
            {
                m_quitCombatSceneBtnGO.SetActive(false);
            }
            
            m_quitBtnGO.SetActive(false);   
        }
        else
        {
            m_quitBtnGO.SetActive(true);
            m_quitCombatSceneBtnGO.SetActive(false);
        }

    }

    public void HideUI()
    {
        m_uiGO.SetActive(false);
    }
    
    void OnSwitchFullScreen()
    {
        Screen.fullScreen = !Screen.fullScreen;
        m_fullScreenFlagSprite.enabled = !m_fullScreenFlagSprite.enabled;
    }

    void OnSlideHChange(float _val)
    {
        m_slideHCoef = _val;
    }
    void OnSlideVChange(float _val)
    {
        // V is scaled by 2, so the default coefficient of 2.0 matches a full slider. H uses the
        // slider value as is.
        m_slideVCoef = 2f * _val;
    }

    void OpenBBS()
    {
    }

    void OpenDonateURL(string _url)
    {
        Application.OpenURL(_url);
    }

}
