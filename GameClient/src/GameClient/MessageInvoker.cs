using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Text;
using ElnoRa;

namespace GameClient
{
    /// <summary>
    /// Static callbacks that turn network, database and master-server replies into state changes
    /// and game events. DBResponseMessage handlers call result.Equals with no null check, so result
    /// must never be null. ResponseMessage handlers test for null first.
    /// </summary>
    class MessageInvoker
    {
        /// <summary>
        /// Set from the first room in a RequestOneServerInvoke "OK" reply just before connecting,
        /// and cleared on a failed reply. An "OK" reply with an empty or null room list leaves it
        /// as it was.
        /// </summary>
        public static HostData RequestHostServer = null;
        #region "===============================  RPC_MESSAGE_BEGIN  ==============================="
        #region "===============================  Normal RPC Message  ==============================="
        /// <summary>
        /// Routes one incoming RPC by the local Network.peerType. Server, Client and Logined each
        /// accept a different set of type tags. Unknown tags fall through the switch silently, and
        /// no branch handles any other peer type.
        /// </summary>
        public static void MessageInvoke(RPCMessage message)
        {
            if (Network.peerType == NetworkPeerType.Server)
            {
                if (message.type != null)
                {
                    switch (message.type)
                    {
                        case "R":
                            {
                                string sourceGuid = message.source;
                                // Registration happens once per source; a repeated "R" only logs
                                // and allocates nothing.
                                if (!Network.FindPlayer(sourceGuid))
                                {
                                    // The player is added before the reply and the connect event.
                                    // That way the "I" case below already accepts RPCs from this
                                    // source, and OnPlayer_Connected handlers find the player
                                    // registered.
                                    Network.addPlayer(sourceGuid);
                                    NetworkPlayer player = new NetworkPlayer(sourceGuid);
                                    int viewID;
                                    int allocateViewID;
                                    // The two numbers allocated here go back to the client in the
                                    // "R" reply. A Logined peer that handles "R" reads fromid and
                                    // toid and passes them to CreateAllocateID.
                                    Network.AllocateClientID(out viewID, out allocateViewID);
                                    //	Send success message to client
                                    NetworkHelper.TransmitMsgToUser(new string[] { sourceGuid }, "R", viewID, allocateViewID);
                                    // Raised last, after the ids have been sent, so handlers run
                                    // with the client already told it is connected.
                                    Network.OnPlayer_Connected(player);
                                }
                                else
                                {
                                    Debug.Log("The player is registered!");
                                }
                            }
                            break;
                        case "I":
                            {
                                int rpcmode = message.rpcmode;
                                string sourceGuid = message.source;
                                string funcname = message.funcname;
                                int id = (int)message.id;
                                string owner = message.owner;
                                object[] args;
                                NetworkViewID viewID = new NetworkViewID(id, owner);
                                // Only registered sources may invoke RPCs on the server. Messages
                                // from unknown sources are logged and dropped.
                                if (Network.FindPlayer(sourceGuid))
                                {
                                    // Only AllBuffered, Others, Server and OthersBuffered are
                                    // executed; any other mode value is ignored. All three
                                    // branches deserialize the arguments and run the call locally
                                    // in the same way.
                                    if (rpcmode == (int)NetRPCMode.AllBuffered)
                                    {
                                        // The (byte[]) cast throws InvalidCastException if param
                                        // holds any other type.
                                        args = Utility.Read((byte[])message.param);
                                        NetworkView.FindAndExecute(viewID, funcname, args);
                                    }
                                    else if (rpcmode == (int)NetRPCMode.Others)
                                    {
                                        args = Utility.Read((byte[])message.param);
                                        NetworkView.FindAndExecute(viewID, funcname, args);
                                    }
                                    else if (rpcmode == (int)NetRPCMode.Server || rpcmode == (int)NetRPCMode.OthersBuffered)
                                    {
                                        args = Utility.Read((byte[])message.param);
                                        NetworkView.FindAndExecute(viewID, funcname, args);
                                    }
                                }
                                else
                                {
                                    //Player is not registered.
                                    Console.WriteLine("The player is not registered!");
                                }
                            }
                            break;
                        case "D":
                            {
                                // No FindPlayer check is made here, so OnPlayer_Disconnected fires
                                // for any source that sends "D".
                                string sourceGuid = message.source;
                                Network.removePlayer(sourceGuid);
                                Network.OnPlayer_Disconnected(new NetworkPlayer(sourceGuid));
                            }
                            break;
                        case "M":
                            {
                                Utility.ReceiveMessage(message);
                            }
                            break;
                    }
                }
                else
                {
                    String strnuu = Encoding.UTF8.GetString((byte[])message.param);
                }

            }
            else if (Network.peerType == NetworkPeerType.Client)
            {
                if (message.type != null)
                {
                    string sourceGuid = message.source;
                    switch (message.type)
                    {
                        // Unlike the server side, a client runs the RPC with no registration check
                        // and no rpcmode filter.
                        case "I":
                            {
                                string funcname = message.funcname;
                                int id = (int)message.id;
                                string owner = message.owner;
                                NetworkViewID viewID = new NetworkViewID(id, owner);
                                object[] args = Utility.Read((byte[])message.param);
                                NetworkView.FindAndExecute(viewID, funcname, args);
                            }
                            break;
                        case "D":
                            // The server closed the session. The state is reset and dropped back
                            // to Logined before the event, so OnDisconnected_FromServer handlers
                            // already see Logined.
                            Network.removePlayer(sourceGuid);
                            Network.resetNetwork();
                            Network.peerType = NetworkPeerType.Logined;
                            Network.OnDisconnected_FromServer(NetworkDisconnection.Disconnected);
                            break;
                        case "M":
                            Utility.ReceiveMessage(message);
                            break;
                    }
                }
                else
                {
                    String strnuu = Encoding.UTF8.GetString((byte[])message.param);
                }

            }
            else if (Network.peerType == NetworkPeerType.Logined)
            {
                if (message.type != null)
                {
                    string type = message.type;
                    string sourceGuid = message.source;

                    // "R" here is the server's accept reply. The server is added as a player only
                    // once, the allocated id range is stored, and the peer becomes a Client.
                    if (type.Equals("R"))
                    {
                        if (!Network.FindPlayer(sourceGuid))
                        {
                            Network.addPlayer(sourceGuid);
                        }
                        int fromid = message.fromid;
                        int toid = message.toid;
                        Network.CreateAllocateID(fromid, toid);
                        // peerType changes to Client before OnConnected_ToServer, so handlers can
                        // send as a client right away.
                        Network.peerType = NetworkPeerType.Client;
                        Network.OnConnected_ToServer();
                    }
                    else if (type == "M")
                    {
                        Utility.ReceiveMessage(message);
                    }
                    else if (type == "D")
                    {
                        Network.OnDisconnected_FromNoServer();
                    }
                }
                else
                {
                    String strnuu = Encoding.UTF8.GetString((byte[])message.param);
                }
            }
        }
        #endregion

        #region "===============================  Ping RPC Message  ==============================="
        public delegate void PingPackageDelegate(RPCMessage message);
        /// <summary>
        /// Hands the ping packet to Network.receivePackage through a delegate; calling it directly
        /// would do the same.
        /// </summary>
        public static void PingPackageInvoke(RPCMessage message)
        {
            PingPackageDelegate action = new PingPackageDelegate(Network.receivePackage);
            action(message);
        }

        #endregion

        #region "===============================  TransmitMessageToOtherUser RPC Message  ==============================="
        /// <summary>
        /// faillist names the recipients a transmit could not reach. When result is "OK", the list
        /// must not be null, because Count is read on it.
        /// </summary>
        public static void TransmitOtherUserInvoke(ResponseMessage message)
        {
            if (message.result != null && message.result.Equals("OK"))
            {
                if (Network.peerType == NetworkPeerType.Server)
                {
                    List<string> lostList = message.faillist;

                    // Ticks are 100-nanosecond units, so dividing by 10,000 gives milliseconds.
                    // This assumes message.ping holds the DateTime.UtcNow.Ticks value taken when
                    // the message was sent. For example, a difference of 2,500,000 ticks gives a
                    // ping of 250.
                    Network.ping = (System.DateTime.UtcNow.Ticks - message.ping) / 10000;
                    // Each failed recipient is removed only if still registered. A name listed
                    // twice, or already gone, therefore raises at most one disconnection.
                    for (int i = 0; i < lostList.Count; i++)
                    {
                        string useridString = lostList[i];
                        if (Network.FindPlayer(useridString))
                        {
                            Network.removePlayer(useridString);
                            NetworkPlayer player = new NetworkPlayer(useridString);
                            Network.OnPlayer_Disconnected(player);
                        }
                    }
                }
                else if (Network.peerType == NetworkPeerType.Client)
                {
                    List<string> lostList = message.faillist;

                    Network.ping = (System.DateTime.UtcNow.Ticks - message.ping) / 10000;
                    // A client checks only the first failed entry. If that entry is a known
                    // player, the connection counts as lost.
                    if (lostList.Count > 0)
                    {
                        string useridString = lostList[0];
                        if (Network.FindPlayer(useridString))
                        {
                            Network.removePlayer(useridString);
                            // The event is raised while peerType is still Client, and the state is
                            // only then set to Logined. This is the reverse of the "D" path in
                            // MessageInvoke.
                            Network.OnDisconnected_FromServer(NetworkDisconnection.LostConnection);
                            Network.peerType = NetworkPeerType.Logined;
                        }
                    }
                }
            }
            else
            {
                Console.WriteLine("send failed!");
            }
        }
        #endregion
        #endregion "===============================  RPC_MESSAGE_END  ==============================="

        #region "==============================  TIMER_INVOKE_BEGIN  ==============================" 
        /// <summary>
        /// Dispatches a server push by the event code in the first building record. Nothing happens
        /// unless result is "OK".
        /// </summary>
        public static void RecieveTimerTask(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                // Timer pushes reuse the first building record as an envelope: productivity holds
                // the event code, and the name, id, memo and model fields carry the payload. The
                // list must hold at least one entry, or the index throws.
                int magicint = response.buildingbase[0].productivity;
                if (magicint < 10)
                {
                    KGameManager.Get().m_networkService.ReceiveMessageInvoke(response);
                }
                else if (magicint == 11) //update world chat
                {
                    string username = response.buildingbase[0].buildingname;
                    string userguid = response.buildingbase[0].buildingid;
                    string chatmsg = response.buildingbase[0].buildingmemo;
                    KGameManager.Get().m_networkService.ReceiveWorldChat(username, chatmsg, userguid);
                }
                else if (magicint == 12) //request add friend
                {
                    string myguid = response.bakstr;
                    string username = response.buildingbase[0].buildingname;
                    string userguid = response.buildingbase[0].buildingid;
                    string userimg = response.buildingbase[0].buildingmemo;
                    string userobjname = response.buildingbase[0].modelname;
                    KGameManager.Get().m_networkService.OnlineRequestFriend(myguid, username, userimg, userobjname, userguid);
                }
                else if(magicint == 13)
                {
                    string myguid = response.bakstr;
                    string username = response.buildingbase[0].buildingname;
                    string userimg = response.buildingbase[0].buildingmemo;
                    string userobjname = response.buildingbase[0].modelname;
                }
                else if(magicint == 14) //agreed to make friends
                {
                    string myguid = response.bakstr;
                    string username = response.buildingbase[0].buildingname;
                    string userimg = response.buildingbase[0].buildingmemo;
                    string userobjname = response.buildingbase[0].modelname;
                    KGameManager.Get().m_networkService.OnlineAgreedToMakeFriends(myguid, username, userimg, userobjname);
                }
                else if (magicint == 15) //chat
                {
                    string userguid = response.buildingbase[0].buildingid;
                    string chatmsg = response.buildingbase[0].buildingmemo;
                    KGameManager.Get().m_networkService.ReceivePersonChat(userguid, chatmsg);
                }
                else if (magicint == 16) //user online
                {
                    string userguid = response.buildingbase[0].buildingid;
                    KGameManager.Get().m_networkService.ReceiveFriendOnline(userguid);
                }
                else if (magicint == 17) //user offline
                {
                    string userguid = response.buildingbase[0].buildingid;
                    KGameManager.Get().m_networkService.ReceiveFriendOffline(userguid);
                }
                else if (magicint == 18) //add friend
                {
                    string userguid = response.buildingbase[0].buildingid;
                    string roomname = response.buildingbase[0].buildingmemo;
                    KGameManager.Get().m_networkService.AddFriendRoom(userguid, roomname);
                }
                else if (magicint == 19) //remove friend
                {
                    string userguid = response.buildingbase[0].buildingid;
                    string roomname = response.buildingbase[0].buildingmemo;
                    KGameManager.Get().m_networkService.RemoveFriendRoom(userguid);
                }
                else if (magicint == 20)
                {
                    string userguid = response.buildingbase[0].buildingid;
                    string roomname = response.buildingbase[0].buildingmemo;
                    Debug.Log(userguid + ":   cancel room");
                    KGameManager.Get().m_networkService.RemoveFriendRoom(userguid);
                }
                else if (magicint == 21)
                {
                    string userguid = response.buildingbase[0].buildingid;
                    KGameManager.Get().m_networkService.ReceiveOnlineRemoveFriend(userguid);
                }
            }
        }
        #endregion "==============================  TIMER_INVOKE_END  =============================="


        #region "=============================== DB_OPERATION_BEGIN  ==============================="
        /// <summary>
        /// "NO" means the record was already modified once. It reports the same failure callback as
        /// any other non-OK result.
        /// </summary>
        public static void CreateUserInfoInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("modify succeed!");
                KGameManager.Get().m_networkService.CreateUserSucceed();
            }
            else if (response.result.Equals("NO"))
            {
                Debug.Log("It is modified only once!");
                KGameManager.Get().m_networkService.CreateUserFailed();
            }
            else
            {
                Debug.Log("modify failed!");
                KGameManager.Get().m_networkService.CreateUserFailed();
            }
        }


        public delegate void InvokeDelegate<T>(T data);
        public static event InvokeDelegate<UserInfo> registerInvoke;
        /// <summary>
        /// Teardown runs in order: the state is marked Disconnected, network state is reset and the
        /// transport closed, and only then is the event raised. Handlers therefore never see a
        /// half-open connection.
        /// </summary>
        public static void NetworkErrorInvoke(string info)
        {
            Network.peerType = NetworkPeerType.Disconnected;
            Network.resetNetwork();
            NetworkHelper.Close();
            Network.OnDisconnected_FromNetwork();
        }
        /// <summary>
        /// "OK" and "exits" both count as a successful login and set Logined before the callback.
        /// Unlike LoginbyUserInfoInvoke, this path does not store the guid in NetworkHelper.myguid
        /// or PlayerPrefs.
        /// </summary>
        public static void RegisterInvoke(DBResponseMessage response)
        {
            Debug.Log(response.result);
            if (response.result.Equals("OK"))
            {
                Network.peerType = NetworkPeerType.Logined;
                KGameManager.Get().m_networkService.OnLoginSucceed(response);
            }
            else if (response.result.Equals("exits"))
            {
                Network.peerType = NetworkPeerType.Logined;
                KGameManager.Get().m_networkService.OnLoginSucceed(response);
            }
            else if (response.result.Equals("VERSION"))//Version is new
            {
                KGameManager.Get().m_networkService.OnRequireNewVersion();
            }
            else if (response.result.Equals("FULL"))//Server is full
            {
                KGameManager.Get().m_networkService.OnServerBusy();
            }
            else
            {
                System.Console.WriteLine("recv failed: format error");
                KGameManager.Get().m_networkService.OnLoginFailed();
            }
        }
        public static void LoginbyUserInfoInvoke(DBResponseMessage response)
        {
            Debug.Log("Login invoked");
            if (response.result.Equals("OK"))
            {
                // peerType and myguid are set before OnLoginSucceed, so the callback can already
                // send as this user. The guid is also kept under "LastLoginGUID" in PlayerPrefs
                // across sessions.
                Network.peerType = NetworkPeerType.Logined;
                string guid = response.userinfo.userid;
                NetworkHelper.myguid = guid;
                PlayerPrefs.SetString("LastLoginGUID", guid);
                KGameManager.Get().m_networkService.OnLoginSucceed(response);
            }
            else if (response.result.Equals("VERSION"))//Version is new
            {
                KGameManager.Get().m_networkService.OnRequireNewVersion();
            }
            else if (response.result.Equals("FULL"))//Server is full
            {
                KGameManager.Get().m_networkService.OnServerBusy();
            }
            else
            {
                Debug.Log("login failed!" + response.result);
                KGameManager.Get().m_networkService.OnLoginFailed();
            }
        }
        /// <summary>
        /// Any result other than "OK" is logged as "failed" or "no login", and reported as a
        /// failure with whatever buildingbase was returned.
        /// </summary>
        public static void RequestBuildingBaseInvoke(DBResponseMessage response)
        {
            Debug.Log("RequestBuildingBaseInvoke========");
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.OnRequestBuildingBaseInvoke(response.buildingbase, true);
            }
            else
            {
                string state = response.result;
                if (state.Equals("failed"))
                {
                    System.Console.WriteLine("select failed");
                }
                else
                {
                    System.Console.WriteLine("no login");
                }
                KGameManager.Get().m_networkService.OnRequestBuildingBaseInvoke(response.buildingbase, false);
            }
        }
        /// <summary>
        /// setbuildinginfo is passed on success and failure alike, with the flag telling the two
        /// apart.
        /// </summary>
        public static void RequestPutBuildingInfoInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                int seconds = response.setbuildinginfo.seconds;
                KGameManager.Get().m_networkService.OnRequestPutBuildingInfoInvoke(response.setbuildinginfo, true);
            }
            else
            {
                Debug.Log(response.result);
                KGameManager.Get().m_networkService.OnRequestPutBuildingInfoInvoke(response.setbuildinginfo, false);
            }
        }
        public static void UpdateBuildingInfoInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("UpdateBuildingInfoInvoke succeed");
            }
            else
            {
                Debug.Log("UpdateBuildingInfoInvoke update error");
            }
        }
        /// <summary>
        /// Only "OK" and "selecterror" produce a callback; any other result leaves the caller
        /// without a reply.
        /// </summary>
        public static void RequestBuildingAllInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.OnRequestBuildingAllInvoke(response.allbuilding, true);
            }
            else if (response.result.Equals("selecterror"))
            {
                Debug.Log(string.Format("RequestBuildingAllInvoke update error"));
                KGameManager.Get().m_networkService.OnRequestBuildingAllInvoke(response.allbuilding, false);
            }
        }

        /// <summary>
        /// Only "OK", "selecterror" and "nologin" produce a callback; any other result is ignored.
        /// </summary>
        public static void FindBuildingInfobyNextLevelInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.OnFindBuildingInfobyNextLevelInvoke(response.gradetree, true);
            }
            else if (response.result.Equals("selecterror"))
            {
                Debug.Log("FindBuildingInfobyNextLevelInvoke select error");
                KGameManager.Get().m_networkService.OnFindBuildingInfobyNextLevelInvoke(response.gradetree, false);
            }
            else if (response.result.Equals("nologin"))
            {
                Debug.Log("nologin error");
                KGameManager.Get().m_networkService.OnFindBuildingInfobyNextLevelInvoke(response.gradetree, false);
            }
        }
        public static void UpdateNextLevelInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.UpdateNextLevelInvoke(true);
            }
            else
            {
                Debug.Log(response.result);
                KGameManager.Get().m_networkService.UpdateNextLevelInvoke(false);
            }
        }
        public static void RecieveUpdateTask(DBResponseMessage response)
        {
        }

        /// <summary>
        /// A null result is checked before Equals, as in the other ResponseMessage handlers.
        /// </summary>
        public static void SendMsgToAllUserInvoke(ResponseMessage message)
        {
            if (message.result != null && message.result.Equals("OK"))
            {
            }
        }

        public static void FindProductAmmoInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("ammo count:" + response.ammoinfo.Count);
                KGameManager.Get().m_networkService.FindProductAmmoInvoke(response.ammoinfo, true);
            }
            else
            {
                Debug.Log("ammo none");
                KGameManager.Get().m_networkService.FindProductAmmoInvoke(response.ammoinfo, false);
            }

        }

        public static void ProductAmmoInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("ammo productid:" + response.setbuildinginfo.productid);
                KGameManager.Get().m_networkService.ProductAmmoInvoke(true);
            }
            else
            {
                Debug.Log("ammo product failed");
                KGameManager.Get().m_networkService.ProductAmmoInvoke(false);
            }
        }

        public static void FindWeaponSkillInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("WeaponSkill count:" + response.skillinfo.Count);
                KGameManager.Get().m_networkService.FindWeaponSkillInvoke(response.skillinfo, true);
            }
            else
            {
                Debug.Log("WeaponSkill none");
                KGameManager.Get().m_networkService.FindWeaponSkillInvoke(response.skillinfo, false);
            }

        }

        public static void FindProductSkillInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("skill count:" + response.skillinfo.Count);
                KGameManager.Get().m_networkService.FindProductSkillInvoke(response.skillinfo, true);
            }
            else
            {
                Debug.Log("skill none");
                KGameManager.Get().m_networkService.FindProductSkillInvoke(response.skillinfo, false);
            }

        }

        public static void ProductSkillInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("skill productid:" + response.setbuildinginfo.productid);
                KGameManager.Get().m_networkService.ProductSkillInvoke(true);
            }
            else
            {
                Debug.Log("skill product failed:  " + response.result);
                KGameManager.Get().m_networkService.ProductSkillInvoke(false);
            }
        }

        public static void UserSkillInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("user skill productid:" + response.userhaveskill.Count);
            }
            else
            {
                Debug.Log("user skill product failed");
            }
        }

        /// <summary>
        /// The result carries the new equipped state: "CLOTHING" puts the component on,
        /// "NOCLOTHING" takes it off, and anything else reports a failure.
        /// </summary>
        public static void ClothingSkillInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("CLOTHING"))
            {
                KGameManager.Get().m_networkService.PutOnComponent();
            }
            else if (response.result.Equals("NOCLOTHING"))
            {
                KGameManager.Get().m_networkService.TakeOffComponent();
            }
            else
            {
                Debug.Log("user skill clothing failed: " + response.result);
                KGameManager.Get().m_networkService.OnPutOnOrTakeOffComponentFailed();
            }
        }

        public static void SelectUserAmmoListInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                int count = response.equipmentinfo.Count;
            }
            else
            {
                Debug.Log("find user Ammo List failed");
            }
        }

        public static void SelectUserAttackInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {

            }
            else
            {
                Debug.Log("find User Attack failed");
            }
        }

        /// <summary>
        /// "OK" means the update was saved without a rank change, and "OKUP" means it also raised
        /// the rank. Any other result produces no callback.
        /// </summary>
        public static void UpgradeUserForResultInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("update succeed but not upgrade!");
                KGameManager.Get().m_networkService.UpgradeRank(false);
            }
            else if (response.result.Equals("OKUP"))
            {
                Debug.Log("update succeed and upgrade!");
                KGameManager.Get().m_networkService.UpgradeRank(true);
            }
        }

        public static void ModifySystemForConfigInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("ModifySystemForConfigInvoke succeed!");
            }
            else
            {
                Debug.Log("ModifySystemForConfigInvoke failed!");
            }
        }


        /// <summary>
        /// The first flag is true for ore and false for power, and the second flag is success. A
        /// failure passes (false, false).
        /// </summary>
        public static void ProductOreOrPowerInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("P"))
            {
                Debug.Log("product power start!");
                KGameManager.Get().m_networkService.ProductOreOrPowerInvoke(false, true);
            }
            else if (response.result.Equals("O"))
            {
                Debug.Log("product ore start!");
                KGameManager.Get().m_networkService.ProductOreOrPowerInvoke(true, true);
            }
            else
            {
                Debug.Log("ProductOreOrPowerInvoke failed!");
                KGameManager.Get().m_networkService.ProductOreOrPowerInvoke(false, false);
            }
        }

        public static void ResetDatabaseInvoke(DBResponseMessage response)
        {
            Debug.Log("ResetDatabaseInvoke succeed!");
        }

        /// <summary>
        /// "not" is logged as too little money but reports the same failure as any other result.
        /// </summary>
        public static void BuySomethingByOreInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("BuySomethingByOreInvoke succeed!");
                KGameManager.Get().m_networkService.BuySomethingByOreInvoke(true);
            }
            else if (response.result.Equals("not"))
            {
                Debug.Log("money not enough!");
                KGameManager.Get().m_networkService.BuySomethingByOreInvoke(false);
            }
            else
            {
                Debug.Log("BuySomethingByOreInvoke failed!");
                KGameManager.Get().m_networkService.BuySomethingByOreInvoke(false);
            }
        }

        public static void BuyOreInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("BuyOreInvoke succeed!");
            }
            else
            {
                Debug.Log("BuyOreInvoke failed!");
            }
        }

        public static void BuyPowerByOreInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("BuyPowerByOreInvoke succeed!");
            }
            else
            {
                Debug.Log("BuyPowerByOreInvoke failed!");
            }
        }

        public static void BuyDoubleInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                Debug.Log("BuyDoubleInvoke succeed!");
                KGameManager.Get().m_networkService.AddExp2Invoke(true);
            }
            else
            {
                Debug.Log("BuyDoubleInvoke failed!");
                KGameManager.Get().m_networkService.AddExp2Invoke(false);
            }
        }

        public static void FindRankInfoInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.FindRankInfoInvoke(true, response);
                Debug.Log("FindRankInfoInvoke succeed!");
            }
            else
            {
                KGameManager.Get().m_networkService.FindRankInfoInvoke(false, response);
                Debug.Log("FindRankInfoInvoke failed,no record!");
            }
        }

        public static void ReadSystemMessageInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.ReadSystemMessageInvoke(response, true);
                Debug.Log("ReadSystemMessageInvoke succeed!");
            }
            else
            {
                KGameManager.Get().m_networkService.ReadSystemMessageInvoke(response, false);
                Debug.Log("ReadSystemMessageInvoke failed,no record!");
            }
        }

        public static void ModifyImageInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.ModifyImageInvoke(true);
            }
            else
            {
                KGameManager.Get().m_networkService.ModifyImageInvoke(false);
            }
        }

        public static void ModifyNewUserStatusInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {

            }
        }
        
        public static void UserLotteryInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.UserLotteryInvoke(response, true);
            }
            else
            {
                KGameManager.Get().m_networkService.UserLotteryInvoke(response, false);
            }
        }
        public static void AddOreOrCoinsInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.AddOreOrCoinsInvoke(true);
            }
            else
            {
                KGameManager.Get().m_networkService.AddOreOrCoinsInvoke(false);
            }
        }

        public static void AddAmmoInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.AddAmmoInvoke(true);
            }
            else
            {
                KGameManager.Get().m_networkService.AddAmmoInvoke(false);
            }
        }

        public static void SpeedUpInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.SpeedUpInvoke(true);
            }
            else
            {
                KGameManager.Get().m_networkService.SpeedUpInvoke(false);
            }
        }

        public static void BuyCoinsInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.BuyGoldInvoke(true);
            }
            else
            {
                KGameManager.Get().m_networkService.BuyGoldInvoke(false);
            }
        }

        public static void BuyOreByCoinsInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.BuyOreByCoinsInvoke(true);
            }
            else
            {
                KGameManager.Get().m_networkService.BuyOreByCoinsInvoke(false);
            }
        }

        /// <summary>
        /// "not", "exist" and any other non-OK result all report the same failure.
        /// </summary>
        public static void BuyUnitByCoinsInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.BuyUnitByCoinsInvoke(true);
            }
            else if (response.result.Equals("not"))
            {
                KGameManager.Get().m_networkService.BuyUnitByCoinsInvoke(false);
            }
            else if (response.result.Equals("exist"))
            {
                KGameManager.Get().m_networkService.BuyUnitByCoinsInvoke(false);
            }
            else
            {
                KGameManager.Get().m_networkService.BuyUnitByCoinsInvoke(false);
            }
        }

        public static void BuyUnlimitsOrRenameByCoinsInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.BuyUnlimitsOrRenameByCoinsInvoke(true);
            }
            else if (response.result.Equals("not"))
            {
                KGameManager.Get().m_networkService.BuyUnlimitsOrRenameByCoinsInvoke(false);
            }
            else
            {
                KGameManager.Get().m_networkService.BuyUnlimitsOrRenameByCoinsInvoke(false);
            }
        }
        
        public static void CheckSingleInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {

            }
            else if (response.result.Equals("not"))
            {

            }
        }
        
        /// <summary>
        /// baknum is cast to int for the callback. A non-OK result produces no callback.
        /// </summary>
        public static void GetSingleInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.GetSingleInvoke((int)response.baknum, true);
            }
            else
            {

            }
        }
        
        /// <summary>
        /// Only an "OK" result completes the gold purchase in the store; any other result produces
        /// no callback.
        /// </summary>
        public static void CheckReceiptInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_store.PurchaseGoldSuccessful();
            }
            else
            {

            }
        }

        public static void SendMsgToOnlineUsersInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.SendMsgToOnlineUsersInvoke(true);
            }
            else
            {
                KGameManager.Get().m_networkService.SendMsgToOnlineUsersInvoke(false);
            }
        }
        
        /// <summary>
        /// The raw result is reduced to one of three strings: "OK", "exist", or "error" for
        /// anything else.
        /// </summary>
        public static void RequestFriendInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.RequestFriendInvoke("OK");
            }
            else if (response.result.Equals("exist"))
            {
                KGameManager.Get().m_networkService.RequestFriendInvoke("exist");
            }
            else
            {
                KGameManager.Get().m_networkService.RequestFriendInvoke("error");
            }
        }
        
        public static void FindUserInfoInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                if (response.friendlist.Count > 0)
                {
                    string userguid = response.friendlist[0].friendid;
                    string username = response.friendlist[0].friendname;
                    string usertreename = response.friendlist[0].treename;
                    string userimg = response.friendlist[0].friendimg;
                    int state = response.friendlist[0].msgtype;
                }
            }
            else
            {

            }
        }
        
        public static void FindRequestFriendInvoke(DBResponseMessage response)
        {
            KGameManager.Get().m_networkService.FindRequestFriendInvoke(response);
        }
        /// <summary>
        /// "exist" is reported as success, the same as "OK".
        /// </summary>
        public static void DealRequestFriendInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.DealRequestFriendInvoke(true);
            }
            else if (response.result.Equals("exist"))
            {
                KGameManager.Get().m_networkService.DealRequestFriendInvoke(true);
            }
            else
            {
                KGameManager.Get().m_networkService.DealRequestFriendInvoke(false);
            }
        }
        
        /// <summary>
        /// The first flag is success and the second is whether the result was "online". So "online"
        /// gives (true, true), "OK" gives (true, false), and everything else gives (false, false).
        /// </summary>
        public static void SendMessageToUserInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("online"))
            {
                KGameManager.Get().m_networkService.SendMessageToUserInvoke(true,true);
            }
            else if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.SendMessageToUserInvoke(true, false);
            }
            else if (response.result.Equals("not"))
            {
                KGameManager.Get().m_networkService.SendMessageToUserInvoke(false, false);
            }
            else
            {
                KGameManager.Get().m_networkService.SendMessageToUserInvoke(false, false);
            }
        }
        public static void FindUnreadMessageInvoke(DBResponseMessage response)
        {
            KGameManager.Get().m_networkService.FindUnreadMessageInvoke(response);
        }
        /// <summary>
        /// A failure passes null instead of a list, so the callback must handle a null list.
        /// </summary>
        public static void SubscribeMasterInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.SubscribeMasterInvoke(true, response.friendlist);
            }
            else
            {
                KGameManager.Get().m_networkService.SubscribeMasterInvoke(false, null);
            }
        }
        public static void UnSubscribeMasterInvoke(DBResponseMessage response)
        {
            Debug.Log("UnSubscribeMasterInvoke");
        }
        /// <summary>
        /// "not" is reported as success, the same as "OK".
        /// </summary>
        public static void RemoveFriendsInvoke(DBResponseMessage response)
        {
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.RemoveFriendsInvoke(true);
            }
            else if (response.result.Equals("not"))
            {
                KGameManager.Get().m_networkService.RemoveFriendsInvoke(true);
            }
            else
            {
                KGameManager.Get().m_networkService.RemoveFriendsInvoke(false);
            }
        }

        /// <summary>
        /// "not", "exist" and any other non-OK result all report the same failure.
        /// </summary>
        public static void BuySlotInvoke(DBResponseMessage response)
        {
            Debug.Log("BuySlotInvoke: " + response.result);
            if (response.result.Equals("OK"))
            {
                KGameManager.Get().m_networkService.BuySlotInvoke(true);
            }
            else if (response.result.Equals("not"))
            {
                KGameManager.Get().m_networkService.BuySlotInvoke(false);
            }
            else if (response.result.Equals("exist"))
            {
                KGameManager.Get().m_networkService.BuySlotInvoke(false);
            }
            else
            {
                KGameManager.Get().m_networkService.BuySlotInvoke(false);
            }
        }

        #endregion " ============================== DB_OPERATION_END  ======================"

        #region "=============================== MASTER INVOKE_BEGIN  ==============================="
        /// <summary>
        /// peerType becomes Server before OnRegisted_MasterServer and the service callback, so
        /// handlers see the host role already set.
        /// </summary>
        public static void RegisterHostInvoke(ResponseMessage message)
        {
            if (message.result != null && message.result.Equals("OK"))
            {
                Network.peerType = NetworkPeerType.Server;
                Network.OnRegisted_MasterServer();
                KGameManager.Get().m_networkService.RegisterHostInvoke(true);
                Debug.Log("register server succeed!");
            }
            else
            {
                KGameManager.Get().m_networkService.RegisterHostInvoke(false);
                System.Console.WriteLine("register server failed!");
            }
        }
        /// <summary>
        /// The host list is cleared first so each reply replaces it rather than appending. If
        /// roomlist is null, the list stays empty and OnRequestHostList_ToServer is not raised.
        /// </summary>
        public static void RequestHostListInvoke(ResponseMessage message)
        {
            if (message.result != null && message.result.Equals("OK"))
            {
                // Clearing happens only on an "OK" reply; a failed request leaves the previous
                // host list untouched.
                MasterServer.ClearHostList();
                RoomList roomList = message.roomlist;
                if (roomList != null)
                {
                    // Every room is copied into a HostData and added in reply order.
                    for (int i = 0; i < roomList.rooms.Count; i++)
                    {
                        HostData data = new HostData();
                        data.guid = roomList.rooms[i].guid;
                        data.gameName = roomList.rooms[i].roomname;
                        data.playerLimit = roomList.rooms[i].limitnum;
                        data.connectedPlayers = roomList.rooms[i].connected;
                        data.waiting = roomList.rooms[i].waiting;
                        MasterServer.addHost(data);
                    }
                    Network.OnRequestHostList_ToServer();
                }
            }
            else
            {
                System.Console.WriteLine("register server failed!");
            }
        }
        /// <summary>
        /// "OK" connects to the first room returned. "Auto" turns this peer into a server instead.
        /// Any other or null result clears RequestHostServer.
        /// </summary>
        public static void RequestOneServerInvoke(ResponseMessage message)
        {
            if (message.result != null && message.result.Equals("OK"))
            {
                RoomList roomList = message.roomlist;
                if (roomList != null)
                {
                    if (roomList.rooms.Count > 0)
                    {
                        // The chosen host is stored before Network.Connect so it is available
                        // while the connection comes up.
                        RequestHostServer = new HostData();
                        RequestHostServer.guid = roomList.rooms[0].guid;
                        RequestHostServer.gameName = roomList.rooms[0].roomname;
                        RequestHostServer.playerLimit = roomList.rooms[0].limitnum;
                        RequestHostServer.connectedPlayers = roomList.rooms[0].connected;
                        RequestHostServer.waiting = roomList.rooms[0].waiting;
                        Network.Connect(RequestHostServer.guid);
                    }
                    else
                    {
                        Debug.LogError("RequestOneServerInvoke count = 0!");
                    }
                }
                else
                {
                    Debug.LogError("RequestOneServerInvoke is null!");
                }
            }
            else if (message.result != null && message.result.Equals("Auto"))
            {
                // peerType is set to Server before AutoInitializeServer and the registered event,
                // matching RegisterHostInvoke.
                Network.peerType = NetworkPeerType.Server;
                Network.AutoInitializeServer();
                Network.OnRegisted_MasterServer();
                Debug.Log("register server succeed!");
            }
            else
            {
                RequestHostServer = null;
                System.Console.WriteLine("register server failed!");
            }
        }

        /// <summary>
        /// A non-OK or null result is ignored. On "OK", the peer returns to Logined before
        /// OnDisconnected_FromServer is raised.
        /// </summary>
        public static void UnregisterHostInvoke(ResponseMessage message)
        {
            if (message.result != null && message.result.Equals("OK"))
            {
                Debug.Log("unregister server succeed!" + Network.peerType);
                Network.peerType = NetworkPeerType.Logined;
                Network.OnDisconnected_FromServer(NetworkDisconnection.Disconnected);
            }
        }
        /// <summary>
        /// The service gets true only for "OK"; a null or any other result reports false.
        /// </summary>
        public static void UpdateHostInfoInvoke(ResponseMessage message)
        {
            if (message.result != null && message.result.Equals("OK"))
            {
                Debug.Log("Update Host succeed!");
                KGameManager.Get().m_networkService.OnUpdateHostInfoInvoke(true);
            }
            else
            {
                KGameManager.Get().m_networkService.OnUpdateHostInfoInvoke(false);
            }
        }
        #endregion "=============================== MASTER INVOKE_END  ==============================="
    }
}
