using System;
using System.IO;
using UnityEngine;
using System.Net.Sockets;
using System.Collections.Generic;

using ProtoBuf.Meta;
using ElnoRa;
using ProtoBuf;

namespace GameClient
{
    /// <summary>
    /// This class has static helpers only. Each request is built as a protobuf message, serialized
    /// with the shared RPC TypeModel and framed by sendPackage. The same RequestMessage fields
    /// (treeid, levels, kid, angle, weaponid, buildingid, productid, ammocode) carry different
    /// meanings depending on the type byte. A field's meaning is therefore fixed per message type,
    /// and the server reads it that way.
    /// </summary>
    class NetworkHelper
    {
        /// <summary>
        /// 客户端为自己的GUID进行编号，区别其他端
        /// </summary>
        public static string myguid = null;

        public static bool Init(string hostIPs, int port,bool forceFlag)
        {
            // When no client exists yet, this creates one and connects. The result is whatever
            // connectToServer returns.
            if (SocketClient.Self == null)
            {
                SocketClient sc=SocketClient.GetInstance(hostIPs, port);
                return sc.connectToServer();
            }
            else
            {
                // Asking again for the address and port already in use returns true without
                // reconnecting, even if forceFlag is set.
                if (SocketClient.Self.LastIPAddress.Equals(hostIPs) && SocketClient.Self.port == port)
                {
                    return true;
                }
                else
                {
                    if (forceFlag)
                    {
                        // Close runs first so the current connection is ended before a connection
                        // to the new address is made.
                        Close();
                        SocketClient sc = SocketClient.GetInstance(hostIPs, port);
                        return sc.connectToServer();
                    }
                    else
                    {
                        // Without forceFlag, a request for a different host or port is refused,
                        // and the current connection is kept.
                        return false;
                    }
                }
            }
        }

        public static void Close()
        {
            // When no client instance exists, Close does nothing.
            SocketClient userClient = SocketClient.Self;
            if (userClient != null)
                userClient.EndTraslate();
        }

        /// <summary>
        /// 使用设备唯一码进行GUID注册
        /// </summary>
        public static void RegisterGUID(string guid,string ostype)
        {

            RequestMessage register = new RequestMessage();
            // myguid is stored before anything is sent. Later RPC messages and room messages read
            // it as their source. Until this runs, they carry a null guid.
            myguid = guid;
            register.guid = guid;
            // The OS type travels in the weaponid field of this message.
            register.weaponid = ostype;
            
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                // ToArray returns every byte written, whatever the stream position is. After the
                // block, data is non-null even when the message has no fields set.
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)82, content_type, data);

        }

        /// <summary>
        /// 请求建筑信息
        /// </summary>
        public static void RequestBuildingBase()
        {
            // This sends a zero-length body outright instead of serializing an empty
            // RequestMessage.
            byte[] header = new byte[0];
            byte[] data = new byte[0];
            sendPackage((byte)72, (byte)66, header, data);
        }

        /// <summary>
        /// 上传建筑数据库
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void PutBuildingInfo(float x, float y, float z, float angle, int treeid)
        {
            byte[] header = new byte[0];
            // A new building is identified by treeid (int). UpdateBuildingInfo instead identifies
            // an existing one by kid (long).
            RequestMessage updatebuilding = new RequestMessage();
            updatebuilding.x = x;
            updatebuilding.y = y;
            updatebuilding.z = z;
            updatebuilding.angle = angle;
            updatebuilding.treeid = treeid;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, updatebuilding);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)80, header, data);
        }

        /// <summary>
        /// 查看子弹生产条件
        /// </summary>
        /// <param name="buildingid"></param>
        public static void FindProductAmmo(string buildingid)
        {
            byte[] header = new byte[0];
            RequestMessage updatebuilding = new RequestMessage();
            // FindProductSkill sends the same field. Only the type byte separates the two lookups.
            updatebuilding.buildingid = buildingid;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, updatebuilding);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)68, header, data);
        }


        /// <summary>
        /// 生产子弹
        /// </summary>
        /// <param name="productid"></param>
        /// <param name="kid"></param>
        public static void ProductAmmo(string productid,long kid)
        {
            byte[] header = new byte[0];
            RequestMessage updatebuilding = new RequestMessage();
            updatebuilding.productid = productid;
            // ProductSkill sends the same two fields. Only the type byte tells the two requests
            // apart.
            updatebuilding.kid = kid;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, updatebuilding);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)70, header, data);
        }

        /// <summary>
        /// 请求查看武器开放的技能
        /// </summary>
        /// <param name="weaponid"></param>
        public static void FindWeaponSkill(string weaponid)
        {
            byte[] header = new byte[0];
            RequestMessage updatebuilding = new RequestMessage();
            updatebuilding.weaponid = weaponid;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, updatebuilding);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)73, header, data);
        }

        /// <summary>
        /// 开启服装技能
        /// </summary>
        /// <param name="skillid"></param>
        public static void ClothingSkill(string weaponid, string skillid, int slotPos)
        {
            byte[] header = new byte[0];
            RequestMessage updatebuilding = new RequestMessage();
            updatebuilding.weaponid = weaponid;

            updatebuilding.skillid = skillid;
            // The slot position travels in levels.
            updatebuilding.levels = slotPos;
            // Enabling and disabling share one type byte. The "Y" here and the "N" in
            // NOClothingSkill are the only difference.
            updatebuilding.productid = "Y";
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, updatebuilding);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)74, header, data);
        }

        /// <summary>
        /// 关闭服装技能
        /// </summary>
        /// <param name="skillid"></param>
        public static void NOClothingSkill(string weaponid, string skillid, int slotPos)
        {
            byte[] header = new byte[0];
            RequestMessage updatebuilding = new RequestMessage();
            updatebuilding.weaponid = weaponid;

            updatebuilding.skillid = skillid;
            updatebuilding.levels = slotPos;
            // "N" marks the disable request on the same type byte that ClothingSkill uses with
            // "Y".
            updatebuilding.productid = "N";
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, updatebuilding);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)74, header, data);
        }

        /// <summary>
        /// 开启技能
        /// </summary>
        /// <param name="productid"></param>
        public static void ProductSkill(string productid,long kid)
        {
            byte[] header = new byte[0];
            RequestMessage updatebuilding = new RequestMessage();
            updatebuilding.productid = productid;
            updatebuilding.kid = kid;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, updatebuilding);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)71, header, data);
        }

        /// <summary>
        /// 查询正在开启的技能
        /// </summary>
        public static void UserSkill()
        {
            byte[] header = new byte[0];
            RequestMessage updatebuilding = new RequestMessage();
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, updatebuilding);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)72, header, data);
        }

        /// <summary>
        /// 查看技能生产条件
        /// </summary>
        /// <param name="buildingid"></param>
        public static void FindProductSkill(string buildingid)
        {
            byte[] header = new byte[0];
            RequestMessage updatebuilding = new RequestMessage();
            updatebuilding.buildingid = buildingid;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, updatebuilding);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)69, header, data);
        }

        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="angle"></param>
        /// <param name="kid"></param>
        public static void UpdateBuildingInfo(float x, float y, float z, float angle, long kid)
        {
            byte[] header = new byte[0];
            RequestMessage updatebuilding = new RequestMessage();
            updatebuilding.x = x;
            updatebuilding.y = y;
            updatebuilding.z = z;
            updatebuilding.angle = angle;
            updatebuilding.kid = kid;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, updatebuilding);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)77, header, data);
        }

        /// <summary>
        /// 下载整个建筑物数据库
        /// </summary>
        public static void RequestBuildingAll()
        {
            byte[] header = new byte[0];
            RequestMessage syncList = new RequestMessage();
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, syncList);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)65, header, data);
        }

        /// <summary>
        /// 查找建筑物属于下一级
        /// </summary>
        /// <param name="buildingid">建筑</param>
        /// <param name="nextlevel">级数</param>
        public static void FindBuildingInfobyNextLevel(string buildingid,int nextlevel)
        {
            byte[] header = new byte[0];
            RequestMessage syncList = new RequestMessage();

            syncList.buildingid = buildingid;
            // The target level travels in levels.
            syncList.levels = nextlevel;

            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, syncList);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)78, header, data);
        }

        /// <summary>
        /// 建筑升级
        /// </summary>
        public static void UpdateNextLevel(long kid,int treeid)
        {
            byte[] header = new byte[0];
            RequestMessage syncList = new RequestMessage();
            syncList.kid = kid;
            syncList.treeid = treeid;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, syncList);
                data = ms.ToArray();
            }
            sendPackage((byte)72, (byte)87, header, data);
        }

        /// <summary>
        /// 发送消息给目标
        /// </summary>
        /// <param name="otherguid"></param>
        /// <param name="msg"></param>
        public static void SendMessage(string[] otherguid, string msg)
        {
            // A null or empty target list sends nothing.
            if (otherguid == null || otherguid.Length == 0)
                return;
            // This uses the same payload shape and type "M" as SendMsgToAllUser. The two differ
            // only in the second type byte, 84 here and 65 there.
            RPCMessage msgpack = new RPCMessage();
            msgpack.source = myguid;
            for (int i = 0; i < otherguid.Length; i++)
                msgpack.targets.Add(otherguid[i]);
            msgpack.owner = msg;
            // Unlike the RPC transmits, this message has no ping timestamp and no counter value.
            msgpack.type = "M";
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, msgpack);
                data = ms.ToArray();
            }
            byte[] header = new byte[0];
            sendPackage((byte)65, (byte)84, header, data);
        }
        /// <summary>
        /// 中转消息给目标
        /// </summary>
        /// <param name="otherguid"></param>
        /// <param name="type"></param>
        /// <param name="fromid"></param>
        /// <param name="toid"></param>
        public static void TransmitMsgToUser(string[] otherguid, string type, int fromid, int toid)
        {
            // A null or empty target list returns before the counter is read. A message that is
            // not sent therefore consumes no counter value.
            if (otherguid == null || otherguid.Length == 0)
                return;
            RPCMessage msgpack = new RPCMessage();
            msgpack.source = myguid;
            // UtcNow.Ticks counts 100-nanosecond units, so 10,000 ticks equal one millisecond.
            msgpack.ping = DateTime.UtcNow.Ticks;
            // targetLen carries the running counter Utility.pre, not the number of targets. The
            // post-increment sends the current value and advances it, so a counter at 5 sends 5
            // and leaves 6.
            msgpack.targetLen = Utility.pre++;
            for (int i = 0; i < otherguid.Length; i++)
                msgpack.targets.Add(otherguid[i]);
            msgpack.type = type;
            msgpack.fromid = fromid;
            msgpack.toid = toid;

            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, msgpack);
                data = ms.ToArray();
            }
            byte[] header = new byte[0];
            sendPackage((byte)65, (byte)84, header, data);
        }

        /// <summary>
        /// 广播消息
        /// </summary>
        public static void TransmitMoreUserWithRPC(int id, string owner_guid, string funcname, int rpcmode, string msgtype, byte[] param)
        {
            // A null owner_guid falls back to this client's own guid. The source field is always
            // myguid, regardless of owner.
            string tmpGUID;
            if (owner_guid == null)
                tmpGUID = myguid;
            else
                tmpGUID = owner_guid;

            RPCMessage msgpack = new RPCMessage();
            msgpack.source = myguid;
            // This overload fills no targets list, unlike the overload below. Callers use it for
            // sends that are not addressed to named guids.
            msgpack.targetLen = Utility.pre++;
            msgpack.ping = DateTime.UtcNow.Ticks;
            msgpack.funcname = funcname;
            msgpack.rpcmode = rpcmode;
            msgpack.type = msgtype;
            msgpack.owner = tmpGUID;
            // A null param is left unset rather than written as an empty array.
            if (param != null)
            {
                msgpack.param = param;
            }
            msgpack.id = id;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, msgpack);
                data = ms.ToArray();
            }
             byte[] header = new byte[0];
             sendPackage((byte)65, (byte)84, header, data);
        }

        /// <summary>
        /// 广播消息
        /// </summary>
        /// <param name="otherguid"></param>
        public static void TransmitMoreUserWithRPC(int id, string owner_guid, string funcname, int rpcmode, string msgtype, string[] otherguid, byte[] param)
        {
            // The early return comes before Utility.pre++, so a call with no targets leaves the
            // counter unchanged.
            if (otherguid == null || otherguid.Length == 0)
                return;

            string tmpGUID;
            if (owner_guid == null)
                tmpGUID = myguid;
            else
                tmpGUID = owner_guid;

            RPCMessage msgpack = new RPCMessage();
            msgpack.source = myguid;
            msgpack.targetLen = Utility.pre++;
            msgpack.ping = DateTime.UtcNow.Ticks;
            for (int i = 0; i < otherguid.Length; i++)
                msgpack.targets.Add(otherguid[i]);
            msgpack.funcname = funcname;
            msgpack.rpcmode = rpcmode;
            msgpack.type = msgtype;
            msgpack.owner = tmpGUID;
            if (param != null)
            {
                msgpack.param = param;
            }
            msgpack.id = id;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, msgpack);
                data = ms.ToArray();
            }
            byte[] header = new byte[0];
            sendPackage((byte)65, (byte)84, header, data);
        }

        /// <summary>
        /// 抛出全服信息
        /// </summary>
        /// <param name="msg"></param>
        public static void SendMsgToOnlineUsers(string msg)
        {
            RequestMessage mymsg = new RequestMessage();
            // The broadcast text travels in buildingid.
            mymsg.buildingid = msg;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, mymsg);
                data = ms.ToArray();
            }
            byte[] header = new byte[0];
            sendPackage((byte)72, (byte)119, header, data);
        }

        /// <summary>
        /// 广播消息
        /// </summary>
        /// <param name="otherguid"></param>
        /// <param name="text"></param>
        public static void SendMsgToAllUser(string[] otherguid, string text)
        {
            // A null or empty target list sends nothing.
            if (otherguid == null || otherguid.Length == 0)
                return;
            RPCMessage msgpack = new RPCMessage();
            msgpack.source = myguid;
            msgpack.owner = text;
            for (int i = 0; i < otherguid.Length; i++)
                msgpack.targets.Add(otherguid[i]);
            // This is the same "M" payload as SendMessage but goes out under a different type
            // byte.
            msgpack.type = "M";
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, msgpack);
                data = ms.ToArray();
            }
            byte[] header = new byte[0];
            sendPackage((byte)65, (byte)65, header, data);
        }

        /// <summary>
        /// 远端函数调用
        /// </summary>
        public static void RPCRemote(NetworkViewID requestId, string funcname, string target, params object[] objs)
        {
            // This overload acts only when peerType is Server or Client. For any other peer type
            // the call is dropped without error.
            if (Network.peerType == NetworkPeerType.Server || Network.peerType == NetworkPeerType.Client)
            {
                // This is C# string equality by value. When target is this client's own guid, the
                // call runs locally and nothing is sent. If myguid and target are both null, the
                // call also runs locally.
                if (myguid != target)
                {
                    // This overload always sends rpcmode 3 with the single target, unlike the
                    // broadcast overload, which passes the caller's mode through.
                    int rpcmode = 3;
                    string[] others = { target };
                    byte[] data = null;
                    // When objs is null, data stays null, and the receiving message then has no
                    // param set.
                    if (objs != null)
                        data = Utility.Write(objs);
                    NetworkHelper.TransmitMoreUserWithRPC(requestId.id, requestId.owner_guid, funcname, rpcmode, "I", others, data);
                }
                else
                    NetworkView.FindAndExecute(requestId, funcname, objs);
            }
        }

        /// <summary>
        /// 远端函数调用
        /// </summary>
        public static void RPCRemote(NetworkViewID requestId, string funcname, int rpcmode, params object[] objs)
        {
            // The rpcmode rules differ by role. On a server, 0 runs the call only locally. 1 only
            // sends it, and only when there are connections. 2 sends it when there are connections
            // and always runs it locally. Any other value does nothing.
            if (Network.peerType == NetworkPeerType.Server)
            {
                if (rpcmode == 0) // Server
                {
                    NetworkView.FindAndExecute(requestId, funcname, objs);
                }
                else if (rpcmode == 1) //Trans RPC
                {
                    if (Network.connections.Length > 0)
                    {
                        byte[] data = null;
                        if (objs != null)
                            data = Utility.Write(objs);
                        NetworkHelper.TransmitMoreUserWithRPC(requestId.id, requestId.owner_guid, funcname, rpcmode, "I", data);
                    }
                }
                else if (rpcmode == 2)
                {
                    byte[] data = null;
                    if (objs != null)
                        data = Utility.Write(objs);
                    if (Network.connections.Length > 0)
                    {
                        NetworkHelper.TransmitMoreUserWithRPC(requestId.id, requestId.owner_guid, funcname, rpcmode, "I", data);

                    }
                    // For rpcmode 2, sending comes before local execution, and the arguments are
                    // serialized before FindAndExecute runs. Changes the handler makes to objs
                    // therefore never reach the sent copy. If the handler throws, the message has
                    // already gone.
                    NetworkView.FindAndExecute(requestId, funcname, objs);
                }
            }
            else if (Network.peerType == NetworkPeerType.Client)
            {
                // A client sends whenever there are connections, whatever rpcmode is, including 0.
                // It runs the call locally only for rpcmode 2, after sending. With no connections
                // and a mode other than 2, nothing happens.
                byte[] data = null;
                if (objs != null)
                    data = Utility.Write(objs);
                if (Network.connections.Length > 0)
                {
                    NetworkHelper.TransmitMoreUserWithRPC(requestId.id, requestId.owner_guid, funcname, rpcmode, "I", data);
                }
                if (rpcmode == 2) // Client ,转发之后本地执行
                    NetworkView.FindAndExecute(requestId, funcname, objs);
            }
        }

        /// <summary>
        /// The password is hashed with MD5.GetMd5Str before sending. LoginbyUserInfo applies the
        /// same hashing, so both paths must keep using the same function for a login to match a
        /// registration.
        /// </summary>
        public static void CreateUserInfo(string username, string pwd)
        {
            RequestMessage register = new RequestMessage();
            register.user = username;
            register.pwd = MD5.GetMd5Str(pwd);
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)85, content_type, data);
        }

        /// <summary>
        /// This uses the same type byte as CreateUserInfo. The only difference on the wire is that
        /// treeid is set.
        /// </summary>
        public static void CreateUserInfoForPaid(string username, string pwd)
        {
            RequestMessage register = new RequestMessage();
            register.user = username;
            //20150323注册增加高级用户标志
            register.treeid = 11;
            register.pwd = MD5.GetMd5Str(pwd);
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)85, content_type, data);
        }


        /// <summary>
        /// 查询ammo列表
        /// </summary>
        public static void SelectUserAmmoList()
        {
            RequestMessage register = new RequestMessage();
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)67, content_type, data);
        }

        /// <summary>
        /// 获取玩家技能
        /// </summary>
        public static void SelectUserAttack()
        {
            RequestMessage register = new RequestMessage();
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)75, content_type, data);
        }


        /// <summary>
        /// 读秒提交数据库
        /// </summary>
        public static void UpgradeUserForResult(int oreprice, int experience, BatchInfo[] batchInfo, bool blWin,bool blDouble)
        {
            RequestMessage register = new RequestMessage();
            register.treeid = oreprice;
            register.levels = experience;

            // kid packs the two flags as win = 1 and double = 2 and sends their sum. A loss
            // without double is 0, a win without double is 1, a loss with double is 2, and a win
            // with double is 3. The four branches cover every combination, so kid is always
            // assigned.
            if (blWin && !blDouble)
                register.kid = 1;
            else if (!blWin && !blDouble)
                register.kid = 0;
            else if (blWin && blDouble)
                register.kid = 3;
            else if (!blWin && blDouble)
                register.kid = 2;
                
            
            // batchInfo must not be null. An empty array sends no batch entries. Entries are added
            // in array order, and duplicates are kept.
            for (int i = 0; i < batchInfo.Length; i++)
                register.batchinfo.Add(batchInfo[i]);
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)79, content_type, data);
        }

        /// <summary>
        /// 写设置信息
        /// </summary>
        /// <param name="ainums"></param>
        /// <param name="waiting"></param>
        public static void ModifySystemForConfig(int ainums, int waiting)
        {
            RequestMessage register = new RequestMessage();
            register.treeid = ainums;
            register.levels = waiting;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)81, content_type, data);
        }

        /// <summary>
        /// 生产矿或者电源
        /// </summary>
        /// <param name="kid"></param>
        /// <param name="buildingid"></param>
        public static void ProductOreOrPower(long kid, string buildingid)
        {
            RequestMessage register = new RequestMessage();
            register.kid = kid;
            register.buildingid = buildingid;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)83, content_type, data);

        }

        public static void ResetDatabase()
        {
            RequestMessage register = new RequestMessage();

            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)86, content_type, data);
        }


        /// <summary>
        /// 购买物品，这里是矿
        /// 应急使用
        /// </summary>
        /// <param name="pricenum"></param>
        /// <param name="ammocode"></param>
        public static void BuySomethingByOre(int pricenum, string ammocode)
        {
            RequestMessage register = new RequestMessage();
            register.treeid = pricenum;
            register.buildingid = ammocode;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)90, content_type, data);
        }

        /// <summary>
        /// 购买矿，带入价格和货币类型
        /// </summary>
        /// <param name="price"></param>
        /// <param name="pricetype"></param>
        /// <param name="ore"></param>
        public static void BuyOre(float price,int pricetype, int ore)
        {
            RequestMessage register = new RequestMessage();
            // The float price travels in angle, the only float field besides the coordinates.
            register.angle = price;
            register.levels = pricetype;
            register.treeid = ore;


            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)89, content_type, data);
        }


        //购买双倍币
        public static void BuyDouble(int buynum)
        {
            RequestMessage register = new RequestMessage();
            register.levels = buynum;
            // BuyDouble and AddDouble share one type byte. Only the treeid value distinguishes the
            // two requests.
            register.treeid = 1;
            
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)100, content_type, data);
        }


        //购买双倍币的时间
        public static void AddDouble(int buynum)
        {
            RequestMessage register = new RequestMessage();
            register.levels = buynum;
            // The treeid value is what separates this request from BuyDouble on the same type
            // byte.
            register.treeid = 71;

            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)100, content_type, data);
        }


        /// <summary>
        /// 购买电池
        /// </summary>
        /// <param name="ore"></param>
        public static void BuyPowerByOre(int ore)
        {
            RequestMessage register = new RequestMessage();
            register.treeid = ore;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)97, content_type, data);
        }

        /// <summary>
        /// 请求排行榜
        /// </summary>
        public static void FindRankInfo()
        {
            RequestMessage register = new RequestMessage();
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)98, content_type, data);
        }

        /// <summary>
        /// 读后台消息
        /// </summary>
        public static void ReadSystemMessage()
        {
            RequestMessage register = new RequestMessage();
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)99, content_type, data);
        }

        /// <summary>
        /// 更改头像
        /// </summary>
        /// <param name="imagename"></param>
        public static void ModifyImage(string imagename)
        {
            RequestMessage register = new RequestMessage();
            // The image name travels in weaponid.
            register.weaponid = imagename;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)101, content_type, data);
        }

        /// <summary>
        /// 更改新手操作还是通过战斗(新手操作0，大于1通关到N)
        /// </summary>
        /// <param name="newstatus"></param>
        public static void ModifyNewUserStatus(int newstatus)
        {
            RequestMessage register = new RequestMessage();
            // Per the summary, 0 means the tutorial state, and higher values record progress.
            register.levels = newstatus;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)102, content_type, data);
        }

        /// <summary>
        /// 抽取道具转盘奖
        /// </summary>
        /// <param name="iFreeFlag"></param>
        public static void UserLottery(int iFreeFlag)
        {
            RequestMessage register = new RequestMessage();
            register.levels = iFreeFlag;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)103, content_type, data);
        }

        /// <summary>
        /// 加人民币和原料(关卡奖励、充值信用卡人民币)
        /// </summary>
        /// <param name="ore"></param>
        /// <param name="coins"></param>
        public static void AddOreOrCoins(int ore, int coins)
        {
            RequestMessage register = new RequestMessage();
            register.treeid = ore;
            register.levels = coins;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)104, content_type, data);
        }

        /// <summary>
        /// 兑换矿
        /// </summary>
        /// <param name="ammonum"></param>
        /// <param name="ammocode"></param>
        public static void AddAmmo(int ammonum, string ammocode)
        {
            RequestMessage register = new RequestMessage();
            // The amount travels in treeid, and the code travels in buildingid.
            register.treeid = ammonum;
            register.buildingid = ammocode;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)106, content_type, data);
        }

        /// <summary>
        /// 增加Apple充值提交
        /// </summary>
        /// <param name="receipt">receipt内容</param>
        /// <param name="price">美元金额</param>
        /// <param name="pricetype">人民币金额</param>
        /// <param name="coins">可兑换的信用币数量</param>
        public static void CheckReceipt(string receipt,float price,int pricetype,int coins)
        {
            RequestMessage register = new RequestMessage();

            // kid is set to 0 explicitly. The receipt rides in weaponid, the price in the float
            // field angle, pricetype in levels and coins in treeid.
            register.kid = 0;
            register.weaponid = receipt;
            register.angle = price;
            register.levels = pricetype;
            register.treeid = coins;
            
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)118, content_type, data);


        }


        /// <summary>
        /// 发起好友请求
        /// </summary>
        /// <param name="requestid"></param>
        public static void RequestFriend(string requestid,string requestmsg)
        {

            RequestMessage register = new RequestMessage();

            register.buildingid = requestid;
            // The request text travels in ammocode, and the target id travels in buildingid.
            register.ammocode = requestmsg;

            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)121, content_type, data);


        }

        /// <summary>
        /// 查询所请求朋友
        /// </summary>
        public static void FindRequestFriend()
        {
            RequestMessage register = new RequestMessage();
  
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)1, content_type, data);


        }


        /// <summary>
        /// 根据用户名查询
        /// </summary>
        /// <param name="username"></param>
        public static void FindUserInfo(string username)
        {

            RequestMessage register = new RequestMessage();

            // The name being searched for travels in buildingid.
            register.buildingid = username;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)120, content_type, data);


        }

        /// <summary>
        /// 拒绝好友请求
        /// </summary>
        /// <param name="fromid"></param>
        public static void DealRequestFriendForNO(string fromid)
        {

            RequestMessage register = new RequestMessage();

            register.buildingid = fromid;
            // Rejecting and accepting share one type byte. "N" here and "Y" in
            // DealRequestFriendForYES is the only difference.
            register.ammocode = "N";
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)122, content_type, data);
        }

        public static void DealRequestFriendForYES(string fromid)
        {

            RequestMessage register = new RequestMessage();

            register.buildingid = fromid;
            // "Y" marks acceptance on the type byte shared with the rejection.
            register.ammocode = "Y";
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)122, content_type, data);


        }

        /// <summary>
        /// 发送消息给指定玩家
        /// </summary>
        /// <param name="targetguid"></param>
        /// <param name="msg"></param>
        public static void SendMessageToUser(string targetguid, string msg)
        {
            
            RequestMessage register = new RequestMessage();

            register.buildingid = targetguid;
            // The message text travels in experienceid, and the target guid travels in buildingid.
            register.experienceid = msg;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)2, content_type, data);


        }

        public static void FindUnreadMessage()
        {
            RequestMessage register = new RequestMessage();

            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)3, content_type, data);


        }

        public static void SubscribeMaster()
        {
            RequestMessage register = new RequestMessage();

            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)4, content_type, data);
        }

        public static void UnSubscribeMaster()
        {
            RequestMessage register = new RequestMessage();

            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)5, content_type, data);
        }

        public static void RemoveFriends(string removeid)
        {
 
            RequestMessage register = new RequestMessage();

            // The id to remove travels in buildingid.
            register.buildingid = removeid;
       

            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)6, content_type, data);


        }

        /// <summary>
        /// 购买装备栏位
        /// </summary>
        /// <param name="weaponid">weaponid</param>
        /// <param name="slot_pos">slot_pos</param>
        public static void BuySlot(string weaponid, int slot_pos)
        {
            RequestMessage register = new RequestMessage();

            //levels为购买插槽指标。
            register.levels = slot_pos;
            register.weaponid = weaponid;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)7, content_type, data);


        }

        /// <summary>
        /// 检查是否使用免费加速卡
        /// </summary>
        /// <param name="kid"></param>
        public static void SpeedUpFree(long kid)
        {

            // A free speed-up sends flag 0 and never sets treeid.
            SpeedUp(kid,0,0);
        }

        /// <summary>
        /// 检查是否使用收费加速卡
        /// </summary>
        /// <param name="kid"></param>
        public static void SpeedUpPaid(long kid,int coins)
        {
            // A paid speed-up sends flag 1 and carries the coin amount in treeid.
            SpeedUp(kid,1,coins);
        }

        /// <summary>
        /// 加速完成
        /// </summary>
        private static void SpeedUp(long kid,int iflag, int coins)
        {
            RequestMessage register = new RequestMessage();
            register.kid = kid;
            register.levels = iflag;
            // treeid is written only for a non-zero flag, so a free request leaves it at its
            // default.
            if(iflag!=0)
                register.treeid = coins;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)107, content_type, data);


        }



        /// <summary>
        /// 购买罗伯币
        /// </summary>
        /// <param name="coins"></param>
        public static void BuyCoins(float price, int pricetype, int coins)
        {
            RequestMessage register = new RequestMessage();
            // As in BuyOre, the float price goes in angle and the currency type goes in levels.
            register.angle = price; 
            register.levels = pricetype;
            //coins 本次兑换集数
            register.treeid = coins;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)108, content_type, data);


        }

        /// <summary>
        /// 罗伯币/100 换矿
        /// </summary>
        /// <param name="coins"></param>
        public static void BuyOreByCoins(int coins)
        {
            RequestMessage register = new RequestMessage();
            //coins 本次兑换集数
            register.treeid = coins;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)110, content_type, data);


        }

        /// <summary>
        /// 罗伯币/100 
        /// </summary>
        /// <param name="coins"></param>
        public static void BuyUnitByCoins(int coins,string weaponid)
        {
            RequestMessage register = new RequestMessage();
            //coins 本次兑换集数
            register.treeid = coins;
            // This request shares its type byte with BuyUnitInTimeByCoins. It leaves productid
            // unset to mark an ordinary purchase.
            register.weaponid = weaponid;
            
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)111, content_type, data);


        }

        //购买限时
        public static void BuyUnitInTimeByCoins(int coins, string weaponid, int validdate)
        {
            RequestMessage register = new RequestMessage();
            //coins 本次兑换集数
            register.treeid = coins;
            register.weaponid = weaponid;
            // "T", together with levels holding the valid period, separates a timed purchase from
            // BuyUnitByCoins on the same type byte.
            register.productid = "T";
            register.levels = validdate;

            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)111, content_type, data);


        }

        //购买无限模式
        public static void BuyUnlimitsByCoins(int coins,int nums)
        {
            RequestMessage register = new RequestMessage();
            //coins 本次兑换集数
            register.treeid = coins;
            register.levels = nums;
            // "U" in weaponid separates this request from BuyRenameByCoins, which shares its type
            // byte.
            register.weaponid = "U";

            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)113, content_type, data);


        }


        /// <summary>
        /// 领取免费转盘抽奖次数
        /// </summary>
        public static void GetSingle()
        {
            RequestMessage register = new RequestMessage();
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)115, content_type, data);
        }

        /// <summary>
        /// 免费领取转盘抽奖次数
        /// </summary>
        public static void CheckSingleByFree()
        {
            RequestMessage register = new RequestMessage();
            // CheckSingleByFree and CheckSingleByPaid share one type byte. treeid 0 here and 1
            // there is the only difference.
            register.treeid = 0;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)114, content_type, data);
        }

        /// <summary>
        /// 收费领LoliGem抽奖次数
        /// </summary>
        public static void CheckSingleByPaid()
        {
            RequestMessage register = new RequestMessage();
            // treeid 1 marks the paid variant on the type byte shared with CheckSingleByFree.
            register.treeid = 1;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)114, content_type, data);
        }

        /// <summary>
        /// 罗伯币/100 
        /// </summary>
        /// <param name="coins"></param>
        public static void BuyRenameByCoins(int coins,int nums)
        {
            RequestMessage register = new RequestMessage();
            //coins 本次兑换集数
            register.treeid = coins;
            register.levels = nums;
            // "R" in weaponid separates this request from BuyUnlimitsByCoins on the same type
            // byte.
            register.weaponid = "R";
            
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            sendPackage((byte)72, (byte)113, content_type, data);


        }
        /// <summary>
        /// 根据用户名+密码登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="pwd"></param>
        public static void LoginbyUserInfo(string username, string pwd)
        {
            RequestMessage register = new RequestMessage();
            register.user = username;
            // The hashing must stay identical to CreateUserInfo and CreateUserInfoForPaid, or
            // stored and submitted values will not match.
            register.pwd = MD5.GetMd5Str(pwd);
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, register);
                data = ms.ToArray();
            }

            byte[] content_type = new byte[0];
            Debug.Log(data.Length);
            sendPackage((byte)72, (byte)76, content_type, data);
        }

        /// <summary>
        /// 宣告自己的room已经开启
        /// </summary>
        public static void RegisterHost()
        {
            Room info = new Room();
            // The room is keyed by myguid, so RegisterGUID must have run first. Otherwise the room
            // has a null guid.
            info.guid = myguid;
            byte[] header = new byte[0];
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, info);
                data = ms.ToArray();
            }
            Debug.Log("send data length:" + data.Length);
            sendPackage((byte)65, (byte)81, header, data);
        }

        /// <summary>
        /// 更新已创建的Server的信息
        /// </summary>
        /// <param name="connectedPlayers"></param>
        public static void UpdateHostInfo(int connectedPlayers,bool iWaiting)
        {

            Room info = new Room();
            info.guid = myguid;
            // connectedPlayers comes from the caller and is not derived from Network.connections,
            // so it can differ from the number of guids listed below.
            info.connected = connectedPlayers;
            info.waiting = iWaiting;
            // Every current connection is copied into otherguid in order. With no connections, the
            // list stays empty.
            for (int i = 0; i < Network.connections.Length; i++)
                info.otherguid.Add(Network.connections[i]);

            byte[] header = new byte[0];
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, info);
                data = ms.ToArray();
            }
            sendPackage((byte)65, (byte)75, header, data);
        }

        /// <summary>
        /// 请求host列表
        /// </summary>
        public static void RequestHostList()
        {
            Room info = new Room();
            info.guid = myguid;

            byte[] header = new byte[0];
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, info);
                data = ms.ToArray();
            }
            sendPackage((byte)65, (byte)70, header, data);
        }

        /// <summary>
        /// 请求一个Server
        /// </summary>
        public static void RequestOneServer()
        {
            Room info = new Room();
            info.guid = myguid;
            // roomname is set explicitly here, whereas RequestHostList leaves it unset.
            info.roomname = string.Empty;

            byte[] header = new byte[0];
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, info);
                data = ms.ToArray();
            }
            sendPackage((byte)65, (byte)77, header, data);
        }

        /// <summary>
        /// 玩家主动注销对后台Room管理列表
        /// </summary>
        public static void UnregisterHost()
        {
            Room info = new Room();
            info.guid = myguid;

            byte[] header = new byte[0];
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, info);
                data = ms.ToArray();
            }
            sendPackage((byte)65, (byte)85, header, data);
        }

        /// <summary>
        /// Ping服务器Echo的时间
        /// </summary>
        public static void PingPackage(int pkg_number)
        {
            RPCMessage ping_msg = new RPCMessage();
            // pkg_number is echoed in id so a reply can be matched to its request.
            ping_msg.id = pkg_number;
            // This is a UTC tick stamp with 10,000 ticks per millisecond. A later stamp 1,500,000
            // ticks larger is 150 ms after it.
            ping_msg.ping = DateTime.UtcNow.Ticks;
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                TypeModel serializer = Utility.getRPCSerializer();
                serializer.Serialize(ms, ping_msg);
                data = ms.ToArray();
            }
            byte[] header = new byte[0];
            sendPackage((byte)65, (byte)80, header, data);
        }

        /// <summary>
        /// 通用消息送出
        /// </summary>
        /// <param name="svn"></param>
        /// <param name="type"></param>
        /// <param name="header"></param>
        /// <param name="content"></param>
        private static void sendPackage(byte svn, byte type, byte[] header, byte[] content)
        {
            // Every frame is laid out as [head][header][content]. DataTransfer.createHeader builds
            // the head from svn, type and the lengths of the other two parts, so those lengths
            // must match the arrays copied after it. Every caller here passes an empty header.
            // With a head of h bytes and a 37-byte body the packet is therefore h + 37 bytes, and
            // the body starts at offset h. Both arrays must be non-null because their Length is
            // read.
            byte[] head = DataTransfer.createHeader(svn, type, header.Length, content.Length);
            byte[] packet = new byte[head.Length + header.Length + content.Length];
            head.CopyTo(packet, 0);
            header.CopyTo(packet, head.Length);
            content.CopyTo(packet, head.Length + header.Length);
            // This uses the instance returned by GetInstance() with no host or port, so it relies
            // on Init having already created the connection.
            SocketClient.GetInstance().Send(packet);
        }
    }
}
