using System;

namespace GameClient
{
    /// <summary>
    /// 在线玩家列表类
    /// </summary>
    public class UserInfo
    {
        //登录人账号
        public String username;
        //登录人密码
        public String password;
        //是否在线
        public String isonline;
        //体力
        public int energy;
        //价格浮动值
        public int energyvalue;
        //矿价
        public int oreprice;
        //电力
        public int power;
        //是否停服
        public String isstop;
        /// <summary>
        /// 构造方法
        /// </summary>
        public UserInfo()
        {

        }
    }
}
