using UnityEngine;
using System;
using System.Collections;
using ElnoRa;

namespace GameClient
{
    class Network
    {
        public Network()
        {
            
        }
        public enum PingStatus
        {
            Idle,
            Pinging,
            PingSucceed,
            PingError,
            PingDisconnect
        }
        
        /// <summary>
        /// Role of this peer; the connect and disconnect methods below only act from one specific
        /// role.
        /// </summary>
        public static NetworkPeerType peerType = NetworkPeerType.Disconnected;
        static int peerRange = 1000;
        static int AllocateTimes = 0;
        /// <summary>
        /// Next view ID block starts after currPos; with peerRange 1000 the first block is
        /// 1001..2000, the next 2001..3000.
        /// </summary>
        static int currPos = 1000;
        static ArrayList allocId = new ArrayList();
        static ArrayList allocatedId = new ArrayList();
        static ArrayList connPlayers = new ArrayList();
        static NetworkPlayer myplayer = null;

        static PingStatus currStatus = PingStatus.Idle;
        public static PingStatus PingState
        {
            get { return currStatus;}
        }
        
        //ping to others 
        public static System.Threading.Timer _timer;
        public static long ping = 0;

        public static int pingtimes = 3;
        /// <summary>
        /// One slot per ping package; -1 marks a package with no reply yet.
        /// </summary>
        public static long[] ping_time = new long[3];
        public static int recvtimes = 0;
        public static void resetNetwork()
        {
            peerRange = 1000;
            AllocateTimes = 0;
            currPos = 1000;
            connPlayers.Clear();
            allocId.Clear();
            allocatedId.Clear();
            myplayer = null;
        }
        /// <summary>
        /// Runs on a thread-pool thread 10 seconds after PingHost if not every reply arrived; it
        /// always ends in PingError, even when some packages came back.
        /// </summary>
        private static void PingCallBack(System.Object state)
        {
            Debug.Log("PingCallBack!");
            for (int i = 0; i < pingtimes; i++)
            {
                if (ping_time[i] > -1)
                {
                    Debug.Log("" + i + " ping package time:" + ping_time[i]);
                    // Counts replies already counted in receivePackage again, so recvtimes is only
                    // a log aid here.
                    recvtimes++;
                }
                else
                {
                    Debug.Log("" + i + " ping package lose!");
                }
            }
            NetworkHelper.Close();
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
            currStatus = PingStatus.PingError;
        }
        public static bool PingHost(string ip, int port)
        {
            Debug.Log("PingHost!");
            // Only one ping may run at a time; a finished ping must be reset with PingEnd before
            // another starts.
            if (currStatus == PingStatus.Idle)
            {
                if (NetworkHelper.Init(ip, port, true))
                {
                    currStatus = PingStatus.Pinging;
                    recvtimes = 0;
                    // One-shot timer: due after 10000 ms, period -1 so it never repeats.
                    _timer = new System.Threading.Timer(new System.Threading.TimerCallback(PingCallBack), null, 10000, -1);
                    for (int i = 0; i < pingtimes; i++)
                    {
                        // Slot is cleared before its package is sent so a reply cannot be
                        // overwritten afterwards.
                        ping_time[i] = -1;
                        NetworkHelper.PingPackage(i);
                    }
                    return true;
                }
            }
            Debug.Log("PingHost!");
            
            // Also reached when a ping is already running, so a second call moves the state away
            // from Pinging.
            currStatus = PingStatus.PingDisconnect;
            return false;
        }
        public static void PingEnd()
        {
            currStatus = PingStatus.Idle;

        }
        public static void receivePackage(RPCMessage message)
        {
            if (currStatus == PingStatus.Pinging)
            {
                if (message.id == 0)
                {
                    // Ticks are 100 ns, so dividing by 10000 gives milliseconds; e.g. a difference
                    // of 450000 ticks is 45 ms.
                    ping_time[0] = (System.DateTime.UtcNow.Ticks - message.ping) /10000;
                    recvtimes++;
                }
                else if (message.id == 1)
                {
                    ping_time[1] = (System.DateTime.UtcNow.Ticks - message.ping) / 10000;
                    recvtimes++;
                }
                else if (message.id == 2)
                {
                    ping_time[2] = (System.DateTime.UtcNow.Ticks - message.ping) / 10000;
                    recvtimes++;
                }
                // Only three ids are handled, so this average assumes pingtimes stays 3; e.g. 40,
                // 50, 60 ms gives 50.
                if (recvtimes == pingtimes)
                {
                    ping = (ping_time[0] + ping_time[1] + ping_time[2])/pingtimes;
                    Debug.Log("ping package time:" + ping);
                    NetworkHelper.Close();
                    if (_timer != null)
                    {
                        _timer.Dispose();
                        _timer = null;
                    }
                    currStatus = PingStatus.PingSucceed;
                }
            }
        }

        public static string[] connections
        {
            // Always returns an array, empty when no player is connected, so callers can take
            // Length safely.
            get { if (connPlayers.Count == 0) return new string[0] { }; else return (string[])connPlayers.ToArray(typeof(string)); }
        }
        public static NetworkPlayer player
        {
            // Created on first use from NetworkHelper.myguid and cached until resetNetwork clears
            // it.
            get { if (myplayer == null) myplayer = new NetworkPlayer(NetworkHelper.myguid); return myplayer; }
        }
        public static bool isClient
        {
            get { return (peerType == NetworkPeerType.Client ? true : false); }
        }
        public static bool isServer
        {
            get { return (peerType == NetworkPeerType.Server ? true : false); }
        }
        /// <summary>
        /// Hands out the next consecutive block of peerRange IDs; each call moves currPos on, so
        /// blocks never overlap until resetNetwork.
        /// </summary>
        public static void AllocateClientID(out int from, out int to)
        {
            from = currPos + 1;
            to = currPos + peerRange;
            currPos = currPos + peerRange;
            AllocateTimes++;
        }
        public static void CreateAllocateID(int from, int to)
        {
            for (int i = from; i <= to; i++)
            {
                NetworkViewID vid = new NetworkViewID(i, NetworkHelper.myguid);
                allocId.Add(vid);
            }
        }
        /// <summary>
        /// Returns NetworkViewID.unassigned when the pool is empty; IDs are handed out in pool
        /// order.
        /// </summary>
        public static NetworkViewID AllocateViewID()
        {
            if (allocId.Count == 0)
            {
                return NetworkViewID.unassigned;
            }
            else
            {
                NetworkViewID vid = (NetworkViewID)allocId[0];
                allocId.RemoveAt(0);
                allocatedId.Add(vid);
                return vid;
            }
        }
        /// <summary>
        /// Moves an ID back to the free pool; an ID never handed out is ignored. The loop breaks
        /// right after changing the list, before enumeration continues.
        /// </summary>
        public static void RestoreNetworkViewID(NetworkViewID oldid)
        {
            foreach (NetworkViewID nvd in allocatedId)
            {
                if (nvd == oldid)
                {
                    allocatedId.Remove(nvd);
                    allocId.Add(nvd);
                    break;
                }
            }

        }
        public static bool FindPlayer(string newguid)
        {
            bool find = false;
            foreach (string o in connPlayers)
            {
                if (o == newguid)
                {
                    find = true;
                    break;
                }
            }
            return find;
        }
        /// <summary>
        /// No duplicate check; call FindPlayer first to avoid adding the same guid twice.
        /// </summary>
        public static void addPlayer(string newguid)
        {
            connPlayers.Add(newguid);
        }
        public static void removePlayer(string newguid)
        {
            connPlayers.Remove(newguid);
        }
        //initialize the server's Netinbox
        public static void InitializeServer()
        {
            //allocate the ID range for client
            int from;
            int to;
            AllocateClientID(out from, out to);
            CreateAllocateID(from, to);

            onServer_Initialized();
        }
        /// <summary>
        /// Does nothing unless peerType is already Server, so callers set the role first.
        /// </summary>
        public static void AutoInitializeServer()
        {
            if (peerType == NetworkPeerType.Server)
            {
                int from;
                int to;
                AllocateClientID(out from, out to);
                CreateAllocateID(from, to);
            }
        }
        public static void OnPlayer_Connected(NetworkPlayer player)
        {
            KGameManager.Get().m_networkService.OnPlayerConnectedToServer(player);
        }
        public static void onServer_Initialized()
        {
            KGameManager.Get().m_networkService.OnServerInitialized();
        }
        public static void OnPlayer_Disconnected(NetworkPlayer player)
        {
            KGameManager.Get().m_networkService.OnPlayerDisconnectedToServer(player);
        }

        public static void OnConnected_ToServer()
        {
            KGameManager.Get().m_networkService.OnConnectedToServer();
        }
        public static void OnRequestHostList_ToServer()
        {
            KGameManager.Get().m_networkService.OnRequestHostListToServer();
        }
        public static void OnRegisted_MasterServer()
        {
            KGameManager.Get().m_networkService.OnRegistedMasterServer();
        }
        public static void OnDisconnected_FromServer(NetworkDisconnection info)
        {
            KGameManager.Get().m_networkService.OnDisconnectedFromServer2(info);
        }
        public static void OnDisconnected_FromNetwork()
        {
            KGameManager.Get().m_networkService.OnDisconnectedFromNetwork();
        }
        public static void OnDisconnected_FromNoServer()
        {
            KGameManager.Get().m_networkService.OnDisconnectedFromNoServer();
        }    
        //auto connect match!
        public static void AutoConnect()
        {
            NetworkHelper.RequestOneServer();
        }
       
        /// <summary>
        /// Order matters: the role must be Server before AutoInitializeServer, or no ID range is
        /// created.
        /// </summary>
        public static void PVEConnect() 
        {
            if (peerType == NetworkPeerType.Logined) {
                peerType = NetworkPeerType.Server;  //将本机设置为服务器
                AutoInitializeServer();             //初始化服务器所对应第一个范围数据
                OnRegisted_MasterServer();          //注册成功，把自己变为服务器，
            }
        }
        /// <summary>
        /// Returns to Logined, the role PVEConnect requires, so the pair can be repeated.
        /// </summary>
        public static void PVEDisconnect()
        {
            if (peerType == NetworkPeerType.Server)
            {
                resetNetwork();
                peerType = NetworkPeerType.Logined;
            }
        }
        /// <summary>
        /// Same as PVEConnect but starts from Disconnected, for play with no login.
        /// </summary>
        public static void SingleConnect()
        {
            if (peerType == NetworkPeerType.Disconnected)
            {
                peerType = NetworkPeerType.Server;  //将本机设置为服务器
                AutoInitializeServer();             //初始化服务器所对应第一个范围数据
                OnRegisted_MasterServer();          //注册成功，把自己变为服务器，
            }
        }
        public static void SingleDisconnect()
        {
            if (peerType == NetworkPeerType.Server)
            {
                resetNetwork();
                peerType = NetworkPeerType.Disconnected;
            }
        }
      
        //Client send create himself request
        public static void Connect(string guid)
        {
            // Only a logged-in peer may send the register request; the target is the host guid.
            if (peerType == NetworkPeerType.Logined)
            {
                string[] targets = {guid};  
                NetworkHelper.TransmitMsgToUser(targets, MessageType.ClientRegister, 0, 0);
            }
            else
            {
                Debug.LogError("You cannot connecet to the server!peerType="+peerType);
            }
        }
        public static void Disconnect()
        {
            if (peerType == NetworkPeerType.Server) 
            {
                // Targets are read before resetNetwork clears connPlayers, otherwise the
                // disconnect would reach no one.
                string[] targets = connections;
                NetworkHelper.TransmitMsgToUser(targets, MessageType.Disconnect, 0, 0);
                //每次断开，要重置网络！
                resetNetwork();
                // The server keeps peerType Server after unregistering, unlike the client branch.
                NetworkHelper.UnregisterHost();
            }
            else if (peerType == NetworkPeerType.Client) 
            {
                string[] targets = connections;
                NetworkHelper.TransmitMsgToUser(targets, MessageType.Disconnect, 0, 0);
                //每次断开，要重置网络！
                resetNetwork();
                peerType = NetworkPeerType.Logined;
            }
        }
        public static void DisconnectForClient(string target)
        {
            if (peerType == NetworkPeerType.Server)
            {
                string[] targets = { target };
                NetworkHelper.TransmitMsgToUser(targets, MessageType.Disconnect, 0, 0);
                removePlayer(target);
                OnPlayer_Disconnected(new NetworkPlayer(target));
            }
        }
        static void UpdateServerStatus(bool waitingStatus)
        {
            if (peerType == NetworkPeerType.Server)
            {
                // Player count includes the host itself, hence the + 1.
                NetworkHelper.UpdateHostInfo(connections.Length + 1, waitingStatus);
            }
        }
        public static void StartGameForServer()
        {
            if (peerType == NetworkPeerType.Server)
            {
                // false marks the host as no longer waiting for players while a game runs.
                UpdateServerStatus(false);
            }
        }
        public static void EndGameForServer()
        {
            if (peerType == NetworkPeerType.Server)
            {
                UpdateServerStatus(true);
            }
        }
    }
 
}
