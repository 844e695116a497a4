using ElnoRa;

using UnityEngine;

namespace GameClient
{
	/// <summary>
	/// Turns each server response into a MessageObject and queues it with MessageMgr, so the game
	/// loop handles it later instead of the network callback touching game state directly.
	/// </summary>
	class NetworkInvoker
	{
        public NetworkInvoker()
        {

        }
        
        /// <summary>
        /// Errors go through the same queue as normal responses, so the game loop sees them in
        /// arrival order relative to other messages.
        /// </summary>
        public static void NetworkErrorInvoke(string info)
        {
            // A new MessageObject is built per call, so queued messages never share state with
            // each other.
            MessageObject mo = new MessageObject();
            mo.netmsg = NetMessage.Error;
            mo.msg = info;
            MessageMgr.getInstace().PutMessage(mo);
        }

		/// <summary>
		/// Database-backed responses are stored in dbresponsemessage; the handler must read that
		/// field, not responsemessage or message.
		/// </summary>
		public static void RegisterInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.Register;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void RequestBuildingBaseInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.RequestBuildingBase;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void RequestPutBuildingInfoInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.RequestPutBuildingInfo;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void UpdateBuildingInfoInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.UpdateBuildingInfo;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void RequestBuildingAllInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.RequestBuildingAll;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void FindBuildingInfobyNextLevelInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.FindBuildingInfobyNextLevel;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void UpdateNextLevelInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.UpdateNextLevel;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		/// <summary>
		/// Responses relayed between users use responsemessage rather than dbresponsemessage, so
		/// the consumer has to pick the field by netmsg.
		/// </summary>
		public static void TransmitOtherUserInvoke(ElnoRa.ResponseMessage message)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.TransmitOtherUser;
			mo.responsemessage = message;
			MessageMgr.getInstace().PutMessage(mo);
		}		

		public static void SendMsgToAllUserInvoke(ElnoRa.ResponseMessage message)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.SendMsgToAllUser;
			mo.responsemessage = message;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		/// <summary>
		/// Remote calls carry an RPCMessage in the message field; ping packages use the same field.
		/// </summary>
		public static void MessageInvoke(ElnoRa.RPCMessage message)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.Message;
			mo.message = message;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		/// <summary>
		/// Timer tasks are tagged NetMessage.TimerTask, even though this method lacks the Invoke
		/// suffix used elsewhere.
		/// </summary>
		public static void RecieveTimerTask(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.TimerTask;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void FindWeaponSkillInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.FindWeaponSkill;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void ClothingSkillInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.ClothingSkill;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void FindProductSkillInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.FindProductSkill;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void FindProductAmmoInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.FindProductAmmo;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void ProductAmmoInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.ProductAmmo;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void ProductSkillInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.ProductSkill;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void UserSkillInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.UserSkill;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void CreateUserInfoInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.CreateUserInfo;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void SelectUserAmmoListInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.SelectUserAmmoList;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void SelectUserAttackInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.SelectUserAttack;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void UpgradeUserForResultInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.UpgradeUserForResult;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void ModifySystemForConfigInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.ModifySystemForConfig;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void LoginbyUserInfoInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.LoginbyUserInfo;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		/// <summary>
		/// Host registration and listing replies use responsemessage, like the user-to-user relays.
		/// </summary>
		public static void RegisterHostInvoke(ElnoRa.ResponseMessage message)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.RegisterHost;
			mo.responsemessage = message;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void RequestHostListInvoke(ElnoRa.ResponseMessage message)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.RequestHostList;
			mo.responsemessage = message;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void RequestOneServerInvoke(ElnoRa.ResponseMessage message)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.RequestOneServer;
			mo.responsemessage = message;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void UnregisterHostInvoke(ElnoRa.ResponseMessage message)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.UnregisterHost;
			mo.responsemessage = message;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void UpdateHostInfoInvoke(ElnoRa.ResponseMessage message)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.UpdateHostInfo;
			mo.responsemessage = message;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		/// <summary>
		/// Ping packages are queued like any other message, so they are handled only when the game
		/// loop drains the queue.
		/// </summary>
		public static void PingPackageInvoke(ElnoRa.RPCMessage message)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.PingPackage;
			mo.message = message;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
    	/// <summary>
    	/// Every remaining handler follows the same pattern: set the NetMessage tag, attach the
    	/// response, and enqueue. A new handler needs a matching NetMessage value for the consumer
    	/// to dispatch on.
    	/// </summary>
    	public static void ProductOreOrPowerInvoke(ElnoRa.DBResponseMessage response)
    	{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.ProductOreOrPower;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void ResetDatabaseInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.ResetDatabase;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void BuySomethingByOreInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.BuySomethingByOre;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void BuyDoubleInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.BuyDouble;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void BuyOreInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.BuyOre;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void BuyPowerByOreInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.BuyPowerByOre;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void FindRankInfoInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.FindRankInfo;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void ReadSystemMessageInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.ReadSystemMessage;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void ModifyImageInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.ModifyImage;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void ModifyNewUserStatusInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.ModifyNewUserStatus;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void UserLotteryInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.UserLottery;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void AddOreOrCoinsInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.AddOreOrCoins;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void AddAmmoInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.AddAmmo;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void SpeedUpInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.SpeedUp;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void BuyCoinsInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.BuyCoins;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void BuyOreByCoinsInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.BuyOreByCoins;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void BuyUnitByCoinsInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.BuyUnitByCoins;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void BuyUnlimitsOrRenameByCoinsInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.BuyUnlimitsOrRenameByCoins;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void CheckSingleInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.CheckSingle;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void GetSingleInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.GetSingle;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		/// <summary>
		/// Receipt checks pass through the same queue, so purchase results are seen on the game
		/// loop, not on the network thread.
		/// </summary>
		public static void CheckReceiptInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.CheckReceipt;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void SendMsgToOnlineUsersInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.SendMsgToOnlineUsers;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
		
		public static void RequestFriendInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.RequestFriend;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void FindRequestFriendInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.FindRequestFriend;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void DealRequestFriendInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.DealRequestFriend;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void FindUserInfoInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.FindUserInfo;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void SendMessageToUserInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.SendMessageToUser;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void FindUnreadMessageInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.FindUnreadMessage;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void SubscribeMasterInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.SubscribeMaster;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void RemoveFriendsInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.RemoveFriends;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void UnSubscribeMasterInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.UnSubscribeMaster;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}

		public static void BuySlotInvoke(ElnoRa.DBResponseMessage response)
		{
			MessageObject mo = new MessageObject();
			mo.netmsg = NetMessage.BuySlot;
			mo.dbresponsemessage = response;
			MessageMgr.getInstace().PutMessage(mo);
		}
    }
}
