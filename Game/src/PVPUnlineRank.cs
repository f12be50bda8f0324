/*
 * Starts offline PVP from a ranking entry: after bag and stamina checks, a UserID of 0 loads a
 * local battle map, while any other user gets a server battle-begin request.
 */
using UnityEngine;

public class PVPUnlineRank : MonoBehaviour {

    public OtherTeamRankItem curOtherTeamRankItem;
    [HideInInspector]
    public bool isPlayer;

    public void OnClick()
    {
        // Each failed check shows a reminder and stops; stamina must be at least 5.
        if (!Robot.Hero.playerData.InventoryBag.CanDoSomething())
        {
            GameGlobal.Remind("背包已满请速度清理");
            return;
        }

        if (Robot.Hero.playerData.VIT < 5)
        {
            GameGlobal.Remind("体力不足");
            return;
        }

        // A UserID of 0 marks a non-player entry.
        if (curOtherTeamRankItem.UserID == 0)
        {
            isPlayer = false;
        }
        else
        {
            isPlayer = true;
        }
        GameGlobal.EnterBattleType = GameGlobal.BattleType.PVP_UnLine;

        if (!isPlayer)
        {
            GameGlobal.SportID = curOtherTeamRankItem.SportID;

            GameGlobal.isRank = true;
            GameGlobal.EnterBattleID = GameGlobal.EnterBattleMapIDList[curOtherTeamRankItem.ItemIndex];

            GameGlobal.IsGoTestingBattle = false;
            GameGlobal.EnterBattleType = GameGlobal.BattleType.PVP_UnLine;

            // Always loads battle definition 1's map whatever the entry; if that definition is
            // missing, the click stops quietly, with the globals above already changed.
            if (!Robot.BattleParser.BattleDefInfos.ContainsKey(1))
            {
                return;
            }
            Robot.BattleDef battleDef = Robot.BattleParser.BattleDefInfos[1];
            GameGlobal.IsVsOtherPlayer = false;
            GameGlobal.LoadLevel(battleDef.MapName);
        }
        else
        {
            // Challenging your own entry does nothing.
            if (curOtherTeamRankItem.UserID == Robot.Hero.playerData._id)
            {
                return;
            }

            GameGlobal.IsVsOtherPlayer = true;

            Robot.PK_PVP_UnLineSports_BattleBegin_SYN send = new Robot.PK_PVP_UnLineSports_BattleBegin_SYN();
            send.TargetSportID = curOtherTeamRankItem.SportID;
            send.TargetUserID = curOtherTeamRankItem.UserID;
            Global.Send(send, true);
        }
    }
}
