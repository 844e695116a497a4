namespace GameClient
{
     /// <summary>
     /// Shared settings for one kind of building. UserBuildInfo holds a single placed building.
     /// </summary>
     class BuildingBaseInfo
    {
        //全局建筑配置属性
        public string buildingid;           //建筑编号
        public string buildingname;         //建筑名称
        public string buildingmemo;      //建筑描述
        public int buildingtype;    //编制内还是编制外
        public string modelname;           //建筑对应的模型读取路径

        public int initlevel;               //建筑初始等级
        public int mineral;         //默认建筑费用
        public int power;     //增加电力
        public int costtime;
        public int treeid;  //升级科技树
        public int poweradd; //升级费用加成
    }   

    /// <summary>
    /// One building the player has placed. buildingId tells apart copies in the cache queue, while
    /// kid gives the building's kind.
    /// </summary>
    public class UserBuildInfo
    {
        //初始化配置属性
        public string buildingId;               //此建筑在缓存队列中的唯一编号
        public string buildingName;             //建筑名称
        public string buildingDesc;            //建筑描述
        public string modelName;               //建筑对应的模型名称
        public int buildingType;        //编制内还是编制外
        public int kid;                 //建筑类型编号
        public int treeid;        //升级科技树编号
        public int mapX;                  //放置位置X
        public int mapZ;                  //放置位置Z
        public int health;
        public int protect;                 //护盾值
        public int level;                   //当前等级 
        /// <summary>
        /// Kept beside level so that the configured starting level is still known after upgrades.
        /// </summary>
        public int initlevel; //配置的初始等级
        public bool hasWeapon;        //是否装配防御武器
        public int weaponnum;       //此防御武器ID (武器类型ID)
        public string weaponname;            //防御武器名称
        public string weaponmemo;         //防御武器描述
        public string weaponmodel;       //对应模型名称
        public int hitrate;          //默认防御武器命中率
        public int critcoefficient;         //默认防御武器暴击率
        public int speed;                   //默认防御武器攻击速度 
        public int armorall;                //默认防御武器伤害值
        public int discount;                //默认防御武器减免值
        public int weaponHealth;            //防御武器的血量
        public int experience;              //防御武器的经验值
        public int killvalue;               //防御武器的杀伤力
        public int seconds;                 //倒计时
        public string status;               //建筑状态
    }

    /// <summary>
    /// One entry of the upgrade tree, giving the cost and time to reach the given level. It links
    /// to the entry above it through parentid.
    /// </summary>
    public class BuildingInfobyNextLevel
    {

        //每次升级的信息
        public string buildingid;   //升级建筑编码
        public int treeid;        //升级科技树编号
        public int levels;    //升级等级
        public int parentid;  //上级科技树编号
        public string treename;   //科技树名称
        public int efficiency;      //升级效率加成
        //升级费用
        public int mineral; //升级费用
        public int power;     //电力
        public int poweradd;     //升级电力
        public int oreadd;     //升级矿
        public int costtime;  //升级所需时间
    }
}
