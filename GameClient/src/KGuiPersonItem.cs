using UnityEngine;

/// <summary>
/// Friend list entry showing name, portrait, rank and online state, linked both ways with its
/// KDBPerson.
/// </summary>
public class KGuiPersonItem : MonoBehaviour {

    public UISprite m_bk;
    public UILabel m_nameLabel;
    public UISprite m_headIcon;
    public UISprite m_rankIcon;

    public string m_normalBK;
    public string m_focusBK;

    /// <summary>
    /// Also points the person back to this item, so an item must show only one person at a time.
    /// </summary>
    public void ShowPersonItem(KDBPerson _dbPerson)
    {
        m_dbPerson = _dbPerson;
        m_dbPerson.m_guiPI = this;

        m_nameLabel.text = _dbPerson.m_name;

        m_headIcon.spriteName = "headIcon" + _dbPerson.m_headIconIdx.ToString();

        m_rankIcon.spriteName = KGameManager.Get().m_dbUserInfo.GetRankSpriteID(_dbPerson.m_rank);

        if (m_dbPerson.m_isSelect)
        {
            ShowFocusBK();
        }
        else
        {
            ShowNormalBK();
        }

        UpdateOnlineStatus(_dbPerson.IsOnline);
    }


    public void ShowNormalBK()
    {
        m_bk.spriteName = m_normalBK;
    }

    public void ShowFocusBK()
    {
        m_bk.spriteName = m_focusBK;
    }


    /// <summary>
    /// Offline people are dimmed to 30% alpha; only alpha changes, so tints set elsewhere are kept.
    /// </summary>
    public void UpdateOnlineStatus(bool _isOnline)
    {
        if (_isOnline)
        {
            SetAlphaColor(m_nameLabel, 1.0f);
            SetAlphaColor(m_headIcon, 1.0f);
            SetAlphaColor(m_rankIcon, 1.0f);


            
        }
        else
        {
            SetAlphaColor(m_nameLabel, 0.3f);
            SetAlphaColor(m_headIcon, 0.3f);
            SetAlphaColor(m_rankIcon, 0.3f);
        }
    }

    void SetAlphaColor( UILabel _label, float _a )
    {
        Color c = _label.color;
        c.a = _a;
        _label.color = c;
    }

    void SetAlphaColor( UISprite _sprite, float _a )
    {
        Color c = _sprite.color;
        c.a = _a;
        _sprite.color = c;
    }


    /// <summary>
    /// Swaps the people shown by two items; each person's back reference moves to its new item.
    /// </summary>
    public  void SwapPersonItem(KGuiPersonItem _srcPI)
    {
        KDBPerson srcDBP = _srcPI.m_dbPerson;
        _srcPI.ShowPersonItem(m_dbPerson);
        ShowPersonItem(srcDBP);
    }

    KTimer m_flashTimer = new KTimer(0.3f);
    public KDBPerson m_dbPerson;
    public Animation m_anim;
    void Update()
    {

        // Every 0.3 s: viewing a person in the relation panel clears their new message flag, stops
        // the flash and refreshes the selection background.
        if (m_flashTimer.Update())
        {
            if (KGameManager.Get().m_entryState.m_guiRelationPanel.m_curSelDBP == m_dbPerson)
            {
                m_dbPerson.m_hasNewMsg = false;
            }

            if ( m_dbPerson.m_hasNewMsg )
            {
                m_anim.Play();
            }
            else
            {
                m_anim.Stop();
            }


            if (m_dbPerson.m_isSelect)
            {
                ShowFocusBK();
            }
            else
            {
                ShowNormalBK();
            }
        }
    }
}
