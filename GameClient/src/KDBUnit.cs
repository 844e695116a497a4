using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A serializable unit record holding base stats, equipment slots and the bonuses derived from
/// them; the totals are only current after UpdateFinalParameter.
/// </summary>
[System.Serializable]
public class KDBUnit
{
    public enum ELockType
    {
        eLock        = 0 ,
        eUnlockForever  = 1 ,
        eUnlockByTime = 2 ,
    };
    public KDBUnit.ELockType m_eLockType;

    /// <summary>
    /// Bit values, so several mounts can be set together in m_mountFlag; a new member needs the
    /// next unused power of two.
    /// </summary>
    public enum EMountFlag
    {
        eMountLaserSightCpt = 1,
        eMoustLaserInterceptorCpt = 2,
        eMountPlasmaStealthCpt = 4,
    };


    public KTimer m_unlockTimer    = new KTimer(0.0f);
    public int m_costGold;


    public string m_unitName = null;
    public string m_unitID   = null;
    public int m_factorySlot;

    public List<KDBUnitAmmo> m_unitAmmoList = new List<KDBUnitAmmo>();

    public GameObject m_prefab      = null;
    public int m_price              = 0;
    public float m_producePeroid;
    public int m_health;
    public float m_speed;
    public int m_detectRange;
    public int m_repairSpeed;
    public float m_cptBonusArmor    = 0.0f;
    public float m_cptBonusSpeed    = 0.0f;
    public float m_cptBonusReloadSpeed = 0.0f;
    public float m_cptBonusHitRate  = 0.0f;
    public float m_cptBonusDetectRange  = 0.0f;


    /// <summary>
    /// Bitwise OR of EMountFlag values, rebuilt from the slots by UpdateEquipmentParameter; e.g.
    /// laser sight plus plasma stealth gives 1 | 4 = 5.
    /// </summary>
    public int m_mountFlag = 0x00;


    /// <summary>
    /// A null entry is an empty slot; the slot index is the array position.
    /// </summary>
    public KDBTechnology[] m_slots = new KDBTechnology[12];
    public int[] m_paySlot         = new int[6];


    public float m_totalBonusArmor           = 0.0f;
    public float m_totalBonusSpeed           = 0.0f;
    public float m_totalBonusReloadSpeed     = 0.0f;
    public float m_totalBonusHitRate         = 0.0f;
    public float m_totalBonusDetectRange     = 0.0f;
    public float m_totalRepairSpeed          = 0.0f;
    public string m_unitDesc;

    public float m_armorStarLevel;
    public float m_speedStarLevel;
    public float m_antiArmorStarLevel;
    public float m_antiAirStarLevel;
    public float m_fireRangeStarLevel;
    public string m_originCountry;

    /// <summary>
    /// Checks the player's research state for the technology, not whether this unit has it in a
    /// slot.
    /// </summary>
    public bool HasEquipment(string _equipName)
    {
        KDBTechnology dbTech = KGameManager.Get().m_dbUserInfo.GetTechnology(_equipName);
        if(dbTech.m_eResearchState == KDBTechnology.EResearchState.eAlreadyResearch)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first slot holding a technology with this name, or -1 when none does.
    /// </summary>
    public int GetPutOnSlotID(string _equipName)
    {
        for(int i = 0; i!=this.m_slots.Length; ++i)
        {
            KDBTechnology dbTech = this.m_slots[i];
            if(dbTech == null)
            {
                continue;
            }
            if(dbTech.m_techName == _equipName)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// _slotID must be 0 to 11, or the array access throws; any technology already in that slot is
    /// replaced.
    /// </summary>
    public void PutOnEquipment(string _equipName, int _slotID)
    {
        this.m_slots[_slotID] = KGameManager.Get().m_dbUserInfo.GetTechnology(_equipName);
        // Recomputed after every change so the equipment bonuses and mount flags match the slots.
        this.UpdateEquipmentParameter();
    }

    /// <summary>
    /// Only _slotID is used; the slot is cleared whatever technology it holds.
    /// </summary>
    public void TakeOffEquipment(string _equipName, int _slotID)
    {
        this.m_slots[_slotID] = null;
        this.UpdateEquipmentParameter();
    }

    /// <summary>
    /// Rebuilds the equipment bonuses and mount flags from scratch, so the fields are reset first;
    /// without the reset, each call would add the bonuses again.
    /// </summary>
    public void UpdateEquipmentParameter()
    {
        m_cptBonusArmor        = 0.0f;
        m_cptBonusSpeed        = 0.0f;
        m_cptBonusReloadSpeed  = 0.0f;
        m_cptBonusHitRate      = 0.0f;
        m_cptBonusDetectRange  = 0.0f;
        m_mountFlag =  0;
        KDBUserInfo dbUserInfo = KGameManager.Get().m_dbUserInfo;
        for(int i=0; i!=this.m_slots.Length; ++i)
        {
            KDBTechnology dbTech = this.m_slots[i];
            if(dbTech != null)
            {
                m_cptBonusArmor       += dbTech.m_bonusArmor;
                m_cptBonusSpeed       += dbTech.m_bonusSpeed;
                m_cptBonusReloadSpeed += dbTech.m_bonusReloadSpeed;
                m_cptBonusHitRate     += dbTech.m_bonusHitRate;
                m_cptBonusDetectRange += dbTech.m_bonusDetectRange;

                // A technology sets its mount bit only when its field is exactly 1.
                if(dbTech.m_mountLaserSightCpt == 1)
                {
                    m_mountFlag |= (int)KDBUnit.EMountFlag.eMountLaserSightCpt;
                }
                if(dbTech.m_mountLaserInterceptor == 1)
                {
                    m_mountFlag |= (int)KDBUnit.EMountFlag.eMoustLaserInterceptorCpt;
                }
                if(dbTech.m_mountPlasmaStealthCpt == 1)
                {
                    m_mountFlag |= (int)KDBUnit.EMountFlag.eMountPlasmaStealthCpt;
                }
            }
        }
    }

    /// <summary>
    /// Armor and speed come from equipment alone, while reload speed, hit rate and detect range add
    /// the rank bonus; e.g. 0.1 hit rate from equipment plus 0.05 from rank gives 0.15. _rank must
    /// not be null.
    /// </summary>
    public void UpdateFinalParameter(KDBRank _rank)
    {
        this.UpdateEquipmentParameter();
        this.m_totalBonusArmor          = this.m_cptBonusArmor;
        this.m_totalBonusSpeed          = this.m_cptBonusSpeed;
        this.m_totalBonusReloadSpeed    = this.m_cptBonusReloadSpeed + _rank.m_bonusReloadSpeed;
        this.m_totalBonusHitRate        = this.m_cptBonusHitRate + _rank.m_bonusHitRate;
        this.m_totalBonusDetectRange    = this.m_cptBonusDetectRange + _rank.m_bonusDetectRange;
        // Repair speed comes only from the rank; m_repairSpeed is not added in.
        this.m_totalRepairSpeed         = _rank.m_bonusRepairSpd;
    }

    /// <summary>
    /// Returns the first ammo entry with this name, or null when none matches.
    /// </summary>
    public KDBUnitAmmo GetUnitAmmo(string _ammoName)
    {
        for(int i=0; i!=this.m_unitAmmoList.Count; ++i)
        {
            KDBUnitAmmo dbUnitAmmo = this.m_unitAmmoList[i];
            if(dbUnitAmmo.m_ammoName == _ammoName)
            {
                return dbUnitAmmo;
            }
        }
        return null;
    }
};
