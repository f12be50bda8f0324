/*
 * Jumps to a battle from an item's source list if the player may fight it, meaning the battle is
 * already in BattleList or listed in CanAttackBattleIDList. Otherwise it shows a reminder and
 * stops.
 */
using Robot;
using UnityEngine;

public class ItemWayBtn : MonoBehaviour {

	public int BattleID = -1;

	public void OnClick()
	{
        bool IsCanAttack = false;
        if (!Hero.playerData.battleData.BattleList.ContainsKey(BattleID))
        {
            if (Hero.playerData.battleData.CanAttackBattleIDList.Contains(BattleID))
            {
                IsCanAttack = true;
            }
        }
        else
        {
            IsCanAttack = true;
        }

        if (!IsCanAttack)
        {
            GameGlobal.Remind("您现在还不能挑战此关卡，赶快去探索吧！");
            return;
        }

        GameGlobal.IsJumpMap = true;
        GameGlobal.EnterBattleID = BattleID;
		// Integer division gives the map number, e.g. BattleID 1203 gives 12; IDs below 100 give 0
		// and leave ReturnSecneChange unchanged.
		GameGlobal.starID = BattleID /100;
		if (GameGlobal.starID > 0)
			GameGlobal.ReturnSecneChange = true;
        GameGlobal.GoRoomCity();
	}
}
