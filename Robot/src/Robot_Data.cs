using System.Net.Sockets;

namespace Robot
{
	#region 能力枚举
	// 底层数据类型

	public enum SkillType
	{
		NullType = 0,
        /// <summary>
        /// ZhuDongType is the only active skill type; types 2 to 6 are passives, each fired by the
        /// event named in its comment.
        /// </summary>
        ZhuDongType = 1,        //主动技能:可反击(单体/群体) 技能CD：2回合
        TypeBeiDong_Enter = 2, //入场被动：入场触发
        TypeBeiDong_Attack = 3, //攻击时被动：攻击时触发（free）
        TypeBeiDong_Damage = 4, //受击时被动：受击时触发（free）
        TypeBeiDong_Dead = 5, //死亡时被动：死亡时触发
        TypePassive = 6, //永久类被动：出现在战斗中就一直触发
	}

	public enum SkillDamageType
	{
		NullType = 0,
		AttackType = 1,
		MigicType = 2,
		Physical = AttackType,
		PhysicalDamage = AttackType,
		Skill = MigicType,
		Magic = MigicType,
	}
	public enum SkillAttackType
	{
        AllType = 0,      //友方或敌方
        FriendType = 1,   //友方
        TargetType = 2,   //敌方
        Horizontal = TargetType,  //敌方
        Music = 5,
        SkillAttackType_DP = TargetType,  //敌方
        SkillAttackType_MP = FriendType,  //友方
        SkillAttackType_Remote = TargetType,  //敌方
        Vertical = FriendType,    //友方
    }

	public enum SkillDistanceType
	{
		NullType = 0,
		Distance_Attack = 1,
		Distance_Range = 2,
		SkillDistanceType_Remote = Distance_Range,
	}

	public enum SkillShowType
	{
		NullType = 0,
		AttackType = 1,
		BuffType = 2,
	}

	public enum RangeType
	{
		NullType = 0,
		Range_Front = 1,
		Range_Vertical = 2,
		Range_T = 3,
		Range_Back = 4,
		Range_All = 5,
		Range_RandomTwo = 6,	// 随机两个人
		Range_RandomOne = 7,	// 随机一个人
	};

	public enum AbilityTargetType
	{
		NullType = 0,

		Type_Di_Front = 1,			// 前
		Type_Di_Back = 2,			// 后
		/// <summary>
		/// The HP_Low targets pick at random when several units tie for the lowest health.
		/// </summary>
		Type_Di_HP_Low = 3,			// 血量最少的一个敌人(多个随机)
		Type_Di_RandomTwo = 4,		// 敌方随机两个
		Type_Me_HP_Low = 5,			// 血量最少的一个友军(多个随机)
		Type_Me_RandomOne = 6,		// 友军随机一个，取自己
		Type_Me_RandomTwo = 7,		// 友军随机两个，取对方
		Type_Me = 8,				// 是自己
		Type_Di_AttackMax = 9,		// 攻击最高的一个敌方
		/// <summary>
		/// Values 10 to 13 use the same names as RangeType's Range_Front to Range_Back, but their
		/// numbers are shifted: Range_Front is 1 in RangeType and 10 here, so the two enums cannot
		/// be cast into each other.
		/// </summary>
		Range_Front = 10,			// 前
		Range_Vertical = 11,		// 竖
		Range_T = 12,				// T
		Range_Back = 13,            // 后
		Range_Di_All = 14,          // 敌人全体
		Type_Di_RandomOne = 15,     // 敌人任意1人	
		Range_Me_All = 16,          // 我方全体	
		ALL_ENEMY = Range_Di_All,			// 敌人全体
		AllEnemy = Range_Di_All,			// 敌人全体
		AllSelf = Range_Me_All,				// 我方全体
		ALL_ENEMY_SCOPE1 = Range_Back,		// 后
		BackDetHp = Range_Back,				// 后
		ALL_ENEMY_SCOPE1_BEHIND = Range_Front,	// 前
		BackEnter = Range_Front,			// 前
		ONLY_BEHIND = Range_T,				// T
		Target = Range_T,					// T
		ONLY_VERTICAL = Range_Vertical,		// 竖
		TargetVertical = Range_Vertical,	// 竖
		BACK_ONE = Type_Di_AttackMax,		// 攻击最高的一个敌方
		WorstAtk = Type_Di_AttackMax,		// 攻击最高的一个敌方
		SELECT_ENEMY = Type_Di_Back,		// 后
		Nearby = Type_Di_Back,				// 后
		ONLY_ONE = Type_Di_Front,			// 前
		SingleEnemy = Type_Di_Front,		// 前
		SELECT_ENEMY_LOWEST_HP = Type_Di_HP_Low,	// 血量最少的一个敌人
		WorstHp = Type_Di_HP_Low,			// 血量最少的一个敌人
		LowestHpEnemy = Type_Di_HP_Low,		// 血量最少的一个敌人
		SELECT_ENEMY_RANDOM = Type_Di_RandomTwo,	// 敌方随机两个
		RandomEnemyRange = Type_Di_RandomTwo,	// 敌方随机两个
		SELECT_ENEMY_LOWEST_HP_N = Type_Me_HP_Low,	// 血量最少的一个友军
		WorstSelfHp = Type_Me_HP_Low,		// 血量最少的一个友军
		SELECT_ENEMY_RANDOM_N = Type_Me_RandomOne,	// 友军随机一个
		RandomSelf = Type_Me_RandomOne,		// 友军随机一个
		SELECT_ENEMY_N = Type_Me_RandomTwo,	// 友军随机两个
		RandomSelfRange = Type_Me_RandomTwo,	// 友军随机两个
		SELF = Type_Me,						// 是自己
		Self = Type_Me,						// 是自己
		SELECT_ENEMY_RANDOM_ONE = Type_Di_RandomOne,	// 敌人任意1人
		RandomEnemyT = Type_Di_RandomOne,	// 敌人任意1人
		RandomEnemy = Type_Di_RandomOne,	// 敌人任意1人
		OneTurnEnemy = 29,
		ThreeTurnEnemy = 50,
		Target_A = 46,
		Target_B = 47,
		Target_C = 48,
		Target_I = 49,
	}

	public enum AbilityType
	{
		NullType = 0,

		Damage_Damage = 1,				// 对血量产生影响
		Damage_Attribute = 2,       	// 对属性产生影响
		Damage_AddHP = 3,           	// 加血
		BeiDong_FanJi = 4,          	// 主动反击
		Damage_AP = 5,					// 行动力
		Clear_XuanYun = 6,          	// 清除‘眩晕’状态
		Clear_AllDebuff = 7,        	// 清除所有Debuff
		FinishKill = 8,             	// 斩杀
		CriticalTrigger = 9,        	// 暴击触发
		KillTrigger = 10,           	// 击杀触发
		DodgeTrigger = 11,          	// 闪避触发
		AttackTrigger = 12,         	// 攻击触发
		SkillAttackTrigger = 13,    	// 技能攻击触发
		ImmunityAll = 14,           	// 免疫所有异常状态触发
		HpLessThenTrigger = 15,     	// 生命值低于的触发
		HpMoreThenTrigger = 16,     	// 生命值高于触发
		Halo = 17,                  	// 光环
		Camp1_Trigger = 18,         	// 炼金族被动触发
		Camp2_Trigger = 19,         	// 魔术族被动触发
		Camp3_Trigger = 20,         	// 巫毒族被动触发
		JianShang_Trigger = 21,     	// 减伤触发
		DOT_Trigger = 22,           	// DOT类型触发
		XuanYun_Trigger = 23,       	// 眩晕触发
		JinQi_Trigger = 24,         	// 禁气触发
		JinJi_Trigger = 25,         	// 禁技触发
		ZiShenHuiXue_Trigger = 26,  	// 补血触发
		Death_Trigger = 27,         	// 死亡触发
		AbilityType_BackAttack = Damage_AddHP,	// 加血(群攻时只对第一个目标)
		AllStateD = Damage_AddHP,		// 加血(取第一效果伤害)
		AttackHp = Damage_Damage,		// 伤害(跳过战斗)
		Bad = Damage_Attribute,			// 天赋属性图标
		BaseInfo = NullType,			// 空效果(跳过)
		Buff = Damage_Damage,			// 伤害或附加状态
		ChangeLife = Damage_AddHP,		// 加血(群攻时只对第一个目标)
		ClearState = Clear_AllDebuff,	// 清除状态
		Cure = Damage_AddHP,			// 加血
		DefenseBuffD = 37,				// 天赋: 降低防御
		HandleAddHp = ZiShenHuiXue_Trigger,	// 天赋: 自身补血
		HandleHitMS = NuQi,				// 天赋: 怒气
		Heal = FinishKill,				// 斩杀
		HpBuffD = 41,					// 天赋: 吸血状态
		HpBuffS = DOT_Trigger,			// 天赋: DOT
		ImmuneDodge = 43,				// 天赋: 免疫Dodge
		ImmuneHide = 44,				// 天赋: 免疫眩晕
		LostHp = Clear_XuanYun,			// 清除眩晕
		LostMp = 46,					// 天赋: 免疫反击
		NuQi = 47,						// 怒气
		Passive = Damage_Damage,		// 状态图标
		Positive = Damage_Damage,		// 伤害
		SilenceS = JinJi_Trigger,		// 天赋: 禁技
		SkillIn = Damage_Attribute,		// 天赋属性图标
		StateD = Damage_Damage,			// 天赋: 附加状态
		UsedLimiting = NullType,		// 空效果(跳过战斗)
		Attribute = Damage_Attribute,
		AddHP = Damage_Attribute,		// 天赋: 属性(含生命)
		LevelUp_SkillAttackTrigger = SkillAttackTrigger,
		LevelUp_CriticalTrigger = CriticalTrigger,
		LevelUp_KillTrigger = KillTrigger,
		LevelUp_AttackTrigger = AttackTrigger,
		LevelUp_HpLessThenTrigger = HpLessThenTrigger,
		LevelUp_HpMoreThenTrigger = HpMoreThenTrigger,
		LevelUp_DodgeTrigger = DodgeTrigger,
		LevelUp_ImmunityAll = ImmunityAll,
		LevelUp_JianShang = JianShang_Trigger,
		LevelUp_Deadth = Death_Trigger,
		AbilityType_Buff = Damage_Damage,
	};

	public enum AbilityState
	{
		NullType = 0,

		Dot = 1,			// DOT类型(-5%生命值伤害 x回合)
		XuanYun = 2,    	// 眩晕
		JiaXue = 3,     	// 加血
		FanShang = 4,   	// 反伤
		ChenMo = 5, 		// 沉默(技能封印)
		ZhiLiaoXiaoGuo = 6,	// 治疗效果
		JinQi = 7,          // 禁气
		AbilityState_FanJi = FanShang,	// 反击(反伤)
		AbilityState_Seal = JinQi,		// 禁气
		Attack = NullType,				// 攻击效果(无状态)
		Counter = FanShang,				// 反击(反伤)
		Crit = Dot,						// DOT(记下攻击者攻击力)
		Damage = Dot,					// 掉血
		Dodge = 14,						// 闪避状态
		Dumb = ChenMo,					// 沉默
		FangyuDown = 16,				// 防御下降
		Fenu = JinQi,					// 禁气(跳过战斗)
		Hide = XuanYun,					// 眩晕
		HurtHp = Dot,					// 掉血
		HurtSteal = 20,					// 吸血
		Locked = 21,					// 图标71
		Normal = NullType,				// 无状态
		NotBeSelect = 23,				// 图标61
		NotSelect = 24,					// 图标91
		NotUseSkill = ChenMo,			// 沉默(不能放技能)
		SKILL_CHANGE_STATE = ChenMo,	// 闷棍(不能放技能)
		Stealth = 27,					// 图标81
		冰冻 = ChenMo,					// 不能放技能
		AbilityState_XuanYun = XuanYun,
		Silence = ChenMo,
		Dizzy = XuanYun,				// 眩晕
		None = NullType,
		Nomal = NullType,
		AbilityState_Normal = NullType,
	};

	#endregion

	#region 属性枚举
	public enum AttributeType
	{
		NullType = 0,

		Type_Life = 1,				// 生命值
		Type_Def = 2,				// 防御力
		Type_DefMagic = 3,			// 魔抗
		Type_Speed = 4,				// 速度(无AP机制没用)
		Type_Attack = 5,			// 攻击力
		Type_AttackRate = 6,		// 攻速(无AP机制没用)
		Type_Dodge = 7,				// 闪避(无风光机制没用)
		Type_CriticalRate = 8,		// 暴击几率(无风光机制没用)
		Type_CriticalNotRate = 9,	// 暴击抵抗几率(无风光机制没用)
		Type_CriticalDamage = 10,	// 暴击伤害(无风光机制没用)
		Type_CriticalNotDamage = 11,// 暴击抵抗伤害(无风光机制没用)
		Type_HelpEffect = 12,		// 辅助效果
		AddHitRate = Type_AttackRate,	// 命中
		AddRange = 14,					// 远程攻击
		AddTotalAttackRate = 15,
		AttackPower_TwoHand = 16,		// 双手攻击
		Attack_Negative = 17,			// 攻击降低
		AvoidHurt = Type_Dodge,			// 闪避
		CureUp = 19,					// 治疗加成
		Damage = Type_Attack,			// 攻击力
		DefenceA = Type_Def,			// 防御力
		DefenceB = Type_DefMagic,		// 魔抗
		Life_Negative = 23,				// 生命降低
		MP = 24,						// 怒气
		Ma_Ti = 25,						// 麻痹
		MagicAttackPower = 26,			// 魔法攻击
		Shun_xing = 27,
		Str_HeroAttack_A = Type_Attack,	// 攻击力
		Atk = Type_Attack,
		Attack = Type_Attack,
		AttackPower = Type_Attack,
		AttackRate = Type_AttackRate,
		Crit = Type_CriticalRate,
		CritRate = Type_CriticalRate,
		Critical = Type_CriticalRate,
		CriticalHit = Type_CriticalRate,
		Def = Type_Def,
		DefMagic = Type_DefMagic,
		DefPower = Type_Def,
		Dodge = Type_Dodge,
		DodgeRate = Type_Dodge,
		Hp = Type_Life,
		Life = Type_Life,
		MagicDef = Type_DefMagic,
		MagicDefPower = Type_DefMagic,
		Mp = MP,
		Spd = Type_Speed,
		Speed = Type_Speed,
		AddAttackRate = Type_AttackRate,
		AddDef = Type_Def,
		AddAttack = Type_Attack,
		AddMagicDef = Type_DefMagic,
		AddSpeed = Type_Speed,
		CriticalRate = Type_CriticalRate,
		Defend = Type_Def,
	};
	#endregion

	#region 道具枚举
	public enum EquipPos
	{
		/// <summary>
		/// EquipPos_Null is -1 so that 0 can stand for a real slot, Item_Weapon; a default of 0
		/// would quietly point at the weapon slot.
		/// </summary>
		EquipPos_Null = -1,			// 空
		Item_Weapon = 0,			// 武器
		Item_Equip = 1,				// 装备
		Item_Book = 2,				// 魔典
		Item_Necklace = 3,			// 项链
		Item_Ring = 4,				// 戒指
		Item_Magic = 5,				// 卷轴
		Item_Accessory = 6,			// 背面装备
		Item_Pet = 7,				// 宠物
		Item_Fashion = 8,			// 时装
		BottomWeapon = Item_Weapon,	// 武器
		Head = 10,					// 机甲头部
		EquipPos_RobotLeft = Item_Weapon,
		EquipPos_RobotRight = Item_Equip,
		EquipPos_RobotUp = Item_Book,
		EquipPos_RobotDown = Item_Necklace,
		EquipPos_RobotBack = Item_Ring,
		EquipPos_RobotMagic = Item_Magic,
		左手右手 = Item_Weapon,
		Book = Item_Book,
		EquipPos_NULL = EquipPos_Null,
		Magic = Item_Magic,
		None = EquipPos_Null,
		Ring = Item_Ring,
		Weapon = Item_Weapon,
	}

	public enum WeaponType
	{
		NullType = 0,
		Zhang = 1,		// 法杖
		/// <summary>
		/// BiShou through FaQi have no explicit values, so they take 2 to 6 in order; putting a new
		/// member in the middle renumbers every member after it.
		/// </summary>
		BiShou,			// 匕首
		AnQi,			// 暗器
		Qiang,			// 长枪
		Jian,			// 长剑
		FaQi,			// 法器
		Area = Zhang,		// 法杖
		ChangBing = Qiang,	// 长兵
		Conceal = BiShou,	// 匕首
		Control = FaQi,		// 法器
		DanBing = Jian,		// 短兵
		Dark = AnQi,		// 暗器
		Max = NullType,		// 不筛选
		Melee = Jian,		// 短兵
		Range = Qiang,		// 长兵
		FaZhang = Zhang,
		NONE = NullType,
	}

	public enum ItemType
	{
		NullType = 0,
		Waste = 1,				// 杂质道具和磨石
		Equip = 2,				// 装备道具(玩家允许无限佩戴，记得排重)
		Weapon = 3,				// 武器道具(玩家只允许佩戴一个，强制附赠给你，记得排重)
		Magic = 4,				// 魔法道具(玩家允许无限佩戴，记得排重)
		Accessory = 5,			// 附属道具(玩家只允许佩戴一个，强制附赠给你，记得排重)
		Pet = 6,				// 武宠道具(玩家只允许佩戴一个，强制附赠给你，记得排重)
		Fashion = 7,			// 时装道具(玩家只允许佩戴一个，强制附赠给你，记得排重)
		Book = 8,				// 魔典道具(玩家只允许佩戴一个)
		Necklace = 9,			// 项链道具(玩家只允许佩戴一个)
		Ring = 10,				// 戒指道具(玩家只允许佩戴一个)
		Piece_Machine = 11,		// 装备碎片
		Piece_Item = 12,		// 道具碎片
		Piece_BookMagic = 13,	// 魔典卷轴碎片
		ADORN = Necklace,			// 项链
		AddHead = Book,			// 天书(百分比加成)
		Amor = Equip,			// 护甲
		AmorDebris = Piece_Machine,	// 护甲碎片
		AmorHead = Necklace,		// 项链(生命、法防)
		Arm = Magic,				// 法宝(攻击、生命)
		Chest = Ring,			// 戒指(攻击、回避)
		Clothes = Ring,			// 戒指(攻击、回避)
		Collection = Piece_Item,	// 道具碎片
		Consume = 23,			// 消耗品页签
		CouldSell = 24,			// 可出售页签(非道具类型)
		Debris = Piece_Machine,	// 装备碎片
		ExpBook = Piece_BookMagic,	// 魔典卷轴碎片
		FaBaoBoard = Magic,		// 法宝
		Fragment = Piece_Machine,	// 装备碎片
		Gun = Weapon,			// 武器
		Hand = Necklace,			// 项链(生命、法防)
		Head = 31,				// 机甲头部
		Heart = Equip,			// 装备(生命、物防)
		Hero = Piece_Machine,		// 武将碎片
		IT_ArmorDef = Equip,		// 装备(生命、物防)
		IT_CardPiece = Piece_Machine,	// 卡牌碎片
		IT_Coin = Waste,			// 杂质道具
		IT_MagicArmorDef = Necklace,	// 项链(生命、法防)
		IT_Money = Waste,		// 杂质道具
		IT_PavilionDef = Book,		// 天书
		IT_Talisman = Magic,		// 法宝
		IT_TalismanAttack = 41,	// 命中、法防道具
		IT_TalismanPart = Piece_BookMagic,	// 法宝碎片
		IT_WeaponFar = Ring,		// 戒指(攻击、回避)
		IT_WeaponNear = Weapon,	// 武器
		ItemType_MagicAttribute = Magic,	// 魔法道具
		MachineBody = Piece_Machine,	// 机体碎片
		MachineCore = Piece_Machine,	// 机体碎片
		MachineItem_PieceAux = PieceItem,	// 碎片页签
		MachineItem_PieceMain = PieceItem,	// 碎片页签
		Material = Waste,		// 杂质道具和磨石
		Mount = ZhaoMuLing,		// 招募令
		OtherItem = Waste,		// 可叠加的杂质道具
		Piece = Piece_Item,		// 道具碎片
		Skill = 54,				// 命中、法防道具
		Tab_Machine = 55,		// 符文页签(非道具类型)
		TiShuBoard = Book,		// 天书
		Warcraft = Book,			// 天书(百分比加成)
		WeaponDebris = 58,		// 武器碎片
		WeaponItem_PieceAux = Equip,	// 碎片合成的装备
		WeaponItem_PieceMain = Weapon,	// 碎片合成的武器
		ZhaoMuLing = 61,			// 招募令
		mcpet = Pet,				// 武宠
		五经材料 = Waste,			// 杂质道具
		任务 = Waste,				// 杂质道具
		星玉碎片 = Piece_Item,		// 道具碎片
		装备精炼材料 = Waste,		// 磨石
		ItemType_Clothes = Ring,	// 戒指
		None = NullType,
		PieceItem = Piece_Item,
		equip = Equip,
		magic = Magic,
		waste = Waste,
		weapon = Weapon,
	}

	public enum ItemLevel
	{
		NullType = 0,
		ItemLevel_1 = 1,		// 白品质
		ItemLevel_2 = 2,		// 绿品质
		ItemLevel_3 = 3,		// 蓝品质
		ItemLevel_4 = 4,		// 紫品质
		ItemLevel_5 = 5,		// 金品质
		ItemLevel_6 = 6,		// 红品质
		Advance = ItemLevel_2,			// 绿品质
		Biology = ItemLevel_4,			// 紫品质
		Epic = ItemLevel_4,				// 紫品质
		Excellent = ItemLevel_3,		// 蓝品质
		General = ItemLevel_1,			// 白品质
		Good = ItemLevel_3,				// 蓝品质
		ITEM_CLASS_LEMON = ItemLevel_6,	// 橙(红品质)
		Legend = ItemLevel_5,			// 金品质
		Legendary = ItemLevel_5,		// 金品质
		Macrobiotic = ItemLevel_6,		// 橙(红品质)
		Max = NullType,					// 不筛选
		Normal = ItemLevel_1,			// 白品质
		Orange = ItemLevel_5,			// 金品质
		Perfect = ItemLevel_4,			// 紫品质
		Sophisticated = ItemLevel_2,	// 绿品质
	}

	public enum SmeltUpType
	{
		/// <summary>
		/// The enum starts at -1 so that Type_Attack can be 0, but the byte field in
		/// PK_ItemSmeltUp_CMD cannot hold -1.
		/// </summary>
		NullType = -1,
		Type_Attack = 0,		// 增加物攻
		Type_Def = 1,			// 增加物防
		Type_DefMagic = 2,		// 增加魔抗
		Type_Life = 3,			// 增加生命
		Type_Damage = 4,		// 增加物理减伤
		Type_DamageNot = 5,		// 增加魔法减伤
		Attack = Type_Attack,
		HP = Type_Life,
		ReduceDamage = Type_Damage,
		ReduceMagicDamage = Type_DamageNot,
	}

	public enum MailType
	{
		NullType = 0,
		System = 1,			// 系统邮件
		PVP_Unline = 2,		// 离线PVP
		Snatch = 3,			// 掠夺
		Ore = 4,			// 矿场
		MAIL_ADVERTISING = System,	// 广告(系统邮件)
		MAIL_COMMON = System,	// 普通(系统邮件)
		MAIL_GAME = System,		// 游戏(系统邮件)
		MAIL_WARNING = System,	// 警告(系统邮件)
		planetCave = Ore,		// 星球矿洞(矿场)
	}

	#endregion

	#region 符文枚举

	public enum MachineType
	{
		NullType = 0,
		TypeCamp_1 = 1,		// 炼金族
		TypeCamp_2 = 2,		// 魔术族
		TypeCamp_3 = 3,		// 巫毒族
		Human = TypeCamp_1,		// 人
		People = TypeCamp_1,	// 人
		坦克 = TypeCamp_1,
		Demon = TypeCamp_2,		// 妖
		Monster = TypeCamp_2,	// 妖
		Yao = Demon,
		自走炮 = TypeCamp_2,
		Fairy = TypeCamp_3,		// 仙
		Immortal = TypeCamp_3,	// 仙
		Machine = TypeCamp_3,	// 机械
		战斗机 = TypeCamp_3,
	}

	public enum MagicItemTriggerType	// 魔符技能触发类型
	{
		NullType = 0,
		TriggerType_Dead = 1,			// 死亡触发
		TriggerType_OneRound = 2,		// 第一回合结束时触发
		TriggerType_TwoRound = 3,		// 第二回合结束时触发
		TriggerType_ThreeRound = 4,		// 第三回合结束时触发
		TriggerType_Dizzy = 5,			// 眩晕触发
		TriggerType_Dodge = 6,			// 闪避触发
		TriggerType_HitCritical = 7,	// 造成暴击触发
		TriggerType_ByCritical = 8,		// 受到暴击触发
		TriggerType_PowerFull = 9,		// 气满
		/// <summary>
		/// The DamageRate suffix numbers run against the thresholds: _1 fires below 25%, _2 below
		/// 50% and _3 below 75%.
		/// </summary>
		TriggerType_DamageRate_1 = 10,	// 生命低于25%
        TriggerType_DamageRate_2 = 11,	// 生命低于50%
        TriggerType_DamageRate_3 = 12,	// 生命低于75%
        MagicItemTriggerType_WFRYW = TriggerType_Dead,	// 死亡触发
        SkillType = TriggerType_OneRound,		// 第一回合结束时触发
        TwoRoundType = TriggerType_TwoRound,	// 第二回合结束时触发
        ThreeRoundType = TriggerType_ThreeRound,	// 第三回合结束时触发
        SuccssCtr = TriggerType_Dizzy,			// 眩晕触发
        EveryHit = TriggerType_Dodge,			// 闪避触发
        AttackCritical = TriggerType_HitCritical,	// 造成暴击触发
        DefendCritical = TriggerType_ByCritical,	// 受到暴击触发
        MagicItemTriggerType_NQXY = TriggerType_PowerFull,	// 气满
        BlooODCritical = TriggerType_PowerFull,	// 气满
        MagicItemTriggerType_BXQZ = TriggerType_DamageRate_2,	// 生命低于50%
        MagicItemTriggerType_YSJJ = TriggerType_DamageRate_3,	// 生命低于75%
	}

	#endregion

	#region 钱
	public enum MoneyType
	{
		/// <summary>
		/// MoneyType values start at 0 and double as list indexes; TypeMoney_n sits at index n-1,
		/// for example TypeMoney_2, the diamonds, is 1.
		/// </summary>
		NullType = -1,
		TypeMoney_1 = 0,	// 金币
		TypeMoney_2 = 1,	// 钻石
		TypeMoney_3 = 2,	// 融晶最高
		TypeMoney_4 = 3,	// 融晶最低
		TypeMoney_5 = 4,	// 大融晶碎片
		TypeMoney_6 = 5,	// 小融晶碎片
		TypeMoney_7 = 6,	// 残余金币
		TypeMoney_8 = 7,	// 恶魔石
		TypeMoney_9 = 8,	// 魔封彩印
		TypeMoney_10 = 9,	// 魔封金印
		TypeMoney_11 = 10,  // 魔封封印
		TypeMoney_12 = 11,  // 魔封秘印
		MoneyType_Exploit = TypeMoney_4,	// 矿场产出(将魂炉)
		MoneyType_PVPTicket = TypeMoney_3,	// 矿场产出(精魂炉)
		Hp = TypeMoney_2,			// 水晶(CurrCrystal)
		Stone = TypeMoney_2,		// 灵石
		Coin = TypeMoney_1,			// 金币
	}
	#endregion

	#region 卡牌操作类型
	public enum CardPlayType
	{
		CardPlayType_Null = 0,
		CardPlayType_Machine = 1,	// 符文
		CardPlayType_Item = 2,		// 道具
		CARD_PLAY_TYPE_NUM = 3,		// 类型数量
		CARD_PLAY_TYPE_RUNE = 4,	// 符文卡(与Machine分开处理)
		CARD_PLAY_TYPE_SPIRIT = 5,	// 精灵
		CARD_PLAY_TYPE_ITEM = CardPlayType_Item,
		CARD_PLAY_TYPE_MACHINE = CardPlayType_Machine,
		Item = CardPlayType_Item,
		Machine = CardPlayType_Machine,

	}
	#endregion

	#region 合成
	// 合成类型
	public enum ComposeType
	{
		ComposeType_Null = 0,
		ComposeType_ItemToItem = 1,		// 道具合成道具
		ComposeType_ItemToMachine = 2,	// 道具转换成符文
		ComposeType_MachineToMachine = 3,	// 符文转换成符文
		Book = ComposeType_ItemToItem,			// 道具合成天书法宝
		C_PieceMaster = ComposeType_ItemToItem,	// 碎片合成道具
		Item = ComposeType_ItemToItem,			// 道具合成道具
		Machine = ComposeType_ItemToMachine,	// 碎片合成符文
		MergePiece = ComposeType_ItemToMachine,	// 碎片合成符文
	}
	#endregion

	#region 羁绊类型
	public enum FettersType
	{
		FettersType_Null = 0,
		FettersType_1 = 1,		// 2个相同族
		FettersType_2 = 2,		// 4个相同族
		FettersType_3 = 3,		// 6个相同族
		FettersType_4 = 4,		// 1个剑+21取回明+1法器+1匕首+1枪+1杖
	}

	public enum FettersAttributeType
	{
		NullType = 0,
		FettersType_HP = 1,		// 生命增加
		FettersType_Def = 2,	// 防御增加
		FettersType_Attack = 3,	// 攻击增加
	}
	#endregion

	#region 成就相关
	public enum AchievementType
	{
		NullType = 0,
		Once = 1,		// 一次性成就-只要累计
		EveryDay = 2,	// 每天成就
		AD_GROWTH = Once,		// 成长计划成就(累计)
		Achievement = Once,		// 一次性成就
		Basic = Once,			// 一次性成就
		C_Count = Once,			// 累计成就
		DailyCheck = EveryDay,	// 每天成就
		State = Once,			// 消费/获得货币成就(累计)
		Type_Achievement_EveryLogin = EveryDay,	// 每天成就
		Type_MapCounter = Once,	// 累计成就
		C_Day = EveryDay,
	}

	public enum AchievementLimitType
	{
		NullType = -1,
		Type_FinishBattleCount = 0,		// 战斗次数限制
		/// <summary>
		/// Members with no explicit value count up from 0 in order, so inserting a member shifts
		/// every stored value after it; Type_PlayTree ends up as 29.
		/// </summary>
		Type_FinishHeroBattleCount,     // 通关勇者战斗次数
		Type_PlayerLevel,				// 玩家等级限制
		Type_FinishUnLinePVPBattleCount,// 离线PVP战斗次数
		Type_WinUnLinePVPBattleCount,	// 离线PVP战斗胜利次数
		Type_UnLinePVPBattleLine,       // 离线PVP排行打到排行榜1000名
		Type_GetCardCount,				// 受取卡牌领取的次数
		Type_MachineCount,				// 符文拥有的数量
		Type_OpenFetterCount,			// 聚灵激活
		Type_PhaseUpCount,				// 进阶次数
		Type_ComposeMagicCount,			// 合成卷轴
		Type_ComposeBookCount,			// 合成魔典
		Type_ComposeMachineCount,		// 合成符文
		Type_FinishBattleID,			// 完成指定战斗ID
		Type_ItemSmeltUpCount,			// 幻炼完成次数
		Type_FinishSnatchCount,			// 掠夺次数
		Type_FinishActivityCount,       // 活动完成次数
        Type_AttackBossCount,           // 魔王进攻次数
        Type_MoneyAddCount,             // 获得一种钱币多少个
		Type_FinishTestCount,           // 完成训练次数
		Type_PlanetCount,				// 星系地图行星数量
		Type_PlayerPower,				// 玩家战力
		Type_FriendCount,				// 玩家好友数量
		Type_FinishAllStarBattleCount,	// 通关异星战斗次数
		Type_VIP_Level,					// vip等级
		Type_AllSpend,					// 钻石消费量(DIY成就类型)
		/// <summary>
		/// Although the comment speaks of gold, the counter tracks TypeMoney_2, and in MoneyType
		/// that member is diamonds.
		/// </summary>
		Type_AllAddMoney2,				// 累计获得的金币，统计属性:TypeMoney_2
		Type_MonthCardReward,			// 月卡收益
		Type_PlanLevel,					// 星系地图到达的章节
        Type_PlayTree,                  // 完成某个历练
        AL_GROWTH = Type_PlanLevel,	// 成长计划(计划升级)
        Achievement_LimitType_AddMoney = Type_AllAddMoney2,	// 累计获得的货币
        Achievement_LimitType_UseMoney = Type_AllSpend,	// 钻石消费量
        AddPiece = Type_UnLinePVPBattleLine,	// 离线PVP排名
        AllBattle = Type_FinishBattleCount,	// 战斗次数
        AllNewPlayerReward = Type_FinishActivityCount,	// 活动完成次数
        Arena = Type_FinishUnLinePVPBattleCount,	// 离线PVP战斗次数
        BackMaterialProduction = Type_PhaseUpCount,	// 进阶次数
        C_Count = Type_PlayerLevel,	// 等级成就
        C_MachineLelvel = Type_PlayerLevel,	// 等级型
        Card = Type_GetCardCount,	// 抽卡次数
        CashCow = Type_PlayTree,	// 摇钱树
        CombineSuccess = Type_ComposeMagicCount,	// 合成卷轴
        Conquer = Type_FinishSnatchCount,	// 掠夺次数
        Create = Type_ComposeMachineCount,	// 合成(招募)符文
        Dungeon = Type_PlanetCount,	// 星系地图行星数量
        EveryLogin = 46,
        Friend = Type_FriendCount,	// 好友数量
        FromOre = 48,
        GetLevel = Type_PlayerLevel,	// 玩家等级
        GetMoney = Type_MoneyAddCount,	// 获得一种钱币多少个
        KillBoss = Type_AttackBossCount,	// 魔王进攻次数
        KillMonster = Type_FinishBattleID,	// 完成指定战斗ID
        MasterLevelUp = Type_PlayerLevel,	// 玩家等级
        SKillEat = Type_ItemSmeltUpCount,	// 幻炼次数
        Skill = 55,
        Steel = Type_MachineCount,	// 符文拥有的数量
        Team = Type_PlayerPower,	// 玩家战力
        TeamSpirit = Type_OpenFetterCount,	// 聚灵激活
        Testing = Type_FinishTestCount,	// 完成训练次数
        Total = Type_WinUnLinePVPBattleCount,	// 离线PVP战斗胜利次数
        UpLevel = Type_ComposeBookCount,	// 合成魔典
		/// <summary>
		/// This range is pinned to start at 101, so the earlier block can grow up to 100 without
		/// colliding; Type_BattleReward_25 is 125, and Type_Max is 126, one past the last member.
		/// </summary>
		Type_BattleReward_1 = 101,		// 通关后非必须奖励(宝箱)领取次数
		Type_BattleReward_2,			// 通关后非必须奖励(金币)领取次数
		Type_BattleReward_3,			// 通关后非必须奖励(钻石)领取次数
		Type_BattleReward_4,			// 通关后非必须奖励(融晶)领取次数
		Type_BattleReward_5,			// 通关后非必须奖励(大融晶碎片)领取次数
		Type_BattleReward_6,			// 通关后非必须奖励(小融晶碎片)领取次数
		Type_BattleReward_7,			// 通关后非必须奖励(残余金币)领取次数
		Type_BattleReward_8,			// 通关后非必须奖励(恶魔石)领取次数
		Type_BattleReward_9,			// 通关后非必须奖励(魔封彩印)领取次数
		Type_BattleReward_10,			// 通关后非必须奖励(魔封金印)领取次数
		Type_BattleReward_11,			// 通关后非必须奖励(魔封封印)领取次数
		Type_BattleReward_12,			// 通关后非必须奖励(魔封秘印)领取次数
		Type_BattleReward_13,			// 通关后非必须奖励(符文蓝卡)领取次数
		Type_BattleReward_14,			// 通关后非必须奖励(符文紫卡)领取次数
		Type_BattleReward_15,			// 通关后非必须奖励(符文金卡)领取次数
		Type_BattleReward_16,			// 通关后非必须奖励(符文红卡)领取次数
		Type_BattleReward_17,			// 通关后非必须奖励(装备蓝卡)领取次数
		Type_BattleReward_18,			// 通关后非必须奖励(装备紫卡)领取次数
		Type_BattleReward_19,			// 通关后非必须奖励(装备金卡)领取次数
		Type_BattleReward_20,			// 通关后非必须奖励(装备红卡)领取次数
		Type_BattleReward_21,			// 通关后非必须奖励(道具蓝卡)领取次数
		Type_BattleReward_22,			// 通关后非必须奖励(道具紫卡)领取次数
		Type_BattleReward_23,			// 通关后非必须奖励(道具金卡)领取次数
		Type_BattleReward_24,			// 通关后非必须奖励(道具红卡)领取次数
		Type_BattleReward_25,			// 通关后非必须奖励(玻璃弹珠)领取次数
		Type_Max,
	}
	#endregion

	#region AI技能
	public enum AItype
	{
		AItype_Null = 0,
		/// <summary>
		/// These names are used exactly as they stand, mapped to 1 to 20 in the order listed.
		/// </summary>
		S001 = 1,
		S002 = 2,
		S003 = 3,
		S004 = 4,
		S101 = 5,
		S102 = 6,
		S103 = 7,
		S104 = 8,
		S105 = 9,
		S106 = 10,
		A001 = 11,
		A002 = 12,
		A003 = 13,
		A004 = 14,
		A005 = 15,
		A006 = 16,
		A101 = 17,
		A102 = 18,
		A103 = 19,
		A104 = 20,
		AllPowerUP = 21,
		AttackObject = 22,
		BuffTarget = 23,
		CriticalAttack = 24,
		DOT = 25,
		Dark = 26,
		DeBuff = 27,
		Erector = 28,
		FireTrick = 29,
		IsBackRow = 30,
		IsHPThanHalf = 31,
		IsMagDamageBig = 32,
		IsMobilityLessHalf = 33,
		IsMobilityThanHalf = 34,
		IsPhyDamageBig = 35,
		PowerUP = 36,
		SelfBaseAttack = 37,
		SelfMagicAttack = 38,
		Str_PowerUP_30 = 39,
	}
	#endregion

    #region 采集矿场数据
    public enum OreState
    {
        NullType = 0,
        Type_Select = 1,
        Type_Attack = 2,
    }

    #endregion

}
