/*
 * Keeps the client's shared state as public static fields of one static partial class: resource
 * folder prefixes, selection indices, flags, cached scene objects, lists and dictionaries that
 * screens and battle code read and write for one another. Nothing here enforces an order of calls.
 * Each value is only as current as the last code that assigned it. Values persist across Unity
 * scene loads because they belong to the type rather than to any scene object. The two methods are
 * small helpers: IsBattle classifies the current EnterBattleType, and ResetSkillName blanks two
 * skill-name labels that it finds by object name.
 */
using UnityEngine;
using System;
using Robot;
using System.Collections.Generic;
using Common;

/// <summary>
/// 全局变量的管理
/// </summary>
public static partial class GameGlobal {
	//下线PVP胜的场景值
	public static int ShowGroupNum=0;
	/// <summary>
	/// Starts at Login, which IsBattle does not count as a battle, so IsBattle() returns false
	/// until some code assigns one of its six battle types.
	/// </summary>
	public static BattleType EnterBattleType=BattleType.Login;
	//一键战斗次数
	public static int BattleNums=1;
	
	#region 全局路径变量
	/// <summary>
	/// Each prefix ends in a slash so a resource name can be appended directly, e.g. GameUIPath
	/// plus "Login" gives "Game/Prefab/UI/Login". They are plain mutable fields, not constants, and
	/// each holds its own literal, so reassigning GamePrefabPath does not change the Item, NPC, UI
	/// or other prefixes that happen to share its text.
	/// </summary>
	public static string GamePrefabPath="Game/Prefab/";
	public static string GameItemPrefabPath="Game/Prefab/Item/";
	public static string GameNpcPrefabPath="Game/Prefab/NPC/";
	public static string GameUIPath="Game/Prefab/UI/";
	public static string GameTalkPrefabPath="Game/Prefab/Talk/";
	public static string GameSoundPrefabPath="Game/Prefab/Sound/";
	public static string GameTeachPrefabPath="Game/Prefab/Teach/";
	public static string GameScene="Game/Prefab/Scene/";
	/// <summary>
	/// Unlike the prefixes above it, this one lies outside the Game/Prefab/ folder, so it cannot be
	/// built from GamePrefabPath.
	/// </summary>
	public static string GameTexturePath="Game/GUI/ItemIcon/";
	
	
	

	#endregion
	/// <summary>
	/// Starts empty rather than null, so string methods and comparisons are valid on it before any
	/// assignment.
	/// </summary>
	public static string JavaPlatformType=string.Empty;
	/// <summary>
	/// A static GameObject reference outlives the scene that owns the object. Once Unity destroys
	/// the object, the field still holds the reference, but Unity's overloaded == null test returns
	/// true, so callers should test it before use.
	/// </summary>
	public static GameObject Anchor_BottomRight=null;
	public static GameObject Anchor_BottomLeft=null;
	public static GameObject StarLevelCamera=null;
	public static bool IsFirstMonster=true;
	public static GameObject LoadGameObj=null;
	public static Transform ItemPos=null;
	/// <summary>
	/// Index-like fields start at -1, which no zero-based list or array accepts. Reading an element
	/// with it before a real index is assigned throws instead of silently returning the first
	/// element.
	/// </summary>
	public static int AddNumber=-1;
	public static int ItemDefID=-1;
	public static int PropsIndex=-1;
	public static bool IsConquer=false;
	public static bool IsNextGrop=false;
	public static bool IsLastGrop=false;
	public static bool JumpSkill=false;
	public static bool isChangeMachineAgain=false;
	public static bool IsReturnOpen=false;
	public static bool IsReturnCommand=false;
	public static int NumberCase=-1;
	public static bool IsChangingScene=false;
	public static bool IsEntering=false;
	public static bool IsBreatchUp=false;
	/// <summary>
	/// Starts null, not empty. Concatenating it yields the other operand alone, but calling a
	/// method on it throws until it is assigned.
	/// </summary>
	public static string PrefabName=null;
	public static int SelectComposeMachineIndex=-1;
	public static int ReturnMoveMachineIndex=-1;
	public static int ReturnMachineIndex=-1;
	public static int MachineIndexInUIPhaseUp=-1;
	public static int ReturnCommandIndex=-1;
	public static bool IsFirstChangeSpeed=false;
	public static bool JumpShowGroupNum=false;
	public static bool JumpCommand=false;
	public static int Mechanic=0;
	public static int ArmorPartIndex=0;
	
	#region 战斗相关
	/// <summary>
	/// Battle selection and turn state. Outside code sets and clears these fields, and nothing in
	/// this class resets them between battles, so stale values carry over unless callers clear
	/// them.
	/// </summary>
	public static GameObject SelectTarget=null;
	public static bool FightStart=false;
	public static bool isSaoDang=false;
	public static bool IsCanAttack=false;
	/// <summary>
	/// Starts at -1 like the other selection indices, unlike AttackNum and the counters below,
	/// which start at 0.
	/// </summary>
	public static int SelectMachineIndex=-1;
	public static int AttackNum=0;
	public static int EnterBattleID=0;
	public static int MachineIndex=-1;
	public static int CommandIndex=-1;
	/// <summary>
	/// One shared list instance. Code that caches this reference sees later Add and Clear calls,
	/// but assigning a new list to the field leaves any cached reference pointing at the old list.
	/// </summary>
	public static List<MechineSlot> MechineSlotList=new List<MechineSlot>();
	/// <summary>
	/// Six int slots, indexed 0 to 5 and all starting at 0. The array cannot grow, so an index of 6
	/// or -1 throws IndexOutOfRangeException.
	/// </summary>
	public static int[] CommandPosGroup=new int[6];
	public static int EditTeamIndex=-1;
	public static bool IsStartEdit=false;
	public static int SelectTeamIndex=-1;
	public static int SelectMachineID_Skill=-1;
	public static int SelectSkillID_Skill=-1;
	/// <summary>
	/// Starts empty but never null, so Count and foreach are valid before anything is added.
	/// </summary>
	public static List<CalcSpeed> CalcSpeedList=new List<CalcSpeed>();
	public static int AttackSkillID=0;
	public static int DeadMonsterCount=0;
	public static int Nextattackindex=0;
	public static bool ReturnSecneChange=false;
	/// <summary>
	/// Same shape as CommandPosGroup: six zeroed slots. It is a separate array, so writing to one
	/// does not alter the other.
	/// </summary>
	public static int[] ChangePosArray=new int[6];
	public static bool IntensifySceneChage=false;
	public static bool FightSceneAgain=false;
	public static bool recover=false;
	/// <summary>
	/// Starts at 0, so a product with it is 0 until some code assigns a real ratio.
	/// </summary>
	public static float DamageRatio=0;
	public static bool IsCanClickPlayer=false;
	public static int Damage_Protected_SkillID=0;
	public static int AddHP_SkillID=0;
	public static int Attribute_SkillID=0;
	public static int State_SkillID=0;
	public static int Clear_SkillID=0;
	public static int Relive_SkillID=0;
	public static int Mp_SkillID=0;
	/// <summary>
	/// Two parallel groups of five independent int counters follow, the ...Num fields and the plain
	/// Add fields, for life, defense, magic defense, speed and attack. All start at 0, and changing
	/// one never updates its partner.
	/// </summary>
	public static int AddLifeNum=0;
	public static int AddDefNum=0;
	public static int AddDefMagicNum=0;
	public static int AddSpeedNum=0;
	public static int AddAttackNum=0;
	/// <summary>
	/// Separate from CopyCanUsePoint. Assigning one does not update the other, so any copy has to
	/// be taken explicitly.
	/// </summary>
	public static int curCanUsePoint=0;
	public static int AddLife=0;
	public static int AddDef=0;
	public static int AddDefMagic=0;
	public static int AddSpeed=0;
	public static int AddAttack=0;
	public static List<Vector3> CornerList=new List<Vector3>();
	public static List<int> MachineDefIDList=new List<int>();
	public static List<MachineData> OtherMachineDataList=new List<MachineData>();
	public static List<int> OtherMachinePosList=new List<int>();
	public static List<int> CurrSecretShopIndexs=new List<int>();
	/// <summary>
	/// Starting timing values. They are mutable statics, so a change made during one battle stays
	/// in effect for the next unless it is restored.
	/// </summary>
	public static float PrtectedTime=0.45f;
	public static float MonsterToProtecterTime=0;
	public static float AttackCdTime=0.6f;
	public static float UseSkillCdTime=1.5f;
	public static float BackOriginalCdTime=1.2f;
	public static int CopyCanUsePoint=0;
	public static bool IsPlayBeforeBattle=false;
	public static bool IsChangingRole=false;
	public static int PvPAttackPartIndex=0;
	public static int AttackObjIndex=0;
	public static int MyObjBeAttackIndex=1;
	public static bool IsAttackOK=false;
	public static int AttackResultType=-1;
	public static bool IsEndProtectedJump=true;
	/// <summary>
	/// A string, so comparisons with == are exact, ordinal and case-sensitive. It starts as
	/// "GamePause".
	/// </summary>
	public static string FightState="GamePause";
	public static GameObject AttackObj=null;
	public static GameObject TargetObj=null;
	public static int AttackCount=0;
	public static int ShootCount=0;
	/// <summary>
	/// Holds references to scene objects. Destroyed entries remain in the list, comparing equal to
	/// null, until they are removed.
	/// </summary>
	public static List<GameObject> AttackPosList=new List<GameObject>();
	#endregion
	
	//为了下线PVP加的变量，模拟PVP
	public static int PVPMatchReadyNum=0;//准备战斗的玩家索引
	public static bool IsCityJump=false;
	
	#region UI处理与绑定数据
	

	//变身
	public static int MainRoleLevelUpType=0;//0表示赋予自定义技能给机械师，1为变为机械师大师
	

	/// <summary>
	/// -1 start, the same convention as the other unselected indices.
	/// </summary>
	public static int MachineBodyIndex=-1;
	//是否Ai控制
	public static bool IsPlayerAI=false;
	
	//竞技排名
	public static int ScoreIndex=0;
	/// <summary>
	/// SportID and SelfSportID are distinct fields, both starting at 0.
	/// </summary>
	public static int SportID=0;
	public static bool isRank=false;
	public static int ActivityIndex=1;
	public static int ShowTeamCount=5;
	/// <summary>
	/// Starting display counts only. They are mutable and nothing in this class enforces them as
	/// limits.
	/// </summary>
	public static int ShowRobotCount=3;
	//占矿战
	public static List<int> ManyAttackList=new List<int>();

	public static int SelfSportID=0;
	//对手pvp基本信息
	public static string OtherPlayerName=string.Empty;
	/// <summary>
	/// Opponent strings start empty rather than null, and the win, loss and score counters start at
	/// 0.
	/// </summary>
	public static string OtherTeamName=string.Empty;
	public static int OtherWinScore=0;
	public static int OtherWinNum=0;
	public static int OtherLoseNum=0;
	public static bool GameCrit=false;
	
	public static int PropsMachineIndex=-1;
	public static int PropsCommandIndex=-1;
	//是否允许修改装备
	public static bool IsChangeEquipment=false;
	//改装备时火星特效50%的概率
	public static bool IsFirst=false;
	/// <summary>
	/// Has no initializer, so as a static reference it starts null, the same as the fields set to
	/// null explicitly.
	/// </summary>
	public static GameObject FirstEquipmentObj;
	
	public static bool FightOver=false;
	//是否打开勾选框
	public static bool IsOpenReg_1=true;
	//是否从原材料获得
	public static bool IsGetRoleFromOre=false;
	
	/// <summary>
	/// Ten map id slots, indexed 0 to 9, all starting at 0.
	/// </summary>
	public static int[] EnterBattleMapIDList=new int[10];//战斗的mapid
	//冶炼厂相关
	public static int ShopID=6;//购买的商店ID
	/// <summary>
	/// Starts at 0, which is also a valid first index, so unlike the -1 fields it cannot show that
	/// nothing has been chosen.
	/// </summary>
	public static int BuyItemIndex=0;//购买的商店物品索引
	
	
	//机甲组装星级
	public static int starID=0;
	//记录开发者服务器的开启时间
	public static float CountTheTime=0;
	/// <summary>
	/// float keeps about seven significant digits. At a value of 100000 the smallest step is about
	/// 0.0078, so long-running times lose precision when stored here.
	/// </summary>
	public static float NowTheTime=0;
	//玩家消耗性道具的最新值
	public static Dictionary<int,int> curItemsDict=new Dictionary<int, int>();
	
	
	#endregion
	
	#region 前后端关联解锁条件
	public static int BodyPartUseItemIndex=-1;//躯干角色测试项升级或者突破
	public static int BodyPartUseItemDefId=-1;//用于误传，每次点击的时候，设置过来初始值=-1;
	
	#endregion
	#region 机械师司令技能重构
	/// <summary>
	/// Enemy and player pre-targets are separate references. Setting one leaves the other
	/// untouched.
	/// </summary>
	public static GameObject EnemyPreTargetObj=null;
	public static GameObject PlayerPreTargetObj=null;
	#endregion
	#region 成就邮件
	public static int MailID=0;
	#endregion
	
	public static bool UpdateAdvanceAndFuse=false;//刷新界面突破面板和融合面板是否强制刷新显示
	
	/// <summary>
	/// DeadNum and KillNum each have four slots, indexed 0 to 3 and zeroed at start. Nothing here
	/// clears them, so counts carry over until other code resets them.
	/// </summary>
	public static int[] DeadNum=new int[4]; //死亡数
	public static int[] KillNum=new int[4]; //击毁数
	
	#region 引导
	/// <summary>
	/// If code counts this down in place, the next match starts from the reduced value unless it is
	/// reset to 90.
	/// </summary>
	public static float PVPCountTime=90;

	//[仓库页面]去实验室按钮(统计相关)
	public static  bool IsWarehouseToLab = false;


	#endregion
	#region 测试代码
	/// <summary>
	/// A float starting at 0. Accumulating small frame steps into it loses precision as it grows.
	/// </summary>
	public static float currTime=0;
	#endregion
	#region 与属性组装相关

	//机甲模块组装
	//所有组装完成的机甲
	public static Dictionary<int,MachineData> AllMachine = new Dictionary<int, MachineData>();
	//用于赋值的，剔除掉未完成的机甲和空位置的机甲
	public static Dictionary<int,MachineData> AllMachineRemoveEmpty = new Dictionary<int, MachineData>();
	
	//机师换机器，机器换人
	public static bool IsChangeMachine=false;//测试
	
	#region 准备专用
	public static int TargetWeaponSelectMachineIndex=-1;//换武器的机器索引
	public static int TargetWeaponSelectEquipmentIndex=-1;//换武器的武器在自己机甲模块的位置索引

	/// <summary>
	/// Both fields start at BottomWeapon, the same default used by curEquipPos and SelectEquipPos,
	/// so an untouched field cannot be told apart from a real BottomWeapon choice.
	/// </summary>
	public static EquipPos TargetWeaponSelectEquipPos=EquipPos.BottomWeapon;
	public static EquipPos WeaponSelectEquipPos=EquipPos.BottomWeapon;
	
	/// <summary>
	/// Three independent indices for a swap, all starting at -1.
	/// </summary>
	public static int ChangeCurrMachineIndex=-1;
	public static int ChangeOtherMachineIndex=-1;
	public static int SelectEmptyMachineIndex=-1;
	//是否可以切换机体，条件：无副武器且不是大强或十大强
	public static bool isFirstChange=false;
	#endregion
	#region  前端一键穿戴零件
	public static bool IsSelectCommand=false;
	public static int SelectCommandPos=-1;
	#endregion
	//测试用机甲创建
	public static string SearchFriendName=string.Empty;
	/// <summary>
	/// A different list from AllMachineIndexs, declared further down. Filling one does not fill the
	/// other.
	/// </summary>
	public static List<int> AllMachineIndexList=new List<int>();
	
	
	#region 融合与突破强化功能
	/// <summary>
	/// Starts at -1 until a fuse target is picked.
	/// </summary>
	public static int SelectMachineFuseBodyIndex=-1;
	
	//融合界面使用到，获取合成的机甲详细数据
	public static ComposeDef AdvanceComposeDef=null;
	

	
	//selectcommand界面时，OldMachineData和NewMachineDatalist为了动态计算
	//融合时，所有零件的基础值之和，为了动态计算（包括模块基础值和升级值）；
	public static MachineData OldMachineData=null;
	/// <summary>
	/// Starts as an empty list, while OldMachineData above starts null, so only the list is safe to
	/// read before assignment.
	/// </summary>
	public static List<MachineData> NewMachineData=new List<MachineData>();
	#endregion
	
	//正负随机
	public static bool IsZhengFu=false;
	
	/// <summary>
	/// No initializer, so it starts null.
	/// </summary>
	public static GameObject curBagItemBtn;
	
	/// <summary>
	/// The login and registration strings start empty and are shared process-wide until
	/// overwritten.
	/// </summary>
	public static string InputUsernameTxt=string.Empty;
	
	public static string Input_Password2=string.Empty;
	public static string Input_Password1=string.Empty;
	
	
	
	/// <summary>
	/// Starts true, unlike most flags here.
	/// </summary>
	public static bool IsPanelRegist1=true;
	//任务引导专用
	public static bool IsJumpScene=false;

	
	//模拟=已经生成集合的机甲
	public static Dictionary<int,MachineData> CommandAllMachine=new Dictionary<int, MachineData>();
	
	#endregion	
	
	#region 显示箭头的位置
	/// <summary>
	/// new Vector3() equals Vector3.zero. Vector3 is a value type, so copying the field into a
	/// local and editing the local does not change the stored value.
	/// </summary>
	public static Vector3 ArrowVec=new Vector3();
	#endregion
//编辑编队与准备过程中的编队
	//准备与出战部分调用
	public static bool EditFightTeam=false;//准备战斗和编队界面调用  
	
	public static bool WeaponEquipIsCheck=false;//武器模块拆卸开始
	
	
	public static int FuseUseItemID=-1;//融合使用材料的defid=-1，融合界面进来的时候，设置=-1；
	#region 虚拟机甲信息缓存
	/// <summary>
	/// Cached assets stay referenced for as long as their entries remain. Add throws on a duplicate
	/// key while the indexer overwrites it, and reading a missing key throws, so TryGetValue is the
	/// way to probe the cache.
	/// </summary>
	public static Dictionary<string,GameObject> MachineAssestList=new Dictionary<string,GameObject>();//机甲模块资源，作为缓存列表使用
	#endregion
	//首次进入游戏的时候隐藏一些ui和场景物体
	public static Dictionary<int,List<GameObject>> NewPlayerHideList=new Dictionary<int, List<GameObject>>();
	
	/// <summary>
	/// Starts at 0, the same as ShowGroupNum but independent of it.
	/// </summary>
	public static int ShowComposeGroupNum=0;
	
	//显示机械组合资料相关
	public static List<ComposeDef> curComposeDefList=new List<ComposeDef>();//当前每组机械组合显示5个机械
	
	#region 任务引导剧情对话
	public static bool IsWareHouseToCommand=false;
	public static bool IsLabToCommand=false;
	/// <summary>
	/// Navigation flags start false, and nothing in this class clears them after use.
	/// </summary>
	public static bool IsJumpMap=false;
	#endregion
	
	//好友系统部分
	public static bool IsGetAllFriend=false;//是否去到了好友数据
	public static bool IsGetFriend=false;
	
	public static bool IsJumpCompose=false;
	
	
	public static bool IsChangeRobot=false;//切换机甲索引跳场景，设置为true
	/// <summary>
	/// Paired with IsChangeRobot. It starts at -1 and has to be set before it can be used as an
	/// index.
	/// </summary>
	public static int ChangeRobotIndex=-1;
	
	public static int ChangeMachinePos=-1;
	/// <summary>
	/// ChangeMachinePos and LinShiChangeMachinePos are independent. Each starts at -1, and copying
	/// between them is left to callers.
	/// </summary>
	public static int LinShiChangeMachinePos=-1;

	public static int MoveToPosIndex=0;
	public static bool isFriendExisted=false;
	public static string playerNiCheng=string.Empty;
	/// <summary>
	/// Starts at 0, a value that cannot be told apart from a real first image id.
	/// </summary>
	public static int headImgId=0;
	//教学关卡ID
	public static int currTeachID=0;
	
	public static GameObject SkipNew;
	
	/// <summary>
	/// A separate dictionary from CommandAllMachine. Entries added to one are not visible in the
	/// other.
	/// </summary>
	public static Dictionary<int,MachineData> CommandMachineDict=new Dictionary<int, MachineData>();
	
	#region 加载完成标示
	
	/// <summary>
	/// Starts false, and nothing in this class sets it.
	/// </summary>
	public static bool IsLoadComplete=false;
	#endregion
	
	#region 加载最高机师时播放的动画相关
	public static bool IsHighestMachine=false;
	#endregion
	
	
	public static bool isEatPeach=false;//是否吃过桃子
	
	//是否战斗胜利
	public static bool IsFightWin=false;
	
	//是否是存摆放位置
	public static bool IsCunPosition=false;

	public static bool IsJuanZhouMoving=false;//是否软件滚动情况中
	
	/// <summary>
	/// Written out as an explicit zero vector, which equals new Vector3().
	/// </summary>
	public static Vector3 BagOffsetPos=new Vector3(0,0,0);
	//背包操作相关
	
	public static  bool[] BagUpdate=new bool[6];
	/// <summary>
	/// BagUpdate above has six flags, indexed 0 to 5 and all false. This index starts at 0, within
	/// that range.
	/// </summary>
	public static int BagBtnIndex=0;
	
	//背包和材料界面关联字段
	public static  bool IsOpenBag=false;
	public static bool IsFromBag=false;
	public static bool IsOpenMachineBag=false;
	/// <summary>
	/// Four separate bag flags. Nothing here keeps them consistent with one another.
	/// </summary>
	public static bool IsOreOpenMahineBag=false;
	public static List<CardPlayData_Finish> newCardPlayData=new List<CardPlayData_Finish>();//战斗结果回来后新的数据处理
	/// <summary>
	/// Starts as a constructed object rather than null, so its members can be read before any
	/// battle result is stored.
	/// </summary>
	public static MachineData newMachineData=new MachineData();//战斗结果回来的新数据
	#region 战斗测试专用部分
	
	//以下是战斗测试专用代码
	//速度列表
	public static List<int> EnemySpeedList=new List<int>();
	/// <summary>
	/// Kept apart from EnemySpeedList. Each list has to be cleared on its own.
	/// </summary>
	public static List<int> PlayerSpeedList=new List<int>();
	#endregion
	
	#region 注册相关的设置部分
	public static string RegPlayerName=string.Empty;
	public static int selectCamp=2;	//默认枫之森
	public static int selectSex=2;	//默认女生

	#endregion
	
	//原材料界面标识
	public static bool IsInOreScene=false;//表示已经进入了原材料场景
	/// <summary>
	/// Starts false, and nothing in this class sets it back after use.
	/// </summary>
	public static bool IsGiveOver=false;//表示已经赠送完毕
	#region 初始化机甲列表
	public static List<GameObject> AllMachineList=new List<GameObject>();//显示机甲模型的列表
	/// <summary>
	/// A different list from AllMachineList, despite the shared comment. Destroyed objects in
	/// either list compare equal to null until removed.
	/// </summary>
	public static List<GameObject> AllMachineListTest=new List<GameObject>();//显示机甲模型的列表
	#endregion
	
	#region 聊天相关部分
	
	
	public static StringInfoType StringType=StringInfoType.Empty;//操作聊天准备情况:0=空；
	
	public static int NpcObjKeyCount=1000;//新聊天频道那派送
	
	public static FriendType MyFriendType=FriendType.Null;//操作好友名单

	
	/// <summary>
	/// Starts on General.
	/// </summary>
	public static ChatChannel MyChatChannel=ChatChannel.General;
	public static List<ChatItem> ChatList=new List<ChatItem>();
	/// <summary>
	/// ChatList and NowChatList are distinct lists. Assigning one field to the other would make
	/// both names alias a single list.
	/// </summary>
	public static List<ChatItem> NowChatList=new List<ChatItem>();
	
	
	
	public static List<ChatItem> GeneralChatList=new List<ChatItem>();
	public static List<ChatItem> GuildChatList=new List<ChatItem>();
	/// <summary>
	/// Three per-channel lists, each its own instance, so a message added to one does not appear in
	/// the others.
	/// </summary>
	public static List<ChatItem> PrivateChatList=new List<ChatItem>();
	
	//聊天频道选中相关操作
	public static List<ChatChannel> ChatCheckList=new List<ChatChannel>();
	
	//05.0227聊天系统添加
	public static int FriendTalkUserId=0;
	/// <summary>
	/// Starts empty, with FriendTalkUserId starting at 0.
	/// </summary>
	public static string FriendTalkPlayerName=string.Empty;

	#endregion

	#region 合成信息相关
	/// <summary>
	/// Shares the 0 start with MaxComposeNum and CurComposeNum.
	/// </summary>
	public static int ComposeID=0;
	
	//下一次加载时应该加载的数量
	public static int MaxComposeNum=0;
	//当前加载的数量
	public static int CurComposeNum=0;
	#endregion

	#region 数据交流相关
	
	//2013－0105 系统消息反馈中使用到的变量，以便确认那个信息被点击，以便做跳数据的操作
	public static int SelectItem_MachineIndex=-1;
	public static int SelectItem_ItemIndex=-1;
	/// <summary>
	/// Like SelectItem_MachineIndex, these start at -1 until a message is clicked.
	/// </summary>
	public static int SelectItem_FriendIndex=-1;
	
	public static bool UpdateBag=false;
	
	public static bool TiaoGuo=false;//跳过的操作【与监听通讯系列】
	
	#endregion	
	
	#region 界面显示

	public static int StartNum=0;
	public static int ListNum=6;
	public static List<FriendCenterData> NotFriend=new List<FriendCenterData>();
	/// <summary>
	/// NotFriend and GameFriend hold different element types, so items cannot be moved between them
	/// without conversion.
	/// </summary>
	public static List<FriendData> GameFriend=new List<FriendData>();

    //公会管理相关
    public static List<GuildShowData> GuildList = new List<GuildShowData>();
	
	//签到开始索引
	public static int SignBeginIndex=-1;//-1表示从开始开始，其他的数字，表示从上次签到数据，隔开一天开始
	
	
	
		
	
	
	
	
	
	public static GameObject UI_PlayerMoney;//需要更新的禁止
	
	//装备升级系操作
	public static byte LeveUpAddNum=1;//要升级的总等级
	
	/// <summary>
	/// byte arithmetic is done in int, so storing a sum back needs a cast. In unchecked code, 255
	/// plus 1 cast to byte becomes 0.
	/// </summary>
	public static byte SmeltUpType=1;//熔炼配方
	
	//仓库界面与command界面公用的
	public static GameObject CurMechineBagBtn;//当前选中的机甲/背包部件的Icon	
	
	#endregion
	
	#region 邀请队友

	/// <summary>
	/// No initializer, so it starts null until an invite target is chosen.
	/// </summary>
	public static FriendCenterData mFriendCenterData;
	#endregion

	#region 魔法

	/// <summary>
	/// -1 start, outside any zero-based index.
	/// </summary>
	public static int MagicFlyImage = -1;
	#endregion
	
	#region 简易版
	
	//战斗外道具分析相关
	public static bool IsCompose=false;
	public static float yMoveDistance=0;
	
	//机甲零件属性
	public static ItemType curItemType=ItemType.NullType;
	
	#region 吸收零件与机甲战斗相关
	
	
	public static bool IsUseMagicSkill=false;//是否使用魔法技能的标识
	/// <summary>
	/// Paired with IsUseMagicSkill. Its 0 start is meaningful only while that flag is set.
	/// </summary>
	public static int MagicSkillId=0;
	#endregion
	
	#region 队友邀请试练
	
	public static bool IsGoTestingBattle=false;
	#endregion
	
	
	//当前分析索引
	public static int curSelectIndex=0;
	public static List<int> AllMachineIndexs=new List<int>();
	/// <summary>
	/// AllMachineIndexs and AllMachineDatas are separate lists, and nothing here keeps their
	/// lengths equal.
	/// </summary>
	public static List<MachineData> AllMachineDatas=new List<MachineData>();
	
	//选择数据分析
	public static List<int> ConfirmAnalyzeItems=new List<int>();
	public static List<int> ConfirmAnalyzeMachine=new List<int>();
	
	public static List<int> StartAnalyzeItems=new List<int>();
	public static List<int> StartAnalyzeMachine=new List<int>();
	/// <summary>
	/// The Confirm and Start lists are four distinct instances. Moving ids between them is up to
	/// callers.
	/// </summary>
	public static bool IsAnalyze=false;
	
	//猎龙者相关
	#region 怪物战斗
	public static bool IsSnatchMonster=false;//是否是猎杀怪物标识
	public static bool IsSkipBattle=false;
	public static GameObject AttackPos;

	/// <summary>
	/// TesingBattleID and SkipBattleId both start from GlobalDefine.BattleTestingBeginID, so they
	/// are equal until one of them is assigned.
	/// </summary>
	public static int TesingBattleID=GlobalDefine.BattleTestingBeginID;//虚拟战斗
	public static int SnatchTargetUserID=0;//猎龙者机师ID
	public static int SnatchComposeID=0;//猎龙者零件ID
	/// <summary>
	/// Starts false. The snatch flags below are independent and are never reset here.
	/// </summary>
	public static bool IsSnatchWin=false;//是否猎龙者战斗胜利

	#endregion
	
	//分析槽的标示
	public static AnalyzeBtn.AnalyzeType CurrAnalyzeType=AnalyzeBtn.AnalyzeType.SpriteSoul;
	//是否是小伙伴的标识
	public static bool IsSmallPartern=false;
	
	
	//是否是猎龙者返回页面
	public static bool IsFromSnatchToOtherUI=false;
	
	public static bool IsSnatchCard=false;
	
	public static bool IsSnatchCardEnd=false;
	public static bool IsSnatchOneTime=false;
	#region 原材料
	/// <summary>
	/// Starts empty rather than null.
	/// </summary>
	public static string curSelectScene=string.Empty;
	#endregion
	#endregion
	
	#region 任务引导
	
	public static BtnType CurrBtnType=BtnType.GoMachineLevelUp;
	
	#endregion
	#region 公会
	//公会管理
	public static int SelectSmallPartenIndex=-1;
	public static int OperateMemberUserId=0;
	/// <summary>
	/// Starts at Normal.
	/// </summary>
	public static GuildMemberType ChangeMemberType=GuildMemberType.Normal;
	#endregion
	//图鉴部分
	public static PictureBtn.PictureListType curPictureListType=PictureBtn.PictureListType.PeoplePicture;
	/// <summary>
	/// Starts at 1 rather than the 0 or -1 used by most ids here.
	/// </summary>
	public static int SelectId=1;
	
	#region 排行榜
	public static List<RankingData> RankingLv=new List<RankingData>();
	public static List<RankingData> RankingPower=new List<RankingData>();
	public static List<RankingData> RankingGuild=new List<RankingData>();
	/// <summary>
	/// A fourth list, distinct from the level, power and guild rankings. If code assigns one of
	/// those lists to it, both fields then share one instance.
	/// </summary>
	public static List<RankingData> CurrRankingList=new List<RankingData>();
	#endregion
	
	//占矿战赢了==区别于以前的条件
	public static bool IsWin=false;
	/// <summary>
	/// IsWin and IsLose are independent bools, so nothing here stops both from being true at once.
	/// </summary>
	public static bool IsLose=false;	
	
	#region 设置游戏中的图片音频相关
	
	public static bool IsMusicBg=true;//音乐开关

	
	public static bool IsSoundEffect=true;//音效开关


	#endregion
	
	#region 组队战标示
	public static int CurrTeamIndex=-1;//选择自己队伍的索引
	/// <summary>
	/// Both team indices start at -1 until a team is chosen.
	/// </summary>
	public static int OtherTeamIndex=-1;//选择对手队伍的索引
	#endregion
	
	//新手开场CG相关
	public static bool isFirstEnterGame=false;//用于标识是否是第一次进入游戏，开场cg结束后设置为true，下次直接跳过去
	
	
	#region 起跳到某一级
	//PVE_我要起跳
	public static int StartLevelValue=-1;
	#endregion
	
	#region 卡牌模拟测试卡牌移动
	
	/// <summary>
	/// The enum starting values in this stretch choose each screen's initial tab until something
	/// assigns another.
	/// </summary>
	public static CardBtn.CardSelectBtn curCardSelectBtn=CardBtn.CardSelectBtn.Machine;
	#endregion
	
	#region 经验分类操作
	public  static ExpBtn.BtnType curExpBtnType=ExpBtn.BtnType.SmallExp;
	
	#endregion
	#region 邮件操作
	 public static MailBtn.MailBtnType curMailBtnType=MailBtn.MailBtnType.All;
	//是否是删除数据集
	public static List<MailData> curDeleteMailDatas=new List<MailData>();
	#endregion
	#region 对战回合
	//04.21
	public static int BattleRound=0;
	#endregion
	#region 重新加载游戏场景
	/// <summary>
	/// Starts at 0, and nothing here increments or resets it.
	/// </summary>
	public static int ReLoadNum=0;
	#endregion
	
	public static GameObject SelectMailItem=null;

	public static bool IsAddEmptyMachine=false;
	/// <summary>
	/// Paired with IsAddEmptyMachine and starts at -1.
	/// </summary>
	public static int AddNewMachineIndex=-1;

	//存储战斗映射表
	public static Dictionary<int,int> FightResult=new Dictionary<int,int>();
	public static bool IsGetAchievement=false;//是否达成成就
	
	public static bool IsUpdateMail=false;//是否在主界面同步更新邮件界面数据
	
	public static bool IsUnlinePvPWin=false;//下线PVP是否胜利

	#region  零件穿戴
	/// <summary>
	/// Starts at BottomWeapon, like the other EquipPos defaults.
	/// </summary>
	public static EquipPos curEquipPos=EquipPos.BottomWeapon;
	
	#endregion
	
	public static GameObject Attack_S=null;
	/// <summary>
	/// Attack_S and Target_S are two separate references, both starting null.
	/// </summary>
	public static GameObject Target_S=null;
	
	//退出大招之前的用户界面
	public static GameObject LastOpenInterface=null;

	/// <summary>
	/// Starts empty but never null.
	/// </summary>
	public static List<UnLineSportsData> UnLineSportsDataList=new List<UnLineSportsData>();
	
	#region 确认信息
	//方法确认
	public static ConfirmFunc CurConfirmFunc=null;
	//确认提示框
	public static string ConfirmTxt=string.Empty;
	
	public static string OwnerUIName=string.Empty;
	/// <summary>
	/// Both name strings start empty.
	/// </summary>
	public static string OpenUIBtnName=string.Empty;
	
	#endregion
	

	
	#region 关闭界面(要修改)
	//主城节点
	public static GameObject UI_MainCity=null;
	
	#region 主城界面
	public static GameObject CityObj=null;//玩家主城
	/// <summary>
	/// Scene object references, null until assigned and again equal to null once Unity destroys
	/// them.
	/// </summary>
	public static GameObject Mouse_Gestures=null;//鼠标手势
	#endregion
	#region 卡牌操作
	
	//记录当前选中的ITEM
	public static GameObject CurEnableObj=null;
	/// <summary>
	/// Independent of CurEnableObj, and also null at start.
	/// </summary>
	public static GameObject CurCardObj=null;
	
	#region 好友操作
	public static GameObject curFriendItemObj=null;
	#endregion
	
	public static GameObject RightJuanZhou;//右翻页
	/// <summary>
	/// The two page-turn references are set separately.
	/// </summary>
	public static GameObject LeftJuanZhou;//左翻页
	#endregion
	#endregion
	#region
	public static int CurrComposeFinishID=0;
	#endregion
	public static string curOpenMachineInfoType=string.Empty;
	#region 物品详细界面与仓库界面公用物体
	
	public static string curOpenItemTool=string.Empty;		//当前操作的背包类型，如果鼠标点击的是物品，并打开物品信息界面，这个函数记录着打开的是属于那类型的界面
	public static string DetailName=string.Empty;				//物品的名称
	public static EquipPos SelectEquipPos=EquipPos.BottomWeapon;		//物品的装备位置
	public static ItemData SelectTeamItemData=null;	//当前操作物品对象，队伍/过程界面用到的标识
	/// <summary>
	/// Starts at 0, a valid index, unlike the -1 sentinels.
	/// </summary>
	public static int CurrSelectItemIndex=0;
	
	public static float Xdelta=0;
	
	public static int CardMoveCount=0;
	
	public static int MovePointCount=0;
	
	public static bool IsCouldCount=false;
	
	/// <summary>
	/// The card movement counters start at 0 and the flags start false.
	/// </summary>
	public static bool IsCardCouldStop=false;
	#endregion
	#region 装备界面

	public static bool isChangeEquipInTeam=false;
	public static bool isEquipInTeam=false;
	public static bool isSmeltEquipItemInBag=false;
	/// <summary>
	/// Four independent equipment flags, all false at start.
	/// </summary>
	public static bool isEquipItem=false;

	/// <summary>
	/// 装备类型几类 请参考MachineData中类型标示
	/// </summary>
	public static List<EquipPos> AllEquipTypeList=new List<EquipPos>();
	#endregion
	
	#region 进入原材料，打开零件袋子。遍历属性容器列表，传入对应的类型
	/// <summary>
	/// Starts empty, filled by callers.
	/// </summary>
	public static List<ItemType> SelectItemTypeList=new List<ItemType>();

	//选中的出售物品
	public static List<GameObject> SelectSellItems=new List<GameObject>();
	#endregion
	//成就相关
	public static List<GameObject> MachinePieceItems=new List<GameObject>();
	
	
	//可领取成就列表显示相关
	public static List<GameObject> AchieveItemLevelList=new List<GameObject>();
	public static List<int> CouldGetAchieveIDs=new List<int>();//需要更新成就状态的IDs
	/// <summary>
	/// Null until a reward is claimed.
	/// </summary>
	public static AchievementItem curAchievementItem=null;//当前领奖的成就
	//快速战斗
	public static int curMachinePieceIndex=0;
	public static int showMachinePieceNum=10;
	/// <summary>
	/// showMachinePieceNum starts at 10 and curMachinePieceIndex at 0. They are independent values.
	/// </summary>
	public static bool isQuickBattle=false;

	//向左加载
	public static bool isCouldLoadMore=false;
	/// <summary>
	/// isCouldLoadMore and isCouldLoadLess are separate flags, both false at start.
	/// </summary>
	public static bool isCouldLoadLess=false;

	public static int AddRoleIndex=-1;//添加角色的物体

	public static bool IsChangePos=false;
	/// <summary>
	/// Independent of IsChangePos.
	/// </summary>
	public static bool IsPhaseUpItem=false;//使用材料突破/强化

	#region 赠送
	public static int curGiveItemIndex=0;//赠送的索引
	/// <summary>
	/// Null until a gift item is chosen.
	/// </summary>
	public static ItemData curComposeItemData=null;//赠送的材料
	#endregion
	
	#region 战斗测试专用部分
	public static int TestRandomMonster=0;
	public static BagItem NeedUpdateBagItem=null;
	/// <summary>
	/// The outer list starts empty, and each inner list has to be created before ints can be added
	/// to it.
	/// </summary>
	public static List<List<int>> TestRandomMonsterList=new List<List<int>>();
	#endregion
	
	public static List<MachineDef> CurrPictureMachineDefs=new List<MachineDef>();
	public static List<GameObject> CurrComposeItems=new List<GameObject>();
	public static int TestRandomMonsterIndex=-1;
	/// <summary>
	/// Starts at 1, the same as BattleRoundCount.
	/// </summary>
	public static int BattleSpeed=1;
	
	//测试代码
	public static UiCtrl curUictrl=new UiCtrl() ;
	#region 战斗播放测试专用
	public static int num=0;
	#endregion
	
	#region 初始化卡牌界面
	public static bool IsFirstPast=false;
	public static bool IsEquipCard=false;
	public static bool IsGetCarding=false;
	/// <summary>
	/// Starts empty rather than null.
	/// </summary>
	public static string SelectBtnName=string.Empty;
	#endregion

	
	#region PVE_运矿车
	public static int OreGuardianIndex=-1;				//矿场守护者的机器Index
	public static int StoveIndex=-1;						//炉子的Index
	/// <summary>
	/// Three slots, indexed 0 to 2 and all starting at 0.
	/// </summary>
	public static int[] OreRewardMoney=new int[3];		//运矿金额
	#endregion
	#region Ui_表演

	public static bool IsExhibition=false;//是否是表演，仓库界面专用
	/// <summary>
	/// Starts at 0, beside the IsExhibition flag.
	/// </summary>
	public static int ExhibitionTurn=0;//表演的回合
	#endregion
	public static bool isOneTimeCard=true;
	public static bool isInPicture=false;//是否是图鉴
	public static bool isSearchFriend=false;//搜索好友
	
	public static bool isUpdate=true;//可以更新
	
	/// <summary>
	/// isUpdate and isEnableUpdate are distinct flags, both starting true.
	/// </summary>
	public static bool isEnableUpdate=true;//可以刷新
	
	
	public static bool isClearItemGive=false;
	
	//0406临时代码，解决多次加载报错
	public static bool isLoadingCard=false;
	/// <summary>
	/// The same dictionary rules apply: Add throws on a duplicate name, and the indexer overwrites
	/// it.
	/// </summary>
	public static Dictionary<string,GameObject> CardMachineDictionary=new Dictionary<string, GameObject>();

	//机甲列表随机数组
	public static List<int> CardObjRandomNum=new List<int>();

	//加载机甲数据
	public static List<MachineData> CurNewMachineDatas=new List<MachineData>();	
	public static List<MachineData> CurShowMachineDatas=new List<MachineData>();	
	public static List<MachineData> CurRemoveMachineDatas=new List<MachineData>();
	/// <summary>
	/// Four distinct MachineData lists. One object can sit in several of them at once, and removing
	/// it from one leaves it in the others.
	/// </summary>
	public static List<MachineData> CurStartRemoveMachineDatas=new List<MachineData>();
	


	//加载成就列表
	
	// show_type 1：每日（首次任务） 2：等级 3：其他（累计）
	public static List<int> CurNotShowAchieveEveryDayIDs=new List<int>();	//应该显示，但是显示在了等级类型的列表里，需要剔除
	public static List<int> CurShowAchieveEveryDayIDs=new List<int>();	//当前每日成就（首次任务）
	public static List<int> CurShowAchieveLevelIDs=new List<int>();		//当前等级成就
	public static List<int> CurShowAchieveOtherlIDs=new List<int>();	//当前其他成就（累计）


	//加载机甲零部件数据列表
	public static List<int> CurShowMachineDefIDs=new List<int>();	
	public static List<int> CurShowItemDefIDs=new List<int>();	//需要加载的背包物品列表
	//20130422
	public static List<int> NewItemDefIDs=new List<int>();	//新增的背包物品列表
	public static List<int> CurRemoveItemDefIDs=new List<int>();	//需要剔除的背包物品列表
	
	#region 重建PVP
	public static List<string> AllBagBtnNames=new List<string>();
	/// <summary>
	/// Two separate lists of button names.
	/// </summary>
	public static List<string> AllMachineBtnNames=new List<string>();
	
	//首次进入获取信息
	public static bool isFirstGet=true;
	
	#endregion
	
	//20130423
	public static GameObject CameraObj;
	/// <summary>
	/// CameraObj and CameraPlayer start null.
	/// </summary>
	public static GameObject CameraPlayer;
	
	
	//玩家正式账号
	public static string Username=string.Empty;
	/// <summary>
	/// Starts empty, like Username.
	/// </summary>
	public static string Password=string.Empty;
	
	
	
	

	/// <summary>
	/// Returns true only for PVE, Snatch, Testing, PVP_UnLine, PVP_OnLine and PVP_Ore. Every other
	/// BattleType, including the starting Login, yields false. It reads the field at call time, so
	/// its answer follows whatever was last assigned to EnterBattleType.
	/// </summary>
	public static bool IsBattle()
	{
		// The || chain stops at the first match. For example, with PVP_Ore the first five
		// comparisons fail and the sixth returns true.
		if(EnterBattleType==BattleType.PVE||EnterBattleType==BattleType.Snatch
			||EnterBattleType==BattleType.Testing
			||EnterBattleType==BattleType.PVP_UnLine
			||EnterBattleType==BattleType.PVP_OnLine
			||EnterBattleType==BattleType.PVP_Ore)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Null until assigned, and it compares equal to null again once Unity destroys the object.
	/// </summary>
	public static GameObject MainCity=null;//前端初始主城的界面
	
	
	#region  退出进入界面检测
	public static GameObject curHideUI_Back=null;//获取当前隐藏的界面，并隐藏
	#endregion
	
	#region 背包排序
	
	public static WeaponType SortWithWeaponType=0;
	/// <summary>
	/// Both enum fields are set from the literal 0, which C# converts to any enum. The value is
	/// whichever member equals 0, or no named member if none does.
	/// </summary>
	public static ItemLevel SortWithItemLevel=0;
	#endregion
	
	public static bool IsDownLoad=true;
	
	//封装一个记录异动的物品ID的集合。
	public static List<ItemData> BattleRewardItem=new List<ItemData>();
	
	//异动的零件ID
	public static List<int> DifferentItemIDList=new List<int>();
	
	#region 自定义技能
	//用于创建新角色返回时使用的
	public static bool BackToCreatRole=false;
	#endregion
	
	//是否跳过大招以后的技能回合
	public static bool IsSkipBattleEnd=false;
	
	//播放一个技能有几个效果
	public static int EffectNum=0;
	public static bool IsAddNewRole=false;//是否添加新的用户角色
	
	public static bool IsFriendSkill=false;//是否释放了好友技能
	
	public static bool IsVsOtherPlayer=false;//是否是和玩家战斗
	
	public static bool IsChangeXianFeng=false;//是否改变先锋的位置与被操纵者的位置
	public static bool IsUseNearSkill=false;//当前是否是有不同技能ID被操作了
	
	public static int SelectFBRewardIndex=0;//选中的副本礼袋
	public static int CurrentStageStar=0;//当前关卡已获取的星级
	
	/// <summary>
	/// The battle-mode flags here start false and are independent of one another.
	/// </summary>
	public static bool IsShuaGuai=false;//副本战斗单刷标记
	#region 热血探索
	public static int TestingType=0;//热血探索战斗类型
	#endregion
    #region 重构体力倒计时
    public static float AddVITLeftTime = 0;
    #endregion
    #region 重构设置部分
    /// <summary>
    /// Starts at 1.
    /// </summary>
    public static int BattleRoundCount=1;//是否连续战斗设置，默认为1
	#endregion
	#region 魔法与回合战斗相关
	public static Dictionary<int,MagicData> MagicDict=new Dictionary<int,MagicData>();
	public static List<int> MagicIndexList=new List<int>();
	/// <summary>
	/// Three separate containers. Nothing here keeps their contents consistent with each other.
	/// </summary>
	public static List<int> MagicCDList=new List<int>();
	#endregion
	
	public static int QuitTime=0;
    public static bool IsBattleFailGoto = false;
    public static int AddMachineID=0;
    public static int BattleStarNum=0;//本次战斗获得的星数
	#region 内存优化
	/// <summary>
	/// WWW objects stay referenced, together with their downloaded data, while they remain in this
	/// dictionary. WWW implements IDisposable, so removing an entry and disposing it are separate
	/// steps.
	/// </summary>
	public static Dictionary<string,WWW> BundleList=new Dictionary<string, WWW>();
	#endregion
	
	//单刷战斗结束界面相关
	public static List<GameObject> SellItems=new List<GameObject>();
	/// <summary>
	/// The indexer throws for an item id that is not yet present.
	/// </summary>
	public static Dictionary<int,int> ItemDefIDToNum=new Dictionary<int, int>();
	public static List<ItemData> SellItemDataList=new List<ItemData>();//物品转换返回界面零件展示使用的数据列表
	
	
	public static float CountTime=0.8f;
	/// <summary>
	/// Starting values, mutable and shared by every caller.
	/// </summary>
	public static float MoveSpeed=3;
	
	
	public static string WillChangeScene=string.Empty;//准备切换的场景名字
	public static string RemindStr=string.Empty;//用户提示语言
	
	#region 机师切换 根据零件ID切换机械
	//为了机师  11900130  地狱雪人头 并且本次打开的界面有机械所以直接打开机械相关的界面进行切换
	public static int SelectPieceMachineDefID=-1;
	#endregion
	#region 统计资料
	public static bool LoadMachine_CanUse=false;
	public static string LoadMachine_PosName=string.Empty;
	public static int LoadMachine_Index=0;
	/// <summary>
	/// Null until a machine is loaded, while LoadMachine_Index starts at 0.
	/// </summary>
	public static MachineData LoadMachine_MachineData=null;
	#endregion
	#region 新界面
	
	public static int SelectMachineDefID=0;
	#endregion
	/// <summary>
	/// Starts at 0, separate from SelectMachineDefID.
	/// </summary>
	public static int curSelectPictureMachineIndex=0;
	
	#region 背包相关
	
	public static List<GameObject> DeleteItemList=new List<GameObject>();
	public static List<GameObject> BagItems=new List<GameObject>();
	public static int ShowBagItemNum=20;//界面背包最大显示数量
	public static int CurBagItemIndex=0;
	
	public static int curStartIndex=0;
    public static int curIndexx=0;
	/// <summary>
	/// The bag paging counters all start at 0.
	/// </summary>
	public static int moveCount=0;
	
	public static int LoadDir=1;//1为向右加载

	#endregion
    #region 重构扫描方案
    public static int SkipRound = 0;//跳过回合数
    public static int SkipBattleId = GlobalDefine.BattleTestingBeginID;//跳过回合数对应的怪物
    public static int MachineDeadNum = 0;//战斗失败判断：前端正常玩家机甲0死亡数

    public static int BodyDeadNum = 0;//战斗失败判断：前端正常玩家机师的死亡数
    
    #endregion
    #region 技能名字重置
    //重置技能名字
    public static void ResetSkillName(MachineType Type=MachineType.NullType)
	{
		// GameObject.Find returns only an active object with that exact name, and returns null
		// otherwise. When either label is inactive or missing, its branch is skipped without
		// error.
		GameObject go1=GameObject.Find("SkillName");
		GameObject go2=GameObject.Find("SkillName_Effect");
		if(go1!=null)
		{
			// The found object must carry a UILabel. Otherwise GetComponent returns null and
			// setting text throws NullReferenceException.
			go1.GetComponent<UILabel>().text=string.Empty;
		}
		
		if(go2!=null)
		{
			go2.GetComponent<UILabel>().text=string.Empty;
			// Clears the text first, then runs the object's NGUI TweenPosition backwards. The
			// object also needs a TweenPosition, or this call throws.
			go2.GetComponent<TweenPosition>().PlayReverse();
		}
		
	}
	#endregion
    //难度选择盒子列表；
    public static List<GameObject> DifficultyLevelSlotList = new List<GameObject>();
	//是否开启摄像机视角
	public static bool IsOpenCamram=true;

    #region 相机移动

    /// <summary>
    /// A float starting value, shared by every caller and never changed in this class.
    /// </summary>
    public static float ConstMoveTime = 30f;

    #endregion

}
