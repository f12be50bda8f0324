/*
 * Defines serializable game records (skills, teams, battles, achievements, machines, rewards) and
 * the parsers that fill static lookup tables from config rows read column by column with
 * ReadNumber, ReadString and ReadFloat. TeamManagerData stores machines only as integer indexes
 * into a MachineData list that the caller passes to each method, so those indexes stay valid only
 * while that list keeps its order. BattleScoreParser attaches its rows to BattleDef objects
 * already stored by BattleParser, so battle rows must be loaded before score rows. CardPlayParser
 * groups rows under a shared ID, and GetCardPlayData picks one row by a random roll, then one ID
 * from that row.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Common;

namespace Robot
{
    [Serializable]
    public class BagData_Skill : IData
    {
        public List<SkillData> items = new List<SkillData>();

        public BagData_Skill()
        {
        }

        /// <summary>
        /// Splits each owned DefId into a hundreds base and a last-two-digit rank, and counts any
        /// ID from base+1 up to base+rank as owned. Example: owning 1203 gives base 1200 and rank
        /// 3, so 1201, 1202 and 1203 match, but 1200 and 1204 do not. An owned ID ending in 00
        /// gives rank 0 and matches nothing.
        /// </summary>
        public bool IsHaveCalc(int SkillDefId)
        {
            foreach (SkillData cur_SkillData in items)
            {
                int Main = (cur_SkillData.DefId / 100) * 100;
                int Index = cur_SkillData.DefId % 100;

                for (int i = Index; i > 0; i--)
                {
                    int SkillIndex = Main + i;
                    if (SkillDefId == SkillIndex)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Exact DefId match only, unlike IsHaveCalc, which also counts lower ranks in the same
        /// hundred.
        /// </summary>
        public bool IsHave(int SkillDefId)
        {
            foreach (SkillData cur_SkillData in items)
            {
                if (SkillDefId == cur_SkillData.DefId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Does not check for an existing entry, so calling it twice adds the same DefId twice; it
        /// always returns true.
        /// </summary>
        public bool AddSkill(int SkillDefId)
        {
            SkillData NewSkillData = new SkillData();
            NewSkillData.DefId = SkillDefId;
            items.Add(NewSkillData);

            return true;
        }

        /// <summary>
        /// Removes only the first matching entry. Returning right after Remove keeps the foreach
        /// from moving on over a list it has just changed, which would throw
        /// InvalidOperationException.
        /// </summary>
        public bool DelSkillByCode(int DefId)
        {
            foreach (SkillData cur_SkillData in items)
            {
                if (cur_SkillData.DefId == DefId)
                {
                    items.Remove(cur_SkillData);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Changes only the first entry with DefId in place; it returns false when nothing matches
        /// and does not check whether newDefID is already owned.
        /// </summary>
        public bool ChangeSkillCode(int DefId,int newDefID)
        {
            foreach (SkillData cur_SkillData in items)
            {
                if (cur_SkillData.DefId == DefId)
                {
                    cur_SkillData.DefId = newDefID;
                    return true;
                }
            }

            return false;
        }
    }

    [Serializable]
    public class TeamPos : IData
    {
        public bool IsHave(int iMachineIndex)
        {
            if (iMachineIndex == MachineIndex)
            {
                return true;
            }
            return false;
        }

        public int MachineIndex = -1;
        public int pos = 0;
    }

    [Serializable]
    public class TeamData : IData
    {
        public TeamData()
        {
        }

        public bool IsHave(int iMachineIndex)
        {
            foreach (TeamPos cur_TeamPos in TeamPosList)
            {
                if (cur_TeamPos.IsHave(iMachineIndex))
                    return true;
            }

            return false;
        }

        public int TeamID = 0;
        public string TeamName = "";
        public int TeamKindID = 0;
        public int FirstAttackerIndex = 0;
        public List<TeamPos> TeamPosList = new List<TeamPos>();
    }

    [Serializable]
    public class TeamManagerData : IData
    {
        public TeamManagerData()
        {
        }

        /// <summary>
        /// Decrements, across every team, each slot index greater than DelIndex, so slots above the
        /// removed entry follow list elements shifting down by one. Example: DelIndex 2 turns slots
        /// 1, 2, 3, 5 into 1, 2, 2, 4. Slots equal to DelIndex, and -1 slots, are left unchanged.
        /// </summary>
        public void UpdateAllMachineIndex(int DelIndex)
        {
            foreach (TeamData cur_TeamData in TeamDataList)
            {
                foreach (TeamPos cur_TeamPos in cur_TeamData.TeamPosList)
                {
                    if (cur_TeamPos.MachineIndex <= DelIndex)
                    {
                        continue;
                    }
                    cur_TeamPos.MachineIndex--;
                }
            }
        }

        /// <summary>
        /// Builds a new team from the given slots, dropping any whose index is at or past
        /// MachineList.Count; negative indexes such as -1 are kept. The TeamPos objects are added
        /// by reference, not copied. An empty or null name leaves TeamName as the empty string, and
        /// the first team ever added becomes the selected team.
        /// </summary>
        public TeamData CreateTeam(List<MachineData> MachineList, List<TeamPos> TeamPosList, string newTeamName,
            int newTeamID)
        {
            TeamData curTeamData = new TeamData();
            curTeamData.TeamID = newTeamID;
            if (!string.IsNullOrEmpty(newTeamName))
            {
                curTeamData.TeamName = newTeamName;
            }

            if (TeamPosList != null)
            {
                foreach (TeamPos cur_TeamPos in TeamPosList)
                {
                    if (cur_TeamPos.MachineIndex >= MachineList.Count)
                    {
                        continue;
                    }
                    curTeamData.TeamPosList.Add(cur_TeamPos);
                }
            }

            if (TeamDataList.Count == 0)
            {
                SelectTeamID = curTeamData.TeamID;
            }

            TeamDataList.Add(curTeamData);

            return curTeamData;
        }

        /// <summary>
        /// Replaces a team's slots, kind and first attacker after validation. It fails while no
        /// team is selected, when TeamPosList is null, when any index is at or past
        /// MachineDataList.Count, or when no team has TeamID. The team's position in TeamDataList
        /// decides the extra rules: position 0 exchanges machine data, and position 1 enforces a
        /// level gate.
        /// </summary>
        public bool EditTeam(int TeamID, int TeamKindID, int FirstAttackerIndex, List<TeamPos> TeamPosList,
            List<MachineData> MachineDataList, BagData_Item InventoryBag, bool CheckWeapon, int Level = 0)
        {
            if (SelectTeamID == -1)
                return false;

            if (TeamPosList == null)
                return false;

            foreach (TeamPos cur_TeamPos in TeamPosList)
            {
                if (cur_TeamPos.MachineIndex >= MachineDataList.Count)
                    return false;
            }

            for (int i = 0; i<TeamDataList.Count; ++i)
            {
                TeamData cur_TeamData = TeamDataList[i];
                if (TeamID == cur_TeamData.TeamID)
                {
                    // For the first team, the new slot list may not be shorter than the current
                    // one. Each slot whose old and new indexes differ and are both non-negative
                    // gets its two MachineData entries exchanged.
                    if (i == 0)
                    {
                        if (TeamPosList.Count >= cur_TeamData.TeamPosList.Count)
                        {
                            for (int j = 0; j < cur_TeamData.TeamPosList.Count; ++j)
                            {
                                int MachineID1 = cur_TeamData.TeamPosList[j].MachineIndex;
                                int MachineID2 = TeamPosList[j].MachineIndex;
                                if (MachineID1 == MachineID2 || MachineID1 < 0 || MachineID2 < 0)
                                {
                                    continue;
                                }

                                MachineData outNotHaveMachine1 = new MachineData();
                                MachineData curMachineData1 = MachineDataList[MachineID1];
                                MachineData curMachineData2 = MachineDataList[MachineID2];
                                // Pairs where either machine has no entry in
                                // MachineParser.MachineDefInfos are left unexchanged.
                                if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData1.MachineDefID))
                                    continue;

                                if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData2.MachineDefID))
                                    continue;

                                MachineDef curMachine1 =
                                    MachineParser.MachineDefInfos[curMachineData1.MachineDefID];
                                MachineDef curMachine2 =
                                    MachineParser.MachineDefInfos[curMachineData2.MachineDefID];

                                // Three CopyItem calls through the temporary outNotHaveMachine1,
                                // in the pattern of a swap between the two list entries.
                                outNotHaveMachine1.CopyItem(curMachineData1);
                                curMachineData1.CopyItem(curMachineData2);
                                curMachineData2.CopyItem(outNotHaveMachine1);

                                // When CheckWeapon is set and the two definitions have different
                                // weapon types, the item in equipment slot 0 of the second entry
                                // moves into InventoryBag and the slot is set to null.
                                if (CheckWeapon && curMachine1.weaponType != curMachine2.weaponType)
                                {
                                    if (curMachineData2.EquipBag.items[0] != null)
                                    {
                                        InventoryBag.items.Add(curMachineData2.EquipBag.items[0]);
                                        curMachineData2.EquipBag.items[0] = null;
                                    }
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (i == 1)
                    {
                        // For the second team, a non-zero Level must meet a minimum for the slot
                        // count: 1→15, 2→20, 3→25, 4→30, 5→35, 6→40, 7→50, 8→60. Example: 3 slots
                        // at level 22 fail because 22 < 25. Counts outside 1 to 8, and Level 0,
                        // skip the check.
                        if (Level != 0)
                        {
                            switch (TeamPosList.Count)
                            {
                                case 1:
                                    if (Level < 15)
                                        return false;

                                    break;
                                case 2:
                                    if (Level < 20)
                                        return false;

                                    break;
                                case 3:
                                    if (Level < 25)
                                        return false;

                                    break;
                                case 4:
                                    if (Level < 30)
                                        return false;

                                    break;
                                case 5:
                                    if (Level < 35)
                                        return false;

                                    break;
                                case 6:
                                    if (Level < 40)
                                        return false;

                                    break;
                                case 7:
                                    if (Level < 50)
                                        return false;

                                    break;
                                case 8:
                                    if (Level < 60)
                                        return false;

                                    break;
                            }
                        }
                    }

                    // Clears the old list object, then stores the caller's list itself, so later
                    // changes the caller makes to TeamPosList also change this team.
                    cur_TeamData.TeamPosList.Clear();
                    cur_TeamData.TeamKindID = TeamKindID;
                    cur_TeamData.FirstAttackerIndex = FirstAttackerIndex;
                    cur_TeamData.TeamPosList = TeamPosList;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds MachineDefID_List from every slot of every team, skipping -1 and out-of-range
        /// indexes. A machine placed in more than one team is listed once per slot.
        /// </summary>
        public void ResetMachineDefID_List(List<MachineData> MachineList)
        {
            MachineDefID_List.Clear();
            foreach (TeamData curTeamData in TeamDataList)
            {
                foreach (TeamPos cur_TeamPos in curTeamData.TeamPosList)
                {
                    if (cur_TeamPos.MachineIndex == -1 || cur_TeamPos.MachineIndex >= MachineList.Count)
                    {
                        continue;
                    }
                    MachineData curMachineData = MachineList[cur_TeamPos.MachineIndex];
                    MachineDefID_List.Add(curMachineData.MachineDefID);
                }
            }
        }

        /// <summary>
        /// Only switches once some team is selected, and does not check that TeamID exists; an
        /// unknown ID makes GetCurTeam return null afterwards.
        /// </summary>
        public void ChangeSelectTeam(int TeamID)
        {
            if (SelectTeamID == -1)
                return;

            SelectTeamID = TeamID;
        }

        public bool IsHave(int iMachineIndex)
        {
            foreach (TeamData cur_TeamData in TeamDataList)
            {
                if (cur_TeamData.IsHave(iMachineIndex))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Looks only at the selected team. It returns false at once for an unknown MachineDefID,
        /// and also at the first slot index past the list end, even if a later slot would match.
        /// Negative slots are skipped.
        /// </summary>
        public bool IsHaveMachine(List<MachineData> MachineList, int MachineDefID)
        {
            if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
            {
                return false;
            }
            TeamData CurTeamData = GetCurTeam();
            foreach (TeamPos cur_TeamPos in CurTeamData.TeamPosList)
            {
                if (cur_TeamPos.MachineIndex < 0)
                    continue;
                if (cur_TeamPos.MachineIndex >= MachineList.Count)
                    return false;
                MachineData curMachineData = MachineList[cur_TeamPos.MachineIndex];

                if (curMachineData.MachineDefID == MachineDefID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first team whose TeamID equals SelectTeamID, or null when none is selected
        /// or no team has that ID.
        /// </summary>
        public TeamData GetCurTeam()
        {
            if (SelectTeamID == -1)
                return null;

            foreach (TeamData cur_TeamData in TeamDataList)
            {
                if (SelectTeamID == cur_TeamData.TeamID)
                {
                    return cur_TeamData;
                }
            }

            return null;
        }

        /// <summary>
        /// Same lookup as GetCurTeam, but for any ID; -1 returns null without searching.
        /// </summary>
        public TeamData GetOtherTeam(int TeamID)
        {
            if (TeamID == -1)
                return null;

            foreach (TeamData cur_TeamData in TeamDataList)
            {
                if (TeamID == cur_TeamData.TeamID)
                {
                    return cur_TeamData;
                }
            }

            return null;
        }

        /// <summary>
        /// -1 means no team is selected; CreateTeam sets it when the list is empty, and EditTeam
        /// and ChangeSelectTeam refuse to act while it is -1.
        /// </summary>
        public int SelectTeamID = -1;
        public List<TeamData> TeamDataList = new List<TeamData>();
        public List<int> MachineDefID_List = new List<int>();
    }

    [Serializable]
    public class UnLineSportsData : IData
    {
        public void Clear()
        {
            UserID = 0;
            PlayerName = "";
            Level = 0;
            AttackPower = 0;
            MachineDefID = 0;
        }

        public void Copy(UnLineSportsData target)
        {
            UserID = target.UserID;
            PlayerName = target.PlayerName;
            Level = target.Level;
            AttackPower = target.AttackPower;
            MachineDefID = target.MachineDefID;
        }

        public int SportID = 0;
        public int UserID = 0;
        public string PlayerName = "";
        public int Level = 0;
        public int AttackPower = 0;
        public int MachineDefID = 0;
    }

    [Serializable]
    public class AchievementLimitArrayDef : IData
    {
        public AchievementLimitType LimitType = AchievementLimitType.Type_FinishBattleCount;
        public int MaxNum = 0;
    }

    [Serializable]
    public class AchievementDef : IData
    {
        public string name = "";
        public AchievementType achievementType = AchievementType.NullType;
        public bool IsShow = true;
        public AchievementLimitArrayDef LimitDef = new AchievementLimitArrayDef();

        //奖励
        public int Rewards_Money1 = 0;
        public int Rewards_Money2 = 0;
        public int Rewards_Money3 = 0;
        public int Rewards_Money4 = 0;
        public ItemArrayDef[] RewardsItemArray = new ItemArrayDef[3];
        public int RewardsMachineID = 0;
    }

    [Serializable]
    public class BattleMonster : IData
    {
        public int MonsterID = 0;
        public float MonsterAddHP = 0.0f;
        public float MonsterAddAttack = 0.0f;
    }

    [Serializable]
    public class BattleItem : IData
    {
        public int AddItemID = 0;
        public int AddItemNum = 0;
        public int AddItemRate = 0;
    }

    [Serializable]
    public class BattleDef : IData
    {
        /// <summary>
        /// Counts only monster slots with a non-zero MonsterID, since slots with ID 0 are not
        /// counted. Example: IDs 5, 0, 7, 0, 0, 0 give 2.
        /// </summary>
        public int GetMonsterCount()
        {
            int Count = 0;

            foreach (BattleMonster curMonster in BattleMonsterList)
            {
                if (curMonster.MonsterID == 0)
                {
                    continue;
                }
                Count++;
            }

            return Count;
        }

        //下一个关卡
        public int NextBattleID = 0;

        //地图名称
        public string MapName = "";

        //机位置摄像机
        public int CameraIndex = 0;

        //关卡名称
        public string BattleName = "";

        //关卡描述
        public string Desc = "";

        //组队名字
        public string TeamName = "";

        //限制等级
        public int LimitLevel = 0;

        //限制回合数
        public int LimitAttackNum = 0;

        //敌人信息
        public BattleMonster[] BattleMonsterList = new BattleMonster[6];

        //过关奖励经验
        public int AddExp = 0;

        //过关奖励金钱
        public int AddMoney_Min = 0;
        public int AddMoneyMax = 0;

        //过关奖励物品
        public int AddItemID = 0;

        //过关奖励机体
        public int AddMachineID = 0;

        /// <summary>
        ///     随机奖励
        /// </summary>
        public BattleItem[] BattleItemList = new BattleItem[10];

        //对话
        public string[] TalkList = new string[3];

        /// <summary>
        /// Filled by BattleScoreParser in file order; BattleParser.GetBattleScoreDef indexes into
        /// it.
        /// </summary>
        public List<BattleScoreDef> BattleScoreDefList = new List<BattleScoreDef>();

        //发布成就
        public AchievementLimitType LimitType = AchievementLimitType.NullType;
    }

    [Serializable]
    public class BattleScoreDef : IData
    {
        public int Score = 0;
        public int RoundPassMaxNum = 0;
        public int MachineDeadPassMaxNum = 0;
        public int BodyDeadPassMaxNum = 0;
        public int HaveCommandDefID = 0;

        public int AddExp = 0;
        public int[] AddMoney = new int[2];

        public BattleItem[] BattleItemList = new BattleItem[3];
    }

    /// <summary>
    /// 抽卡表
    /// </summary>
    [Serializable]
    public class CardPlayDef : IData
    {
        public int RandomMin = 0;
        public int RandomMax = 0;
        public List<int> RandomNumList = new List<int>();
        public string Desc = "";
        public CardPlayData ObjRef = new CardPlayData();
    }

    [Serializable]
    public class ComposeItem : IData
    {
        public int NeedItem = 0;

        public int NeedItemNum = 0;
    }

    [Serializable]
    public class ComposeDef : IData
    {
        public int _id = 0;
        public int ComposeFinishID = 0;
        public ComposeType composeType = ComposeType.ComposeType_Null;
        public int NeedMachineID = 0;
        public int NeedMoney_1 = 0;
        public int NeedMoney_2 = 0;
        public ComposeItem[] NeedComposeItems = new ComposeItem[8];
    }

    [Serializable]
    public class FettersDef : IData
    {
        public string Name = "";
        public string Desc = "";
        public FettersType curFettersType = FettersType.FettersType_Null;

        //最多6个
        public int[] LimitMachine = new int[6];
        public int LimitItemDefID = 0;
        public FettersAttributeType type = FettersAttributeType.NullType;
        public int AddRate = 0;
    }

    [Serializable]
    public class MachineDef : IData
    {
        /// <summary>
        /// Builds the display name as a bracketed color tag chosen by itemLevel, followed by the
        /// name. DefIDs 1991 to 1996 show the player's name from Hero.playerData instead of
        /// machineName. An itemLevel outside the listed cases gives no tag.
        /// </summary>
        public string MachineName
        {
            get
            {
                string Color = "";
                string Name = machineName;
                switch (DefID)
                {
                    case 1991:
                    case 1992:
                    case 1993:
                    case 1994:
                    case 1995:
                    case 1996:
                        {
                            Name = Hero.playerData.playername;
                        }
                        break;
                }
                switch (itemLevel)
                {
                    case ItemLevel.NullType:
                    case ItemLevel.ItemLevel_1:
                        {
                            Color = "[ffffff]";
                        }
                        break;
                    case ItemLevel.ItemLevel_2:
                        {
                            Color = "[00ea2c]";
                        }
                        break;
                    case ItemLevel.ItemLevel_3:
                        {
                            Color = "[2a43ff]";
                        }
                        break;
                    case ItemLevel.ItemLevel_4:
                        {
                            Color = "[8400ff]";
                        }
                        break;
                    case ItemLevel.ItemLevel_5:
                        {
                            Color = "[fff600]";
                        }
                        break;
                    case ItemLevel.ItemLevel_6:
                        {
                            Color = "[ff9000]";
                        }
                        break;
                }
                return Color + Name;
            }
        }

        /// <summary>
        /// True only for the AnQi, Zhang and FaQi weapon types; every other type, NullType
        /// included, returns false.
        /// </summary>
        public bool IsRangeItem()
        {
            if (weaponType == WeaponType.AnQi ||
                weaponType == WeaponType.Zhang ||
                weaponType == WeaponType.FaQi)
            {
                return true;
            }
            return false;
        }

        public int DefID = 0;
        public string machineName = "";
        public string Desc = "";
        public string Desc_2 = "";
        public string PrefabName = "";

        public string ImageName = "";

        public int Level = 0;

        public string DeadSound = "";

        public string HitSound = "";

        public MachineType machineType = MachineType.NullType;

        public ItemLevel itemLevel = ItemLevel.NullType;

        public WeaponType weaponType = WeaponType.NullType;

        public int Life = 0;
        public double Life_Add = 0;
        public int Def = 0;
        public double Def_Add = 0;
        public int DefMagic = 0;
        public double DefMagic_Add = 0;
        public int Speed = 0;
        public double Speed_Add = 0;
        public int Attack = 0;
        public double Attack_Add = 0;

        //装备栏
        public int[] EquipID = new int[6];

        //命中率
        public int AttackRate = 0;

        //回避率
        public int DodgeRate = 0;

        //致命一击命中率
        public int CriticalRate = 0;

        //致命一击回避率
        public int CriticalNotRate = 0;

        //卖出价格
        public int BuyPrice = 0;
        public int SellPrice = 0;

        // 初始技能
        public int[] InitSkillID = new int[2];

        public int[] PassiveSkillID = new int[10];

        public int[] FettersArray = new int[6];

        // 机体解析得到的金钱
        public int AnalyzeMoney = 0;

        // 机体进化需要的道具
        public int BreachID = 0;

        //机体作为角色的机率
        public double RoleRate = 0;
    }

    [Serializable]
    public class PVPscoreDef : IData
    {
        public string Name = "";
        public int MinScore = 0;
        public int MaxScore = 0;
        /// <summary>
        ///     失败掉分数
        /// </summary>
        public int LoseNum = 0;
        /// 升级最大限制
        public int LvUpLimitMaxNum = 0;
        /// 需要赢的次数
        public int LvUpLimitNeedNum = 0;
        /// 升级失败扣除的分数
        public int LvUpLoseNum = 0;
    }

    [Serializable]
    public class UnLinePVPrewardDef : IData
    {
        public int Money1 = 0;
        public int Money2 = 0;
        public int Money5 = 0;
        public ItemArrayDef curItemPreward = new ItemArrayDef();
    }

    [Serializable]
    public class RewardDef : IData
    {
        public int Rewards_Money1 = 0;
        public int Rewards_Money2 = 0;

        public ItemArrayDef[] ItemArray = new ItemArrayDef[6];

        public int RewardsMachineID = 0;
    }

    [Serializable]
    public class SignDef : IData
    {
        public int DayIndex = 0;
        public ItemArrayDef[] ItemArray = new ItemArrayDef[3];
        public int Rewards_Money1 = 0;
        public int Rewards_Money2 = 0;
        public ItemArrayDef RewardsItem = new ItemArrayDef();
        public int RewardsMachineID = 0;
    }

    /// <summary>
    /// Loads battle rows into the static BattleDefInfos table, keyed by the first column.
    /// </summary>
    public class BattleParser : ConfigParserBase
    {
        public static Dictionary<int, BattleDef> BattleDefInfos = new Dictionary<int, BattleDef>();

        public BattleParser()
        {
        }

        /// <summary>
        /// Columns in order: ID, next battle, map, camera, name, description, team name, level
        /// limit, round limit, then 6 groups of monster ID with HP and attack floats, then EXP, min
        /// money, max money, item, machine, then 10 groups of item ID, count and rate, then 3 talk
        /// strings, and last the achievement limit type.
        /// </summary>
        public override void ReadOneLine()
        {
            BattleDef curDef = new BattleDef();

            int _id = ReadNumber();

            curDef.NextBattleID = ReadNumber();

            curDef.MapName = ReadString();
            curDef.CameraIndex = ReadNumber();
            curDef.BattleName = ReadString();

            curDef.Desc = ReadString();

            curDef.TeamName = ReadString();

            curDef.LimitLevel = ReadNumber();
            curDef.LimitAttackNum = ReadNumber();

            for (int i = 0; i < curDef.BattleMonsterList.Length; i++)
            {
                BattleMonster curPost = new BattleMonster();
                curPost.MonsterID = ReadNumber();
                curPost.MonsterAddHP = ReadFloat();
                curPost.MonsterAddAttack = ReadFloat();

                curDef.BattleMonsterList[i] = curPost;
            }

            curDef.AddExp = ReadNumber();
            curDef.AddMoney_Min = ReadNumber();
            curDef.AddMoneyMax = ReadNumber();

            curDef.AddItemID = ReadNumber();

            curDef.AddMachineID = ReadNumber();

            for (int i = 0; i < curDef.BattleItemList.Length; i++)
            {
                BattleItem curPost = new BattleItem();
                curPost.AddItemID = ReadNumber();
                curPost.AddItemNum = ReadNumber();
                curPost.AddItemRate = ReadNumber();

                curDef.BattleItemList[i] = curPost;
            }
            for (int i = 0; i < curDef.TalkList.Length; i++)
            {
                string NewTalk = ReadString();
                curDef.TalkList[i] = NewTalk;
            }

            curDef.LimitType = (AchievementLimitType) ReadNumber();

            // When an ID repeats, the first row is kept and later rows are read but dropped.
            if (!BattleDefInfos.ContainsKey(_id))
            {
                BattleDefInfos[_id] = curDef;
            }
        }

        /// <summary>
        /// Clears the table; BattleScoreDef lists live inside the BattleDef objects, so they are
        /// dropped with them.
        /// </summary>
        public override void OnReset()
        {
            BattleDefInfos.Clear();
        }

        /// <summary>
        /// Returns null for an unknown battle. BattleScoreIndex is the position among score rows
        /// loaded for that battle, and an index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static BattleScoreDef GetBattleScoreDef(int BattleID, int BattleScoreIndex)
        {
            if (!BattleDefInfos.ContainsKey(BattleID))
                return null;

            BattleDef curBattleDef = BattleDefInfos[BattleID];

            BattleScoreDef curScoreDef = curBattleDef.BattleScoreDefList[BattleScoreIndex];

            return curScoreDef;
        }
    }

    /// <summary>
    /// Attaches score tiers to battles already loaded by BattleParser, so battle rows must be read
    /// first.
    /// </summary>
    public class BattleScoreParser : ConfigParserBase
    {
        /// <summary>
        /// Columns: battle ID, score, round, machine-dead and body-dead limits, command ID, EXP,
        /// two money values, then 3 pairs of item ID and count. The rate is not read and is always
        /// 100.
        /// </summary>
        public override void ReadOneLine()
        {
            BattleScoreDef curDef = new BattleScoreDef();

            int _id = ReadNumber();

            curDef.Score = ReadNumber();
            curDef.RoundPassMaxNum = ReadNumber();
            curDef.MachineDeadPassMaxNum = ReadNumber();
            curDef.BodyDeadPassMaxNum = ReadNumber();
            curDef.HaveCommandDefID = ReadNumber();
            curDef.AddExp = ReadNumber();
            curDef.AddMoney[0] = ReadNumber();
            curDef.AddMoney[1] = ReadNumber();

            for (int i = 0; i < curDef.BattleItemList.Length; i++)
            {
                BattleItem curPost = new BattleItem();
                curPost.AddItemID = ReadNumber();
                curPost.AddItemNum = ReadNumber();
                curPost.AddItemRate = 100;

                curDef.BattleItemList[i] = curPost;
            }

            // A row whose battle ID is unknown is parsed and then dropped.
            if (!BattleParser.BattleDefInfos.ContainsKey(_id))
                return;

            BattleDef curBattleDef = BattleParser.BattleDefInfos[_id];

            curBattleDef.BattleScoreDefList.Add(curDef);
        }

        /// <summary>
        /// Nothing to clear here, because the tiers are stored in BattleDef objects that
        /// BattleParser.OnReset drops.
        /// </summary>
        public override void OnReset()
        {
        }
    }

    /// <summary>
    /// Loads draw tables; several rows may share an ID, and each becomes one roll range within that
    /// table.
    /// </summary>
    public class CardPlayParser : ConfigParserBase
    {
        public static Dictionary<int, List<CardPlayDef>> CardPlayDefInfos = new Dictionary<int, List<CardPlayDef>>();

        /// <summary>
        /// Reads type, description, cooldown, four costs, the roll range, and then exactly 15
        /// candidate columns. Zeros are skipped. For item and machine draws, an ID missing from
        /// ItemParser or MachineParser is logged to the console but still added. That check only
        /// means something when those tables are loaded first.
        /// </summary>
        public override void ReadOneLine()
        {
            CardPlayDef curDef = new CardPlayDef();
            int _id = ReadNumber();

            curDef.ObjRef.CardType = (CardPlayType) ReadNumber();
            curDef.Desc = ReadString();
            curDef.ObjRef.CoolDownTime = ReadNumber();
            curDef.ObjRef.CostMoney_1 = ReadNumber();
            curDef.ObjRef.CostMoney_2 = ReadNumber();
            curDef.ObjRef.CostMoney_3 = ReadNumber();
            curDef.ObjRef.CostMoney_4 = ReadNumber();

            curDef.RandomMin = ReadNumber();
            curDef.RandomMax = ReadNumber();

            for (int i = 0; i < 15; ++i)
            {
                int objRandomNum = ReadNumber();
                if (objRandomNum == 0)
                    continue;

                switch (curDef.ObjRef.CardType)
                {
                    case CardPlayType.CardPlayType_Item:
                        {
                            if (!ItemParser.ItemDefInfos.ContainsKey(objRandomNum))
                            {
                                Console.WriteLine("抽卡表ID为" + _id + "的第" + (i + 1).ToString() + "个道具不存在，编号为" + objRandomNum);
                            }
                        }
                        break;
                    case CardPlayType.CardPlayType_Machine:
                        {
                            if (!MachineParser.MachineDefInfos.ContainsKey(objRandomNum))
                            {
                                Console.WriteLine("抽卡表ID为" + _id + "的第" + (i + 1).ToString() + "个机体不存在，编号为" + objRandomNum);
                            }
                        }
                        break;
                }

                curDef.RandomNumList.Add(objRandomNum);
            }

            // Rows with the same ID accumulate in file order, which is the order GetCardPlayData
            // tests their ranges.
            if (CardPlayDefInfos.ContainsKey(_id))
            {

                CardPlayDefInfos[_id].Add(curDef);
            }
            else
            {
                List<CardPlayDef> NewList = new List<CardPlayDef>();
                NewList.Add(curDef);
                CardPlayDefInfos[_id] = NewList;
            }

        }

        public override void OnReset()
        {
            CardPlayDefInfos.Clear();
        }

        /// <summary>
        /// Returns the first row loaded for the ID, or null when the ID is unknown.
        /// </summary>
        public static CardPlayDef GetFirstCardPlayDef(int Index)
        {
            if (!CardPlayDefInfos.ContainsKey(Index))
                return null;

            List<CardPlayDef> CardPlayDefList = CardPlayDefInfos[Index];

            return CardPlayDefList[0];
        }

        /// <summary>
        /// Rolls 1 to 999, since Random.Next excludes its upper bound, and takes the first row
        /// whose inclusive range contains the roll. Example: with ranges 1–900 and 901–999, a roll
        /// of 950 picks the second row. It then picks one ID uniformly from that row's list and
        /// returns a fresh copy of the row's template, leaving the stored ObjRef unchanged. It
        /// returns null for an unknown ID or when no range covers the roll.
        /// </summary>
        public static CardPlayData GetCardPlayData(int Index)
        {
            if (!CardPlayDefInfos.ContainsKey(Index))
            {
                return null;
            }

            List<CardPlayDef> CardPlayDefList = CardPlayDefInfos[Index];
            int Rate = GlobalDefine.rand.Next(1, 1000);
            foreach (CardPlayDef cur_CardPlayDef in CardPlayDefList)
            {
                if (Rate >= cur_CardPlayDef.RandomMin && Rate <= cur_CardPlayDef.RandomMax)
                {
                    // A row with an empty RandomNumList makes Next(0, 0) return 0, and indexing
                    // the empty list then throws ArgumentOutOfRangeException.
                    int randIndex = GlobalDefine.rand.Next(0, cur_CardPlayDef.RandomNumList.Count);
                    int RandNum = cur_CardPlayDef.RandomNumList[randIndex];
                    CardPlayData NewCardPlayData = new CardPlayData();
                    NewCardPlayData.Copy(cur_CardPlayDef.ObjRef);

                    NewCardPlayData.ObjRandomNum = RandNum;

                    return NewCardPlayData;
                }
            }

            return null;
        }
    }
}
