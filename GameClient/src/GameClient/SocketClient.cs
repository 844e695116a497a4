using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using ElnoRa;
using System.Threading;
using System.Collections;
using System.Text;
using UnityEngine;

namespace GameClient
{
    class SocketClient
    {
        public string LastIPAddress = string.Empty;

        public delegate void RecieveTimerTaskDelegate(DBResponseMessage response);
        public delegate void NetworkErrorDelegate(string info);
        public delegate void MessageDelegate(RPCMessage message);
        public delegate void UpdateHostInfoDelegate(ResponseMessage message);
        public delegate void TransmitOtherUserDelegate(ResponseMessage message);
        public delegate void SendMsgToAllUserDelegate(ResponseMessage message);
        public delegate void PingPackageDelegate(RPCMessage message);

        public delegate void RegisterHostDelegate(ResponseMessage message); 
        public delegate void RequestHostListDelegate(ResponseMessage message);
        public delegate void UnregisterHostDelegate(ResponseMessage message);
        public delegate void RequestOneServerDelegate(ResponseMessage message);

        public delegate void RegisterDelegate(DBResponseMessage response);
        public delegate void LoginbyUserInfoDelegate(DBResponseMessage response);
        private delegate void onRecieveErrorDelegate(string msg);
        public delegate void RequestBuildingBaseDelegate(DBResponseMessage response);
        public delegate void RequestPutBuildingInfoDelegate(DBResponseMessage response);
        public delegate void UpdateBuildingInfoDelegate(DBResponseMessage response);
        public delegate void RequestBuildingAllDelegate(DBResponseMessage response);
        public delegate void FindBuildingInfobyNextLevelDelegate(DBResponseMessage response);
        public delegate void CreateUserInfoDelegate(DBResponseMessage response);
        public delegate void UpdateNextLevelDelegate(DBResponseMessage response);
        public delegate void FindProductAmmoDelegate(DBResponseMessage response);
        public delegate void FindProductSkillDelegate(DBResponseMessage response);
        public delegate void ProductAmmoDelegate(DBResponseMessage response);
        public delegate void ProductSkillDelegate(DBResponseMessage response);
        public delegate void UserSkillDelegate(DBResponseMessage response);
        public delegate void FindWeaponSkillInvokeDelegate(DBResponseMessage response);
        public delegate void ClothingSkillInvokeDelegate(DBResponseMessage response);
        public delegate void SelectUserAmmoListDelegate(DBResponseMessage response);
        public delegate void SelectUserAttackDelegate(DBResponseMessage response);
        public delegate void UpgradeUserForResultDelegate(DBResponseMessage response);
        public delegate void ModifySystemForConfigDelegate(DBResponseMessage response);
        public delegate void ProductOreOrPowerDelegate(DBResponseMessage response);
        public delegate void ResetDatabaseDelegate(DBResponseMessage response);
        public delegate void BuySomethingByOreDelegate(DBResponseMessage response);
        public delegate void BuyOreDelegate(DBResponseMessage response);
        public delegate void BuyPowerByOreDelegate(DBResponseMessage response);
        public delegate void FindRankInfoDelegate(DBResponseMessage response);
        public delegate void ReadSystemMessageDelegate(DBResponseMessage response);
        public delegate void BuyDoubleDelegate(DBResponseMessage response);
        public delegate void ModifyImageDelegate(DBResponseMessage response);
        public delegate void ModifyNewUserStatusDelegate(DBResponseMessage response);
        public delegate void UserLotteryDelegate(DBResponseMessage response);
        public delegate void AddOreOrCoinsDelegate(DBResponseMessage response);
        public delegate void AddAmmoDelegate(DBResponseMessage response);
        public delegate void SpeedUpDelegate(DBResponseMessage response);
        public delegate void BuyCoinsDelegate(DBResponseMessage response);
        public delegate void BuyOreByCoinsDelegate(DBResponseMessage response);
        public delegate void BuyUnitByCoinsDelegate(DBResponseMessage response);
        public delegate void BuyUnlimitsOrRenameByCoinsDelegate(DBResponseMessage response);
        public delegate void CheckSingleDelegate(DBResponseMessage response);
        public delegate void GetSingleDelegate(DBResponseMessage response);
        public delegate void CheckReceiptDelegate(DBResponseMessage response);
        public delegate void SendMsgToOnlineUsersDelegate(DBResponseMessage response);
        public delegate void RequestFriendDelegate(DBResponseMessage response);
        public delegate void FindRequestFriendDelegate(DBResponseMessage response);
        public delegate void DealRequestFriendDelegate(DBResponseMessage response);
        public delegate void FindUserInfoDelegate(DBResponseMessage response);
        public delegate void FindUnreadMessageDelegate(DBResponseMessage response);
        public delegate void SendMessageToUserDelegate(DBResponseMessage response);
        public delegate void SubscribeMasterDelegate(DBResponseMessage response);
        public delegate void UnSubscribeMasterDelegate(DBResponseMessage response);
        public delegate void RemoveFriendsDelegate(DBResponseMessage response);
        public delegate void BuySlotDelegate(DBResponseMessage response);
        private IPAddress[] ips;
        private byte[] buffer = new byte[8192];
        private Socket client;
        private int iCount = 0;
        public int port = 12807;

        public IPEndPoint iplocal;
        private bool threadAlive = false;
        private Thread asyncThread = null;
        private Thread sendThread = null;
        private Thread timeThread = null;
        private System.Threading.Timer _timer;
        private ArrayList alSend = new ArrayList();
        public long lastLoginTime = -1;
        private static long currTime;
        private object lockThis = new object();
        private object lockSend = new object();
        private static SocketClient self = null;
        private static bool sendover = true;

        public static Encoding en = Encoding.UTF8;

        public static SocketClient Self
        {
            get { return self; }
            set { self = value; }
        }

        public static SocketClient GetInstance(string hostIPs, int port)
        {
            if (self == null)
            {
                self = new SocketClient(hostIPs, port);
            }

            return self;
        }

        public static SocketClient GetInstance()
        {
#if UNITY_EDITOR
            return GetInstance("203.0.113.10", 12807); 
#else
            return GetInstance("203.0.113.10", 12807); 
#endif
        }

        private SocketClient(string hostIPs, int port)
        {
            string[] ipStrs = hostIPs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            ips = new IPAddress[ipStrs.Length];
            for (int i = 0; i < ipStrs.Length; i++)
            {
                ips[i] = IPAddress.Parse(ipStrs[i]);
            }

            LastIPAddress = hostIPs;
            this.port = port;
        }

        private void HeartCallBack(object state)
        {
            DateTime dt = DateTime.UtcNow;
            long nowTime = dt.Ticks;
            iCount++;

            if ((nowTime - currTime) > 600000000L)
            {
                byte[] data = DataTransfer.createHeader(90, 84, 0, 0);
                SendAsyc(data);

                lock (lockThis)
                {
                    currTime = DateTime.UtcNow.Ticks;
                }
            }
            else
            {
                //No Heart
            }



        }

        public bool connectToServer()
        {
            try
            {
                if(!threadAlive)
                {
                    client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, 1);
                    client.Connect(ips, port);      

                    iplocal = (IPEndPoint)client.LocalEndPoint;

                    if (_timer != null)
                    {
                        _timer.Dispose();
                    }

                    DateTime dt = DateTime.UtcNow;
                    currTime = dt.Ticks;

                    BeginTraslate();

                    return true;
                }
                return false;
            }
            catch (Exception e) 
            {
                if (Network.PingState == 0)
                {
                    NetworkErrorDelegate MyDelegate = new NetworkErrorDelegate(NetworkInvoker.NetworkErrorInvoke);
                    IAsyncResult RemAr = MyDelegate.BeginInvoke("link error:" + e.Message, null, null);
                }
                return false;
            }
        }

        public void Send(byte[] byteData)
        {
            if (byteData != null)
            {
                lock (lockSend)
                {
                    alSend.Add(byteData);
                }
            }
        }

        public void SendAsyc(byte[] byteData)
        {
            if (client.Connected)
            {
                try
                {
                    client.BeginSend(byteData,
                        0,
                        byteData.Length,
                        SocketFlags.None,
                        new AsyncCallback(SendCallback),
                        client);
                }
                catch (Exception e)
                {
                    if (Network.PingState == 0)
                    {
                        NetworkErrorDelegate MyDelegate = new NetworkErrorDelegate(NetworkInvoker.NetworkErrorInvoke);
                        IAsyncResult RemAr = MyDelegate.BeginInvoke("send a Heart package error:" + e.Message, null, null);
                    }
                }
            }
            else
            {
                Debug.LogError("not connect to server!");
                System.Threading.Thread.Sleep(2000);
            }
        }

        private void SendCallback(IAsyncResult ar)
        {
            Socket handler = (Socket)ar.AsyncState;
            try
            {
                int bytesSend = handler.EndSend(ar);
            }
            catch (Exception e)
            {
                if (Network.PingState == 0)
                {
                    NetworkErrorDelegate MyDelegate = new NetworkErrorDelegate(NetworkInvoker.NetworkErrorInvoke);
                    IAsyncResult RemAr = MyDelegate.BeginInvoke("send data error to server:" + e.Message, null, null);
                    System.Threading.Thread.Sleep(2000);
                }
            }
        }

        private void SendCallback2(IAsyncResult ar)
        {
            Socket handler = (Socket)ar.AsyncState;
            try
            {
                int bytesSend = handler.EndSend(ar);
                sendover = true;
            } 
            catch (Exception e)
            {
                NetworkErrorDelegate MyDelegate = new NetworkErrorDelegate(NetworkInvoker.NetworkErrorInvoke);
                IAsyncResult RemAr = MyDelegate.BeginInvoke("send data error to server:" + e.Message, null, null);
                System.Threading.Thread.Sleep(2000);
            }
        }



        private void TimeRun()
        {
            while (threadAlive)
            {
                System.Threading.Thread.Sleep(30000);

                DateTime dt = DateTime.UtcNow;
                long nowTime = dt.Ticks;
                iCount++;

                if ((nowTime - currTime) > 600000000L)
                {
                    byte[] data = DataTransfer.createHeader(90, 84, 0, 0);
                    SendAsyc(data);

                    lock (lockThis)
                    {
                        currTime = DateTime.UtcNow.Ticks;
                    }
                }
                else
                {
                    //No Heart
                }
            }
        }

        public void BeginTraslate()
        {
            if (asyncThread == null)
            {
                threadAlive = true;

                timeThread = new Thread(TimeRun);
                timeThread.Start();

                asyncThread = new Thread(Run);
                asyncThread.Start();

                sendThread = new Thread(SendRun);
                sendThread.Start();
            }
        }
        
        public void EndTraslate()
        {
            threadAlive = false;

            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }

            if (client != null)
            {
                client.Close();
                client = null;
            }

            timeThread = null;
            asyncThread = null;
            sendThread = null;

            if (self != null)
                self = null;
        }

        private void onRecieveError(string msg)
        {
            Console.WriteLine("task error:{0}", msg);

            EndTraslate();
            System.Threading.Thread.Sleep(20000);
        }

        private void recieveData(byte[] gheader, byte[] gcontent)
        {
            int localPosi = 0;
            int glength = gheader.Length;
            int tsize = gcontent.Length;

            while (localPosi < glength)
                localPosi += client.Receive(gheader, localPosi, glength - localPosi, SocketFlags.None);

            localPosi = 0;
            while (localPosi < tsize)
                localPosi += client.Receive(gcontent, localPosi, tsize - localPosi, SocketFlags.None);
        }

        private byte[] receiveBlock(int size)
        {
            if (size < 0)
                throw new InvalidDataException("invalid packet size:" + size);

            using (MemoryStream ms = new MemoryStream())
            {
                byte[] chunk = new byte[Math.Min(size, buffer.Length)];
                int remaining = size;
                while (remaining > 0)
                {
                    int read = client.Receive(chunk, 0, Math.Min(remaining, chunk.Length), SocketFlags.None);
                    // nothing read: the server closed the connection
                    if (read == 0)
                        throw new SocketException((int)SocketError.ConnectionReset);
                    ms.Write(chunk, 0, read);
                    remaining -= read;
                }
                return ms.ToArray();
            }
        }

        private void SendRun()
        {
            while (threadAlive)
            {
                try
                {
                    if (alSend.Count > 0)
                    {
                        byte[] byteSend = null;
                        lock (lockSend)
                        {
                            byteSend = (byte[])alSend[0];
                            alSend.RemoveAt(0);
                        }

                        if (byteSend != null && byteSend.Length >= 16)
                        {
                            client.Send(byteSend, SocketFlags.None);
                            byteSend = null;
                        }

                    }
                    else
                    {
                        Thread.Sleep(50);
                        continue;
                    }
                }
                catch (Exception e)
                {
                    NetworkErrorDelegate MyDelegate = new NetworkErrorDelegate(NetworkInvoker.NetworkErrorInvoke);
                    IAsyncResult RemAr = MyDelegate.BeginInvoke("main send data error:" + e.Message, null, null);
                    break;
                }
            }
        }

        private void Run()
        {
            string message = null;
            TransmitOtherUserDelegate TransmitOtherUserInvoke = NetworkInvoker.TransmitOtherUserInvoke;
            SendMsgToAllUserDelegate SendMsgToAllUserInvoke = NetworkInvoker.SendMsgToAllUserInvoke;
            MessageDelegate MessageInvoke = NetworkInvoker.MessageInvoke;
            RegisterHostDelegate RegisterHostInvoke = NetworkInvoker.RegisterHostInvoke;
            RequestHostListDelegate RequestHostListInvoke = NetworkInvoker.RequestHostListInvoke;
            UpdateHostInfoDelegate UpdateHostInfoInvoke = NetworkInvoker.UpdateHostInfoInvoke;
            UnregisterHostDelegate UnregisterHostInvoke = NetworkInvoker.UnregisterHostInvoke;
            RequestOneServerDelegate RequestOneServerInvoke = NetworkInvoker.RequestOneServerInvoke;
            RegisterDelegate RegisterInvoke = NetworkInvoker.RegisterInvoke;

            while (threadAlive)
            {
                try
                {
                    #region Recieve From Server
                    int localPosi = 0;
                    while (localPosi < 16)
                    {
                        int read = client.Receive(buffer, localPosi, 16 - localPosi, SocketFlags.None);
                        // nothing read: the server closed the connection
                        if (read == 0)
                            throw new SocketException((int)SocketError.ConnectionReset);
                        localPosi += read;
                    }

                    byte[] headerResult = DataTransfer.analyzeHeader(buffer);
                    if (headerResult == null) continue;

                    //心跳包
                    if (headerResult[2] == 90)
                    {
                        lock (lockThis)
                        {
                            currTime = DateTime.UtcNow.Ticks;
                        }
                        continue;
                    }

                    if (headerResult[2] == 65)
                    {
                        int metaSize = System.BitConverter.ToInt32(headerResult, 4);
                        int sbodySize = System.BitConverter.ToInt32(headerResult, 8);

                        byte[] metaData = receiveBlock(metaSize);
                        byte[] bodyData = receiveBlock(sbodySize);

                        message = en.GetString(bodyData);

                        if (headerResult[3] == 84)
                        {
                            ResponseMessage response = new ResponseMessage();

                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(ResponseMessage)) as ResponseMessage;
                            }

                            TransmitOtherUserInvoke(response);

                            lock (lockThis)
                            {
                                currTime = System.DateTime.UtcNow.Ticks;
                            }
                        }
                        else if (headerResult[3] == 70)
                        {
                            RequestHostListDelegate MyDelegate = new RequestHostListDelegate(NetworkInvoker.RequestHostListInvoke);
                            ResponseMessage response = new ResponseMessage();

                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(ResponseMessage)) as ResponseMessage;
                            }

                            MyDelegate.Invoke(response);
                            lock (lockThis)
                            {
                                currTime = System.DateTime.UtcNow.Ticks;
                            }
                        }
                        else if (headerResult[3] == 82)
                        {
                            RPCMessage message2 = new RPCMessage();

                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                message2 = rpcKryoSerializer.Deserialize(metaStream, message2, typeof(RPCMessage)) as RPCMessage;
                            }
                            MessageInvoke(message2);
                        }
                        else if (headerResult[3] == 65)
                        {
                            SendMsgToAllUserDelegate MyDelegate = new SendMsgToAllUserDelegate(NetworkInvoker.SendMsgToAllUserInvoke);
                            ResponseMessage response = new ResponseMessage();

                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(ResponseMessage)) as ResponseMessage;
                            }

                            SendMsgToAllUserInvoke(response);

                            lock (lockThis)
                            {
                                currTime = System.DateTime.UtcNow.Ticks;
                            }
                        }
                        else if (headerResult[3] == 81)
                        {
                            RegisterHostDelegate MyDelegate = new RegisterHostDelegate(NetworkInvoker.RegisterHostInvoke);
                            ResponseMessage response = new ResponseMessage();

                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(ResponseMessage)) as ResponseMessage;
                            }

                            MyDelegate.Invoke(response);
                            lock (lockThis)
                            {
                                currTime = System.DateTime.UtcNow.Ticks;
                            }
                        }
                        else if (headerResult[3] == 75)
                        {
                            UpdateHostInfoDelegate MyDelegate = new UpdateHostInfoDelegate(NetworkInvoker.UpdateHostInfoInvoke);
                            ResponseMessage response = new ResponseMessage();

                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(ResponseMessage)) as ResponseMessage;
                            }

                            MyDelegate.Invoke(response);
                            lock (lockThis)
                            {
                                currTime = System.DateTime.UtcNow.Ticks;
                            }
                        }
                        else if (headerResult[3] == 85)
                        {
                            UnregisterHostDelegate MyDelegate = new UnregisterHostDelegate(NetworkInvoker.UnregisterHostInvoke);
                            ResponseMessage response = new ResponseMessage();

                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(ResponseMessage)) as ResponseMessage;
                            }

                            MyDelegate.Invoke(response);
                            lock (lockThis)
                            {
                                currTime = System.DateTime.UtcNow.Ticks;
                            }
                        }
                        else if (headerResult[3] == 77)
                        {
                            RequestOneServerDelegate MyDelegate = new RequestOneServerDelegate(NetworkInvoker.RequestOneServerInvoke);
                            ResponseMessage response = new ResponseMessage();

                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(ResponseMessage)) as ResponseMessage;
                            }

                            MyDelegate.Invoke(response);
                            lock (lockThis)
                            {
                                currTime = System.DateTime.UtcNow.Ticks;
                            }
                        }
                        else if (headerResult[3] == 80)
                        {
                            PingPackageDelegate MyDelegate = new PingPackageDelegate(NetworkInvoker.PingPackageInvoke);
                            RPCMessage response = new RPCMessage();

                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(RPCMessage)) as RPCMessage;
                            }

                            MyDelegate.Invoke(response);
                            lock (lockThis)
                            {
                                currTime = System.DateTime.UtcNow.Ticks;
                            }
                        }


                    }
                    else if (headerResult[2] == 72)
                    {
                        bool needUpdateTime = true;

                        int metaSize = System.BitConverter.ToInt32(headerResult, 4);
                        int sbodySize = System.BitConverter.ToInt32(headerResult, 8);

                        byte[] metaData = receiveBlock(metaSize);
                        byte[] bodyData = receiveBlock(sbodySize);

                        message = en.GetString(bodyData);

                        if (headerResult[3] == 82)
                        {
                            RegisterDelegate MyDelegate = new RegisterDelegate(NetworkInvoker.RegisterInvoke);
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            MyDelegate.BeginInvoke(response, null, null);

                        }
                        else if (headerResult[3] == 66)
                        {
                            RequestBuildingBaseDelegate MyDelegate = new RequestBuildingBaseDelegate(NetworkInvoker.RequestBuildingBaseInvoke);
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 80)
                        {
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            RequestPutBuildingInfoDelegate MyDelegate = new RequestPutBuildingInfoDelegate(NetworkInvoker.RequestPutBuildingInfoInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 77)
                        {
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            UpdateBuildingInfoDelegate MyDelegate = new UpdateBuildingInfoDelegate(NetworkInvoker.UpdateBuildingInfoInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 65)
                        {
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            RequestBuildingAllDelegate MyDelegate = new RequestBuildingAllDelegate(NetworkInvoker.RequestBuildingAllInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);

                        }
                        else if (headerResult[3] == 78)
                        {
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            FindBuildingInfobyNextLevelDelegate MyDelegate = new FindBuildingInfobyNextLevelDelegate(NetworkInvoker.FindBuildingInfobyNextLevelInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 84)
                        {
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            needUpdateTime = false;

                            RecieveTimerTaskDelegate MyDelegate = new RecieveTimerTaskDelegate(NetworkInvoker.RecieveTimerTask);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);

                        }
                        else if (headerResult[3] == 85)
                        {
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            CreateUserInfoDelegate MyDelegate = new CreateUserInfoDelegate(NetworkInvoker.CreateUserInfoInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);

                        }
                        else if (headerResult[3] == 76)
                        {
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            LoginbyUserInfoDelegate MyDelegate = new LoginbyUserInfoDelegate(NetworkInvoker.LoginbyUserInfoInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 87)
                        {
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            UpdateNextLevelDelegate MyDelegate = new UpdateNextLevelDelegate(NetworkInvoker.UpdateNextLevelInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 68)
                        {
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            FindProductAmmoDelegate MyDelegate = new FindProductAmmoDelegate(NetworkInvoker.FindProductAmmoInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);

                        }
                        else if (headerResult[3] == 69)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            FindProductSkillDelegate MyDelegate = new FindProductSkillDelegate(NetworkInvoker.FindProductSkillInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 70)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            ProductAmmoDelegate MyDelegate = new ProductAmmoDelegate(NetworkInvoker.ProductAmmoInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 71)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            ProductSkillDelegate MyDelegate = new ProductSkillDelegate(NetworkInvoker.ProductSkillInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 72)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            UserSkillDelegate MyDelegate = new UserSkillDelegate(NetworkInvoker.UserSkillInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 73)
                        {
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            FindWeaponSkillInvokeDelegate MyDelegate = new FindWeaponSkillInvokeDelegate(NetworkInvoker.FindWeaponSkillInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 74)
                        {
                            DBResponseMessage response = new DBResponseMessage();

                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            ClothingSkillInvokeDelegate MyDelegate = new ClothingSkillInvokeDelegate(NetworkInvoker.ClothingSkillInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 67)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            SelectUserAmmoListDelegate MyDelegate = new SelectUserAmmoListDelegate(NetworkInvoker.SelectUserAmmoListInvoke);
                            IAsyncResult RemAR = MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 75)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            SelectUserAttackDelegate MyDelegate = new SelectUserAttackDelegate(NetworkInvoker.SelectUserAttackInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 79)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            UpgradeUserForResultDelegate MyDelegate = new UpgradeUserForResultDelegate(NetworkInvoker.UpgradeUserForResultInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 81)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            ModifySystemForConfigDelegate MyDelegate = new ModifySystemForConfigDelegate(NetworkInvoker.ModifySystemForConfigInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 83)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            ProductOreOrPowerDelegate MyDelegate = new ProductOreOrPowerDelegate(NetworkInvoker.ProductOreOrPowerInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 86)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            ResetDatabaseDelegate MyDelegate = new ResetDatabaseDelegate(NetworkInvoker.ResetDatabaseInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 90)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            BuySomethingByOreDelegate MyDelegate = new BuySomethingByOreDelegate(NetworkInvoker.BuySomethingByOreInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 89)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            BuyOreDelegate MyDelegate = new BuyOreDelegate(NetworkInvoker.BuyOreInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 97)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            BuyPowerByOreDelegate MyDelegate = new BuyPowerByOreDelegate(NetworkInvoker.BuyPowerByOreInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 98)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            FindRankInfoDelegate MyDelegate = new FindRankInfoDelegate(NetworkInvoker.FindRankInfoInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 99)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            ReadSystemMessageDelegate MyDelegate = new ReadSystemMessageDelegate(NetworkInvoker.ReadSystemMessageInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 100)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream2 = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoBodySerializer = Utility.getRPCSerializer();
                                response = rpcKryoBodySerializer.Deserialize(metaStream2, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            BuyDoubleDelegate MyDelegate = new BuyDoubleDelegate(NetworkInvoker.BuyDoubleInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 101)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            ModifyImageDelegate MyDelegate = new ModifyImageDelegate(NetworkInvoker.ModifyImageInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 102)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            ModifyNewUserStatusDelegate MyDelegate = new ModifyNewUserStatusDelegate(NetworkInvoker.ModifyNewUserStatusInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 103)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            UserLotteryDelegate MyDelegate = new UserLotteryDelegate(NetworkInvoker.UserLotteryInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 104)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            AddOreOrCoinsDelegate MyDelegate = new AddOreOrCoinsDelegate(NetworkInvoker.AddOreOrCoinsInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 106)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            AddAmmoDelegate MyDelegate = new AddAmmoDelegate(NetworkInvoker.AddAmmoInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 107)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            SpeedUpDelegate MyDelegate = new SpeedUpDelegate(NetworkInvoker.SpeedUpInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 108)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            BuyCoinsDelegate MyDelegate = new BuyCoinsDelegate(NetworkInvoker.BuyCoinsInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 110)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            BuyOreByCoinsDelegate MyDelegate = new BuyOreByCoinsDelegate(NetworkInvoker.BuyOreByCoinsInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 111)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            BuyUnitByCoinsDelegate MyDelegate = new BuyUnitByCoinsDelegate(NetworkInvoker.BuyUnitByCoinsInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 113)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            BuyUnlimitsOrRenameByCoinsDelegate MyDelegate = new BuyUnlimitsOrRenameByCoinsDelegate(NetworkInvoker.BuyUnlimitsOrRenameByCoinsInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 114)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            CheckSingleDelegate MyDelegate = new CheckSingleDelegate(NetworkInvoker.CheckSingleInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 115)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            GetSingleDelegate MyDelegate = new GetSingleDelegate(NetworkInvoker.GetSingleInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        //充值体系
                        else if (headerResult[3] == 118)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            CheckReceiptDelegate MyDelegate = new CheckReceiptDelegate(NetworkInvoker.CheckReceiptInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 119)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            SendMsgToOnlineUsersDelegate MyDelegate = new SendMsgToOnlineUsersDelegate(NetworkInvoker.SendMsgToOnlineUsersInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 121)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            RequestFriendDelegate MyDelegate = new RequestFriendDelegate(NetworkInvoker.RequestFriendInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 1)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            FindRequestFriendDelegate MyDelegate = new FindRequestFriendDelegate(NetworkInvoker.FindRequestFriendInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 122)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            DealRequestFriendDelegate MyDelegate = new DealRequestFriendDelegate(NetworkInvoker.DealRequestFriendInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 120)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            FindUserInfoDelegate MyDelegate = new FindUserInfoDelegate(NetworkInvoker.FindUserInfoInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 2)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            SendMessageToUserDelegate MyDelegate = new SendMessageToUserDelegate(NetworkInvoker.SendMessageToUserInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 3)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            FindUnreadMessageDelegate MyDelegate = new FindUnreadMessageDelegate(NetworkInvoker.FindUnreadMessageInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 4)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            SubscribeMasterDelegate MyDelegate = new SubscribeMasterDelegate(NetworkInvoker.SubscribeMasterInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 5)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            UnSubscribeMasterDelegate MyDelegate = new UnSubscribeMasterDelegate(NetworkInvoker.UnSubscribeMasterInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 6)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            RemoveFriendsDelegate MyDelegate = new RemoveFriendsDelegate(NetworkInvoker.RemoveFriendsInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }
                        else if (headerResult[3] == 7)
                        {
                            DBResponseMessage response = new DBResponseMessage();
                            using (MemoryStream metaStream = new MemoryStream(bodyData))
                            {
                                RPCSerializer rpcKryoSerializer = Utility.getRPCSerializer();
                                response = rpcKryoSerializer.Deserialize(metaStream, response, typeof(DBResponseMessage)) as DBResponseMessage;
                            }

                            BuySlotDelegate MyDelegate = new BuySlotDelegate(NetworkInvoker.BuySlotInvoke);
                            MyDelegate.BeginInvoke(response, null, null);
                        }

                        if (needUpdateTime == true)
                        {
                            lock (lockThis)
                            {
                                currTime = System.DateTime.UtcNow.Ticks;
                            }
                        }

                    }
                    else
                    {
                        int metaSize = System.BitConverter.ToInt32(headerResult, 4);
                        int sbodySize = System.BitConverter.ToInt32(headerResult, 8);

                        byte[] metaData = receiveBlock(metaSize);
                        byte[] bodyData = receiveBlock(sbodySize);

                        message = en.GetString(bodyData);

                        Console.WriteLine("recv result:{0}", message);

                        lock (lockThis)
                        {
                            currTime = System.DateTime.UtcNow.Ticks;
                        }
                    }
                    #endregion
                }
                catch (SocketException e)
                {
                    if (Network.PingState == 0)
                    {
                        NetworkErrorDelegate MyDelegate = new NetworkErrorDelegate(NetworkInvoker.NetworkErrorInvoke);
                        IAsyncResult RemAr = MyDelegate.BeginInvoke("main recv data error:" + e.Message, null, null);
                    }
                    break;
                }
                catch (System.Exception e)
                {
                    Debug.LogError("recv data other error:" + e.Message);
                    Debug.LogError("recv data context:" + message);
                    continue;
                }
                finally
                {
                    message = null;
                }

            }

        }


    }
}
