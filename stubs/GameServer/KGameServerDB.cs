// Stand-in for the game server's database service (channel 72): accounts, buildings, units, store,
// leaderboard, mail, chat and friends. Each reply is computed from the request and the account's state.
using System;
using System.Collections.Generic;
using ElnoRa;

public partial class KGameServer
{
    private DateTime m_lastRegisterTime;

    private DBResponseMessage OnDBRequest(KServerSession _s, byte _type, int _version, RequestMessage _req)
    {
        KServerAccount a = _s.m_account;
        DBResponseMessage r = new DBResponseMessage { result = "OK" };
        DateTime now = DateTime.UtcNow;
        KServerBuilding b;
        KServerLevel level;
        DBAmmoInfo ammo;
        KServerAccount other;
        switch (_type)
        {
            #region account
            case 82: // RegisterGUID: the device's account, made on first use
                if (_version != Setting("version"))
                    return new DBResponseMessage { result = "VERSION" };
                if (!m_accounts.TryGetValue(_req.guid, out a))
                {
                    a = CreateAccount(_req.guid);
                    return Login(_s, a, "OK");
                }
                return Login(_s, a, "exits");
            case 76: // LoginbyUserInfo: name and password hash
                if (_version != Setting("version"))
                    return new DBResponseMessage { result = "VERSION" };
                a = FindByName(_req.user);
                if (a == null || a.m_pwd != _req.pwd)
                    return new DBResponseMessage { result = "NO" };
                return Login(_s, a, "OK");
            case 85: // CreateUserInfo: name the account, change its password, or (treeid 11) rename it for gold
                other = FindByName(_req.user);
                if (_req.user == a.m_name && a.m_name != string.Empty)
                    a.m_pwd = _req.pwd;
                else if (other != null && other != a)
                    r.result = "NO";
                else if (a.m_name == string.Empty)
                {
                    a.m_name = _req.user;
                    a.m_pwd = _req.pwd;
                }
                else if (_req.treeid == 11 && a.m_gold >= Setting("renamecost"))
                {
                    a.m_gold -= Setting("renamecost");
                    a.m_name = _req.user;
                    a.m_pwd = _req.pwd;
                }
                else
                    r.result = "NO";
                break;
            case 101: // ModifyImage
                a.m_headIcon = _req.weaponid;
                break;
            case 102: // ModifyNewUserStatus
                a.m_newStatus = _req.levels;
                break;
            #endregion

            #region buildings
            case 65: // RequestBuildingAll
                a.FinishTasks(m_data, now);
                foreach (KServerBuilding one in a.m_buildings.Values)
                {
                    r.allbuilding.Add(new DBAllBuilding
                    {
                        userid = a.m_guid, kid = one.m_kid, buildingid = one.m_template.m_id, buildingname = one.m_template.m_name,
                        buildingtype = one.m_template.m_type, treeid = one.m_level.m_id, levels = one.m_level.m_index,
                        mapx = one.m_x, mapy = one.m_y, mapz = one.m_z, mapangle = one.m_angle,
                        status = one.m_status, productid = one.m_productID, seconds = one.GetSecondsLeft(now), totletime = one.m_taskTime,
                        protect = one.m_level.m_efficiency, oreadd = one.m_level.m_ore, poweradd = one.m_level.m_power,
                        costtime = one.m_level.m_costTime, producttime = one.m_level.m_productTime
                    });
                }
                break;
            case 80: // PutBuildingInfo: treeid is the start level of the building to place
                if (!m_data.m_levels.TryGetValue(_req.treeid, out level) || a.m_ore < level.m_ore || a.m_power < level.m_power)
                {
                    r.result = "not";
                    break;
                }
                a.m_ore -= level.m_ore;
                a.m_power -= level.m_power;
                b = new KServerBuilding
                {
                    m_kid = ++m_lastKid, m_template = m_data.GetTemplateByName(level.m_building), m_level = level,
                    m_x = _req.x, m_y = _req.y, m_z = _req.z, m_angle = _req.angle
                };
                StartTask(b, "C", "", level.m_costTime, now);
                a.m_buildings[b.m_kid] = b;
                r.setbuildinginfo = new DBBuildingCore
                {
                    kid = b.m_kid, userid = a.m_guid, treeid = level.m_id, mapx = b.m_x, mapy = b.m_y, mapz = b.m_z, mapangle = b.m_angle,
                    status = b.m_status, productid = b.m_productID, seconds = b.m_taskTime
                };
                break;
            case 78: // FindBuildingInfobyNextLevel: template id and level index
                KServerTemplate tpl = m_data.GetTemplateByID(_req.buildingid);
                level = tpl == null ? null : tpl.GetLevel(_req.levels);
                if (level == null)
                {
                    r.result = "selecterror";
                    break;
                }
                r.gradetree = MakeGradeTree(level);
                break;
            case 87: // UpdateNextLevel: treeid is the building's next level
                a.FinishTasks(m_data, now);
                if (!a.m_buildings.TryGetValue(_req.kid, out b) || b.m_status != "I" || b.m_level.m_nextID != _req.treeid
                    || a.m_ore < m_data.m_levels[_req.treeid].m_ore || a.m_power < m_data.m_levels[_req.treeid].m_power)
                {
                    r.result = "not";
                    break;
                }
                b.m_nextLevel = m_data.m_levels[_req.treeid];
                a.m_ore -= b.m_nextLevel.m_ore;
                a.m_power -= b.m_nextLevel.m_power;
                StartTask(b, "U", "", b.m_nextLevel.m_costTime, now);
                break;
            case 83: // ProductOreOrPower: the refinery makes ore, the power plant power
                a.FinishTasks(m_data, now);
                if (!a.m_buildings.TryGetValue(_req.kid, out b) || b.m_status != "I")
                    r.result = "not";
                else if (b.m_template.m_name == "Refinery")
                    r.result = "O";
                else if (b.m_template.m_name == "PowerPlant")
                    r.result = "P";
                else
                    r.result = "not";
                if (r.result != "not")
                    StartTask(b, r.result, "", b.m_level.m_productTime, now);
                break;
            case 70: // ProductAmmo: costs the ammo's price times the building's efficiency
                a.FinishTasks(m_data, now);
                ammo = m_data.GetAmmo(_req.productid);
                if (!a.m_buildings.TryGetValue(_req.kid, out b) || b.m_status != "I" || ammo == null
                    || a.m_ore < ammo.mineral * b.m_level.m_efficiency || a.m_power < ammo.power * b.m_level.m_efficiency)
                {
                    r.result = "not";
                    break;
                }
                a.m_ore -= ammo.mineral * b.m_level.m_efficiency;
                a.m_power -= ammo.power * b.m_level.m_efficiency;
                StartTask(b, "A", ammo.ammocode, ammo.costtime, now);
                r.setbuildinginfo = new DBBuildingCore { kid = b.m_kid, userid = a.m_guid, treeid = b.m_level.m_id, status = b.m_status, productid = b.m_productID, seconds = b.m_taskTime };
                break;
            case 71: // ProductSkill: research a technology
                a.FinishTasks(m_data, now);
                DBSkillInfo tech = m_data.GetTech(_req.productid);
                if (!a.m_buildings.TryGetValue(_req.kid, out b) || b.m_status != "I" || tech == null || a.m_techs.Contains(tech.skillid)
                    || a.m_ore < tech.mineral || a.m_power < tech.power)
                {
                    r.result = "not";
                    break;
                }
                a.m_ore -= tech.mineral;
                a.m_power -= tech.power;
                StartTask(b, "S", tech.skillid, tech.costtime, now);
                r.setbuildinginfo = new DBBuildingCore { kid = b.m_kid, userid = a.m_guid, treeid = b.m_level.m_id, status = b.m_status, productid = b.m_productID, seconds = b.m_taskTime };
                break;
            case 107: // SpeedUp: levels 1 pays treeid gold, then the building's task ends now
                int cost = _req.levels == 1 ? _req.treeid : 0;
                if (!a.m_buildings.TryGetValue(_req.kid, out b) || b.m_status == "I" || a.m_gold < cost)
                {
                    r.result = "not";
                    break;
                }
                a.m_gold -= cost;
                b.m_taskStart = now.AddSeconds(-b.m_taskTime);
                a.FinishTasks(m_data, now);
                break;
            #endregion

            #region units and battle
            case 74: // ClothingSkill ("Y") / NOClothingSkill ("N"): mount a researched technology on a unit's slot
                a.FinishTasks(m_data, now);
                string slotKey = _req.weaponid + "|" + _req.levels;
                if (_req.productid == "N" && a.m_mounted.Remove(slotKey))
                    r.result = "NOCLOTHING";
                else if (_req.productid == "Y" && m_data.m_units.Contains(_req.weaponid) && a.m_techs.Contains(_req.skillid))
                {
                    a.m_mounted[slotKey] = _req.skillid;
                    r.result = "CLOTHING";
                }
                else
                    r.result = "not";
                break;
            case 7: // BuySlot: a paid equipment slot (position 7 and up)
                if (!m_data.m_units.Contains(_req.weaponid) || _req.levels < 7)
                    r.result = "not";
                else if (a.m_paidSlots.Exists(p => p.buildingid == _req.weaponid && p.levels == _req.levels))
                    r.result = "exist";
                else if (a.m_gold < Setting("slotcost"))
                    r.result = "not";
                else
                {
                    a.m_gold -= Setting("slotcost");
                    a.m_paidSlots.Add(new DBAllBuilding { buildingid = _req.weaponid, levels = _req.levels });
                }
                break;
            case 111: // BuyUnitInTimeByCoins ("T": rent for levels days) / BuyUnitByCoins (for good)
                DateTime until;
                if (!m_data.m_units.Contains(_req.weaponid) || a.m_gold < _req.treeid)
                    r.result = "not";
                else if (a.m_units.TryGetValue(_req.weaponid, out until) && until == DateTime.MaxValue)
                    r.result = "exist";
                else
                {
                    a.m_gold -= _req.treeid;
                    a.m_units[_req.weaponid] = _req.productid == "T" ? now.AddDays(_req.levels) : DateTime.MaxValue;
                }
                break;
            case 79: // UpgradeUserForResult: kid 1/3 won, 2/3 with a double-experience card
                int rankBefore = m_data.GetRankByExp(a.m_exp).levels;
                a.m_ore += _req.treeid;
                a.m_exp += _req.levels * (_req.kid >= 2 ? 2 : 1);
                if (_req.kid == 1 || _req.kid == 3)
                    a.m_wins++;
                else
                    a.m_losses++;
                if (_req.kid >= 2 && a.m_doubleNum > 0)
                    a.m_doubleNum--;
                foreach (BatchInfo used in _req.batchinfo)
                    a.m_ammo[used.requestcode] = Math.Max(0, a.GetAmmo(used.requestcode) - used.number);
                if (m_data.GetRankByExp(a.m_exp).levels > rankBefore)
                    r.result = "OKUP";
                break;
            case 114: // CheckSingle: use a free play (treeid 0) or a single-player card (1)
                if (_req.treeid == 0 && a.m_singleNums > 0)
                    a.m_singleNums--;
                else if (_req.treeid == 1 && a.m_buyNums > 0)
                    a.m_buyNums--;
                else
                    r.result = "not";
                break;
            case 115: // GetSingle
                r.baknum = a.m_singleNums;
                break;
            #endregion

            #region store
            case 90: // BuySomethingByOre: treeid batches of an ammo
                ammo = m_data.GetAmmo(_req.buildingid);
                if (ammo == null || _req.treeid < 1 || a.m_ore < ammo.mineral * Setting("buyratio") * _req.treeid)
                {
                    r.result = "not";
                    break;
                }
                a.m_ore -= ammo.mineral * Setting("buyratio") * _req.treeid;
                a.m_ammo[ammo.ammocode] = a.GetAmmo(ammo.ammocode) + ammo.reach * _req.treeid;
                break;
            case 110: // BuyOreByCoins
                if (a.m_gold < _req.treeid)
                {
                    r.result = "not";
                    break;
                }
                a.m_gold -= _req.treeid;
                a.m_ore += Setting("orepergold") * _req.treeid;
                break;
            case 113: // BuyUnlimitsByCoins ("U": single-player cards) / BuyRenameByCoins ("R": double-experience cards)
                if (a.m_gold < _req.treeid || (_req.weaponid != "U" && _req.weaponid != "R"))
                {
                    r.result = "not";
                    break;
                }
                a.m_gold -= _req.treeid;
                if (_req.weaponid == "U")
                    a.m_buyNums += _req.levels;
                else
                    a.m_doubleNum += _req.levels;
                break;
            case 108: // BuyCoins: gold for real money; nothing is bought here
            case 118: // CheckReceipt: likewise
                r.result = "not";
                break;
            case 104: // AddOreOrCoins: newbie gift, mail attachment
                a.m_ore += _req.treeid;
                a.m_gold += _req.levels;
                break;
            case 106: // AddAmmo
                if (m_data.GetAmmo(_req.buildingid) == null)
                    r.result = "not";
                else
                    a.m_ammo[_req.buildingid] = a.GetAmmo(_req.buildingid) + _req.treeid;
                break;
            case 100: // AddDouble (treeid 71, from mail); BuyDouble (treeid 1) is not sold here
                if (_req.treeid == 71)
                    a.m_doubleNum += _req.levels;
                else
                    r.result = "not";
                break;
            #endregion

            #region leaderboard, mail, chat, friends
            case 98: // FindRankInfo: every account by experience
                List<KServerAccount> board = new List<KServerAccount>(m_accounts.Values);
                board.Sort((x, y) => y.m_exp.CompareTo(x.m_exp));
                r.userinfo = new DBUserInfo { energy = board.IndexOf(a) + 1, userid = a.m_guid, username = a.m_name, experience = a.m_exp, power = a.m_wins, slots = a.m_losses };
                for (int i = 0; i < board.Count && i < 10; ++i)
                {
                    r.buildingbase.Add(new DBBuildingBase
                    {
                        initlevel = i + 1, buildingid = board[i].m_guid, buildingname = board[i].m_name,
                        productivity = board[i].m_exp, poweradd = board[i].m_wins, oreadd = board[i].m_losses
                    });
                }
                break;
            case 99: // ReadSystemMessage: the mail not yet delivered
                r.buildingbase.AddRange(a.m_mails);
                a.m_mails.Clear();
                break;
            case 119: // SendMsgToOnlineUsers: world chat to everyone else online
                foreach (KServerAccount to in m_accounts.Values)
                {
                    if (to != a)
                        Push(to, 11, null, new DBBuildingBase { buildingname = a.GetDisplayName(), buildingmemo = a.GetRankName(m_data), buildingid = _req.buildingid });
                }
                break;
            case 2: // SendMessageToUser: to a friend, now or when they ask
                if (!a.m_friends.Contains(_req.buildingid))
                    r.result = "not";
                else if (IsOnline(_req.buildingid))
                {
                    Push(m_accounts[_req.buildingid], 15, null, new DBBuildingBase { buildingid = a.m_guid, buildingmemo = _req.experienceid });
                    r.result = "online";
                }
                else
                    m_accounts[_req.buildingid].m_chats.Add(new KServerChat { m_from = a.m_guid, m_text = _req.experienceid, m_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
                break;
            case 3: // FindUnreadMessage
                foreach (KServerChat chat in a.m_chats)
                {
                    if (a.m_friends.Contains(chat.m_from))
                        r.friendlist.Add(new DBUserFriends { friendid = chat.m_from, friendmsg = chat.m_text, treename = chat.m_time });
                }
                a.m_chats.Clear();
                break;
            case 121: // RequestFriend: by the other's name
                other = FindByName(_req.buildingid);
                if (other == null || other == a)
                    r.result = "not";
                else if (a.m_friends.Contains(other.m_guid))
                    r.result = "exist";
                else
                {
                    other.m_requests[a.m_guid] = _req.ammocode;
                    Push(other, 12, a.m_guid, new DBBuildingBase { buildingname = a.GetDisplayName(), buildingmemo = a.GetRankName(m_data), modelname = a.m_headIcon, buildingid = _req.ammocode });
                }
                break;
            case 1: // FindRequestFriend
                foreach (KeyValuePair<string, string> req in a.m_requests)
                {
                    other = m_accounts[req.Key];
                    r.friendlist.Add(new DBUserFriends
                    {
                        friendid = other.m_guid, friendname = other.GetDisplayName(), treename = other.GetRankName(m_data),
                        friendimg = other.m_headIcon, friendmsg = req.Value, msgtype = IsOnline(other.m_guid) ? 1 : 0
                    });
                }
                break;
            case 122: // DealRequestFriend: "Y" accept, "N" refuse
                if (!a.m_requests.Remove(_req.buildingid))
                    r.result = "not";
                else if (_req.ammocode == "Y")
                {
                    other = m_accounts[_req.buildingid];
                    if (a.m_friends.Contains(other.m_guid))
                    {
                        r.result = "exist";
                        break;
                    }
                    a.m_friends.Add(other.m_guid);
                    other.m_friends.Add(a.m_guid);
                    Push(other, 14, a.m_guid, new DBBuildingBase { buildingname = a.GetDisplayName(), buildingmemo = a.GetRankName(m_data), modelname = a.m_headIcon });
                }
                break;
            case 6: // RemoveFriends
                if (!a.m_friends.Remove(_req.buildingid))
                {
                    r.result = "not";
                    break;
                }
                m_accounts[_req.buildingid].m_friends.Remove(a.m_guid);
                Push(m_accounts[_req.buildingid], 21, null, new DBBuildingBase { buildingid = a.m_guid });
                break;
            case 4: // SubscribeMaster: the friends' open rooms, and their news from now on
                a.m_subscribed = true;
                foreach (string f in a.m_friends)
                {
                    KServerRoom room;
                    if (m_rooms.TryGetValue(f, out room) && room.m_isFriendRoom && room.m_waiting)
                        r.friendlist.Add(new DBUserFriends { friendid = f, treename = room.m_name });
                }
                break;
            case 5: // UnSubscribeMaster
                a.m_subscribed = false;
                break;
            #endregion

            default:
                return null;
        }
        return r;
    }

    private long m_lastKid;

    private void StartTask(KServerBuilding _b, string _status, string _productID, int _seconds, DateTime _now)
    {
        _b.m_status = _status;
        _b.m_productID = _productID;
        _b.m_taskStart = _now;
        _b.m_taskTime = _seconds;
    }

    private KServerAccount FindByName(string _name)
    {
        foreach (KServerAccount a in m_accounts.Values)
        {
            if (_name != string.Empty && a.GetDisplayName() == _name)
                return a;
        }
        return null;
    }

    private KServerAccount CreateAccount(string _guid)
    {
        // Guests are told apart by the time digits of their register time, so no two accounts share one.
        DateTime t = DateTime.Now;
        if (t < m_lastRegisterTime.AddSeconds(1))
            t = m_lastRegisterTime.AddSeconds(1);
        m_lastRegisterTime = t;
        KServerAccount a = new KServerAccount
        {
            m_guid = _guid, m_registerTime = t.ToString("yyyy-MM-dd HH:mm:ss"), m_ore = Setting("startore"),
            m_gold = Setting("startgold"), m_power = Setting("startpower"), m_singleNums = Setting("singlenums")
        };
        foreach (DBBuildingBase mail in m_data.m_mails)
        {
            DBBuildingBase copy = (DBBuildingBase)m_serializer.DeepClone(mail);
            copy.buildingmemo = m_lastRegisterTime.ToString("yyyy-MM-dd HH:mm:ss");
            a.m_mails.Add(copy);
        }
        m_accounts[_guid] = a;
        return a;
    }

    private DBGradeTree MakeGradeTree(KServerLevel _level)
    {
        return new DBGradeTree
        {
            treeid = _level.m_id, buildingid = m_data.GetTemplateByName(_level.m_building).m_id, treename = _level.m_building,
            levels = _level.m_index, parentid = _level.m_nextID, efficiency = _level.m_efficiency, mineral = _level.m_ore,
            power = _level.m_power, costtime = _level.m_costTime, experience = _level.m_productTime
        };
    }

    // Binds the connection to the account (an older session of it is told to close) and sends the game data
    // with the account's state.
    private DBResponseMessage Login(KServerSession _s, KServerAccount _a, string _result)
    {
        DateTime now = DateTime.UtcNow;
        if (_a.m_session != null && _a.m_session != _s)
        {
            _a.m_session.Send(65, 82, new RPCMessage { type = "M", owner = "#Close$" });
            _a.m_session.m_account = null;
        }
        if (_s.m_account != null && _s.m_account != _a)
            _s.m_account.m_session = null;
        _a.m_session = _s;
        _s.m_account = _a;
        PushToFriends(_a, 16, null, new DBBuildingBase { buildingid = _a.m_guid });
        _a.FinishTasks(m_data, now);

        DBResponseMessage r = new DBResponseMessage
        {
            result = _result, buyratio = Setting("buyratio"), ainums = Setting("ainums"), maxplayers = Setting("maxplayers"),
            waitingtime = Setting("waitingtime"), experiencename = _a.GetRankName(m_data)
        };
        r.userinfo = new DBUserInfo
        {
            userid = _a.m_guid, username = _a.m_name, registertimer = _a.m_registerTime, lasttime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            newstatus = _a.m_newStatus, messagenum = _a.m_mails.Count, experience = _a.m_exp, power = _a.m_wins, slots = _a.m_losses,
            coins = _a.m_gold, oreprice = _a.m_ore, energyvalue = _a.m_power, singlenums = _a.m_singleNums, buynums = _a.m_buyNums,
            doublenum = _a.m_doubleNum, isonline = _a.m_headIcon, waitingnum = _a.m_requests.Count, unreadnum = _a.m_chats.Count
        };
        foreach (KServerTemplate tpl in m_data.m_templates)
        {
            r.buildingbase.Add(new DBBuildingBase
            {
                buildingid = tpl.m_id, buildingname = tpl.m_name, buildingtype = tpl.m_type,
                initlevel = tpl.m_levels[0].m_index, totlelevels = tpl.m_levels.Count
            });
            foreach (KServerLevel level in tpl.m_levels)
                r.gradetreelist.Add(MakeGradeTree(level));
        }
        foreach (DBSkillInfo tech in m_data.m_techs)
        {
            DBSkillInfo copy = (DBSkillInfo)m_serializer.DeepClone(tech);
            copy.slotcode = _a.m_techs.Contains(tech.skillid) ? 1 : 0;
            r.skillinfo.Add(copy);
        }
        r.experiencelist.AddRange(m_data.m_ranks);
        foreach (DBAmmoInfo ammo in m_data.m_ammo)
        {
            r.equipmentinfo.Add(new DBUserEquipmentInfo
            {
                ammocode = ammo.ammocode, ammotypecode = ammo.ammotypecode, ammoname = ammo.ammoname, killvalue = ammo.killvalue,
                flyspeed = ammo.flyspeed, productspeed = ammo.productspeed, mineral = ammo.mineral, power = ammo.power,
                costtime = ammo.costtime, reach = ammo.reach, ammonum = _a.GetAmmo(ammo.ammocode)
            });
        }
        r.allbuilding.AddRange(_a.m_paidSlots);
        foreach (KeyValuePair<string, DateTime> unit in _a.m_units)
        {
            if (unit.Value == DateTime.MaxValue)
                r.userunit.Add(new DBUserUnit { unitcode = unit.Key, isactive = "Y" });
            else if (unit.Value > now)
                r.userunit.Add(new DBUserUnit { unitcode = unit.Key, isactive = "T", unitnum = (int)(unit.Value - now).TotalSeconds });
        }
        foreach (KeyValuePair<string, string> mount in _a.m_mounted)
        {
            string[] unitSlot = mount.Key.Split('|');
            r.clothinginfo.Add(new DBSkillInfo { weaponid = unitSlot[0], slotcode = int.Parse(unitSlot[1]), skillname = m_data.GetTech(mount.Value).skillname });
        }
        foreach (string f in _a.m_friends)
        {
            KServerAccount friend = m_accounts[f];
            r.friendlist.Add(new DBUserFriends
            {
                friendid = f, friendname = friend.GetDisplayName(), friendimg = friend.m_headIcon,
                treename = friend.GetRankName(m_data), msgtype = IsOnline(f) ? 1 : 0
            });
        }
        return r;
    }
}
