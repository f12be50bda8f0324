/*
 * Process-wide settings and helpers: fixed limits, bonus multipliers, a shared Random and
 * RegPacket. The fields are static and not readonly, so any code can change them at runtime.
 */
namespace Common
{
    using System;
    using System.Reflection;

    public static class GlobalDefine
    {
        public static int Version = 4147;

        public static int InlayMaxNum = 5;//卡槽最大数量

        public static int MoneyMaxKind = 12;//货币种类数量
        public static int UnLineSportsMaxNum = 500;//离线勇士数量
        public static int GuildMaxNum = 50;//公会最大人数

        public static int BattleTestingBeginID = 100000;//战斗测试表的ID值开始部分

        public static int PhaseUpMaxNum = 10;//等级可提升阶梯数量

        public static int MachineDataMaxNum = 50;//机械卡类别数量
        public static int StoveMaxLevel = 10;//机械丹炉最大等级

        public static int MonthCardItemDefID = 8510;//月卡DefID

        public static int EatPeachAddVIT = 50;//吃一颗蟠桃加50活力
        public static int PlanLevelCostMoney2 = 300;//计划升级一次花费300钻石

        /// <summary>
        /// Defaults of 1.0 mean no bonus; PK_Activity_GetExpMoneyVIT_AddNum_CMD carries the same
        /// three fields.
        /// </summary>
        public static float Exp_Add = 1.0f;//经验加成
        public static float Money_Add = 1.0f;//金钱加成
        public static float VIT_Add = 1.0f;//活力加成

        /// <summary> 随机数产生发生器 </summary>
        public static Random rand = new Random((int)System.DateTime.Now.Ticks);

        /// <summary> 道具最大堆叠数 </summary>
        public static int ItemMaxStack = 999;
        /// <summary> 强化最大等级 </summary>
        public static int LeveUpMaxNum = 500;

        /// <summary> 注册打包必要的()
        /// </summary>
        public static void RegPacket()
        {
            // Hands this assembly, namespace, the id range 2 to 163 and the PacketType enum to
            // PackTool.RegAllPack.
            string cSharp_NameSpace = "Common";
            Assembly cSharp_Assembly = Assembly.GetExecutingAssembly();
            int fromID = 2;
            int toID = 163;
            Type enum_UserPacketType = typeof(PacketType);
            PackTool.RegAllPack(cSharp_NameSpace, cSharp_Assembly, fromID, toID, enum_UserPacketType);

        }
    }
}
