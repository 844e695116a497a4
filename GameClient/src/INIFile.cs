using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Settings read once from Config.ini beside the program: "[Section]" lines, then "Key=Value"
/// lines; lines starting with ';' are comments. A missing file or key gives the default value.
/// </summary>
public class INIFile
{
    static INIFile m_instance;

    Dictionary<string, string> m_mapValue = new Dictionary<string, string>();

    public static INIFile getInstance()
    {
        if (m_instance == null)
            m_instance = new INIFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.ini"));
        return m_instance;
    }

    INIFile(string _path)
    {
        if (!File.Exists(_path))
            return;
        string section = string.Empty;
        foreach (string rawLine in File.ReadAllLines(_path))
        {
            string line = rawLine.Trim();
            int eq = line.IndexOf('=');
            if (line.StartsWith("[") && line.EndsWith("]"))
                section = line.Substring(1, line.Length - 2).Trim();
            else if (eq > 0 && !line.StartsWith(";"))
                m_mapValue[section + "/" + line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
    }

    public string GetValue(string _section, string _key, string _default)
    {
        string value;
        return m_mapValue.TryGetValue(_section + "/" + _key, out value) ? value : _default;
    }
}
