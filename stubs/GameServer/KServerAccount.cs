// Stand-in for the game server's account store: one account's state, kept in memory while the server runs.
using System;
using System.Collections.Generic;
using ElnoRa;

public class KServerBuilding
{
    public long m_kid;
    public KServerTemplate m_template;
    public KServerLevel m_level;
    public float m_x, m_y, m_z, m_angle;
    // "C" construction, "U" upgrading, "O" ore, "P" power, "A" ammo, "S" research, "I" idle
    public string m_status = "C";
    public string m_productID = "";
    public KServerLevel m_nextLevel;
    public DateTime m_taskStart;
    public int m_taskTime;

    public int GetSecondsLeft(DateTime _now)
    {
        return Math.Max(0, (int)Math.Ceiling((m_taskStart.AddSeconds(m_taskTime) - _now).TotalSeconds));
    }
}

public class KServerChat
{
    public string m_from;
    public string m_text;
    public string m_time;
}

public class KServerAccount
{
    public string m_guid;
    public string m_name = "";
    public string m_pwd = "";
    public string m_registerTime;
    public string m_headIcon = "N";
    public int m_newStatus;
    public int m_ore, m_gold, m_power, m_exp, m_wins, m_losses;
    public int m_singleNums, m_buyNums, m_doubleNum;
    public Dictionary<string, int> m_ammo = new Dictionary<string, int>();
    public HashSet<string> m_techs = new HashSet<string>();
    // unit id + "|" + slot -> tech id
    public Dictionary<string, string> m_mounted = new Dictionary<string, string>();
    public List<DBAllBuilding> m_paidSlots = new List<DBAllBuilding>();
    // unit id -> end of rental (DateTime.MaxValue: unlocked for good)
    public Dictionary<string, DateTime> m_units = new Dictionary<string, DateTime>();
    public Dictionary<long, KServerBuilding> m_buildings = new Dictionary<long, KServerBuilding>();
    public List<string> m_friends = new List<string>();
    // requester guid -> verification text
    public Dictionary<string, string> m_requests = new Dictionary<string, string>();
    public List<DBBuildingBase> m_mails = new List<DBBuildingBase>();
    public List<KServerChat> m_chats = new List<KServerChat>();
    public KServerSession m_session;
    public bool m_subscribed;

    // The name the client shows for a guest: "Guest" and the time digits of the register time.
    public string GetDisplayName()
    {
        if (m_name != string.Empty)
            return m_name;
        return "Guest" + m_registerTime.Replace("-", string.Empty).Replace(" ", string.Empty).Replace(":", string.Empty).Substring(8, 6);
    }

    public string GetRankName(KServerData _data)
    {
        return _data.GetRankByExp(m_exp).treename;
    }

    public int GetAmmo(string _code)
    {
        int n;
        m_ammo.TryGetValue(_code, out n);
        return n;
    }

    // Ends every building task whose time is up, applying what it yields once.
    public void FinishTasks(KServerData _data, DateTime _now)
    {
        foreach (KServerBuilding b in m_buildings.Values)
        {
            if (b.m_status == "I" || b.GetSecondsLeft(_now) > 0)
                continue;
            switch (b.m_status)
            {
                case "U":
                    b.m_level = b.m_nextLevel;
                    break;
                case "O":
                    m_ore += b.m_level.m_efficiency;
                    break;
                case "P":
                    m_power += b.m_level.m_efficiency;
                    break;
                case "A":
                    m_ammo[b.m_productID] = GetAmmo(b.m_productID) + b.m_level.m_efficiency * _data.GetAmmo(b.m_productID).reach;
                    break;
                case "S":
                    m_techs.Add(b.m_productID);
                    break;
            }
            b.m_status = "I";
        }
    }
}
