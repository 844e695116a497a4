namespace GameClient
{
    /// <summary>
    /// Message codes shared by client and server, so both sides must keep the same numbers. Adding
    /// a new code at the end is fine; renumbering or reusing a value breaks older peers.
    /// </summary>
    public enum NetMessage : int
    {
        Message = 0,
        Error = 1,
        Register = 2,
        RequestBuildingBase = 3,
        RequestPutBuildingInfo = 4,
        UpdateBuildingInfo = 5,
        RequestBuildingAll = 6,
        FindBuildingInfobyNextLevel = 7,
        UpdateNextLevel = 8,
        TimerTask = 9,
        //跨服转发其它玩家信息
        TransmitOtherUser = 10,
        CreateUserInfo = 11,
        LoginbyUserInfo = 12,
        RegisterHost = 13,
        RequestHostList = 14,
        RequestOneServer = 15,
        UnregisterHost = 16,
        UpdateHostInfo = 17,
        FindProductAmmo = 18,
        SelectUserAmmoList = 19,
        SelectUserAttack = 20,
        UpgradeUserForResult = 21,
        ModifySystemForConfig = 22,
        ProductOreOrPower =23,
        ProductAmmo = 24,
        FindProductSkill = 25,
        ProductSkill = 26,
        UserSkill = 27,
        FindWeaponSkill = 28,
        ClothingSkill = 29,
        ResetDatabase = 30,
        //断线重连用的ping包
        PingPackage = 31,
        BuySomethingByOre = 32,
        BuyOre = 33,
        BuyPowerByOre = 34,
        FindRankInfo = 35,
        ReadSystemMessage = 36,
        BuyDouble = 37,
        ModifyImage = 38,
        ModifyNewUserStatus = 39,
        UserLottery = 40,
        SendMsgToAllUser = 41,
        AddOreOrCoins = 42,
        AddAmmo = 43,
        SpeedUp = 44,
        BuyCoins = 45,
        BuyOreByCoins = 46,
        BuyUnitByCoins = 47,
        BuyUnlimitsOrRenameByCoins = 48,
        CheckSingle = 49,
        GetSingle = 50,
        CheckReceipt = 51,
        SendMsgToOnlineUsers = 52,
        RequestFriend = 53,
        FindRequestFriend = 54,
        DealRequestFriend = 55,
        FindUserInfo = 56,
        SendMessageToUser = 57,
        FindUnreadMessage = 58,
        SubscribeMaster = 59,
        UnSubscribeMaster = 60,
        RemoveFriends = 61,
        BuySlot = 62,
    }
    /// <summary>
    /// The numeric order is relied on only through these names; keep the values stable if they are
    /// ever stored or sent.
    /// </summary>
    public enum NetworkPeerType : int
    {
        Disconnected,
        Connecting,
        Logined,
        Server,
        Client
    }
    public enum NetworkDisconnection : int
    {
        LostConnection,
        Disconnected,
    }
}
