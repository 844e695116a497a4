// Stand-in for the game server's data (building templates and levels, technologies, ranks, ammo, units,
// the mail a new account gets, settings): read from GameData.txt beside the exe, one tab-separated row each.
using System;
using System.Collections.Generic;
using System.IO;
using ElnoRa;

public class KServerLevel
{
    public int m_id;
    public string m_building;
    public int m_index;
    public int m_nextID;
    public int m_efficiency;
    public int m_ore;
    public int m_power;
    public int m_costTime;
    public int m_productTime;
}

public class KServerTemplate
{
    public string m_id;
    public string m_name;
    public int m_type;
    public List<KServerLevel> m_levels = new List<KServerLevel>();

    public KServerLevel GetLevel(int _index)
    {
        return m_levels.Find(l => l.m_index == _index);
    }
}

public class KServerData
{
    public Dictionary<string, int> m_settings = new Dictionary<string, int>();
    public List<KServerTemplate> m_templates = new List<KServerTemplate>();
    public Dictionary<int, KServerLevel> m_levels = new Dictionary<int, KServerLevel>();
    public List<DBSkillInfo> m_techs = new List<DBSkillInfo>();
    public List<DBExperience> m_ranks = new List<DBExperience>();
    public List<DBAmmoInfo> m_ammo = new List<DBAmmoInfo>();
    public List<string> m_units = new List<string>();
    public List<DBBuildingBase> m_mails = new List<DBBuildingBase>();

    public static KServerData Load(string _path)
    {
        KServerData data = new KServerData();
        foreach (string line in File.ReadAllLines(_path))
        {
            if (line.Length == 0 || line[0] == '#')
                continue;
            string[] f = line.Split('\t');
            switch (f[0])
            {
                case "setting":
                    data.m_settings[f[1]] = int.Parse(f[2]);
                    break;
                case "building":
                    data.m_templates.Add(new KServerTemplate { m_id = f[1], m_name = f[2], m_type = int.Parse(f[3]) });
                    break;
                case "level":
                    KServerLevel level = new KServerLevel
                    {
                        m_id = int.Parse(f[1]), m_building = f[2], m_index = int.Parse(f[3]), m_efficiency = int.Parse(f[4]),
                        m_ore = int.Parse(f[5]), m_power = int.Parse(f[6]), m_costTime = int.Parse(f[7]), m_productTime = int.Parse(f[8])
                    };
                    KServerTemplate tpl = data.GetTemplateByName(level.m_building);
                    if (tpl.m_levels.Count > 0)
                        tpl.m_levels[tpl.m_levels.Count - 1].m_nextID = level.m_id;
                    tpl.m_levels.Add(level);
                    data.m_levels[level.m_id] = level;
                    break;
                case "tech":
                    data.m_techs.Add(new DBSkillInfo
                    {
                        skillid = f[1], skilltypeid = f[2], skillname = f[3], studylevel = int.Parse(f[4]),
                        mineral = int.Parse(f[5]), power = int.Parse(f[6]), costtime = int.Parse(f[7]),
                        armoradd = int.Parse(f[8]), motility = int.Parse(f[9]), critcoefficientadd = int.Parse(f[10]),
                        hitrateadd = int.Parse(f[11]), armadd = int.Parse(f[12]), supplyadd = int.Parse(f[13]),
                        dodgerateadd = int.Parse(f[14]), productadd = int.Parse(f[15]), unit = f[16]
                    });
                    break;
                case "rank":
                    DBExperience rank = new DBExperience
                    {
                        experienceid = f[1], levels = int.Parse(f[2]), treename = f[3], slotnum = int.Parse(f[4]),
                        experiencevalue = int.Parse(f[5]), hitrateadd = int.Parse(f[6]), critcoefficientadd = int.Parse(f[7]),
                        armadd = int.Parse(f[8]), repairadd = int.Parse(f[9]), oreadd = int.Parse(f[10])
                    };
                    if (data.m_ranks.Count > 0)
                        data.m_ranks[data.m_ranks.Count - 1].nextid = rank.experienceid;
                    data.m_ranks.Add(rank);
                    break;
                case "ammo":
                    data.m_ammo.Add(new DBAmmoInfo
                    {
                        ammocode = f[1], ammotypecode = f[2], ammoname = f[3], killvalue = int.Parse(f[4]),
                        flyspeed = int.Parse(f[5]), productspeed = int.Parse(f[6]), mineral = int.Parse(f[7]),
                        power = int.Parse(f[8]), costtime = int.Parse(f[9]), reach = int.Parse(f[10])
                    });
                    break;
                case "unit":
                    data.m_units.Add(f[1]);
                    break;
                case "mail":
                    data.m_mails.Add(new DBBuildingBase { productivity = int.Parse(f[1]), buildingname = f[2], buildingid = f[3] });
                    break;
                case "attach":
                    DBBuildingBase mail = data.m_mails[data.m_mails.Count - 1];
                    mail.messageattachment.Add(new DBMessageAttachment
                    {
                        attachmenttype = f[1], attachmentnum = int.Parse(f[2]), attachmentcode = f[3], attachment = f[4]
                    });
                    mail.power = mail.messageattachment.Count;
                    break;
            }
        }
        return data;
    }

    public KServerTemplate GetTemplateByName(string _name)
    {
        return m_templates.Find(t => t.m_name == _name);
    }

    public KServerTemplate GetTemplateByID(string _id)
    {
        return m_templates.Find(t => t.m_id == _id);
    }

    public DBSkillInfo GetTech(string _id)
    {
        return m_techs.Find(t => t.skillid == _id);
    }

    public DBAmmoInfo GetAmmo(string _code)
    {
        return m_ammo.Find(a => a.ammocode == _code);
    }

    // The rank an amount of experience reaches: the last one whose experience value it has.
    public DBExperience GetRankByExp(int _exp)
    {
        DBExperience result = m_ranks[0];
        foreach (DBExperience r in m_ranks)
        {
            if (r.experiencevalue <= _exp)
                result = r;
        }
        return result;
    }
}
