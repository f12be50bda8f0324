/*
 * A confirmation dialog that shows the prompt held in GameGlobal.ConfirmTxt. On OK it runs the
 * parameterless callback stored in GameGlobal.CurConfirmFunc and then destroys itself; Cancel
 * clears that callback instead. The static methods are parameterless actions of the kind such a
 * callback can run. Each reads shared state from Hero and GameGlobal, checks the player's guild
 * rank, bag space or team selection, and then sends one command through Global.Send or calls into
 * another window. ConfirmEditTeam rebuilds a whole team layout from the current team and the
 * selection fields in GameGlobal, applies it locally through Game_RecvState.EditTeam_CMD, and then
 * sends it.
 */
using System.Collections.Generic;
using System.Collections;
using Common;
using Robot;

using UnityEngine;

public class UI_Confirm : MonoBehaviour 
{
    /// <summary>
    /// Receives GameGlobal.ConfirmTxt one frame after the dialog is enabled.
    /// </summary>
    public UILabel ConfirmTxt;

    void OnEnable()
    {
        StartCoroutine(UpdatePicture());
    }

    /// <summary>
    /// Yielding any plain object, null or not, makes Unity resume the coroutine on the next frame,
    /// so the text is read one frame after enabling rather than inside OnEnable itself.
    /// </summary>
    IEnumerator UpdatePicture()
    {
        GameObject confirm = GameObject.Find("UI_Confirm");
        yield return confirm;

        ConfirmTxt.text = GameGlobal.ConfirmTxt;        
    }

    public void OnClickOK()
    {
        // With no callback stored, OK does nothing and the dialog stays open. A callback that has
        // run is left in GameGlobal.CurConfirmFunc, because only Cancel clears it here.
        if (GameGlobal.CurConfirmFunc == null)
        {
            return;
        }
        GameGlobal.CurConfirmFunc();
        Destroy(gameObject);
    }

    public void OnClickCancel()
    {
        GameGlobal.CurConfirmFunc = null;
        // Cancel also zeroes GameGlobal.QuitTime. The object is deactivated before Destroy because
        // Unity only carries out Destroy at the end of the frame.
        GameGlobal.QuitTime = 0;
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    /// <summary>
    /// Only the guild president may disband. A player missing from the member list returns
    /// silently, and any other rank gets a reminder with no command sent.
    /// </summary>
    public static void DisbandGuildGelegate()
    {
        //解散工会
        GuildMemberData curGuild = Hero.MyGuildData.GetMember(Hero.playerData._id);
        if (curGuild == null)
        {
            return;
        }
        if (curGuild.memberType != GuildMemberType.President)
        {
            GameGlobal.Remind("您没有权限解散工会");
            return;
        }
        PK_GuildDismiss_CMD cmd = new PK_GuildDismiss_CMD();
        Global.Send(cmd);

    }

    public static void GetTestReward()
    {
        PK_BattleTesting_GetReward_CMD cmd = new PK_BattleTesting_GetReward_CMD();
        Global.Send(cmd);
    }

    /// <summary>
    /// This is the mirror of the disband rule: every rank except president may leave, so a
    /// president can only disband.
    /// </summary>
    public static void ExitGuildGelegate()
    {
        //退出工会
        GuildMemberData curGuild = Hero.MyGuildData.GetMember(Hero.playerData._id);
        if (curGuild == null)
        {
            return;
        }
        if (curGuild.memberType == GuildMemberType.President)
        {
            GameGlobal.Remind("您身为会长无法退出工会");
            return;
        }
        PK_GuildExit_CMD cmd = new PK_GuildExit_CMD();
        Global.Send(cmd);
    }

    /// <summary>
    /// Any rank above common member may kick. The target comes from GameGlobal.OperateMemberUserId,
    /// where 0 means no member is selected and stops silently; the player's own id is refused with
    /// a reminder.
    /// </summary>
    public static void KickGuildMember()
    {
        GuildMemberData curGuild = Hero.MyGuildData.GetMember(Hero.playerData._id);
        if (curGuild == null)
        {
            return;
        }
        if (curGuild.memberType == GuildMemberType.CommonMember)
        {
            GameGlobal.Remind("您没有踢人权限");
            return;
        }
        if (GameGlobal.OperateMemberUserId == 0)
        {
            return;
        }
        if (GameGlobal.OperateMemberUserId == Hero.playerData._id)
        {
            GameGlobal.Remind("您不能把自己踢出公会");
            return;
        }
        PK_GuildKickMember_CMD cmd = new PK_GuildKickMember_CMD { KickUserID = GameGlobal.OperateMemberUserId };
        Global.Send(cmd);
    }

    /// <summary>
    /// This is stricter than kicking, because only the president may change positions. The target
    /// uses the same 0 and self checks, and the new rank is taken from GameGlobal.ChangeMemberType.
    /// </summary>
    public static void GuildChangePosition()
    {
        //更改职位
        GuildMemberData curGuild = Hero.MyGuildData.GetMember(Hero.playerData._id);
        if (curGuild == null)
        {
            return;
        }
        if (curGuild.memberType != GuildMemberType.President)
        {
            GameGlobal.Remind("您没有权限更改职位");
            return;
        }
        if (GameGlobal.OperateMemberUserId == 0)
        {
            return;
        }
        if (GameGlobal.OperateMemberUserId == Hero.playerData._id)
        {
            GameGlobal.Remind("您不能更改自己的职位");
            return;
        }
        PK_GuildChangeMemberType_CMD cmd = new PK_GuildChangeMemberType_CMD { OtherUserID = GameGlobal.OperateMemberUserId, ChangeType = GameGlobal.ChangeMemberType };
        Global.Send(cmd);
    }

    #region 会员商店交易
    public static void GuildExchange()
    {
        // A full bag blocks the purchase with a reminder before any request goes out.
        if (!Hero.playerData.InventoryBag.CanDoSomething())
        {
            GameGlobal.Remind("背包已满请速度清理");
            return;
        }

        // ShopIndex comes from GameGlobal.ShopID, which UI_Guild.OpenGuildShop sets to 50, and the
        // item comes from GameGlobal.BuyItemIndex.
        PK_Buy_SYN cmd = new PK_Buy_SYN
        {
            BuyItemIndex = GameGlobal.BuyItemIndex,
            ShopIndex = GameGlobal.ShopID
        };
        Global.Send(cmd);        
    }
    #endregion

    #region 分解道具
    public static void ConfirmAnalyzeItem()
    {
        // This has an effect only while a UI_Analyze window exists in the scene; otherwise
        // confirming does nothing.
        if (GameObject.FindObjectOfType<UI_Analyze>())
        {
            GameObject.FindObjectOfType<UI_Analyze>().ConfirmAnalyzeCurrItems();
        }
    }
    #endregion

    #region 编队
    /// <summary>
    /// Exactly one of three branches is taken: ore guardian when IsOreOpenMahineBag is set, main
    /// team when IsSmallPartern is not set, and small partner otherwise. ChangeCurrMachineIndex
    /// ends as the displaced machine when replacing and as -1 when adding.
    /// </summary>
    public static void ConfirmEditTeam()
    {
        //编队
        if (GameGlobal.isFirstChange)
        {
            // The whole edit is skipped while isFirstChange is set, and the tail of this method
            // sets it.
            return;
        }

        // Holds the TeamType of the team this call edits, so the tail can compare it with
        // GameGlobal.OtherTeamIndex.
        int otherTeamType = -1; //另外一个编队类型

        GameGlobal.isFirstChange = false;

        // Choosing a machine to add forces ChangeMachinePos to -1, which puts the main-team branch
        // into add mode.
        if (GameGlobal.AddNewMachineIndex != -1)
        {
            GameGlobal.ChangeMachinePos = -1;
        }

        PK_EditTeam_CMD cmd = new PK_EditTeam_CMD();

        // With no machine chosen there is nothing to place, so no command is built.
        if (GameGlobal.SelectEmptyMachineIndex == -1)
        {
            return;
        }

        #region 如果更改的是矿石守卫队
        // OreGuardianIndex is the slot position being edited, and -1 means none is chosen.
        if (GameGlobal.IsOreOpenMahineBag)
        {
            if (GameGlobal.OreGuardianIndex == -1)
            {
                return;
            }

            List<TeamPos> teamPosList = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.OreGuardian].TeamPosList;
            int curCount = teamPosList.Count;
            otherTeamType = (int)TeamType.OreGuardian;

            // Replace mode copies every entry and swaps in the selected machine where the slot
            // position matches, saving the displaced machine. If no entry has that position, the
            // command is an unchanged copy.
            if (!GameGlobal.IsAddNewRole)
            {
                for (int i = 0; i < teamPosList.Count; i++)
                {
                    TeamPos pos = new TeamPos();
                    if (GameGlobal.OreGuardianIndex == teamPosList[i].pos)
                    {
                        GameGlobal.ChangeCurrMachineIndex = teamPosList[i].MachineIndex;
                        pos.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
                        pos.pos = GameGlobal.OreGuardianIndex;
                    }
                    else
                    {
                        pos.MachineIndex = teamPosList[i].MachineIndex;
                        pos.pos = teamPosList[i].pos;
                    }
                    cmd.TeamPosList.Add(pos);
                }
            }
            else //如果是添加新的机甲
            {
                // Add mode copies every entry and appends the selection at OreGuardianIndex. More
                // than five entries cancels the edit, and that cap is checked only in this mode.
                for (int i = 0; i < curCount; i++)
                {
                    TeamPos pos = new TeamPos();
                    pos.MachineIndex = teamPosList[i].MachineIndex;
                    pos.pos = teamPosList[i].pos;
                    cmd.TeamPosList.Add(pos);
                }
                GameGlobal.ChangeCurrMachineIndex = -1;
                TeamPos pos1 = new TeamPos();
                pos1.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
                pos1.pos = GameGlobal.OreGuardianIndex;
                cmd.TeamPosList.Add(pos1);

                if (cmd.TeamPosList.Count > 5)
                {
                    return;
                }
            }
            cmd.TeamID = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.OreGuardian].TeamID;
            // The slot choice is cleared, but SelectEmptyMachineIndex keeps its value on this
            // path.
            GameGlobal.OreGuardianIndex = -1;

            GameGlobal.IsChangingRole = true;
            // Repeats the method's tail and returns here instead of falling through.
            GameGlobal.GetBelongToTeamIndex();
            //编队界面不刷新Team(防止数据冲掉)
            if (GameGlobal.OtherTeamIndex != -1 && otherTeamType != GameGlobal.OtherTeamIndex)
            {
                GameGlobal.isFirstChange = true;
            }

            // The command goes to Game_RecvState.EditTeam_CMD before Global.Send, so local team
            // data takes the new layout first.
            Game_RecvState.EditTeam_CMD(cmd);
            Global.Send(cmd, false);
            return;
        }
        #endregion
        #region 如果更改的是皮带战队
        else if (!GameGlobal.IsSmallPartern) //如果更改的是皮带战队
        {
            // The machine indices are copied into btList so entries can be rebuilt by list index.
            // An empty main team stops the edit.
            int nCount = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamPosList.Count;
            otherTeamType = (int)TeamType.Main;

            List<int> btList = new List<int>();

            if (nCount > 0)
            {
                for (int i = 0; i < nCount; i++)
                {
                    int machineIndex = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamPosList[i].MachineIndex;
                    btList.Add(machineIndex);
                }
            }
            if (nCount <= 0)
            {
                //有错
                return;
            }
            // -1 means add a machine. Any other value is a list index, not a slot position, of the
            // entry whose machine is replaced.
            if (GameGlobal.ChangeMachinePos == -1)
            {
                List<int> posList = new List<int>();
                // The loop runs one more time than the team has entries: the first nCount passes
                // copy entries and record their slot positions, and the last pass places the new
                // machine.
                int curCount = nCount + 1;
                if (GameGlobal.AddNewMachineIndex == -1)
                {
                    return;
                }
                //是增加一个
                for (int i = 0; i < curCount; i++)
                {
                    TeamPos pos = new TeamPos();
                    if (i < nCount)
                    {
                        pos.MachineIndex = btList[i];
                        pos.pos = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamPosList[i].pos;
                        posList.Add(Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamPosList[i].pos);
                        cmd.TeamPosList.Add(pos);
                    }
                    else
                    {
                        // The new machine takes the lowest free slot from 0 to 5. For example,
                        // used positions 0, 2 and 3 give slot 1; if all six are used, nothing is
                        // appended.
                        for (int j = 0; j < 6; j++)
                        {
                            bool isIn = false;
                            for (int k = 0; k < posList.Count; k++)
                            {
                                if (j == posList[k])
                                {
                                    isIn = true;
                                }
                            }
                            if (!isIn)
                            {
                                GameGlobal.ChangeCurrMachineIndex = -1;
                                pos.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
                                pos.pos = j;
                                cmd.TeamPosList.Add(pos);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                //更换一个机甲
                for (int i = 0; i < nCount; i++)
                {
                    // Every slot position is kept, and only the machine at list index
                    // ChangeMachinePos is swapped. An index outside the list leaves the layout
                    // unchanged.
                    TeamPos pos = new TeamPos();
                    if (i == GameGlobal.ChangeMachinePos)
                    {
                        pos.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
                        GameGlobal.ChangeCurrMachineIndex = btList[i];
                    }
                    else
                    {
                        pos.MachineIndex = btList[i];
                    }
                    pos.pos = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamPosList[i].pos;
                    cmd.TeamPosList.Add(pos);
                }
            }
            cmd.TeamID = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamID;
            // An empty list, or more than four entries, cancels the edit before any shared state
            // below is touched.
            if (cmd.TeamPosList.Count == 0)
            {
                return;
            }
            if (cmd.TeamPosList.Count > 4)
            {
                return;
            }

            // Only this branch clears the machine selection once the layout is accepted.
            GameGlobal.SelectEmptyMachineIndex = -1;
        }
        #endregion
        #region 如果更改的是宠物战队
        else
        {
            // SelectSmallPartenIndex is the chosen slot position, and -1 means none.
            if (GameGlobal.SelectSmallPartenIndex == -1)
            {
                return;
            }

            otherTeamType = (int)TeamType.SmallPatern;

            int nCount = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPatern].TeamPosList.Count;

            cmd.TeamID = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPatern].TeamID;

            if (nCount == 0)
            {
                //这肯定是要更改
                GameGlobal.ChangeCurrMachineIndex = -1;
                TeamPos pos = new TeamPos();
                pos.pos = GameGlobal.SelectSmallPartenIndex;
                pos.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
                cmd.TeamPosList.Add(pos);
            }
            else
            {
                // The slot decides the mode. If an entry already uses that position its machine is
                // replaced, otherwise all entries are copied and the selection is appended; either
                // way the result is capped at eight entries.
                bool isChange = false;
                for (int i = 0; i < nCount; i++)
                {
                    if (Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPatern].TeamPosList[i].pos == GameGlobal.SelectSmallPartenIndex)
                    {
                        isChange = true;
                    }
                }
                if (isChange)
                {
                    //更换
                    for (int i = 0; i < nCount; i++)
                    {
                        TeamPos pos = new TeamPos();

                        if (Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPatern].TeamPosList[i].pos == GameGlobal.SelectSmallPartenIndex)
                        {
                            pos.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
                            GameGlobal.ChangeCurrMachineIndex = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPatern].TeamPosList[i].MachineIndex;
                        }
                        else
                        {
                            pos.MachineIndex = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPatern].TeamPosList[i].MachineIndex;
                        }
                        pos.pos = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPatern].TeamPosList[i].pos;
                        cmd.TeamPosList.Add(pos);
                    }
                }
                else
                {
                    //新添加一个
                    for (int i = 0; i < nCount; i++)
                    {
                        TeamPos pos = new TeamPos();
                        pos.pos = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPatern].TeamPosList[i].pos;
                        pos.MachineIndex = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPatern].TeamPosList[i].MachineIndex;
                        cmd.TeamPosList.Add(pos);
                    }

                    //把选中的加进去
                    GameGlobal.ChangeCurrMachineIndex = -1;
                    TeamPos pos1 = new TeamPos();
                    pos1.pos = GameGlobal.SelectSmallPartenIndex;
                    pos1.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
                    cmd.TeamPosList.Add(pos1);
                }
            }
            if (cmd.TeamPosList.Count > 8)
            {
                return;
            }
        }
        #endregion
        // This shared tail for the main and small partner branches marks a role change and calls
        // GetBelongToTeamIndex before OtherTeamIndex is read.
        GameGlobal.IsChangingRole = true;
        GameGlobal.GetBelongToTeamIndex();

        //编队界面不刷新Team(防止数据冲掉)
        if (GameGlobal.OtherTeamIndex != -1 && otherTeamType != GameGlobal.OtherTeamIndex)
        {
            // This is set when OtherTeamIndex names a team other than the one just edited.
            GameGlobal.isFirstChange = true;
        }

        Game_RecvState.EditTeam_CMD(cmd);
        Global.Send(cmd, false);
    }
    #endregion

    #region 游戏退出
    public static void GameQuit()
    {
        Application.Quit();
    }
    #endregion

    #region 重置骑士团商店
    public static void ResetSecretShop()
    {
        PK_ResetSecretShop_CMD cmd = new PK_ResetSecretShop_CMD();
        Global.Send(cmd);
    }
    #endregion
}
