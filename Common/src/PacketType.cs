namespace Common
{
    // 数据ID类型
    public enum PacketType
    {
        Test = 0,                           // 测试链接

        #region 网络逻辑服

        /// <summary>
        /// After each explicit value, members count up by one. Adding, removing or reordering a
        /// member renumbers everything after it until the next explicit value, so client and server
        /// must share the same build of this enum.
        /// </summary>
        LogicServerBegin_1 = 1,

        HeartBeat = 2,      // 心跳包
        Meta = 3,           // meta包,被分割之后
        Kick = 4,           // 强制断开连接

        /// <summary>
        /// Reg_1_SYN is 5, so Reg_1_ACK is 6, Reg_2_SYN 7 and Reg_2_ACK 8. Login_SYN's explicit 9
        /// continues that run without a gap.
        /// </summary>
        Reg_1_SYN = 5,      // 注册第一步
        Reg_1_ACK,          // 注册第一步
        Reg_2_SYN,          // 注册第二步
        Reg_2_ACK,          // 注册第二步

        Login_SYN = 9,      // 登陆
        Login_ACK,          // 登陆
        /// <summary>
        /// With Login_SYN at 9, ReLogin_SYN is 11 and ReLogin_ACK is 12.
        /// </summary>
        ReLogin_SYN,        // 登陆,有成功标致
        ReLogin_ACK,        // 登陆

        /// <summary>
        /// From here on nothing is explicit, so every later number in this block depends on the
        /// count of members above it.
        /// </summary>
        LoadItem_CMD,       // 加载装备
        LoadMachine_CMD,    // 加载机器
        EndLoadPlayerData_CMD,  // 通知发送玩家的数据加载完成

        ItemUse_SYN,        // 使用装备.
        ItemSell_CMD,       // 出售装备
        ItemLose_CMD,       // 丢弃装备
        ItemEquip_CMD,      // 装备
        ItemEquipSwap_CMD,  // 更换装备
        ItemAnalyze_CMD,    // 分解道具
        ItemSmeltUp_CMD,    // 锻造
        ItemSmeltUpFinish_CMD, // 锻造完成
        ItemGive_CMD,          // 赠送道具
        MoneyChange_CMD,    // 玩家金钱分发

        GivePlayer_CMD,    // 赠送道具,档位/静态物品 1,由服务器随机生成.2,玩家自身拥有的静态物品.更新数据
        // 成就
        UpdateAchievement_CMD,  // 更新成就信息
        SelectAchievement_SYN,  // 查询单个成就信息
        SelectAchievement_ACK,  // 查询单个成就信息
        GetAchievementRewards_CMD, // 领取成就奖励
        // 金币神汤
        CanEatPeach_CMD, // 能否使用金币神汤
        EatPeach_CMD, // 使用金币神汤
        // 秘密商店
        GetSecretShop_SYN, // 秘密商店获取商品信息
        GetSecretShop_ACK, // 秘密商店获取商品信息
        // 副本
        PlanLevelBuy_CMD, // 副本购买 
        // 摇钱树
        PlayTree_CMD, // 玩法树 任务
        // 吃肉签剩余次数
        Activity_GetCard_CMD,

        // 翻牌子最高记录的排行榜
        CardTime_RankingList_CMD,

        // 金币, 体力, 经验活动
        Activity_GetExpMoneyVIT_AddNum_CMD,

        // 好友系统
        AddFriend_SYN,
        DelFriend_SYN,
        SelectFriend_SYN,
        SelectFriend_ACK,
        SerchFriend_SYN,
        SerchFriend_ACK,
        SelectFriendCenter_SYN,
        SelectFriendCenter_ACK,

        // 邮件系统
        MailSend_SYN,
        MailSend_ACK,
        ReadMail_CMD,
        GetMail_CMD,
        DelMail_CMD,
        SelectMail_SYN,
        SelectMail_ACK,

        #region 道具 装备 合成
        /// <summary>
        /// Region markers do not affect numbering; values keep counting straight through.
        /// </summary>
        Buy_SYN, // 道具购买作为原材料
        Buy_ACK,
        ItemCompose_SYN, // 道具合成
        ItemCompose_ACK,
        #endregion
        #region 装备强化
        ItemLevelUp_CMD, // 装备强化
        ItemPhaseUp_CMD, // 装备突破
        #endregion
        #region 装备宝石
        ItemInlay_SYN, // 装备镶嵌物品
        ItemInlay_ACK,
        #endregion
        #region 秘典和致命一击
        UnderstandBreachUp_CMD, // 秘典
        BreachUp_CMD, // 致命一击
        #endregion
        #region PVE战场
        // PVE系统
        PVE_BattleEnter_SYN,   // 进入战场
        PVE_BattleEnter_ACK,   // 进入战场
        BattleFinish_SYN,  // 战场完成
        BattleFinish_ACK,  // 战场完成
        BattleFinish_Quick_SYN,  // 快捷战斗
        BattleFinish_Quick_ACK,  // 快捷战斗
        #endregion
        #region PVP竞技场
        PVP_UnLine_SYN, // 查询当前玩家所有的机器人
        PVP_UnLine_ACK,
        BattleTesting_GetReward_CMD, // PVP战斗通用方法，考验第一个受益
        SelectUnLineSports_SYN, // 查询战斗四个列表的排名
        SelectUnLineSports_ACK,
        PVP_UnLineSports_BattleBegin_SYN, // 体育馆战斗开始
        PVP_UnLineSports_BattleBegin_ACK,
        PVP_UnLineSports_BattleFinish_SYN, // 体育馆战斗完成
        PVP_UnLineSports_BattleFinish_ACK,
        #endregion

        NewPlayerTeach_CMD, // 新手引导完成

        BattleSnatchSelect_SYN, // 夺宝选择其他玩家
        BattleSnatchSelect_ACK,
        BattleSnatchFinish_SYN, // 夺宝战斗完成
        BattleSnatchFinish_ACK,

        #region 组队系统
        BattleEnter_SYN,           // 进入战场(组队)
        BattleEnter_ACK,           // 进入战场(组队)
        BattleLeave_CMD,           // 离开战场(组队)
        BattleReady_CMD,           // 准备战斗(组队)
        // 队伍信息
        CreateTeam_SYN,     // 创建队伍
        CreateTeam_ACK,     // 创建队伍
        EditTeam_CMD,       // 编辑队伍 // 改变队伍，添加去掉人口
        ChangeSelectTeam_SYN,     // 改变队伍 队长id // 改变当前人员队伍
        ChangeSelectTeam_ACK,     // 改变队伍 队长id // 改变当前人员队伍
        DismissTeam_SYN,       // 解散队伍
        DismissTeam_ACK,       // 解散队伍
        #endregion

        // 账号管理
        GM_SYN,             // GM
        GM_ACK,             // GM
        AddPoint_CMD,       // 加点
        ChangeName_SYN,     // 改名字
        ChangeName_ACK,     // 改名字
        AddVIT_CMD,         // 体力
        UseExpItem_CMD,     // 使用经验道具

        // 体力签
        CardGet_SYN,        // 获取
        CardGet_ACK,        // 获取

        // 公会
        GuildCreate_SYN,    // 创建公会
        GuildCreate_ACK,    // 创建公会
        GuildSelect_SYN,    // 查询自己的公会信息
        GuildSelect_ACK,    // 查询自己的公会信息
        GuildJoinMember_CMD,    // 加入公会
        GuildInviteMember_CMD,  // 邀请加入公会 // 被邀请的对象，收到的数据
        GuildKickMember_CMD,    // 踢人
        GuildDismiss_CMD,       // 解散公会
        GuildChangeNotice_CMD,  // 修改公会公告
        GuildChangeDec_CMD,     // 修改公会描述
        GuildChangeLimitPower_CMD,  // 修改公会加入战力限制
        GuildChangeMemberType_CMD,  // 改变他人职位
        GuildAddExp_CMD,    // 公会加经验
        GuildSerch_CMD,        // 公会搜索
        GuildExit_CMD,       // 公会退出


        SignWrite_CMD,        // 玩家签名修改
        RankingSelect_CMD,    // 排行榜查询

        #region 聊天系统

        Chat,        // 聊天消息
        Exit_CMD,       // 退出
        Exit_Logic_CMD,       // 退出

        UDP_Test_CMD,      // 测试

        #region 挖矿
        Ore_UpdateDate_CMD, // 刷新数据
        Ore_GetAll_SYN, // 获取初始数据
        Ore_SelectOther_SYN, // 查询他人信息
        Ore_SelectOther_ACK, // 查询他人信息
        Ore_SelectClear_CMD, // 刷新列表
        Ore_SnatchCheck_CMD,  // 能否战斗
        Ore_SnatchFinish_SYN, // 战斗完成
        Ore_SnatchFinish_ACK,
        Ore_StoveLevelUp_SYN, // 矿炉升级
        Ore_OpenProtected_CMD, // 打开保护状态
        #endregion

        ErrorCMD,         // 错误信息

        JsonPack,         // 服务器间的 数据交互包

        ChatList,

        UpdateMonthCardTime_CMD,

        #endregion
        #region Logic FPS
        /// <summary>
        /// This FPS group shares the first block's numbering, so it also counts toward the 1000
        /// limit.
        /// </summary>
        FPS_Damage_BRD,         // 使用技能
        FPS_Move_BRD,           // 移动

        // Login Building Map
        FPS_EnterMap_CMD,       // 进入地图

        FPS_BattleEnter_SYN,    // 创建并进入战场
        FPS_BattleEnter_ACK,    // 创建并进入战场
        FPS_BattleFinish_SYN,   // 结束
        FPS_BattleFinish_ACK,   // 结束
        FPS_BattleGetList_SYN,  // 获取
        FPS_BattleGetList_ACK,  // 获取
        FPS_BattleCreate_SYN,   // 创建
        FPS_BattleCreate_ACK,   // 创建
        FPS_BattleLeave_CMD,    // 离开战场
        FPS_BattleReady_CMD,    // 确认进入战场
        FPS_AddPlayer_CMD,      // 广播创建战场
        FPS_CreateNPC_CMD,      // 广播创建怪物
        FPS_Gather_BRD,      // 广播采集状态
        FPS_OpenAI_CMD,         // 广播怪物打开AI
        FPS_RemovePlayer_CMD,   // 广播玩家直接从战场移除
        FPS_Skill_Action_BRD,  // 广播技能

        FPS_TeleportMap_SYN, // 广播传送
        FPS_TeleportMap_ACK, // 广播传送

        FPS_UpdateSpawnerTime_CMD, // 刷怪时间

        #endregion


        ResetSecretShop_CMD, // 重置商店

        /// <summary>
        /// Everything from LogicServerBegin_1 through here must stay below 1000. Otherwise it would
        /// share numbers with the Logic_Ship block, since C# allows duplicate enum values.
        /// </summary>
        LogicServerEnd_1,

        #endregion
        #region Logic_Ship

        /// <summary>
        /// Ship block: Login_Ship_SYN is 1001 and LogicServerEnd_2 is 1007.
        /// </summary>
        LogicServerBegin_2 = 1000,
        Login_Ship_SYN,    // 登陆
        Login_Ship_ACK,    // 登陆

        BuildShip_SYN,     // 建船指令
        BuildShip_ACK,     // 建船指令
        EditShip_SYN,      // 改船指令
        EditShip_ACK,      // 改船指令

        /// <summary>
        /// New ship packets go above this line so End_2 stays last in the block.
        /// </summary>
        LogicServerEnd_2,

        #endregion
        #region Logic_SLG

        /// <summary>
        /// SLG block: Login_SLG_SYN is 2001, DismissArmy_SLG_CMD is 2008 and LogicServerEnd_3 is
        /// 2009.
        /// </summary>
        LogicServerBegin_3 = 2000,
        Login_SLG_SYN,          // 登陆
        Login_SLG_ACK,          // 登陆

        EditSoldier_SLG_CMD,    // 修改士兵属性
        BuildSoldier_SLG_CMD,   // 创建士兵
        CheckBuildSoldier_SLG_CMD, // 检查是否能创建
        MoneyChange_SLG_CMD,         // 金币变化

        BuildArmy_SLG_CMD,     // 创建军队
        DismissArmy_SLG_CMD,     // 解散军队
        LogicServerEnd_3,
        #endregion
    }
}
