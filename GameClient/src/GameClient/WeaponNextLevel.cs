using System;

namespace GameClient
{
    /// <summary>
    /// 后台武器等级表类
    /// </summary>
    internal class WeaponNextLevel
    {
        //武器型号
        public String weaponname;
        //武器备注
        public String weaponmemo;
        //列表里的显示图片
        public String weaponmodel;
        //命中率
        public int hitrate;
        //闪避率
        public int dodgerate;
        //暴击率
        public int critcoefficient;
        //攻击速度
        public int speed;
        //武器总和
        public int armorall;
        //单次折扣
        public int discount;
        //血量
        public int health;
        //经验
        public int experience;
        //击杀值
        public int killvalue;
        /// <summary>
        /// 构造方法
        /// </summary>
        public WeaponNextLevel()
        {

        }
    }
}
