// Stands in for the Unity SQLite plug-in's SQLiteDB and SQLiteQuery, handing on to Mono.Data.Sqlite
// (Mono's, over the system's libsqlite3). A database opened from a stream is written to a temporary
// file, opened, and the file's name removed at once (the open database stays readable).
using System;
using System.IO;
using Mono.Data.Sqlite;

public class SQLiteDB
{
    internal SqliteConnection m_connection;

    // Opens the database file at that path, creating it when there is none.
    public void Open(string filename)
    {
        m_connection = new SqliteConnection("Data Source=" + filename);
        m_connection.Open();
    }

    public void OpenStream(string name, Stream stream)
    {
        string tempFile = Path.Combine(Path.GetTempPath(), name + "_" + Guid.NewGuid().ToString("N") + ".db");
        using (FileStream file = File.Create(tempFile))
            stream.CopyTo(file);
        Open(tempFile);
        // SQLite reads the file only at the first statement; make it read it now, then drop the name.
        using (SqliteCommand schema = m_connection.CreateCommand())
        {
            schema.CommandText = "SELECT count(*) FROM sqlite_master";
            schema.ExecuteScalar();
        }
        File.Delete(tempFile);
    }
}

// A statement on a database: Step runs it and moves to the next row (false when there is none);
// the getters read the current row by column name.
public class SQLiteQuery
{
    private SqliteCommand m_command;
    private SqliteDataReader m_reader;

    public SQLiteQuery(SQLiteDB db, string query)
    {
        m_command = db.m_connection.CreateCommand();
        m_command.CommandText = query;
    }

    public bool Step()
    {
        if (m_reader == null)
            m_reader = m_command.ExecuteReader();
        return m_reader.Read();
    }

    public string GetString(string field)
    {
        object v = m_reader[field];
        return v is DBNull ? null : Convert.ToString(v);
    }

    public int GetInteger(string field)
    {
        object v = m_reader[field];
        return v is DBNull ? 0 : Convert.ToInt32(v);
    }

    public void Release()
    {
        if (m_reader != null)
        {
            m_reader.Close();
            m_reader = null;
        }
        m_command.Dispose();
    }
}
