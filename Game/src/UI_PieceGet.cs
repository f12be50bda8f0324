/*
 * Lists the battles an item can be obtained from, with one button and label per battle ID in the
 * item's definition. Locked battles are marked, and the first three buttons enter their battle
 * through _Get after the same unlock check.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PieceGet : MonoBehaviour
{
	public List<UILabel> txtList = new List<UILabel>();
    public List<GameObject> btnList = new List<GameObject>();

    [HideInInspector]
    public int ItemDefID;

	public void UpdateItem()
	{
		if (!Robot.ItemParser.ItemDefInfos.ContainsKey(ItemDefID))
		{
			return;
		}
		Robot.ItemDef itemDef = Robot.ItemParser.ItemDefInfos[ItemDefID];

		// btnList and txtList must have at least as many entries as ItemNewBattleID. A battle ID
		// without a parsed definition hides its button.
		for (int i = 0; i < itemDef.ItemNewBattleID.Length;i++ )
		{
			if (!Robot.BattleParser.BattleDefInfos.ContainsKey(itemDef.ItemNewBattleID[i]))
			{
				btnList[i].SetActive(false);
			}
			else
			{
                // A battle counts as unlocked if it is in BattleList or in CanAttackBattleIDList;
                // otherwise the red background replaces the normal one.
                if (!Robot.Hero.playerData.battleData.BattleList.ContainsKey(itemDef.ItemNewBattleID[i])
                    && !Robot.Hero.playerData.battleData.CanAttackBattleIDList.Contains(itemDef.ItemNewBattleID[i]))
				{
					Common.Helper.FindChild(btnList[i], "Background").SetActive(false);
					Common.Helper.FindChild(btnList[i], "Background_Red").SetActive(true);
				}
                
				btnList[i].SetActive(true);
				Robot.BattleDef battleDef = Robot.BattleParser.BattleDefInfos[itemDef.ItemNewBattleID[i]];
				txtList[i].text = battleDef.Desc + "-" + battleDef.BattleName;
			}
		}
	}

    void Get_0()
    {
        _Get(0);
    }

    void Get_1()
    {
        _Get(1);
    }

    void Get_2()
    {
        _Get(2);
    }

    void _Get(int index)
    {
        if (!Robot.ItemParser.ItemDefInfos.ContainsKey(ItemDefID))
        {
            return;
        }

        Robot.ItemDef itemDef = Robot.ItemParser.ItemDefInfos[ItemDefID];
        // Uses the same unlock test as UpdateItem, so a red-marked button only shows the reminder.
        if (!Robot.Hero.playerData.battleData.BattleList.ContainsKey(itemDef.ItemNewBattleID[index])
            && !Robot.Hero.playerData.battleData.CanAttackBattleIDList.Contains(itemDef.ItemNewBattleID[index]))
        {
            GameGlobal.Remind("未解锁该关卡");
            return;
        }

        GameGlobal.EnterBattleID = itemDef.ItemNewBattleID[index];

        // Integer division picks the divisor: 6105 gives 6 and 305 gives 3, while exactly 6000
        // takes the second branch and gives 60.
        if (GameGlobal.EnterBattleID > 6000)
        {
			GameGlobal.starID = GameGlobal.EnterBattleID / 1000;
        }
        else
        {
			GameGlobal.starID = GameGlobal.EnterBattleID / 100;
        }
        GameGlobal.OpenInterface("UI_LevelMap_HardSelect", false);
    }
}
