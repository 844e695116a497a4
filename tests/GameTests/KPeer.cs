using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ElnoRa;
using Xunit;

// Another player: a plain socket client with its own connection and account, speaking the server's framing
// (DataTransfer's header, RPCSerializer bodies, RPC arguments in Utility.Write's form) while the game runs
// its frames. Its account is named when a name is given.
public class KPeer : IDisposable
{
    public string m_guid = Guid.NewGuid().ToString();
    public string m_name;
    private Socket m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
    private RPCSerializer m_serializer = new RPCSerializer();

    public KPeer(List<KPeer> _peers, int _port, string _guid = null, string _name = null)
    {
        if (_peers != null)
            _peers.Add(this);
        m_guid = _guid ?? m_guid;
        m_name = _name;
        m_socket.Connect(IPAddress.Loopback, _port);
        Send(72, 82, new RequestMessage { guid = m_guid, weaponid = "peer" });
        Receive<DBResponseMessage>(72, 82);
        if (_name != null)
        {
            Send(72, 85, new RequestMessage { user = _name, pwd = "secret" });
            Receive<DBResponseMessage>(72, 85);
        }
    }

    public void Send(byte _svn, byte _type, object _body)
    {
        MemoryStream ms = new MemoryStream();
        m_serializer.Serialize(ms, _body);
        m_socket.Send(GameClient.DataTransfer.createHeader(_svn, _type, 0, (int)ms.Length));
        m_socket.Send(ms.ToArray());
    }

    // The server's reply to one request (channel 72).
    public DBResponseMessage Ask(byte _type, RequestMessage _req)
    {
        Send(72, _type, _req);
        return Receive<DBResponseMessage>(72, _type);
    }

    // The next push of that kind (72,84); anything sent before it is passed over.
    public DBBuildingBase Push(int _magic)
    {
        return Receive<DBResponseMessage>(72, 84, m => m.buildingbase[0].productivity == _magic).buildingbase[0];
    }

    // A relayed message as Network sends it ("R" register, "D" leave).
    public void Relay(string _target, string _type, int _fromID = 0, int _toID = 0)
    {
        RPCMessage msg = new RPCMessage { source = m_guid, type = _type, fromid = _fromID, toid = _toID };
        msg.targets.Add(_target);
        Send(65, 84, msg);
    }

    // An RPC as NetworkHelper.RPCRemote sends it, to _target or (none) to the room.
    public void Rpc(string _target, int _viewID, string _funcName, int _rpcMode, params object[] _args)
    {
        RPCMessage msg = new RPCMessage { source = m_guid, type = "I", funcname = _funcName, rpcmode = _rpcMode, id = _viewID, owner = m_guid, param = GameClient.Utility.Write(_args) };
        if (_target != null)
            msg.targets.Add(_target);
        Send(65, 84, msg);
    }

    // The next frame of that kind that _match takes (others are skipped).
    public T Receive<T>(byte _svn, byte _type, Func<T, bool> _match = null) where T : class
    {
        while (true)
        {
            byte[] header = Read(16);
            byte[] body = Read(BitConverter.ToInt32(header, 8));
            if (header[2] != _svn || header[3] != _type)
                continue;
            T msg = m_serializer.Deserialize(new MemoryStream(body), null, typeof(T)) as T;
            if (_match == null || _match(msg))
                return msg;
        }
    }

    // The arguments of the next relayed RPC of that name.
    public object[] ReceiveRpc(string _funcName)
    {
        return GameClient.Utility.Read(Receive<RPCMessage>(65, 82, m => m.funcname == _funcName).param);
    }

    // The game runs its frames meanwhile, so that it can answer.
    private byte[] Read(int _n)
    {
        byte[] buffer = new byte[_n];
        Assert.True(GameSession.RunUntil(() => m_socket.Available >= _n));
        m_socket.Receive(buffer, _n, SocketFlags.None);
        return buffer;
    }

    public void Dispose()
    {
        m_socket.Close();
    }
}
