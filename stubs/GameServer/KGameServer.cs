// Stand-in for the game's server: the TCP server that the client's network layer (GameClient.SocketClient,
// NetworkHelper) talks to. It listens on 127.0.0.1, reads the client's frames (the 16-byte header of
// DataTransfer.createHeader, then meta and body), and answers from accounts and rooms kept in memory:
// the database requests on channel 72 (KGameServerDB.cs), the rooms and the peer relay on channel 65 (here),
// heartbeats on 90. Start: mono GameServer.exe [port]   (default 12807)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ElnoRa;

public class KServerSession
{
    public Socket m_socket;
    public KServerAccount m_account;
    public KGameServer m_server;

    public void Send(byte _svn, byte _type, object _body)
    {
        byte[] data;
        using (MemoryStream ms = new MemoryStream())
        {
            m_server.m_serializer.Serialize(ms, _body);
            data = ms.ToArray();
        }
        byte[] frame = new byte[16 + data.Length];
        frame[0] = 0x41;
        frame[1] = 0x53;
        frame[2] = _svn;
        frame[3] = _type;
        Array.Copy(BitConverter.GetBytes(0), 0, frame, 4, 4);
        Array.Copy(BitConverter.GetBytes(data.Length), 0, frame, 8, 4);
        Array.Copy(BitConverter.GetBytes(m_server.Setting("version")), 0, frame, 12, 4);
        Array.Copy(data, 0, frame, 16, data.Length);
        try
        {
            lock (this)
            {
                m_socket.Send(frame);
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    // Reads frames until the client goes; each one is handled under the server's lock.
    public void Run()
    {
        try
        {
            byte[] header = new byte[16];
            while (Receive(header) && header[0] == 0x41 && header[1] == 0x53)
            {
                byte[] meta = new byte[BitConverter.ToInt32(header, 4)];
                byte[] body = new byte[BitConverter.ToInt32(header, 8)];
                if (!Receive(meta) || !Receive(body))
                    break;
                m_server.Handle(this, header[2], header[3], BitConverter.ToInt32(header, 12), body);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
        m_server.OnSessionClosed(this);
        m_socket.Close();
    }

    private bool Receive(byte[] _buffer)
    {
        int got = 0;
        while (got < _buffer.Length)
        {
            int n = m_socket.Receive(_buffer, got, _buffer.Length - got, SocketFlags.None);
            if (n == 0)
                return false;
            got += n;
        }
        return true;
    }
}

public class KServerRoom
{
    public string m_host;
    public string m_name;
    public bool m_isFriendRoom;
    public bool m_waiting = true;
    public List<string> m_members = new List<string>();
}

public partial class KGameServer
{
    public RPCSerializer m_serializer = new RPCSerializer();
    public KServerData m_data;
    public int m_port;
    private TcpListener m_listener;
    private object m_lock = new object();
    private Dictionary<string, KServerAccount> m_accounts = new Dictionary<string, KServerAccount>();
    private Dictionary<string, KServerRoom> m_rooms = new Dictionary<string, KServerRoom>();

    public static void Main(string[] args)
    {
        KGameServer server = new KGameServer(KServerData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameData.txt")));
        server.Start(args.Length > 0 ? int.Parse(args[0]) : 12807);
        Console.WriteLine("GameServer listening on 127.0.0.1:" + server.m_port);
        Thread.Sleep(Timeout.Infinite);
    }

    public KGameServer(KServerData _data)
    {
        m_data = _data;
    }

    // Port 0 takes a free port; m_port tells which.
    public void Start(int _port)
    {
        m_listener = new TcpListener(IPAddress.Loopback, _port);
        m_listener.Start();
        m_port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
        Thread accept = new Thread(() =>
        {
            try
            {
                while (true)
                {
                    KServerSession s = new KServerSession { m_socket = m_listener.AcceptSocket(), m_server = this };
                    Thread t = new Thread(s.Run);
                    t.IsBackground = true;
                    t.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        });
        accept.IsBackground = true;
        accept.Start();
    }

    public void Stop()
    {
        m_listener.Stop();
    }

    public int Setting(string _name)
    {
        return m_data.m_settings[_name];
    }

    public void Handle(KServerSession _s, byte _svn, byte _type, int _version, byte[] _body)
    {
        lock (m_lock)
        {
            if (_svn == 72)
            {
                RequestMessage req = Read<RequestMessage>(_body);
                DBResponseMessage reply;
                if (_s.m_account == null && _type != 82 && _type != 76)
                    reply = new DBResponseMessage { result = "nologin" };
                else
                    reply = OnDBRequest(_s, _type, _version, req);
                if (reply != null)
                    _s.Send(72, _type, reply);
            }
            else if (_svn == 65 && _s.m_account != null)
            {
                if (_type == 84)
                    OnRelay(_s, Read<RPCMessage>(_body));
                else
                    OnRoomRequest(_s, _type, Read<Room>(_body));
            }
            // svn 90 is the client's heartbeat: nothing to answer.
        }
    }

    private T Read<T>(byte[] _body) where T : class
    {
        using (MemoryStream ms = new MemoryStream(_body))
        {
            return m_serializer.Deserialize(ms, null, typeof(T)) as T;
        }
    }

    public void OnSessionClosed(KServerSession _s)
    {
        lock (m_lock)
        {
            KServerAccount a = _s.m_account;
            if (a == null || a.m_session != _s)
                return;
            a.m_session = null;
            a.m_subscribed = false;
            LeaveRooms(a.m_guid);
            PushToFriends(a, 17, null, new DBBuildingBase { buildingid = a.m_guid });
        }
    }

    // A (72,84) push; the client reads its kind from buildingbase[0].productivity.
    private void Push(KServerAccount _to, int _magic, string _bakstr, DBBuildingBase _b)
    {
        if (_to.m_session == null)
            return;
        _b.productivity = _magic;
        DBResponseMessage r = new DBResponseMessage { result = "OK", bakstr = _bakstr };
        r.buildingbase.Add(_b);
        _to.m_session.Send(72, 84, r);
    }

    private void PushToFriends(KServerAccount _a, int _magic, string _bakstr, DBBuildingBase _b)
    {
        foreach (string f in _a.m_friends)
            Push(m_accounts[f], _magic, _bakstr, _b);
    }

    private void PushRoomToSubscribers(KServerRoom _room, int _magic)
    {
        KServerAccount host = m_accounts[_room.m_host];
        foreach (string f in host.m_friends)
        {
            if (m_accounts[f].m_subscribed)
                Push(m_accounts[f], _magic, null, new DBBuildingBase { buildingid = _room.m_host, buildingmemo = _room.m_name });
        }
    }

    private bool IsOnline(string _guid)
    {
        KServerAccount a;
        return m_accounts.TryGetValue(_guid, out a) && a.m_session != null;
    }

    private KServerRoom FindRoomOf(string _member)
    {
        foreach (KServerRoom r in m_rooms.Values)
        {
            if (r.m_members.Contains(_member))
                return r;
        }
        return null;
    }

    private void OnRoomRequest(KServerSession _s, byte _type, Room _req)
    {
        string me = _s.m_account.m_guid;
        ResponseMessage reply = new ResponseMessage { result = "OK" };
        KServerRoom room;
        switch (_type)
        {
            case 81: // RegisterHost: a friend room
                room = new KServerRoom { m_host = me, m_name = _s.m_account.GetDisplayName(), m_isFriendRoom = true };
                m_rooms[me] = room;
                PushRoomToSubscribers(room, 18);
                break;
            case 77: // RequestOneServer: join a waiting room, or become the host of a new one
                room = null;
                foreach (KServerRoom r in m_rooms.Values)
                {
                    if (!r.m_isFriendRoom && r.m_waiting && r.m_host != me && IsOnline(r.m_host) && r.m_members.Count + 1 < Setting("maxplayers"))
                    {
                        room = r;
                        break;
                    }
                }
                if (room == null)
                {
                    m_rooms[me] = new KServerRoom { m_host = me, m_name = _s.m_account.GetDisplayName() };
                    reply.result = "Auto";
                }
                else
                {
                    reply.roomlist = new RoomList();
                    reply.roomlist.rooms.Add(new Room { guid = room.m_host, roomname = room.m_name, limitnum = Setting("maxplayers"), connected = room.m_members.Count + 1, waiting = true });
                }
                break;
            case 75: // UpdateHostInfo: the host starts the game
                if (!m_rooms.TryGetValue(me, out room))
                {
                    reply.result = "not";
                    break;
                }
                room.m_waiting = _req.waiting;
                if (_req.otherguid.Count > 0)
                    room.m_members = new List<string>(_req.otherguid);
                if (!room.m_waiting && room.m_isFriendRoom)
                    PushRoomToSubscribers(room, 19);
                break;
            case 85: // UnregisterHost (the client sends it twice)
                if (m_rooms.TryGetValue(me, out room))
                {
                    m_rooms.Remove(me);
                    if (room.m_waiting && room.m_isFriendRoom)
                        PushRoomToSubscribers(room, 20);
                }
                break;
            default:
                return;
        }
        _s.Send(65, _type, reply);
    }

    // (65,84): hand the message on as (65,82) to each target, or to the sender's room when it names none.
    private void OnRelay(KServerSession _s, RPCMessage _msg)
    {
        string me = _s.m_account.m_guid;
        List<string> targets = new List<string>(_msg.targets);
        if (targets.Count == 0)
        {
            KServerRoom room;
            if (m_rooms.TryGetValue(me, out room))
                targets.AddRange(room.m_members);
            else if ((room = FindRoomOf(me)) != null)
            {
                targets.Add(room.m_host);
                if (_msg.rpcmode != 0)
                    targets.AddRange(room.m_members.FindAll(m => m != me));
            }
        }
        ResponseMessage ack = new ResponseMessage { result = "OK", ping = _msg.ping };
        foreach (string t in targets)
        {
            if (IsOnline(t))
            {
                m_accounts[t].m_session.Send(65, 82, _msg);
                if (_msg.type == "R")
                    JoinRoom(me, t);
                else if (_msg.type == "D")
                    LeaveRoom(me, t);
            }
            else
            {
                ack.faillist.Add(t);
                if (_msg.type == "R" && !m_rooms.ContainsKey(me))
                    _s.Send(65, 82, new RPCMessage { type = "D", source = t });
            }
        }
        _s.Send(65, 84, ack);
    }

    private void JoinRoom(string _a, string _b)
    {
        KServerRoom room;
        if (m_rooms.TryGetValue(_a, out room) && !room.m_members.Contains(_b))
            room.m_members.Add(_b);
        else if (m_rooms.TryGetValue(_b, out room) && !room.m_members.Contains(_a))
            room.m_members.Add(_a);
    }

    private void LeaveRoom(string _a, string _b)
    {
        KServerRoom room;
        if (m_rooms.TryGetValue(_a, out room))
            room.m_members.Remove(_b);
        else if (m_rooms.TryGetValue(_b, out room))
            room.m_members.Remove(_a);
    }

    // A player who goes: the others in the room hear "D" from them.
    private void LeaveRooms(string _guid)
    {
        KServerRoom room;
        if (m_rooms.TryGetValue(_guid, out room))
        {
            m_rooms.Remove(_guid);
            foreach (string m in room.m_members)
            {
                if (IsOnline(m))
                    m_accounts[m].m_session.Send(65, 82, new RPCMessage { type = "D", source = _guid });
            }
            if (room.m_waiting && room.m_isFriendRoom)
                PushRoomToSubscribers(room, 19);
        }
        else if ((room = FindRoomOf(_guid)) != null)
        {
            room.m_members.Remove(_guid);
            if (IsOnline(room.m_host))
                m_accounts[room.m_host].m_session.Send(65, 82, new RPCMessage { type = "D", source = _guid });
        }
    }
}
