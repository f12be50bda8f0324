/*
 * Defines the messages the robot client exchanges. Each class is a plain field container, marked
 * serializable, that implements either IUserPacket or IMapPacket from Common. Several classes have
 * no fields at all, so the class itself is the whole message. Every field gets a default where it
 * is declared: collections start as empty lists and many index fields start at -1. A freshly built
 * packet therefore holds no null list. Request and reply shapes often come as pairs that share a
 * stem, such as the _SYN and _ACK classes, and the item, machine, mail and team data they embed
 * are types declared outside this file.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Robot
{
	#region 道具，物品包
	// 装备道具
	[System.Serializable]
	public class PK_ItemEquip_CMD : IUserPacket
	{
		/// <summary>
		/// Starts at -1, while ItemIndex below starts at 0, so only the machine index begins
		/// outside the non-negative range.
		/// </summary>
		public int MachineIndex = -1;
		public int ItemIndex = 0;
        /// <summary>
        /// EquipPos_Null is declared as -1 in the EquipPos enum, so a default packet names none of
        /// the equip positions, which start at 0.
        /// </summary>
        public Robot.EquipPos EquipPos = Robot.EquipPos.EquipPos_Null;
	}

	// 交换装备
	[System.Serializable]
	public class PK_ItemEquipSwap_CMD : IUserPacket
	{
		/// <summary>
		/// All four fields start at -1 values, since EquipPos_Null is -1, and a swap names both a
		/// current side and a target side for machine and position.
		/// </summary>
		public int CurMachineIndex = -1;
		public int TargetMachineIndex = -1;
		public Robot.EquipPos CurEquipPos = Robot.EquipPos.EquipPos_Null;
		public Robot.EquipPos TargetEquipPos = Robot.EquipPos.EquipPos_Null;
	}

	// 卖出道具
	[System.Serializable]
	public class PK_ItemSell_CMD : IUserPacket
	{
        /// <summary>
        /// Starts empty, and its entries use ItemArrayDef, the same element type as the lists in
        /// PK_ItemLose_CMD and PK_AddPoint_CMD.
        /// </summary>
        public List<ItemArrayDef> ItemSellList = new List<ItemArrayDef>();
	}

	// 分解道具
	[System.Serializable]
	public class PK_ItemAnalyze_CMD : IUserPacket
	{
		/// <summary>
		/// IsItem defaults to true, and the same ID_List is sent whichever way the flag is set.
		/// </summary>
		public bool IsItem = true;
		public List<int> ID_List = new List<int>();
	}

	// 升级装备
	[System.Serializable]
	public class PK_ItemSmeltUp_CMD : IUserPacket
	{
		public int MachineIndex = -1;
		public int ItemIndex = -1;
		/// <summary>
		/// Held as a byte, so it cannot carry the SmeltUpType enum's NullType of -1; the default 0
		/// has the same value as SmeltUpType.Type_Attack.
		/// </summary>
		public byte SmeltUpType = 0; // 幻炼类型
		/// <summary>
		/// Defaults to 1, unlike most counts in this file, which start at 0.
		/// </summary>
		public byte SmeltUpNum = 1; // 幻炼数量
		/// <summary>
		/// Starts false, and PK_ItemSmeltUpFinish_CMD reports its result through its own IsOK flag.
		/// </summary>
		public bool IsFinish = false;
		public ItemData SmeltUpItem = new ItemData();	// 幻炼道具
	}

	// 升级装备成功
	[System.Serializable]
	public class PK_ItemSmeltUpFinish_CMD : IUserPacket
	{
		/// <summary>
		/// Mirrors the index fields of PK_ItemSmeltUp_CMD, and both start at -1.
		/// </summary>
		public int MachineIndex = -1;
		public int ItemIndex = -1;
		public bool IsOK = false;
		public ItemData SmeltUpItem = new ItemData();	// 幻炼道具
	}

	// 获得道具
	[System.Serializable]
	public class PK_ItemGive_CMD : IUserPacket
	{
        public List<ItemData> ItemList = new List<ItemData>();
	}

	// 失去道具
	[System.Serializable]
	public class PK_ItemLose_CMD : IUserPacket
	{
        public List<ItemArrayDef> ItemList = new List<ItemArrayDef>();
	}	

	// 钱改变
	[System.Serializable]
	public class PK_MoneyChange_CMD : IUserPacket
	{
        /// <summary>
        /// Holds bare ints, with no key or type field next to them.
        /// </summary>
        public List<int> ChangeMoney = new List<int>();
	}

	// 给与玩家
	[System.Serializable]
	public class PK_GivePlayer_CMD : IUserPacket
	{
		/// <summary>
		/// Carries a whole MachineData object, created at construction, rather than an index.
		/// </summary>
		public MachineData newMachineData = new MachineData();
	}
	#endregion

	#region 符文突破相关
	/// <summary>
	/// Both classes in this region carry only a machine index, which defaults to -1.
	/// </summary>
	[System.Serializable]
	public class PK_UnderstandBreachUp_CMD : IUserPacket
	{
		public int MachineIndex = -1;
	}

	[System.Serializable]
	public class PK_BreachUp_CMD : IUserPacket
	{
		public int MachineIndex = -1;
	}
	#endregion

	#region 邮箱相关
	// 发送邮件
	[System.Serializable]
	public class PK_MailSend_SYN : IUserPacket
	{
		/// <summary>
		/// All three strings default to empty rather than null.
		/// </summary>
		public string OtherPlayerName = "";
		public string MailName = "";
		public string MailStringInfo = "";
	}

	// 发送邮件
	[System.Serializable]
	public class PK_MailSend_ACK : IUserPacket
	{

	}
	
	// 阅读邮件
	[System.Serializable]
	public class PK_ReadMail_CMD : IUserPacket
	{
		/// <summary>
		/// Takes a single mail ID, whereas the get and delete packets below take lists, so one of
		/// those packets can name several mails.
		/// </summary>
		public int MailID = 0;
	}

	// 领取邮件奖励
	[System.Serializable]
	public class PK_GetMail_CMD : IUserPacket
	{
        public List<int> MailIdList = new List<int>();
	}	

	// 删除邮件
	[System.Serializable]
	public class PK_DelMail_CMD : IUserPacket
	{
        public List<int> MailIdList = new List<int>();
	}	

	/// <summary>
	/// Has no fields, and the matching PK_SelectMail_ACK returns a list of MailData.
	/// </summary>
	[System.Serializable]
	public class PK_SelectMail_SYN : IUserPacket
	{
	}

	[System.Serializable]
	public class PK_SelectMail_ACK : IUserPacket
	{
        public List<MailData> info = new List<MailData>();
	}
	#endregion

	#region 采掘场相关
	[System.Serializable]
	public class PK_Ore_UpdateDate_CMD : IUserPacket
	{
		/// <summary>
		/// Carries a complete OreData object, created at construction.
		/// </summary>
		public OreData NewOreData = new OreData();
	}

	[System.Serializable]
	public class PK_Ore_GetAll_SYN : IUserPacket
	{
	}

	[System.Serializable]
	public class PK_Ore_SelectOther_SYN : IUserPacket
	{
	}

	[System.Serializable]
	public class PK_Ore_SelectOther_ACK : IUserPacket
	{
		public string PlayerName = "";
		public int AttackPower = 0;
		/// <summary>
		/// Only money fields 1, 3 and 4 are declared here; there is no 2.
		/// </summary>
		public int SnatchMoney_1 = 0;
		public int SnatchMoney_3 = 0;
		public int SnatchMoney_4 = 0;
		/// <summary>
		/// Opponent data travels as two separate lists that both start empty, and nothing in this
		/// class keeps their lengths equal.
		/// </summary>
		public List<MachineData> OtherMachineDataList = new List<MachineData>();	// 战斗数据
		public List<int> OtherMachinePosList = new List<int>();	// 战斗数据
	}

	[System.Serializable]
	public class PK_Ore_SelectClear_CMD : IUserPacket
	{
	}

	[System.Serializable]
	public class PK_Ore_SnatchCheck_CMD : IUserPacket
	{
	}

	[System.Serializable]
	public class PK_Ore_SnatchFinish_SYN : IUserPacket
	{
	}

	[System.Serializable]
	public class PK_Ore_SnatchFinish_ACK : IUserPacket
	{
	}

	[System.Serializable]
	public class PK_Ore_StoveLevelUp_SYN : IUserPacket
	{
		/// <summary>
		/// Defaults to -1, like the other index fields in this file.
		/// </summary>
		public int StoveIndex = -1;
	}

	[System.Serializable]
	public class PK_Ore_OpenProtected_CMD : IUserPacket
	{
	}
	#endregion

	#region 退出
	// 退出包
	[System.Serializable]
	public class PK_Exit_CMD : IMapPacket
	{
	}
	// 退出包
	[System.Serializable]
	public class PK_Exit_Logic_CMD : IUserPacket
	{
	}
	#endregion

	// GM
	[System.Serializable]
	public class PK_GM_SYN : IUserPacket
	{
		/// <summary>
		/// The command arrives as one free-form string, and PK_GM_ACK replies with a full
		/// PlayerData.
		/// </summary>
		public string cmdStr = "";
	}

	// GM
	[System.Serializable]
	public class PK_GM_ACK : IUserPacket
	{
		public PlayerData playerData = new PlayerData();
	}

	#region 新手教学
	[System.Serializable]
	public class PK_NewPlayerTeach_CMD : IUserPacket
	{
		public int NewPlayerTeachID = 0;
	}
	#endregion

	#region 活动相关
	[System.Serializable]
	public class PK_SignWrite_CMD : IUserPacket
	{
		/// <summary>
		/// With IsRepair false, DayIndex at -1 and RepairSignNum at 0, a default packet names no
		/// day and no repair count.
		/// </summary>
		public bool IsRepair = false;
		public int DayIndex = -1;
		public int RepairSignNum = 0;
	}
	#endregion

	#region 排行榜相关
	[System.Serializable]
	public class PK_RankingSelect_CMD : IUserPacket
	{
		/// <summary>
		/// Holds both the requested ranking ID and a result list in the same class.
		/// </summary>
		public int RankingSelectID = 0;
		public List<RankingData> RankingDataList = new List<RankingData>();		
	}
	#endregion

	#region 技能点加点
	[System.Serializable]
	public class PK_AddPoint_CMD : IUserPacket
	{
		public int MachineIndex = -1;
		public List<ItemArrayDef> ItemList = new List<ItemArrayDef>();
	}
	#endregion

	#region 体力
	[System.Serializable]
	public class PK_AddVIT_CMD : IUserPacket
	{
		public int CurVIT = 0;
	}
	#endregion

	#region 符文经验道具
	[System.Serializable]
	public class PK_UseExpItem_CMD : IUserPacket
	{
		/// <summary>
		/// Names an item by definition ID and amount, unlike the index-based item fields earlier in
		/// the file.
		/// </summary>
		public int MachineIndex = -1;
		public int ItemDefID = 0;
		public int ItemCount = 0;
	}
	#endregion

	#region 改名
	// 使用道具改名
	[System.Serializable]
	public class PK_ChangeName_SYN : IUserPacket
	{
		public string ChangeName = "";
	}
	// 改名
	[System.Serializable]
	public class PK_ChangeName_ACK : IUserPacket
	{
		public string ChangeName = "";
	}
	#endregion

	#region UDP 测试
	[System.Serializable]
	public class PK_UDP_Test_CMD : IUserPacket
	{
		/// <summary>
		/// Position is kept in ints here, whereas the map packets below use doubles.
		/// </summary>
		public int Pos_X = 0;
		public int Pos_Y = 0;
		public int Pos_Z = 0;
	}
	#endregion

	#region 错误包
	[System.Serializable]
	public class PK_ErrorCMD : IUserPacket
	{
		public string ErrorStr = "";
	}

	// 包头
	public class PK_HttpPack
	{
		/// <summary>
		/// Int16 limits the type code to -32768..32767. Unlike the other classes here, PK_HttpPack
		/// has no Serializable attribute and no packet interface, and it holds its body as JSON
		/// text in JsonStr.
		/// </summary>
		public Int16 type;			//包类型
		public string JsonStr;
	}
	#endregion

	#region 队伍相关
	// 队伍创建同步
	[System.Serializable]
	public class PK_CreateTeam_SYN : IUserPacket
	{
		public string TeamName = "";
		public List<TeamPos> TeamPosList = new List<TeamPos>();
	}


	// 队伍创建应答
	[System.Serializable]
	public class PK_CreateTeam_ACK : IUserPacket
	{
		public TeamData newTeamData = new TeamData();
	}

	// 编辑队伍
	[System.Serializable]
	public class PK_EditTeam_CMD : IUserPacket
	{
		public int TeamID = 0;
		public int TeamKindID = 0;
		public int FirstAttackerIndex = 0;
		/// <summary>
		/// Defaults to true; IsItem is the only other flag in this file that starts true.
		/// </summary>
		public bool CheckWeapon = true;		
		public List<TeamPos> TeamPosList = new List<TeamPos>();
	}

	// 队伍切换同步
	[System.Serializable]
	public class PK_ChangeSelectTeam_SYN : IUserPacket
	{
		public int TeamID = 0;
	}

	// 队伍切换应答
	[System.Serializable]
	public class PK_ChangeSelectTeam_ACK : IUserPacket
	{
		public int TeamID = 0;
	}

	// 队伍解散同步
	[System.Serializable]
	public class PK_DismissTeam_SYN : IUserPacket
	{
		public int TeamID = 0;
	}

	// 队伍解散应答
	[System.Serializable]
	public class PK_DismissTeam_ACK : IUserPacket
	{
		public int TeamID = 0;
	}
	#endregion

    #region 创建玩家角色
    [System.Serializable]
    public class PK_AddPlayer_CMD : IMapPacket
    {
        /// <summary>
        /// The classes that implement IMapPacket keep positions and directions as doubles.
        /// </summary>
        public int _id = 0;
        public string playername = "";
        public double PosX = 0;
        public double PosY = 0;
        public double PosZ = 0;
    }
    #endregion

    #region 创建NPC
    [System.Serializable]
    public class PK_CreateNPC_CMD : IMapPacket
    {
        /// <summary>
        /// Carries both a target id and an ObjKey, so the object key and the recipient are separate
        /// values.
        /// </summary>
        public int sendTargetId = 0;
        public int ObjKey = 0;
        public string prefabName = "";
        public double PosX = 0;
        public double PosY = 0;
        public double PosZ = 0;
    }
    #endregion

    #region 进入地图请求
    [System.Serializable]
    public class PK_EnterMap_CMD : IMapPacket
    {
    }
    #endregion

	#region 采集
	// 采集广播
	[System.Serializable]
	public class PK_Gather_BRD : IMapPacket
	{
		public int ObjKey = 0;
		public int Num = 0;
		public string prefabName = "";
    }
	#endregion

	#region 移动

    // 角色移动广播
    [System.Serializable]
    public class PK_Move_BRD : IMapPacket
    {
        /// <summary>
        /// Direction and position travel together as six separate doubles.
        /// </summary>
        public int ObjKey = 0;
        public double DirX = 0;
        public double DirY = 0;
        public double DirZ = 0;
        public double PosX = 0;
        public double PosY = 0;
        public double PosZ = 0;
    }
    #endregion

	#region 打开AI
	// 打开AI
	[System.Serializable]
	public class PK_OpenAI_CMD : IMapPacket
	{
	}
	#endregion

	#region 关闭广播
    [System.Serializable]
    public class PK_RemovePlayer_CMD : IMapPacket
    {
        /// <summary>
        /// Identifies the player by _id, the same field name PK_AddPlayer_CMD uses, while the other
        /// map packets use ObjKey.
        /// </summary>
        public int _id = 0;
    }
    #endregion

	#region 技能相关
	[System.Serializable] // 技能动作广播
	public class PK_Skill_Action_BRD : IMapPacket
	{
		public int ObjKey = 0;
		public int actionIndex = 0;
	}
	#endregion	

    #region 瞬移相关
    // 玩家传送同步
    [System.Serializable]
    public class PK_TeleportMap_SYN : IMapPacket
    {
    }

    // 玩家传送应答
    [System.Serializable]
    public class PK_TeleportMap_ACK : IMapPacket
    {
		public int MapCode = 0;
    }
    #endregion

    #region 登录
    // 登录同步
    [System.Serializable]
    public class PK_Login_SYN : IUserPacket
    {
        public string username = "";
    }

    // 登录应答
    [System.Serializable]
    public class PK_Login_ACK : IUserPacket
    {
        public string message = "";
        public PlayerData playerData = new PlayerData();
    }
    #endregion

    #region 顶号
    // 重新登录同步
    [System.Serializable]
    public class PK_ReLogin_SYN : IUserPacket
    {
        public string username = "";

        /// <summary>
        /// Unlike PK_Login_SYN, which sends only a username, this request also carries a password.
        /// </summary>
        public string password = "";
    }

    // 重新登录应答
    [System.Serializable]
    public class PK_ReLogin_ACK : IUserPacket
    {
        public string message = "";
        public PlayerData playerData = new PlayerData();
    }
    #endregion

    #region 注册:1--
    //  注册请求1
    [System.Serializable]
    public class PK_Reg_1_SYN : IUserPacket
    {
        public string username = "";

        public string password = "";
    }

    //  玩家不存在
    [System.Serializable]
    public class PK_Reg_1_ACK : IUserPacket
    {
        public string username = "";

        public string message = "";
    }
    #endregion

    #region 注册:2--
    //  注册请求2:
    [System.Serializable]
    public class PK_Reg_2_SYN : IUserPacket
    {
        /// <summary>
        /// Sex and Camp are declared below this field and both default to 1.
        /// </summary>
        public string playername = "";

        // 性别
        public int Sex = 1;
        // 阵营
        public int Camp = 1;
    }

    // 角色创建应答
    [System.Serializable]
    public class PK_Reg_2_ACK : IUserPacket
    {
        public string message = "";
    }
    #endregion

	#region 加载道具包
	[System.Serializable]
	public class PK_LoadItem_CMD : IUserPacket
	{
		/// <summary>
		/// Carries one ItemData, and PK_LoadMachine_CMD does the same for one MachineData.
		/// </summary>
		public ItemData AddItemData = new ItemData();
	}
	#endregion

	#region 加载符文包
	[System.Serializable]
	public class PK_LoadMachine_CMD : IUserPacket
	{
		public MachineData AddMachineData = new MachineData();
	}
	#endregion

	#region 加载玩家数据
	/// <summary>
	/// Has no fields, so the class itself is the whole message.
	/// </summary>
	[System.Serializable]
	public class PK_EndLoadPlayerData_CMD : IUserPacket
	{
	}
	#endregion
}
