// The game's small enums and delegates that the scripts use.

public delegate void ConfirmFunc();

// Index of a team in TeamManager.TeamDataList.
public enum TeamType
{
	Main = 0,
	SmallPartern = 1,
	Ore = 2,
	OreGuardian = Ore,
	SmallPatern = SmallPartern,
}

// Formation kind (TeamKindID): k and k+6 give the same bonuses.
public enum TeamTurn
{
	Dodge = 0,
	Life = 1,
	Attack = 2,
	Tank = 3,
	Wizard = 4,
	Assassin = 5,
	OtherDodge = 6,
	OtherLife = 7,
	OtherAttack = 8,
	OtherTank = 9,
	OtherWizard = 10,
	OtherAssassin = 11,
}

public enum Effect_Pos
{
	Effect_Body,
	Effect_Foot,
	Effect_Ground,
	Effect_H_0,
	Effect_H_1,
	Effect_Big,
	Effect_Big_Attack,
}

// Index into BattleDef.TalkList.
public enum TalkItemType
{
	JumpBattle = 0,
	BeginAttack = 1,
	EndAttack = 2,
}

public enum BtnType
{
	GoEquiptLevelUp,
	GoMachineLevelUp,
	GoMonsterTeam,
	GoTeamPos,
}

// RankingSelectID of PK_RankingSelect_CMD: 1 level list, 2 power list, 3 guild list.
public enum RankingSelect
{
	PlayerLevel = 1,
	PlayerZL,
	Guild,
}

public enum GuildAddExpType
{
	Construct,
	LvUp,
	Deluxe,
}

public enum BodyPartType
{
	BodyPartType_Unknow = -1,
}
