/*
 * Starts a snatch against a monster battle or another player's machines, after checking bag space.
 * A count of 10 sends one batch request to the server and opens the ten-times screen. Any other
 * count loads battle 50's map for a single fight. The target globals are written before the
 * stamina checks.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class SnatchBtn : MonoBehaviour
{
    public int curBattleID;

    public int curTargetUserID;

    public int mSnatchNum = 0;

    public enum SnatchType
    {
        SnatchPlayer,                  //抢人
        SnatchMonster                  //抢怪
    }

    public SnatchType CurrSnatchType = SnatchType.SnatchMonster;

    public List<MachineData> OtherPlayerList = new List<MachineData>();

    public List<int> OtherMachinePosList = new List<int>();

    void OnClick()
    {
        //增加背包数量判断
        if (!Hero.playerData.InventoryBag.CanDoSomething())
        {
            GameGlobal.Remind("背包已满请速度清理");
            return;
        }

        switch (CurrSnatchType)
        {
            case SnatchType.SnatchMonster:
                // Monster mode clears the target user and uses this button's battle ID. Player
                // mode stores the opponent's machines and positions and always uses battle ID 50.
                GameGlobal.SnatchTargetUserID = 0;
                GameGlobal.EnterBattleID = curBattleID;
                GameGlobal.IsSnatchMonster = true;
                break;
            case SnatchType.SnatchPlayer:
                GameGlobal.SnatchTargetUserID = curTargetUserID;
                GameGlobal.OtherMachineDataList = OtherPlayerList;
                GameGlobal.EnterBattleID = 50;
                GameGlobal.OtherMachinePosList = OtherMachinePosList;
                GameGlobal.IsSnatchMonster = false;
                break;
        }        

        // Stamina is checked only for counts 1 and 10. Any other count skips the check and takes
        // the single-battle path.
        if (mSnatchNum == 1 && Hero.playerData.VIT < 1)
        {
            GameGlobal.Remind("体力不足");
            return;
        }

        if (mSnatchNum == 10)
        {
            // The compose entry for GameGlobal.ComposeID supplies the finish ID sent in the
            // request.
            ComposeDef mCompoesDef = ComposeParser.ComposeDefInfos[GameGlobal.ComposeID];
            if (mCompoesDef == null)
                return;

            // Ten snatches need at least 10 stamina.
            if (Hero.playerData.VIT < (10))
            {
                GameGlobal.Remind("体力不足");
                return;
            }

            GameGlobal.IsSnatchOneTime = false;

            PK_BattleSnatchFinish_SYN send_data = new PK_BattleSnatchFinish_SYN();

            send_data.SnatchNum = 10;
            send_data.ItemDefID = GameGlobal.SnatchComposeID;
            send_data.TargetUserID = GameGlobal.SnatchTargetUserID;
            send_data.ComposeItemDefID = mCompoesDef.ComposeFinishID;
            Global.Send(send_data, true);

            UI_Compose compose = FindObjectOfType<UI_Compose>();
            // A UI_Compose must be in the scene at this point.
            compose.BegainOpenSnatchTenTimeUI();

        }
        else
        {
            GameGlobal.IsSnatchOneTime = true;
            GameGlobal.EnterBattleType = GameGlobal.BattleType.Snatch;

            if (!BattleParser.BattleDefInfos.ContainsKey(50))
                return;

            // Either mode loads battle 50's map here, not curBattleID.
            BattleDef mBattleDef = BattleParser.BattleDefInfos[50];                //进入战斗所需战斗ID

            GameGlobal.LoadLevel(mBattleDef.MapName);
        }
    }
}
