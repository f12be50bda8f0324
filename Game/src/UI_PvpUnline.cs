/*
 * Runs the offline arena screen. Enabling it sends a PK_SelectUnLineSports_SYN request for team 0
 * and shows one money balance. UpdateOtherTeam later rebuilds the rank list from
 * GameGlobal.UnLineSportsDataList, turning each entry into an OtherTeamRankItem row. A row is
 * filled either from the real player's data or, for entries with UserID 0, from a battle
 * definition chosen by the entry's rank band.
 */
using UnityEngine;

public class UI_PvpUnline : MonoBehaviour
{
	public UILabel MoneyLabel;

	void OnEnable()
	{
		Robot.PK_SelectUnLineSports_SYN send = new Robot.PK_SelectUnLineSports_SYN();
		send.TeamID = 0;
		Global.Send(send, true);

		UpdateMoney();
	}

	public void UpdatePvoUnline()
	{
		Robot.PK_SelectUnLineSports_SYN send = new Robot.PK_SelectUnLineSports_SYN();
		send.TeamID = 0;
		Global.Send(send, true);
	}

	public void UpdateMoney()
	{
		MoneyLabel.text = Robot.Hero.playerData.Money[4].ToString();
	}

	public void UpdateOtherTeam()
	{
		// Old rows are destroyed first so repeated calls do not stack entries.
		GameObject o = GameObject.Find("PvpUnlineOffset");
		Common.Helper.DestroyChildren(o);

		GameObject teamRank = GameObject.Find("MyTeamRankID");
		GameObject teamValue = GameObject.Find("MyTeamRankValue");
		// A SelfSportID of 501 selects the alternate no-rank text instead of the number.
		if (GameGlobal.SelfSportID != 501)
		{
			teamRank.GetComponent<UILabel>().text = "当前排名:" + GameGlobal.SelfSportID.ToString();
		}
		else
		{
			teamRank.GetComponent<UILabel>().text = "当前暂无排名";
		}
		teamValue.GetComponent<UILabel>().text = "战斗力:" + Robot.Hero.playerData.GetAttackPower().ToString();

		GameObject myModel = GameObject.Find("MyModelPVP");
		Common.Helper.DestroyChildren(myModel);

		Robot.MachineData myData = Robot.Hero.playerData.GetPlayerMachineData();
		Robot.MachineDef myDef = Robot.MachineParser.MachineDefInfos[myData.MachineDefID];

		GameGlobal.LoadDynamicModel(myDef, myModel);

		// Null entries produce no row but still use up their index, so ItemIndex matches the
		// position in the data list. EnterBattleMapIDList must be at least as long.
		for (int i = 0; i < GameGlobal.UnLineSportsDataList.Count; i++)
		{
			Robot.UnLineSportsData data = GameGlobal.UnLineSportsDataList[i];
			if (data == null)
				continue;

			if (data.UserID == 0)
			{
				// Rank bands map to battle IDs 1 to 10, with lower ranks giving higher IDs; for
				// example, SportID 175 falls in 151 to 200 and gives 5. A SportID of zero or less
				// matches no band and keeps the slot's earlier value.
				if (data.SportID > 400)
				{
					GameGlobal.EnterBattleMapIDList[i] = 1;
				}
				else if (data.SportID <= 400 && data.SportID > 300)
				{
					GameGlobal.EnterBattleMapIDList[i] = 2;
				}
				else if (data.SportID <= 300 && data.SportID > 250)
				{
					GameGlobal.EnterBattleMapIDList[i] = 3;
				}
				else if (data.SportID <= 250 && data.SportID > 200)
				{
					GameGlobal.EnterBattleMapIDList[i] = 4;
				}
				else if (data.SportID <= 200 && data.SportID > 150)
				{
					GameGlobal.EnterBattleMapIDList[i] = 5;
				}
				else if (data.SportID <= 150 && data.SportID > 100)
				{
					GameGlobal.EnterBattleMapIDList[i] = 6;
				}
				else if (data.SportID <= 100 && data.SportID > 50)
				{
					GameGlobal.EnterBattleMapIDList[i] = 7;
				}
				else if (data.SportID <= 50 && data.SportID > 20)
				{
					GameGlobal.EnterBattleMapIDList[i] = 8;
				}
				else if (data.SportID <= 20 && data.SportID > 10)
				{
					GameGlobal.EnterBattleMapIDList[i] = 9;
				}
				else if (data.SportID <= 10 && data.SportID > 0)
				{
					GameGlobal.EnterBattleMapIDList[i] = 10;
				}
			}

			GameObject item = Instantiate(Resources.Load(GameGlobal.GameUIPath + "OtherTeamRankItem", typeof(GameObject))) as GameObject;
			Common.Helper.Bind(o.transform, item, false);
			OtherTeamRankItem m_ok = item.GetComponent<OtherTeamRankItem>();

			if (data.UserID == 0)
			{
				Robot.BattleDef battleDef = Robot.BattleParser.BattleDefInfos[GameGlobal.EnterBattleMapIDList[i]];

				// Attack power sums every monster with a nonzero ID that resolves to a machine.
				// The level comes only from slot 0, so it stays 0 if that slot is skipped.
				int TotalAttackPower = 0,CurrMachineLevel=0;
				for (int j = 0; j < battleDef.BattleMonsterList.Length; j++)
				{
					Robot.BattleMonster each = battleDef.BattleMonsterList[j];
					if (each.MonsterID == 0)
						continue;
					Robot.MachineData eachMachine = Robot.GlobalFunc.GetMachine(each.MonsterID);
					if (eachMachine == null)
						continue;

					TotalAttackPower += eachMachine.GetAttackPower(Robot.Hero.playerData.TeamManager);

					if (j == 0)
					{
						CurrMachineLevel = eachMachine.Level;
					}
				}

				m_ok.PlayerName = battleDef.TeamName;
				m_ok.SportID = data.SportID;
				m_ok.MachineDefID = battleDef.BattleMonsterList[0].MonsterID;
				m_ok.UserID = 0;
				m_ok.PlayerLv = CurrMachineLevel;
				m_ok.AttackPower = TotalAttackPower;
			}
			else
			{
				m_ok.SportID = data.SportID;
				m_ok.UserID = data.UserID;
				m_ok.PlayerName = data.PlayerName;
				m_ok.PlayerLv = data.Level;
				m_ok.AttackPower = data.AttackPower;
				m_ok.MachineDefID = data.MachineDefID;
			}

			m_ok.ItemIndex = i;
			m_ok.UpdateItem();
		}

		// Setting repositionNow makes the grid lay out the newly added rows.
		UIGrid grid = o.GetComponent<UIGrid>();
		grid.repositionNow = true;
	}
}
