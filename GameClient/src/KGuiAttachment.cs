using UnityEngine;

public class KGuiAttachment : MonoBehaviour 
{
    public UISprite m_oreIcon;
    public UISprite m_goldIcon;
    public UISprite m_ammoIcon;
    public UISprite m_spCardIcon;

    public UISprite m_exp2Icon;

    public UILabel m_typeNameLabel;
    public UILabel m_typeCntLabel;

    /// <summary>
    /// Unknown attachment types show no icon or name, only the count.
    /// </summary>
    public void BindDBAttachment(KDBAttachment _dbAM)
    {
        Reset();

        if (_dbAM.m_attachmentType == "ore")
        {
            m_typeNameLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_Ore);
            m_oreIcon.enabled = true;
        }
        else if (_dbAM.m_attachmentType == "gold")
        {
            m_typeNameLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_Gold);
            m_goldIcon.enabled = true;
        }
        else if (_dbAM.m_attachmentType == "ammo")
        {
            m_typeNameLabel.text = KLocalizeManager.GetLocalizeAmmoText(_dbAM .m_ammoName);
            m_ammoIcon.enabled = true;
            // The icon sprite name is built from the ammo name, so a sprite named that way must
            // exist in the atlas.
            m_ammoIcon.spriteName = "ammo_" + _dbAM.m_ammoName;
        }
        else if (_dbAM.m_attachmentType == "exp2")
        {
            m_typeNameLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_Exp2);
            m_exp2Icon.enabled = true;
        }
        else if (_dbAM.m_attachmentType == "spCard")
        {
            m_typeNameLabel.text = KLocalizeManager.GetLocalizeText(KLocalizeManager.EMsgID.eID_SpCard);
            m_spCardIcon.enabled = true;
        }
        m_typeCntLabel.text = _dbAM.m_count.ToString();
    }

    void Reset()
    {
        m_oreIcon.enabled = false;
        m_goldIcon.enabled = false;
        m_ammoIcon.enabled = false;
        m_spCardIcon.enabled = false;
        m_exp2Icon.enabled = false;

        m_typeCntLabel.text = string.Empty;
        m_typeNameLabel.text = string.Empty;
    }
}
