/*
 * Routes UI button clicks and presses to game actions. The action is picked by the string in
 * EventName, and the button can also show, hide or flip groups of GameObjects around it. OnClick
 * runs the list step before one large switch when AfterOpen is false, or after it when AfterOpen
 * is true. Any case that returns instead of breaking skips the trailing list step. Most cases read
 * and write static state on GameGlobal and Hero.playerData, find scene objects by name, and send
 * request packets through Global.Send, sometimes after applying the same change locally through
 * Game_RecvState. Several cases chain navigation by calling OnClick on other button components,
 * including other CloseAndOpen instances.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Robot;
using System;

/// <summary>
/// 关闭当前，打开其它界面
/// </summary>
public class CloseAndOpen : MonoBehaviour {
	/// <summary>
	/// Chooses the branch that OnPress and OnClick run. A value with no matching case performs no
	/// action, so only the list toggles take effect for it.
	/// </summary>
	public string EventName = string.Empty;
	/// <summary>
	/// Objects deactivated in close-then-open mode. They are processed before OpenInterfaces, so an
	/// object listed in both ends up active. Null or destroyed entries are skipped.
	/// </summary>
	public List<GameObject> CloaseInterfaces = new List<GameObject>();
	/// <summary>
	/// Objects activated in close-then-open mode, after CloaseInterfaces has been processed.
	/// </summary>
	public List<GameObject> OpenInterfaces = new List<GameObject>();
	/// <summary>
	/// Objects whose active state flips on every click when IsCheck is true. In that mode
	/// CloaseInterfaces and OpenInterfaces are not touched.
	/// </summary>
	public List<GameObject> CheckInterfaces = new List<GameObject>();
	/// <summary>
	/// Selects flip mode (CheckInterfaces) instead of close-then-open mode. The same choice is made
	/// both before and after the switch.
	/// </summary>
	public bool IsCheck = false;
	/// <summary>
	/// False runs the list step before the event action; true runs it after. After the action it is
	/// skipped by any case that returns early, for example when a required scene object is not
	/// found.
	/// </summary>
	public bool AfterOpen = false;
	public CloseAndOpen()
	{
		
	}

	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Receives press-down with true and release with false. Only the Attack event reacts, and only
	/// on press-down, so holding the button sends one attack request per press.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			switch(EventName)
			{
				case "Attack":
				{
					// The player is located by tag on every press rather than cached, so a
					// respawned or newly loaded player object is still found.
					GameObject player = GameObject.FindWithTag("Player");
					if(player != null)
					{
						// DontRequireReceiver lets the message go out without an error when no
						// script on the player defines AttackSend.
						player.SendMessage("AttackSend", SendMessageOptions.DontRequireReceiver);
					}
				}
				break;
			}
		}
		else
		{
			// Release has no behaviour of its own for any event.
			switch(EventName)
			{
				case "Attack":
				break;
			}
		}
	}
	/// <summary>
	/// Static dictionaries shared by every CloseAndOpen instance. They are not read or written
	/// anywhere in this class.
	/// </summary>
	static private Dictionary<string, int> om;
	static private Dictionary<string, int> oo;
	static private Dictionary<string, int> op;
	/// <summary>
	/// Runs in three steps: the optional pre-action list step, the single matching case of the
	/// switch, then the optional post-action list step. Cases that exit with return, usually when a
	/// lookup fails or a guard rejects the click, leave the post-action step undone. Cases that use
	/// break, including those that fail softly, still get it.
	/// </summary>
	public void OnClick()
	{
		// With AfterOpen false the visibility change happens before the action, so the action can
		// already see the newly activated objects by name through GameObject.Find.
		if(!AfterOpen)
		{
			// Flip mode toggles each listed object on its own. Two objects in opposite states
			// therefore swap states on each click.
			if(IsCheck)
			{
				// Null entries cover objects destroyed since they were assigned in the inspector;
				// Unity compares destroyed objects equal to null.
				foreach(GameObject go in CheckInterfaces)
				{
					if(go == null)
					{
						continue;
					}
					else
					{
						if(go.activeSelf)
						{
							go.SetActive(false);
						}
						else
						{
							go.SetActive(true);	
						}
					}
				}
			}
			else
			{
				// Close runs before open, so an object placed in both lists is left active.
				foreach(GameObject go in CloaseInterfaces)
				{
					if(go == null)
					{
						continue;
					}
					else
					{	
						go.SetActive(false);
					}
				}
				
				foreach(GameObject go in OpenInterfaces)
				{
					if(go == null)
					{
						continue;
					}
					else
					{
						go.SetActive(true);
					}
				}
			}
		}
		// Exactly one case runs per click. Several cases are empty and only let the button take
		// part in the list toggles.
		switch(EventName)
		{
		// Raises the battle-fail flag before leaving for the city scene, so code that runs on
		// arrival can tell how the player got there.
		case "BattleFailGoto":
			GameGlobal.IsBattleFailGoto = true;
			GameGlobal.GoRoomCity();
			break;
		case "GuildOrderByLevel":
			// The label is looked up under the object named OrderBtn. If it is missing, the click
			// returns before sorting, leaving the member list in its previous order.
			GameObject btnLabel = Common.Helper.FindChild(GameObject.Find("OrderBtn"), "Label");
			if(btnLabel == null)
				return;
			// The button caption is updated to show the chosen order. The integer passed to
			// SortGuildMemberList selects the order: 0 here, 1 for ZL and 2 for time.
			btnLabel.GetComponent<UILabel>().text = "按等级排序";
			// Sorting must come before UpdateMemberList, so the redraw uses the newly ordered
			// list.
			GameGlobal.SortGuildMemberList(0);
			GameGlobal.UpdateMemberList();
			break;
		case "GuildOrderByZL":
			// Same flow as sorting by level, with sort key 1.
			btnLabel = Common.Helper.FindChild(GameObject.Find("OrderBtn"), "Label");
			if(btnLabel == null)
				return;
			btnLabel.GetComponent<UILabel>().text = "按战力排序";
			GameGlobal.SortGuildMemberList(1);
			GameGlobal.UpdateMemberList();
			break;
		case "GuildOrderByTime":
			// Same flow as sorting by level, with sort key 2.
			btnLabel = Common.Helper.FindChild(GameObject.Find("OrderBtn"), "Label");
			if(btnLabel == null)
				return;
			btnLabel.GetComponent<UILabel>().text = "按时间排序";
			GameGlobal.SortGuildMemberList(2);
			GameGlobal.UpdateMemberList();
			break;
		//显示主城
		case "ShowMainCity":
			// Reactivates the main city object and re-enables whichever camera controller exists
			// in the scene. Each is looked up twice, once to test and once to use.
			if(GameGlobal.CityObj != null)
			{
				GameGlobal.CityObj.SetActive(true);
				if(FindObjectOfType<MainCityRotation>())
				{
					FindObjectOfType<MainCityRotation>().enabled = true;
				}
				if(FindObjectOfType<MainCityChangeCameraPos>())
				{
					FindObjectOfType<MainCityChangeCameraPos>().enabled = true;
				}
			}
			// ChangePos(Clone) exists only while the formation camera view built by EditTeamPos is
			// open. Its child OrginalCameraPos holds the camera pose saved before that view moved
			// the camera.
			GameObject changePos = GameObject.Find("ChangePos(Clone)");
			if(changePos!=null)
			{
				GameObject temp = changePos.transform.FindChild("OrginalCameraPos").gameObject;
				// Copies the saved position and rotation back onto Camera_3D, which undoes the
				// move to RoomCameraPos_2 or RoomCameraPos_3.
				GameObject.Find("Camera_3D").transform.position = temp.transform.position;
				GameObject.Find("Camera_3D").transform.rotation = temp.transform.rotation;
				// Subtracting 1 << 18 clears layer 18 from the culling mask only when that bit is
				// currently set, so this step expects the layer to be in the mask.
				GameObject.Find("Camera_3D").GetComponent<Camera>().cullingMask -= (1 << 18);
				FindObjectOfType<UiCtrl>().Camera_OnlyPlayer.SetActive(true);
				// Clearing the battle type and destroying the helper object ends the formation
				// view; a later ShowMainCity finds no clone and only restores the city.
				GameGlobal.EnterBattleType = GameGlobal.BattleType.NULL;
				Destroy(changePos);
			}
		break;
		//切换到矿洞
		case "ChangeCave":
			// The battle type and ore flag are set before the Cave scene load is requested, so the
			// new scene sees them.
			GameGlobal.EnterBattleType = GameGlobal.BattleType.Cave;
			GameGlobal.IsInOreScene = true;
			GameGlobal.LoadLevel("Cave");
			// EnterBattleID is reset to 0 so no earlier stage id carries into the cave.
			GameGlobal.EnterBattleID = 0;
		break;
		//熔炉升级OK
		case "StoveUpOK":
			// StoveIndex of -1 means no stove is selected, so no upgrade request is sent.
			if(GameGlobal.StoveIndex == -1)
			{
				return;
			}
			// The request carries only the selected stove index. The result comes back from the
			// server rather than being applied here.
			PK_Ore_StoveLevelUp_SYN stoveInfo = new PK_Ore_StoveLevelUp_SYN();
			stoveInfo.StoveIndex = GameGlobal.StoveIndex;
			Global.Send(stoveInfo);
		break;
		//矿洞免战时间物币计费
		case "MianZhanMoney":
		{
			// Protection by currency. This needs the UI_Ore screen to be present; without it
			// nothing happens.
			GameObject UI = GameObject.Find("UI_Ore");
			if(UI != null)
			{
				// A positive ProtectedTimeNum means protection is already running. The tip is
				// shown and the click returns without charging.
				int curProTime = Hero.playerData.MyOreData.ProtectedTimeNum;
				if(curProTime > 0)
				{
					UI.GetComponent<UI_Ore>().ProtectTip.text = "您正处于保护状态";
					return;
				}
				// Reads money slot TypeMoney_2 and requires at least 50 of it. For example 49
				// shows the shortage tip and sends nothing, while 50 swaps the panels and sends
				// the open request.
				int money = Hero.playerData.Money[(int)MoneyType.TypeMoney_2];
				if(money < 50)
				{
					UI.GetComponent<UI_Ore>().ProtectTip.text = "钻石不足";	
				}
				else
				{
					// The panel swap happens before the server replies. The request itself carries
					// no fields.
					UI.GetComponent<UI_Ore>().ProtetctUse.SetActive(false);
					UI.GetComponent<UI_Ore>().OpenProtetct.SetActive(true);
					PK_Ore_OpenProtected_CMD info = new PK_Ore_OpenProtected_CMD();
					Global.Send(info);
				}	
			}	
		}
		break;
		//矿洞免战时间免战牌计费
		case "MianZhanPai":
		{
			// Protection by item. It shares the active-protection check with MianZhanMoney.
			GameObject UI = GameObject.Find("UI_Ore");
			if(UI != null)
			{
				int curProTime = Hero.playerData.MyOreData.ProtectedTimeNum;
				if(curProTime > 0)
				{
					UI.GetComponent<UI_Ore>().ProtectTip.text = "您正处于保护状态";
					return;
				}
				// Looks up item definition 9801 in the inventory; null means none is held.
				ItemData item = GameGlobal.HaveItemCount(9801);
				if(item == null)
				{
					UI.GetComponent<UI_Ore>().ProtectTip.text = "免战牌不足";	
				}
				else
				{
					// With the item present, only the panels are swapped here. No packet is sent
					// in this branch.
					UI.GetComponent<UI_Ore>().ProtetctUse.SetActive(false);
					UI.GetComponent<UI_Ore>().OpenProtetct.SetActive(true);
				}	
			}	
		}
		break;
		//改变熔炉的角色
		case "ChangeStoveRole":
			// Builds an OpenInterface in code instead of using a scene component. It asks for
			// UI_MachineBag and lists UI_RoleInfoUI to be destroyed, then triggers it immediately.
			OpenInterface stoveRoleUI = new OpenInterface();
			stoveRoleUI.EventName = "UI_MachineBag";
			stoveRoleUI.DestoryInterfaces.Add("UI_RoleInfoUI");
			stoveRoleUI.OnClick();
		break;
		//关闭熔炉信息
		case "CloseRoleInfo":
		{
			// Re-shows the 3D planet before returning to UI_Ore, through the same OpenInterface
			// pattern used by ChangeStoveRole.
			FindObjectOfType<UiCtrl>().Planet_3D.SetActive(true);
			OpenInterface obj2 = new OpenInterface();
			obj2.EventName = "UI_Ore";
			obj2.DestoryInterfaces.Add("UI_RoleInfoUI");
			obj2.OnClick();
		}
		break;
		//关闭熔炉升级
		//关闭矿洞免战
		//关闭使用免战牌
		//关闭矿洞掠夺
		case "CloseStoveUp":
		case "CloseUseProtect":
		case "CloseOreSnatch":
		{
			StoveLevelUp[] stove = FindObjectsOfType<StoveLevelUp>();
			foreach(StoveLevelUp sl in stove)
			{
				sl.Stove.gameObject.GetComponent<BoxCollider>().enabled = true;
			}
		}
		break;
		//打开矿洞保护（免战牌）
		case "OpenProTect":
		{
			// Fills the protection panel: the item 9801 count and the currency balance. It also
			// disables stove colliders until one of the close events turns them back on.
			GameObject UI = GameObject.Find("UI_Ore");
			if(UI != null)
			{
				ItemData temp = GameGlobal.HaveItemCount(9801);
				if(temp == null)
				{
					// With no item the count shows 0 in red. Otherwise it shows the held stack
					// size in green.
					UI.GetComponent<UI_Ore>().MianZhanPaiNum.color = Color.red; 
					UI.GetComponent<UI_Ore>().MianZhanPaiNum.text = "免战牌"+":"+0; 
				}
				else
				{
					UI.GetComponent<UI_Ore>().MianZhanPaiNum.color = Color.green; 
					UI.GetComponent<UI_Ore>().MianZhanPaiNum.text = "免战牌"+":"+temp.CurStack.ToString();	
				}
					
				// Clears any tip left from an earlier MianZhanMoney or MianZhanPai click.
				UI.GetComponent<UI_Ore>().ProtectTip.text = string.Empty; 
				// Shows money slot index 1, written here as a literal index rather than through
				// MoneyType.
				UI.GetComponent<UI_Ore>().MianZhanPaiMoney.text = Hero.playerData.Money[1].ToString();
				StoveLevelUp[] stove = FindObjectsOfType<StoveLevelUp>();
				foreach(StoveLevelUp sl in stove)
				{
					sl.Stove.gameObject.GetComponent<BoxCollider>().enabled = false;
				}
			}	
		}	
		break;
		//销毁卡牌
		case "DestoryCardObj":
		{
			// Returns without calling ShowUI_Back when no CardObj is in the scene, so the back
			// button stays as it was.
			GameObject CardObj = GameObject.Find("CardObj");
			if(CardObj == null)
			{
				return;
			}
			Destroy(CardObj);
			GameGlobal.ShowUI_Back();	
		}
		break;
		case "CloseOreUI":
			// Leaving the ore screen is refused while UI_Loading exists, which prevents a second
			// scene change during a load.
			if(GameObject.Find("UI_Loading")!=null)
			{
				return;
			}
			GameGlobal.GoRoomCity();
			// Sends the selection clear after starting the trip to the city.
			PK_Ore_SelectClear_CMD selectClear = new PK_Ore_SelectClear_CMD();
			Global.Send(selectClear);
		break;
		//战斗检查
		case "OreFight":
			// Sends only a check request. Whether the snatch battle starts is decided by the
			// reply.
			PK_Ore_SnatchCheck_CMD check = new PK_Ore_SnatchCheck_CMD();
			Global.Send(check);
		break;
		//掠夺
		case "OreSnatch":
			// Requests another player's ore to snatch. The packet carries no fields.
			PK_Ore_SelectOther_SYN snatch = new PK_Ore_SelectOther_SYN();
			Global.Send(snatch);
		break;
		//领取矿洞奖励
		case "GetOreReward":
			// Sends the collect request, then restarts stove animations locally without waiting
			// for the reply.
			PK_Ore_GetAll_SYN info3 = new PK_Ore_GetAll_SYN();
			Global.Send(info3);
			
			// Walks the ore team. Each member's pos picks the stove object named Stove_ followed
			// by that number, for example pos 2 gives Stove_2.
			List<TeamPos> stoveTeam = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Ore].TeamPosList;
			foreach(TeamPos posinfo in stoveTeam)
			{
				int pos = posinfo.pos;
				GameObject temp = GameObject.Find("Stove_"+pos);
				if(temp == null)
				{
					continue;
				}
				// Enables the body and head Animators when those references are set. A missing
				// stove object is skipped.
				GameObject StoveAnim = temp.GetComponent<StoveLevelUp>().StoveAnim;
				if(StoveAnim != null)
				{
					StoveAnim.GetComponent<Animator>().enabled = true;
				}
				GameObject StoveHeadAnim = temp.GetComponent<StoveLevelUp>().StoveHeadAnim;
				if(StoveHeadAnim != null)
				{
					StoveHeadAnim.GetComponent<Animator>().enabled = true;
				}
			}
		break;
		//随机名字
		case "RandName":
			// Fills the name field with a generated name for the currently selected sex. Sex_1 and
			// Sex_2 clear this field whenever the sex changes.
			GameObject.Find("PlayerName").GetComponent<UIInput>().value = NameRandParser.GetNewName(GameGlobal.selectSex);
			break;
		//返回游戏入口
		case "BackToStarLevel":
			break;
		
		//打开公会商店
		case "OpenGuildShop":
			// Shop 50 is chosen before UpdateGuildShop, so the guild shop loads that shop's
			// definitions.
			GameGlobal.ShopID = 50;
			GameGlobal.UpdateGuildShop(true);
		break;
		//声音开启关闭
		case "VoiceCotrl":
			break;
		//背景音乐开启关闭
		case "BGMCotrl":
			break;
		//跳过战斗
		case "Skip":
		{
			// Players under VIP level 1 cannot skip a PVE stage absent from their BattleList,
			// since BattleList holds stages already recorded for them.
			if(Hero.playerData.vipData.Level < 1)
			{
				if(GameGlobal.EnterBattleType == GameGlobal.BattleType.PVE && !Hero.playerData.battleData.BattleList.ContainsKey(GameGlobal.EnterBattleID))
				{
					GameGlobal.Remind("第1次打此副本不允许跳过");
					return;
				}	
			}
			
			// Skipping needs both an attacker and a target to be set; otherwise the click is
			// ignored.
			if(GameGlobal.AttackObj == null || GameGlobal.TargetObj == null)
			{
				return;
			}
			// IsSkipBattle is set and the camera reset before any units move, so code reacting to
			// those moves sees a skip in progress.
			GameGlobal.IsSkipBattle = true;
            GameGlobal.ResetCameraPos();
            // Snaps each living unit in the first six attack slots back to its parent's position,
            // cancelling any advance toward a target. Empty slots and dead units are left alone.
            for (int i = 0; i < 6; i++)
            {
                GameObject obj = GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj;
                if (obj == null || obj.GetComponent<CharacterStatus>().IsDead())
                {
                    continue;
                }

                obj.transform.position = obj.transform.parent.position;
            }
			// In a normal battle, a battle already decided on either side is left to finish on its
			// own.
			if(!GameGlobal.IsGoTestingBattle)
			{
				if(GameGlobal.IsTargetAllDead() || GameGlobal.IsPlayerAllDead())
				{
					return;
				}
			}
			else 
			{
				// In a testing battle, a wiped team or a round count of 30 or more also ends the
				// skip here.
				if(GameGlobal.IsPlayerAllDead())
				{
					return;
				}
				if(GameGlobal.BattleRound >= 30)
				{		
					return;
				}
			}

			// The outcome is forced: a loss if the test reports all players dead or the round cap
			// of 30 is reached, a win otherwise. Round 29 with survivors therefore counts as a
			// win.
			if(GameGlobal.IsPlayerAllDeadTest() || GameGlobal.BattleRound >= 30)
			{
				GameGlobal.BattleLose();
			}
			else
			{
				GameGlobal.BattleWin();
			}
			// Disabling this button's collider prevents a second skip from resolving the battle
			// twice.
			gameObject.GetComponent<BoxCollider>().enabled = false;
			
		}
		break;
		//修建公会
		case "Construction_1":
		{
			// The three construction buttons differ only in the GuildAddExpType sent: Construct,
			// LvUp or Deluxe.
			PK_GuildAddExp_CMD info = new PK_GuildAddExp_CMD();
			info.AddType = (int)GuildAddExpType.Construct;
			Global.Send(info);
		}
		break;
		case "Construction_2":
		{
			PK_GuildAddExp_CMD info = new PK_GuildAddExp_CMD();
			info.AddType = (int)GuildAddExpType.LvUp;
			Global.Send(info);
		}
		break;
		case "Construction_3":
		{
			PK_GuildAddExp_CMD info = new PK_GuildAddExp_CMD();
			info.AddType = (int)GuildAddExpType.Deluxe;
			Global.Send(info);
		}
		break;
		//打开公会大厅
		case "OpenGuildHall":
			// Rebuilds the guild hall view from data already held. Nothing is sent.
			GameGlobal.UpdateGuildHall();
		break;
		//排行榜按等级列表
		case "RankingLv":
		{
			// Each ranking tab sends its selection to the server. It then points CurrRankingList
			// at the cached list for that tab and redraws at once. The redraw shows the cached
			// data, so fresh rankings appear only when the server reply updates it.
			PK_RankingSelect_CMD info = new PK_RankingSelect_CMD();
			info.RankingSelectID = (int)RankingSelect.PlayerLevel;
			Global.Send(info);
			GameGlobal.SelectId = info.RankingSelectID;
			GameGlobal.CurrRankingList = GameGlobal.RankingLv;
			FindObjectOfType<UI_Ranking>().UpdateRankingList();
		}
		break;
		//排行榜按战力列表
		case "RankingPower":
		{
			// Same flow as the level ranking, using the PlayerZL selection and the power list.
			PK_RankingSelect_CMD info = new PK_RankingSelect_CMD();
			info.RankingSelectID = (int)RankingSelect.PlayerZL;
			Global.Send(info);
			GameGlobal.SelectId = info.RankingSelectID;
			GameGlobal.CurrRankingList = GameGlobal.RankingPower;
			FindObjectOfType<UI_Ranking>().UpdateRankingList();
		}
		break;
		case "RankingGuild":
		{
			// Same flow as the level ranking, using the Guild selection and the guild list.
			PK_RankingSelect_CMD info = new PK_RankingSelect_CMD();
			info.RankingSelectID = (int)RankingSelect.Guild;
			Global.Send(info);
			GameGlobal.SelectId = info.RankingSelectID;
			GameGlobal.CurrRankingList = GameGlobal.RankingGuild;
			FindObjectOfType<UI_Ranking>().UpdateRankingList();
		}
		break;
		//成员管理
		case "MemberManage":
			// Only redraws the member list in its current order.
			GameGlobal.UpdateMemberList();
		break;
		case "TestRewardBtn":
			// Opens a confirmation dialog. The reward request happens only if the player confirms,
			// through the delegate passed here.
			GameGlobal.UpdateConfirm("确定领取奖励吗？", UI_Confirm.GetTestReward);
		break;
		//退出公会
		case "ExitGuild":
			// Leaving the guild also goes through a confirmation dialog with its own delegate.
			GameGlobal.UpdateConfirm("确认退出公会？", UI_Confirm.ExitGuildGelegate);
		break;
		//编辑公告
		case "EditNotice":
			// An empty notice is not sent. Any other text, including spaces only, is sent
			// unchanged.
			string notStr = GameObject.Find("Input_Notice").GetComponent<UIInput>().value;
			if(notStr == string.Empty)
			{
				return;
			}
			Global.Send(new PK_GuildChangeNotice_CMD(){ChangeNotice = notStr});
		break;
		//编辑公告时初始化
		case "OpenEditNotice":
			// Prefills the notice editor with the notice already stored on Hero.MyGuildData.
			GameObject.Find("Input_Notice").GetComponent<UIInput>().value = Hero.MyGuildData.Notice;
		break;
		//PVP开启挑战界面
		case "OpenChallenge":
			// All three views are children of UI_PvpUnline. The challenge and player views are
			// shown and the substitute view hidden. The guard covers the challenge and change
			// views only.
			GameObject challengeView1 = Common.Helper.FindChild(GameObject.Find("UI_PvpUnline"), "ChallengeView");
			GameObject playerView = Common.Helper.FindChild(GameObject.Find("UI_PvpUnline"), "PvpUnlineView");
			GameObject ove1 = Common.Helper.FindChild(GameObject.Find("UI_PvpUnline"), "ChangeView");
			if(challengeView1 == null || ove1 == null)
			{
				return; 	
			}
			ove1.SetActive(false);
			challengeView1.SetActive(true);
			playerView.SetActive(true);
		break;
		//PVP开启替补界面
		case "OpenChange":
			// Inverse of OpenChallenge: hides the challenge and player views and shows the
			// substitute view, then rebuilds its items.
			GameObject challengeView = Common.Helper.FindChild(GameObject.Find("UI_PvpUnline"), "ChallengeView");
			GameObject playerView1 = Common.Helper.FindChild(GameObject.Find("UI_PvpUnline"), "PvpUnlineView");
			GameObject ove2 = Common.Helper.FindChild(GameObject.Find("UI_PvpUnline"), "ChangeView");
			if(challengeView == null || ove2 == null)
			{
				return; 	
			}
			challengeView.SetActive(false);
			playerView1.SetActive(false);
			ove2.SetActive(true);
			GameGlobal.UpdateChangeItem();
		break;
		//密探系统开启签到
		case "Sign":
			// The normal sign-in and the repair sign-in send the same packet and differ only in
			// IsRepair.
			PK_SignWrite_CMD signWrite = new PK_SignWrite_CMD();
			signWrite.IsRepair = false;
			Global.Send(signWrite);
		break;
		//密探系统开启补签
		case "RepairSign":
			PK_SignWrite_CMD signRepairWrite = new PK_SignWrite_CMD();
			signRepairWrite.IsRepair = true;
			Global.Send(signRepairWrite);
		break;
		//销毁父节点，打开签到等级奖励
		case "DestoryParent":
		{
			// A pending main-role level-up screen takes priority. It opens with type 1 and the
			// click returns before anything is destroyed. ChangeScene uses type 0 for the same
			// check.
			if(GameGlobal.IsOpenMainRoleLevelUp())
			{
				GameGlobal.MainRoleLevelUpType =1;
				GameGlobal.OpenMainRoleLevelUpUI();
				return;
			}
			// Destroy accepts null, so a missing UI_MainRoleLevelUp or UI_SaoDang is harmless
			// here.
			GameObject mainRoleLevelUp = GameObject.Find("UI_MainRoleLevelUp");
			Destroy(mainRoleLevelUp);
			GameObject saoDang = GameObject.Find("UI_SaoDang");
			Destroy(saoDang);
			// Tutorial id 200 suppresses these checks. Otherwise the main machine's level picks
			// one tutorial step: ranges 5-7, 8-9, 10-12 and 13-14 map to 32, 47, 50 and 53; exact
			// levels 15, 16, 18, 20, 22, 25, 28 and 30 map to 57, 59, 60, 62, 65, 67, 69 and 72.
			// For example level 11 checks step 50, while level 17 or 29 checks none.
			if(Hero.playerData.NewPlayerTeachID != 200)
			{
				if(Hero.playerData.GetPlayerMachineData().Level >= 5 && Hero.playerData.GetPlayerMachineData().Level < 8)
				{
					GameGlobal.CheckTeach(32);
				}
				if(Hero.playerData.GetPlayerMachineData().Level >= 8 && Hero.playerData.GetPlayerMachineData().Level < 10)
				{
					GameGlobal.CheckTeach(47);
				}
				if(Hero.playerData.GetPlayerMachineData().Level >= 10 && Hero.playerData.GetPlayerMachineData().Level < 13)
				{
					GameGlobal.CheckTeach(50);
				}
				if(Hero.playerData.GetPlayerMachineData().Level >= 13 && Hero.playerData.GetPlayerMachineData().Level < 15)
				{
					GameGlobal.CheckTeach(53);
				}
				if(Hero.playerData.GetPlayerMachineData().Level == 15)
				{
					GameGlobal.CheckTeach(57);
				}
				if(Hero.playerData.GetPlayerMachineData().Level == 16)
				{
					GameGlobal.CheckTeach(59);
				}
				if(Hero.playerData.GetPlayerMachineData().Level == 18)
				{
					GameGlobal.CheckTeach(60);
				}
				if(Hero.playerData.GetPlayerMachineData().Level == 20)
				{
					GameGlobal.CheckTeach(62);
				}
				if(Hero.playerData.GetPlayerMachineData().Level == 22)
				{
					GameGlobal.CheckTeach(65);
				}
				if(Hero.playerData.GetPlayerMachineData().Level == 25)
				{
					GameGlobal.CheckTeach(67);
				}
				if(Hero.playerData.GetPlayerMachineData().Level == 28)
				{
					GameGlobal.CheckTeach(69);
				}
				if(Hero.playerData.GetPlayerMachineData().Level == 30)
				{
					GameGlobal.CheckTeach(72);
				}
					
			}
			
		}
		break;
		//销毁自己
		case "DestorySelf":
			// Destroy is deferred to the end of the frame, so the rest of OnClick, including the
			// post-action list step, still runs on this object.
			Destroy(this.gameObject);
		break;
		case "CloseFromLeft":
		{
			// IsJuanZhouMoving blocks a new scroll animation while one is running. The flag is set
			// before the animator is looked up and is cleared elsewhere.
			if(GameGlobal.IsJuanZhouMoving)
			{
				return;
			}
			GameGlobal.IsJuanZhouMoving = true;
			JuanZhouActivition grunt = FindObjectOfType<JuanZhouActivition>();
			if(grunt == null)
			{
				return;
			}
			// Closing from the left rolls toward Right, and CloseFromRight rolls toward Left.
			grunt.curJuanZhouDir = JuanZhouActivition.JuanZhouDir.Right;
			grunt.StartJuan();
		}
		break;
		case "CloseFromRight":
		{
			if(GameGlobal.IsJuanZhouMoving)
			{
				return;
			}
			GameGlobal.IsJuanZhouMoving = true;
			JuanZhouActivition grunt = FindObjectOfType<JuanZhouActivition>();
			if(grunt == null)
			{
				return;
			} 
			grunt.curJuanZhouDir = JuanZhouActivition.JuanZhouDir.Left;
			grunt.StartJuan();
		}
		break;
		//购买灵石
		case "BuyLingShi":
		{
			// Needs the Shop button in the scene. ShopID 6 is set first, so whichever handlers the
			// Shop object carries open the shop already on that page.
			GameObject actObj2 = GameObject.Find("Shop");
			if(actObj2 == null)
			{
				return;
			}
			GameGlobal.ShopID = 6;
			// Both handler types are tried in order: OpenInterface, then CloseMainCityUI.
			if(actObj2.GetComponent<OpenInterface>())
			{
				actObj2.GetComponent<OpenInterface>().OnClick();
			}
			if(actObj2.GetComponent<CloseMainCityUI>())
			{
				actObj2.GetComponent<CloseMainCityUI>().OnClick();
			}
		}
		break;
		//关闭公会
		case "CloseGuild":
			// Leaving the guild screen returns to the city scene.
			GameGlobal.GoRoomCity();
		break;
		//解散公会
		case "GuildDismiss":
			// Dissolving the guild is confirmed through a dialog before anything is sent.
			GameGlobal.UpdateConfirm("确认解散公会？", UI_Confirm.DisbandGuildGelegate);
		break;
		//创建公会
		case "CreatGuild":
			// A guild is created only with a non-empty name and at least 99999 of money slot
			// TypeMoney_1. Below that amount the click does nothing and shows no message.
			string input = GameObject.Find("GuildNameInput").GetComponent<UIInput>().value;
			if(input == string.Empty)
			{
				return;
			}
			if(Hero.playerData.Money[(int)MoneyType.TypeMoney_1] >=99999)
			{
				Global.Send(new PK_GuildCreate_SYN(){GuildName = input});
			}
		break;
		//没有公会时去工会列表，有公会时就去大厅
		case "GoToGuild":
			// GuildID 0 is treated as not being in a guild: the guild list opens and the main city
			// UI closes through a CloseMainCityUI created in code. Any other id loads the Guild
			// scene as a guild battle type.
			if(Hero.playerData.GuildID == 0)
			{
				GameGlobal.OpenInterface("UI_GuildList", false);
				CloseMainCityUI close = new CloseMainCityUI();
				close.OnClick();
			}
			else
			{
				GameGlobal.EnterBattleType = GameGlobal.BattleType.Guild;
                GameGlobal.LoadLevel("Guild");
			}
			// EnterBattleID is cleared on both paths.
			GameGlobal.EnterBattleID = 0;
			break;
		//选择阵营
		case "Camp_1":
			// Each camp button returns when its camp is already selected, which avoids rebuilding
			// the role model for no change.
			if(GameGlobal.selectCamp == 1)
			{
				return;
			}
			GameGlobal.selectCamp = 1;
			GameGlobal.UpdateRoleModel();
		break;
		case "Camp_2":
			if(GameGlobal.selectCamp == 2)
			{
				return;
			}
			GameGlobal.selectCamp = 2;
			GameGlobal.UpdateRoleModel();
		break;
		case "Camp_3":
			if(GameGlobal.selectCamp == 3)
			{
				return;
			}
			GameGlobal.selectCamp = 3;
			GameGlobal.UpdateRoleModel();
		break;
		//选择性别
		case "Sex_1":
			// Sex_1 stores value 2 and Sex_2 stores value 1. On a change, the name field is
			// cleared so a name generated for the other sex is not kept.
			if(GameGlobal.selectSex == 2)
			{
				return;
			}
			GameGlobal.selectSex = 2;
			GameObject.Find("PlayerName").GetComponent<UIInput>().value = string.Empty;
			GameGlobal.UpdateRoleModel();
		break;
		case "Sex_2":
			if(GameGlobal.selectSex == 1)
			{
				return;
			}
			GameGlobal.selectSex = 1;
			GameObject.Find("PlayerName").GetComponent<UIInput>().value = string.Empty;
			GameGlobal.UpdateRoleModel();
		break;
		case "GoToOtherUI":
            // The target screen name comes from the AchievementItem on a parent object. An empty
            // name or a missing UI_City stops the jump.
            string interfaceName = transform.GetComponentInParent<AchievementItem>().InterfaceName;
            if (interfaceName == string.Empty)
			{
				return;
	        }
			GameObject cityUI = GameObject.Find("UI_City");
			if(cityUI == null)
			{
				return;
			}	
            GameObject _tempObj = null;
			// These names are buttons under UI_City. Bag preselects EquipBtn and ActivityBtn
			// preselects activity page 11 before the button is fired.
			if(interfaceName == "Bag" 
			|| interfaceName == "Team" 
			|| interfaceName == "MachineBag" 
			|| interfaceName == "Friend" 
			|| interfaceName == "Mail" 
			|| interfaceName == "Chat"
			|| interfaceName == "ActivityBtn")
			{
				_tempObj = Common.Helper.FindChild(cityUI, interfaceName);
				if(_tempObj != null) {
					if(interfaceName == "Bag") {
						GameGlobal.SelectBtnName = "EquipBtn";
					}

					if(interfaceName == "ActivityBtn") {
						GameGlobal.ActivityIndex = 11;
					}

					// The found button is fired through CloseAllGUI, then CloseAndOpen, then
					// OpenInterface, whichever it carries. A CloseAndOpen found here runs its own
					// full OnClick, list step included.
					if(_tempObj.GetComponent<CloseAllGUI>()) {
						_tempObj.GetComponent<CloseAllGUI>().OnClick();
					}
					if(_tempObj.GetComponent<CloseAndOpen>()) {
						_tempObj.GetComponent<CloseAndOpen>().OnClick();
					}
					if(_tempObj.GetComponent<OpenInterface>()) {
						_tempObj.GetComponent<OpenInterface>().OnClick();
					}
				}
				// City buttons end the case here. Any other name is looked up under the 3D city
				// object instead.
				return;
			}
			if(GameGlobal.CityObj == null) {
				return;
			}
			_tempObj = Common.Helper.FindChild(GameGlobal.CityObj, interfaceName);
			if(_tempObj == null) {
				return;
			}
            // The last opened interface is destroyed before the city object's handlers run, so the
            // new screen does not stack on the old one.
            Destroy(GameGlobal.LastOpenInterface);

			if(_tempObj.GetComponent<CloseAndOpen>()) {
				_tempObj.GetComponent<CloseAndOpen>().OnClick();
			}
			if(_tempObj.GetComponent<OpenInterface>()) {
				_tempObj.GetComponent<OpenInterface>().OnClick();
			}
			if(_tempObj.GetComponent<CloseMainCityUI>()) {
				_tempObj.GetComponent<CloseMainCityUI>().OnClick();
			}
		break;
		//角色右移
		case "RotateRight":
		{
			// Each click queues a 60 degree yaw change on RotationObj, so six clicks in one
			// direction make a full 360 degree turn. The rotation itself is carried out by
			// RotationObj.
			GameObject go = GameObject.Find("RoleModelPos");
			if(go == null)
			{
				return;
			}
			RotationObj ro = go.GetComponent<RotationObj>();
			ro.IdealYaw += 60;
		}
		break;
		//角色左移
		case "RotateLeft":
		{
			GameObject go = GameObject.Find("RoleModelPos");
			if(go == null)
			{
				return;
			}
			RotationObj ro = go.GetComponent<RotationObj>();
			ro.IdealYaw -= 60;
		}
		break;
		case "ChangeMachineEquip":
			// The item tool window is closed before the team editor opens. The two flags tell the
			// editor it was opened to change equipment on a team member.
			Destroy(FindObjectOfType<UI_ItemTool>().gameObject);
			GameGlobal.isChangeEquipInTeam = true;
			GameGlobal.isEquipInTeam = true;
			GameGlobal.OpenInterface("UI_TeamEdit", false);
		break;
		case "MachineEquipDetail":
			// The six detail buttons all call LoadItemToolType and differ only in the EquipPos and
			// the window title.
			GameGlobal.LoadItemToolType(EquipPos.Item_Equip,"装备信息");
		break;
		case "MachineWeaponDetail":
			GameGlobal.LoadItemToolType(EquipPos.Weapon,"武器信息");
		break;
		case "MachineNeckLaceDetail":
			GameGlobal.LoadItemToolType(EquipPos.Item_Necklace,"项链信息");
		break;
		case "MachineBookDetail":
			GameGlobal.LoadItemToolType(EquipPos.Book,"天书信息");
		break;
		case "MachineRingDetail":
			GameGlobal.LoadItemToolType(EquipPos.Ring,"戒指信息");
		break;
		case "MachineMagicDetail":
			GameGlobal.LoadItemToolType(EquipPos.Magic,"法宝信息");
		break;
		case "BackPhaseUpUI":
			// Coming back from phase-up with the bag open closes the item tool and reopens UI_Bag.
			// In every case an open item detail is refreshed so it shows the upgraded item.
			if(GameGlobal.IsOpenBag)
			{
				UI_ItemTool itemTool = FindObjectOfType<UI_ItemTool>();
				if(itemTool != null)
				{
					Destroy(itemTool.gameObject);
				}	
				GameGlobal.OpenInterface("UI_Bag", true);
			}
			UI_ItemDetail detail = FindObjectOfType<UI_ItemDetail>();
			if(detail != null)
			{
				detail.UpDateItem();
			}
		break;
		case "RestartOpenMachineBag":
			// Only acts while the phase-up screen exists. It hides both city button panels, then
			// returns to the screen recorded in curOpenMachineInfoType.
			UI_PlayerPhaseUp phaseUI = FindObjectOfType<UI_PlayerPhaseUp>();
			if(phaseUI != null)
			{
				GameGlobal.HideMainCityBtnPanel();
				GameGlobal.HideOtherCityBtnPanel();
				if(GameGlobal.curOpenMachineInfoType == "SelectMachineInfoInTeam")
				{
					GameGlobal.OpenInterface("UI_TeamEdit", true);
				}
				else if(GameGlobal.curOpenMachineInfoType == "MachinePhaseUp" 
				|| GameGlobal.curOpenMachineInfoType == "MachineLevelUp" 
				|| GameGlobal.curOpenMachineInfoType == "MachineBreachUp" 
				|| GameGlobal.curOpenMachineInfoType == "SelectMachineInfoInMachineBag"
				|| GameGlobal.curOpenMachineInfoType == "SelectMachinePieceInfoInMachneBag"
				|| GameGlobal.curOpenMachineInfoType == "SelectMachineInfoInMachineBagInTeam") {
					// For the machine-bag, upgrade and analyze origins, the phase-up screen is
					// destroyed and the hidden CurEnableObj screen is shown again. These origins
					// also clear isUpdate; the first also clears isEnableUpdate.
					Destroy(GameGlobal.LastOpenInterface);
					GameGlobal.isUpdate = false;
					GameGlobal.isEnableUpdate = false;
					GameGlobal.CurEnableObj.SetActive(true);
				}
				else if(GameGlobal.curOpenMachineInfoType == "SelectMachineInfoInAnalyze")
				{
					Destroy(GameGlobal.LastOpenInterface);
					GameGlobal.isUpdate = false;
					GameGlobal.CurEnableObj.SetActive(true);
				}
				else if(GameGlobal.curOpenMachineInfoType == "SelectMachineInfoInCard")
				{
					// From a card, the card object is restored too. A UI_Back is created under
					// UI_Anchor_Center if none exists, then hidden.
					Destroy(GameGlobal.LastOpenInterface);
					GameGlobal.isUpdate = false;
					GameGlobal.CurEnableObj.SetActive(true);
					if(GameGlobal.CurCardObj != null)
					{
						GameGlobal.CurCardObj.SetActive(true);
					}
					GameObject ui_back = GameObject.Find("UI_Back");
					if(ui_back == null)
					{
						GameObject parent = GameObject.Find("UI_Anchor_Center");
						GameObject backObj = (GameObject)Instantiate(Resources.Load(GameGlobal.GameUIPath+"UI_Back",typeof(GameObject)));
						// Cuts the last 7 characters, the "(Clone)" suffix Unity appends to
						// instantiated objects, so later lookups by name UI_Back succeed.
						backObj.name = backObj.name.Substring(0, backObj.name.Length-7);
						Common.Helper.Bind(parent.transform, backObj, false);
					}
					GameGlobal.HideUI_Back();
				}
				else if(GameGlobal.curOpenMachineInfoType == "MachineLevelUpInBag" || GameGlobal.curOpenMachineInfoType == "MachineEatXianDanInBag")
				{
					Destroy(GameGlobal.LastOpenInterface);
					GameGlobal.isUpdate = false;
					GameGlobal.CurEnableObj.SetActive(true);
					// From a bag level-up, the bag list is reset and reloaded with the current
					// type filter, so the changed machine shows its new state.
					GameGlobal.DoSomethingBeforeLoadMore(0,true);
					GameGlobal.LoadInventoryBag(GameGlobal.SelectItemTypeList, false);
				}
				else if(GameGlobal.curOpenMachineInfoType == "ItemPhaseUpInTeam")
				{
					// Item phase-up returns to the item tool in the detail mode matching its
					// origin, team or bag.
					GameGlobal.IsOpenBag = false;
					GameGlobal.curOpenItemTool = "ItemDetailInTeam";
					GameGlobal.OpenInterface("UI_ItemTool", true);
				}
				else if(GameGlobal.curOpenMachineInfoType == "ItemPhaseUp")
				{
					GameGlobal.IsOpenBag = false;
					GameGlobal.curOpenItemTool = "ItemDetail";
					GameGlobal.OpenInterface("UI_ItemTool", true);
				}
				else if(GameGlobal.curOpenMachineInfoType == "SelectMachineInfoInPicture")
				{
					Destroy(GameGlobal.LastOpenInterface);
					GameGlobal.isUpdate = false;
					GameGlobal.CurEnableObj.SetActive(true);
				}
			}
		break;
		case "GoToTit_0":
			// Each GoToTit button passes its number, 0 to 4, to MoveToOtherPos.
			GameGlobal.MoveToOtherPos(0);
		break;
		case "GoToTit_1":
			GameGlobal.MoveToOtherPos(1);
		break;
		case "GoToTit_2":
			GameGlobal.MoveToOtherPos(2);
		break;
		case "GoToTit_3":
			GameGlobal.MoveToOtherPos(3);
		break;
		case "GoToTit_4":
			GameGlobal.MoveToOtherPos(4);
		break;
		//开启队伍编辑
		case "OpenTeamEdit":
			// Opening the team editor clears the change position and both machine-bag origin
			// flags, so a later machine selection is not treated as coming from the bag or the ore
			// screen.
			GameGlobal.ChangeMachinePos = 0;
			GameGlobal.IsOpenMachineBag = false;
			GameGlobal.IsOreOpenMahineBag = false;
		break;
		//开启机体编辑
		case "OpenMachineBag":
			GameGlobal.IsOpenMachineBag = true;
		break;
		case "CloseTwoConfirmUI":
			gameObject.SetActive(false);
		break;	
		case "CloseItemGiveUI":
		// The give screen cannot be closed through this event until IsGiveOver is set. Returning
		// also blocks the post-action list step that would hide it.
		if(!GameGlobal.IsGiveOver)
			{
				return;
			}
			break;	
		case "PowerUpAllEquip":{
			// PowerUpAllEquip runs as a coroutine on this object, so it spans several frames.
			// Destroying or deactivating this button stops it.
			StartCoroutine(GameGlobal.PowerUpAllEquip());	
		}
			break;	
		case "ConfirmSellItems":
			GameGlobal.SellSelectItems();			
		break;	
		case "ItemSelectDetail":
			// Opening an item or machine from a slot first resets the selection state: not from
			// the bag, not equipped, smelt type 1 and no item index.
			GameGlobal.IsOpenBag = false;
			GameGlobal.isEquipItem = false;
			GameGlobal.SmeltUpType = 1;
			GameGlobal.CurrSelectItemIndex = -1;
			// Inside the analyze screen, the slot is the AnalyzeSlot on the parent. A machine
			// index wins over an item index, and a slot with neither opens nothing after the
			// analyze screen has been hidden.
			if(FindObjectOfType<UI_Analyze>() != null)
			{
				GameGlobal.CurEnableObj = FindObjectOfType<UI_Analyze>().gameObject;
				AnalyzeSlot slot = transform.parent.GetComponent<AnalyzeSlot>();
				GameGlobal.CurEnableObj.SetActive(false);
				if(slot.MachineIndex != -1)
				{
					GameGlobal.SelectMachineIndex = slot.MachineIndex;
					GameGlobal.curOpenMachineInfoType = "SelectMachineInfoInAnalyze";
					GameGlobal.OpenInterface("UI_PlayerPhaseUp", false);
				}
				else if(slot.ItemIndex != -1)
				{
					GameGlobal.CurrSelectItemIndex = slot.ItemIndex;
					GameGlobal.UpdateDetailName(Hero.playerData.InventoryBag.items[GameGlobal.CurrSelectItemIndex]);
					GameGlobal.curOpenItemTool = "ItemDetailInAnalyze";
					GameGlobal.OpenInterface("UI_ItemTool", false);
				}
			}
			else if(FindObjectOfType<UI_Bag>() != null)
			{
				GameGlobal.IsOpenBag = true;
				// Inside the bag, the parent BagItem decides the mode. An equipped item stores its
				// EquipPos value as CurrSelectItemIndex together with the machine. A bag item
				// stores its inventory index and clears the machine. A compose entry stores its
				// finished machine id.
				BagItem slot = transform.parent.GetComponent<BagItem>();
				GameGlobal.CurEnableObj = FindObjectOfType<UI_Bag>().gameObject;
				if(slot.MachineIndex != -1)
				{
					GameGlobal.isEquipItem = true;
					// An equipped item without a known definition returns before the bag is
					// hidden.
					if(!ItemParser.ItemDefInfos.ContainsKey(slot.curItemData.DefId))
					{
						return;
					}
					ItemDef temp = ItemParser.ItemDefInfos[slot.curItemData.DefId];
					GameGlobal.CurrSelectItemIndex = (int)temp.EquipPos;
					GameGlobal.SelectMachineIndex = slot.MachineIndex;
				}
				else if(slot.ItemIndex != -1)
				{
					GameGlobal.CurrSelectItemIndex = slot.ItemIndex;
					GameGlobal.SelectMachineIndex = -1;
					// Viewing a newly gained item removes its id from NewItemDefIDs, which ends
					// its new marker.
					if(GameGlobal.NewItemDefIDs.Contains(slot.curItemData.DefId))
					{
						GameGlobal.NewItemDefIDs.Remove(slot.curItemData.DefId);
					}
				}
				else if(slot.curComposeDef != null)
				{
					GameGlobal.SelectPieceMachineDefID = slot.curComposeDef.ComposeFinishID;
				}
				else
				{
					// A slot with no machine, item or compose entry opens nothing.
					return;
				}
				// The bag is hidden and remembered as CurEnableObj, so CloseItemTool can show it
				// again.
				GameGlobal.UpdateDetailName(slot.curItemData);
				GameGlobal.CurEnableObj.SetActive(false);
				GameGlobal.curOpenItemTool = "ItemDetail";
				GameGlobal.OpenInterface("UI_ItemTool", false);
			}	
		break;
		case "CloseItemTool":
			//在非背包中
			if(GameGlobal.curOpenItemTool == "ItemSmeltUpInTeam" || GameGlobal.curOpenItemTool == "ItemPowerUpInTeam")
			{
				//切换到物品详细信息之前
				GameGlobal.curOpenItemTool = "ItemDetailInTeam";
				FindObjectOfType<UI_ItemTool>().OnEnable();
			}
			//在背包中
			else if(GameGlobal.curOpenItemTool == "ItemSmeltUpInBag" || GameGlobal.curOpenItemTool == "ItemPowerUpInBag")
			{
				//切换到物品详细信息之前
				GameGlobal.curOpenItemTool = "ItemDetail";
				FindObjectOfType<UI_ItemTool>().OnEnable();
			}
			else if(GameGlobal.curOpenItemTool == "ItemDetail")
			{
				// Closing the detail mode destroys the tool and shows the screen it hid. When that
				// screen is UI_Bag, the bag list is reset and reloaded so changes made in the tool
				// appear.
				Destroy(GameGlobal.LastOpenInterface);
				GameGlobal.isUpdate = false;
				GameGlobal.CurEnableObj.SetActive(true);
				if(GameGlobal.CurEnableObj.name == "UI_Bag")
				{
					GameGlobal.DoSomethingBeforeLoadMore(0,true);
					GameGlobal.LoadInventoryBag(GameGlobal.SelectItemTypeList, false);
				}	
			}
			else if(GameGlobal.curOpenItemTool == "ItemDetailInCompose" || GameGlobal.curOpenItemTool == "ItemDetailInAnalyze")
			{
				Destroy(GameGlobal.LastOpenInterface);
				GameGlobal.isUpdate = false;
				GameGlobal.CurEnableObj.SetActive(true);
			}
			else if(GameGlobal.curOpenItemTool == "ItemDetailInTeam")
			{
				// From a team, the team editor is reopened instead. The inner break leaves the
				// switch just as the outer one does.
				GameGlobal.OpenInterface("UI_TeamEdit", true);
				break;
			}
		break;
		case "ReturnPanelReg_1":
			// Clears the role model preview and flags the first registration panel.
			Common.Helper.DestroyChildren(GameObject.Find("RoleModelPos"));
			GameGlobal.IsPanelRegist1 = true;
		break;
		case "Fetters":
			// Main team is entry 0 of TeamDataList. All four name and fetter labels are cleared
			// first, so slots beyond the team size stay empty.
			int curTeamNum = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
			for(int num = 0; num < 4; num++)
			{
				GameObject name = GameObject.Find("Name_" + num);
				GameObject desc = GameObject.Find("Fetter_" + num);
				if(name){
					name.GetComponent<UILabel>().text = string.Empty;
				}
				if(desc){
					desc.GetComponent<UILabel>().text = string.Empty;
				}
			}
			
			
			for(int index = 0; index < curTeamNum; index++)
			{
				int machineIndex = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[index].MachineIndex;
				// A team entry pointing past the machine list, or at an unknown machine
				// definition, is skipped and its labels stay blank.
				if(machineIndex >= Hero.playerData.MachineDataList.Count)
				{
					continue;
				}
				MachineData currData = Hero.playerData.MachineDataList[machineIndex];
				List<FettersDef> sortFetters = GameGlobal.GetMachineFetter(currData);
				List<FettersDef> getHave = GameGlobal.IsHaveFetter(currData);
				
				GameObject name = GameObject.Find("Name_" + index);
				if(!MachineParser.MachineDefInfos.ContainsKey(currData.MachineDefID))
				{
					continue;
				}
				MachineDef tempMachine = MachineParser.MachineDefInfos[currData.MachineDefID];
				// The label strings use bracketed hex colour tags: white after the name, green for
				// fetters the machine already has, then white for the remaining fetters of that
				// machine. Owned fetters are excluded from the second pass, so each fetter is
				// listed once.
				string rgb = "[ffffff]";
				if(name != null){
					name.GetComponent<UILabel>().text = currData.GetName() + rgb + " : ";
				}
				
				GameObject desc = GameObject.Find("Fetter_" + index);
				rgb = "[00ff00]";
				foreach(FettersDef FD in getHave)
				{
					// Appending with += relies on the clearing loop above, since the label would
					// otherwise grow on every click.
					desc.GetComponent<UILabel>().text += rgb + FD.Name + "  ";
				}
				rgb = "[ffffff]";
				foreach(FettersDef FD in sortFetters)
				{
					if(getHave.Contains(FD))
					{
						continue;
					}
					desc.GetComponent<UILabel>().text += rgb + FD.Name + "  ";
				}
				
			}
		break;
		case "MachineJumpSkill":{
			// Marks skill skipping on and clears the return-to-command flag.
			GameGlobal.JumpSkill = true;
			GameGlobal.IsReturnCommand = false;
		}
		break;
		case "ChangeSitCommandUpdate":
			// Resets the shown group to 0 and flags that the machine is being changed again.
			GameGlobal.ShowGroupNum = 0;
			GameGlobal.isChangeMachineAgain = true;
		break;
		case "JumpToCity":
			// Records that the jump came from the lab before returning to the city.
			GameGlobal.IsLabToCommand = true;
			GameGlobal.GoRoomCity();
		break;
        case "Chaos_Btn":
            // Difficulty buttons set ScoreIndex before refreshing rewards: General 0, Elite 1,
            // Perfect 2, Chaos 3 and Legendary 4. The Finish events below use the same numbers.
            GameGlobal.ScoreIndex = 3;
            GameGlobal.UpdateDifficultyLevelReward();
            break;
        case "Elite_Btn":
            GameGlobal.ScoreIndex = 1;
            GameGlobal.UpdateDifficultyLevelReward();
            break;
        case "Legendary_Btn":
            GameGlobal.ScoreIndex = 4;
            GameGlobal.UpdateDifficultyLevelReward();
            break;
        case "Perfect_Btn":
            GameGlobal.ScoreIndex = 2;
            GameGlobal.UpdateDifficultyLevelReward();
            break;
        case "General_Btn":
            GameGlobal.ScoreIndex = 0;
            GameGlobal.UpdateDifficultyLevelReward();
            break;
		case "CancelAttack":
			// Walks the second six entries of AttackPosList, indexes 6 to 11. Each living unit has
			// its arrow marker moved to the origin and hidden. Skip uses the first six entries.
			for(int pos = 6; pos < 12; pos++)
			{
				GameObject posGameObject = GameGlobal.AttackPosList[pos].GetComponent<CameraPos>().MyObj;
				if(posGameObject == null || posGameObject.GetComponent<CharacterStatus>().IsDead())
				{
					continue;
				}
				Vector3 zeroVec= new Vector3(0f, 0f, 0f);
				posGameObject.GetComponent<CharacterStatus>().MyObjArrow.transform.position = zeroVec;
				posGameObject.GetComponent<CharacterStatus>().MyObjArrow.SetActive(false);
			}
		break;
		case "AutoFight":
			// Switches the battle state to player-selected control and stops the MoveTime timer.
			GameGlobal.SetGameState("SelectMyCtrl");
			FindObjectOfType<MoveTime>().Stop();
		break;
		
		case "CloseAutoFight":
			break;	
		//防御
		case "Def":
			// Puts the battle into defence mode through the game state string.
			GameGlobal.SetGameState("DefMode");
			break;
		//pvp匹配
		case "PVPMatch":
		{
			// Matchmaking join and leave each send a packet with no fields. The match result
			// arrives from the server.
			PK_BattleEnter_SYN info = new PK_BattleEnter_SYN();
			Global.Send(info);
		}
		break;
		//pvp取消匹配
		case "PVPCancel":
		{
			PK_BattleLeave_CMD info = new PK_BattleLeave_CMD();
			Global.Send(info);
		}
		break;
		case "GoBattle":
			// SportID is reset to 0 before CanGoBattle is asked, so the check and GoBattle run for
			// the default mode.
			GameGlobal.SportID = 0;
		if(!GameGlobal.CanGoBattle())
			{
				return;
			}
			GameGlobal.GoBattle();
		break;
		//更多奖励
		case "CheckMoreReward":
		{
			GameObject floorTxt4 = GameObject.Find("FloorTxt_4");
			GameObject floor1 = GameObject.Find("Floor_0");
			GameObject floor2 = GameObject.Find("Floor_1");
			GameObject floorBg1 = GameObject.Find("FloorBG_0");
			GameObject floorBg2 = GameObject.Find("FloorBG_1");
				// Resets the highlight that CheckTestReward applies to the first two floor rows:
				// scale back to 1 and background back to white.
				if(floor1!= null && floorBg1 != null)
				{
					floor1.transform.localScale = new Vector3(1f, 1f, 1f);
					floorBg1.GetComponent<UITexture>().color = Color.white;
				}
				if(floor2!= null && floorBg2 != null)
				{
					floor2.transform.localScale = new Vector3(1f, 1f, 1f);
					floorBg2.GetComponent<UITexture>().color = Color.white;
				}
			if(floorTxt4 == null)
			{
				return;
			}
			// The floor number is taken from the FloorTxt_4 text by dropping its last character,
			// for texts 2 to 4 characters long. For example a 3-character text starting with "12"
			// gives 12, which shows floors 13 to 17. Any other length leaves the string empty for
			// int.Parse.
			string floorStr = floorTxt4.GetComponent<UILabel>().text;
			if(floorStr == string.Empty)
			{
				return;
			}
			string floorInt = string.Empty;
			if(floorStr.Length == 2)
			{
				floorInt = floorStr.Substring(0, 1); 
			}
			else if(floorStr.Length == 3)
			{
				floorInt = floorStr.Substring(0, 2);
			}
			else if(floorStr.Length == 4)
			{
				floorInt = floorStr.Substring(0, 3);	
			}
			int curFloor = int.Parse(floorInt);
			// Floor 120 is the last floor, so nothing beyond it is shown.
			if(curFloor >= 120)
			{
				return;
			}
			int maxFloor = curFloor + 5;
			// All five reward rows are cleared before loading, so rows past floor 120 stay blank.
			for(int testIndex=0; testIndex < 5; testIndex++)
			{
				GameObject floorTxt = GameObject.Find("FloorTxt_" + testIndex);
				GameObject bagIconSprite = GameObject.Find("RewardBag_" + testIndex);
				GameObject bagTxt = GameObject.Find("RewardBagTxt_" + testIndex);
				GameObject moneyIconSprite = GameObject.Find("RewardMoney_" + testIndex);
				GameObject moneyTxt = GameObject.Find("RewardMoneyTxt_" + testIndex);
				GameObject itemIconSprite = GameObject.Find("RewardItem_" + testIndex);
				GameObject itemTxt = GameObject.Find("RewardItemTxt_" + testIndex);
				GameObject twoItemIconSprite = GameObject.Find("RewardTwoItem_" + testIndex);
				GameObject twoItemTxt = GameObject.Find("RewardTwoItemTxt_" + testIndex);
				GameObject thirdItemIconSprite = GameObject.Find("RewardThirdItem_" + testIndex);
				GameObject thirdItemTxt = GameObject.Find("RewardThirdItemTxt_" + testIndex);
				GameGlobal.SetItemIcon(bagIconSprite, string.Empty);
				GameGlobal.SetItemIcon(moneyIconSprite, string.Empty);
				GameGlobal.SetItemIcon(itemIconSprite, string.Empty);
				GameGlobal.SetItemIcon(twoItemIconSprite, string.Empty);
				GameGlobal.SetItemIcon(thirdItemIconSprite, string.Empty);
				floorTxt.GetComponent<UILabel>().text = string.Empty;
				bagTxt.GetComponent<UILabel>().text = string.Empty;
				moneyTxt.GetComponent<UILabel>().text = string.Empty;
				itemTxt.GetComponent<UILabel>().text = string.Empty;
				twoItemTxt.GetComponent<UILabel>().text = string.Empty;
				thirdItemTxt.GetComponent<UILabel>().text = string.Empty;
			}
			// Loads the next five floors into rows 0 to 4, with battle id BattleTestingBeginID +
			// floor - 1. From floor 118, floors 119 and 120 load into rows 0 and 1; floor 121
			// returns, leaving rows 2 to 4 empty.
			for(int index = curFloor + 1; index <= maxFloor; index++)
			{
				int battleID = GlobalDefine.BattleTestingBeginID + index - 1;
				int floorIndex = index - (curFloor + 1);
				if(index > 120)
				{
					return;
				}
				GameGlobal.LoadTestRewardUI(battleID, index, floorIndex);
			}
	
		}
		break;
		case "GetTestingReward":
			// Sends the reward claim for the testing mode. The reward is applied when the server
			// answers.
			PK_BattleTesting_GetReward_CMD rewardInfo = new PK_BattleTesting_GetReward_CMD();
			Global.Send(rewardInfo);
		break;
		case "CheckTestReward":
		{
			GameObject floor2 = GameObject.Find("Floor_1");
			// BattleTestingNum is the reached depth. Above 1, the second floor row is enlarged to
			// 1.1 and tinted green to mark it.
			int depth = Hero.playerData.battleData.BattleTestingNum;
			if(depth > 1 && floor2!= null)
			{
				floor2.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				GameObject.Find("FloorBG_1").GetComponent<UITexture>().color = Color.green;
			}
			// TestingType 1 numbers its battles from GlobalDefine.BattleTestingBeginID; any other
			// type uses 101000.
			if(GameGlobal.TestingType == 1)
			{
				for(int index=0;index<5;index++)
				{
					int floorValue = 0;
					int battleId = 0;
					//从第一层挑战的情况
					if(depth == 0 || depth == 1)
					{
						if(depth == 1)
						{
							GameObject floor1 = GameObject.Find("Floor_0");
							if(floor1!= null)
							{
								floor1.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
								GameObject.Find("FloorBG_0").GetComponent<UITexture>().color = Color.green;
							}
						}
						floorValue = index + 1;
						battleId = GlobalDefine.BattleTestingBeginID + index;
					}
					else
					{
						// A deeper start begins one floor below the reached depth. For depth 4,
						// floors 3 to 7 are shown with battle ids base+3 to base+7.
						floorValue = (depth - 1) + index;
						battleId = floorValue + GlobalDefine.BattleTestingBeginID;
					}
					GameGlobal.LoadTestRewardUI(battleId, floorValue, index);
				}
			}
			else   //精英副本
			{
				for(int index=0;index<5;index++)
				{
					int floorValue = 0;
					int battleId = 0;
					//从第一层挑战的情况
					if(depth == 0 || depth == 1)
					{
						if(depth == 1)
						{
							GameObject floor1 = GameObject.Find("Floor_0");
							if(floor1!= null)
							{
								floor1.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
								GameObject.Find("FloorBG_0").GetComponent<UITexture>().color = Color.green;
							}
						}
						floorValue = index + 1;
						battleId = 101000 + index;
					}
					else
					{
						floorValue = (depth - 1) + index;
						battleId = floorValue + 101000;
					}
					GameGlobal.LoadTestRewardUI(battleId, floorValue, index);
				}
			}
		}
		break;
		//退出冲关副本
		case "TestingEnd":
		{
			// Returns to the city and destroys this button's object. The destroy takes effect at
			// the end of the frame.
			GameGlobal.GoRoomCity();		
			Destroy(this.gameObject);
		}
		break;
		//熟练度训练
		case "GoTestingBattle":
		{	
			// Testing always starts from the first battle id of the chosen type:
			// BattleTestingBeginID for type 1, 101000 otherwise.
			if(GameGlobal.TestingType == 1)
			{
				GameGlobal.TesingBattleID = GlobalDefine.BattleTestingBeginID;
			}
			else
			{
				GameGlobal.TesingBattleID = 101000;
			}	
			GameGlobal.GoTestingBattle(GameGlobal.TesingBattleID);	
		}
		break;
		//分解机体
		case "DecomposeMachine":
		{
			// Collects the distinct machine indexes of the team returned by GetOtherTeam for the
			// selected team. A selected machine found there cannot be decomposed.
			List<int> teamNum = new List<int>();
			TeamData oth = Hero.playerData.TeamManager.GetOtherTeam(Hero.playerData.TeamManager.SelectTeamID);
			for(int index = 0; index < oth.TeamPosList.Count; index++)
			{
				if(!teamNum.Contains(oth.TeamPosList[index].MachineIndex))
				{
					teamNum.Add(oth.TeamPosList[index].MachineIndex);
				}
			}
			
			if(teamNum.Contains(GameGlobal.SelectMachineIndex)){
				GameGlobal.Remind("默认小队中的机体不能分解哟！");
				return;
			}
			
			// The selected index must fall inside MachineDataList before the decompose view opens.
			if(GameGlobal.SelectMachineIndex < 0 || GameGlobal.SelectMachineIndex >= Hero.playerData.MachineDataList.Count)
			{
				return;
			}
			GameGlobal.UpdateDecomposeMachine(GameGlobal.SelectMachineIndex);
		}
		break;
		case "ChangeUserName":
			{
				// Asks the Android side, through callAndroidJava, to switch accounts.
				Global.callAndroidJava("unityCallSdkSwitchAccount");
			}
		break;
		case "UpgradeMachine":
				// Marks the trip as coming from the warehouse before loading the lab scene.
				GameGlobal.IsWarehouseToLab = true;
				GameGlobal.LoadLevel("Room_Lab");
		break;
		case "BackMachine":
			// Clears every model under UiCtrl.RobotPos, then rebuilds the machine group from
			// current data.
			GameObject obj3 = (FindObjectOfType(typeof(UiCtrl)) as UiCtrl).RobotPos;
			if(obj3 == null)
			{
				return;
			}
			Common.Helper.DestroyChildren(obj3);
			GameGlobal.UpdateMachineGroup();
		break;
		//打开小伙伴界面
		case "OtherPartner":
			// Opens the small partner screen.
			GameGlobal.OpenSmallPartenUI();
		break;
		case "TestDetail_1":
			GameObject testDetail = GameObject.Find("MaxBoShuTxt");
			if(testDetail == null)
			{
				return;
			}
			// The label shows the larger of the value stored under the PlayerPrefs key BoShu and
			// BattleTestingNum. GetInt returns 0 for a missing key, so with nothing stored the
			// server value is shown. The click also sets TestingType to 1.
			int howBoShu = PlayerPrefs.GetInt("BoShu");
			if(howBoShu > Hero.playerData.battleData.BattleTestingNum)
			{
				testDetail.GetComponent<UILabel>().text = "今日最高波数:" + howBoShu;
			}
			else
			{
				testDetail.GetComponent<UILabel>().text = "今日最高波数:" + Hero.playerData.battleData.BattleTestingNum;
			}
			GameGlobal.TestingType = 1;
		break;
		case "TestDetail_2":
			GameObject testDetail2 = GameObject.Find("MaxBoShuTxt");
			if(testDetail2 == null)
			{
				return;
			}
			// Same as TestDetail_1 except that TestingType is set to 2, which switches the testing
			// cases to the 101000 battle range.
			int howBoShu2 = PlayerPrefs.GetInt("BoShu");
			if(howBoShu2 > Hero.playerData.battleData.BattleTestingNum)
			{
				testDetail2.GetComponent<UILabel>().text = "今日最高波数:" + howBoShu2;
			}
			else
			{
				testDetail2.GetComponent<UILabel>().text = "今日最高波数:" + Hero.playerData.battleData.BattleTestingNum;
			}
			GameGlobal.TestingType = 2;
		break;
            case "BattleGetReward":
                // Sends the claim, then sets Time.timeScale back to 1 so the game runs at normal
                // speed if it was paused or slowed.
                PK_BattleTesting_GetReward_CMD info2 = new PK_BattleTesting_GetReward_CMD();
				Global.Send(info2);
				Time.timeScale = 1f;
			break;
		//关闭技能界面
		case "CloseSkillInfo":
		{
			// Finds the machine whose skills were shown by GameGlobal.SelectMachineID_Skill. If it
			// is gone the slots are not refreshed.
			MachineData mData = Robot.GlobalFunc.GetMachineData(
				  Hero.playerData.MachineDataList,
				  GameGlobal.SelectMachineID_Skill );
			if (mData == null)
				return;

			SkillItemSlot[] sis = FindObjectsOfType<SkillItemSlot>();
			foreach (SkillItemSlot itemSlot in sis)
			{	
				// Each skill slot is refreshed and then checked against that machine's data.
				itemSlot.UpdateItem();
				itemSlot.CheckItem(mData);
			}
		}
		break;
		//激活技能界面
		case "OpenSkill":
		{
            // Both skill screens refresh every skill slot and clear SkillDesc before building
            // their grid. They differ only in which grid is built.
            SkillItemSlot[] sis = FindObjectsOfType<SkillItemSlot>();
            foreach (SkillItemSlot item in sis)
            {
                item.UpdateItem();
            }
			GameObject.Find("SkillDesc").GetComponent<UILabel>().text = string.Empty;
			GameGlobal.UpdateCommandSkillGrid();
		}
		break;
		//开启技能研究列表
		case "OpenSingleCommandSkill":
		{
			SkillItemSlot[] sis = FindObjectsOfType<SkillItemSlot>();
            foreach (SkillItemSlot item in sis)
            {
                item.UpdateItem();
            }
			GameObject.Find("SkillDesc").GetComponent<UILabel>().text = string.Empty;
			GameGlobal.UpdateSingleCommandSkillGrid();
		}
		break;
		//编辑小队按钮
		case "EditTeamPos":
		{
			// Enters the formation view. At least one camera controller is needed:
			// MainCityRotation takes camera point RoomCameraPos_2, otherwise
			// MainCityChangeCameraPos takes RoomCameraPos_3.
			MainCityRotation mrotation = null;
			MainCityChangeCameraPos mChange = null;
			mrotation = FindObjectOfType<MainCityRotation>();
			mChange = FindObjectOfType<MainCityChangeCameraPos>();
			if(mrotation == null && mChange == null)
			{
				return;	
			}
			if(mrotation != null)
			{
				mrotation.Camera_3D = GameObject.Find("Camera_3D");
				// Instantiates the ChangePos prefab, which becomes ChangePos(Clone). The current
				// camera pose is stored on its OrginalCameraPos child, which ShowMainCity and
				// CancelChangePos use to restore the camera.
				GameObject changePosInterface = (GameObject)Instantiate( Resources.Load(GameGlobal.GameScene + "ChangePos",typeof(GameObject)));
				GameObject temp = changePosInterface.transform.FindChild("OrginalCameraPos").gameObject;
				temp.transform.position = mrotation.Camera_3D.transform.position;
				temp.transform.rotation = mrotation.Camera_3D.transform.rotation;
				mrotation.Camera_3D.transform.position = changePosInterface.transform.FindChild("RoomCameraPos_2").position;
				mrotation.Camera_3D.transform.rotation = changePosInterface.transform.FindChild("RoomCameraPos_2").rotation;
				
				// Hides the team editor, side panel, player-only camera and back button while the
				// formation view is open. UI_Back is cached on UiCtrl so CancelChangePos can show
				// it again after it becomes unfindable by name.
				FindObjectOfType<UI_TeamEdit>().UI_TeamEdit_1.SetActive(false);
				FindObjectOfType<UI_TeamEdit>().Side.SetActive(false);
				FindObjectOfType<UiCtrl>().Camera_OnlyPlayer.SetActive(false);
				FindObjectOfType<UiCtrl>().UI_Back = GameObject.Find("UI_Back");
				FindObjectOfType<UiCtrl>().UI_Back.SetActive(false);
				int num =  Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
				// Loads each main team machine's prefab at the PlayerPos object named after its
				// formation pos. Unknown definitions and missing positions are skipped.
				for(int index = 0; index < num; index++)
				{
					int machineIndex = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[index].MachineIndex;
					int machinePos = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[index].pos;
					MachineData machineData = Hero.playerData.MachineDataList[machineIndex];
					if(!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
					{
						continue;
					}
					MachineDef machineDef = MachineParser.MachineDefInfos[machineData.MachineDefID];
					GameObject player;
					player = GameObject.Find("PlayerPos_" + machinePos);
					if(player == null)
					{
						continue;
					}
					player.GetComponent<ChangeMachineInfo>().MachineIndex = machineIndex;
					GameGlobal.LoadChangePos(player, machineDef.PrefabName);
				}
			}
			else
			{
				mChange.Camera_3D = GameObject.Find("Camera_3D");
				GameObject changePosInterface = (GameObject)Instantiate( Resources.Load(GameGlobal.GameScene + "ChangePos",typeof(GameObject)));
				GameObject temp= changePosInterface.transform.FindChild("OrginalCameraPos").gameObject;
				temp.transform.position = mChange.Camera_3D.transform.position;
				temp.transform.rotation = mChange.Camera_3D.transform.rotation;
				mChange.Camera_3D.transform.position = changePosInterface.transform.FindChild("RoomCameraPos_3").position;
				mChange.Camera_3D.transform.rotation = changePosInterface.transform.FindChild("RoomCameraPos_3").rotation;
				FindObjectOfType<UI_TeamEdit>().UI_TeamEdit_1.SetActive(false);
				FindObjectOfType<UI_TeamEdit>().Side.SetActive(false);
				FindObjectOfType<UiCtrl>().Camera_OnlyPlayer.SetActive(false);
				FindObjectOfType<UiCtrl>().UI_Back = GameObject.Find("UI_Back");
				FindObjectOfType<UiCtrl>().UI_Back.SetActive(false);
				int num =  Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
				// The second path first sets every ChangeMachineInfo to -1, so positions without a
				// team member read as empty.
				ChangeMachineInfo[]  machinePos = FindObjectsOfType<ChangeMachineInfo>();
				foreach(ChangeMachineInfo temp1 in machinePos)
				{
					temp1.MachineIndex = -1;
				}
				for(int index = 0; index < num; index++)
				{
					int machineIndex = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[index].MachineIndex;
					int machinePos1 = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[index].pos;
					MachineData machineData = Hero.playerData.MachineDataList[machineIndex];
					if(!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
					{
						continue;
					}
					MachineDef machineDef = MachineParser.MachineDefInfos[machineData.MachineDefID];
					GameObject player;
					player = GameObject.Find("PlayerPos_" + machinePos1);
					if(player == null)
					{
						continue;
					}
					player.GetComponent<ChangeMachineInfo>().MachineIndex = machineIndex;
					GameGlobal.LoadChangePos(player, machineDef.PrefabName);
				}
			}
			// After either path, the battle type becomes ChangePos and CommandPosGroup is rebuilt.
			// Every slot is set to -1, then each team entry writes its machine index at its pos. A
			// team of (pos 2, machine 5) and (pos 4, machine 1) gives slot 2 = 5, slot 4 = 1 and
			// -1 elsewhere.
			GameGlobal.EnterBattleType = GameGlobal.BattleType.ChangePos;
			int boshuMax = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
			for(int index=0;index<GameGlobal.CommandPosGroup.Length;index++)
			{
				GameGlobal.CommandPosGroup[index] = -1;
			}
			for(int index = 0; index < boshuMax; index++)
			{
				int tempPos = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[index].pos;
				int tempMachineIndex = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[index].MachineIndex;
				GameGlobal.CommandPosGroup[tempPos] = tempMachineIndex;
			}
			// The formation kind is computed from the rebuilt CommandPosGroup, then used for its
			// description and image.
			int curTeamKind = GameGlobal.GetTeamKindID();
			
			GameGlobal.ZhenFaDetail(curTeamKind);
			GameGlobal.SetZhenFaImg(curTeamKind);
		}
		break;
		//删除自己所在的小队。
		case "DisMissTeam":
			// The TeamID comes from the AttackTeamSlot on the parent. -1 means the slot holds no
			// team, and the last remaining team is never dismissed.
			if(gameObject.transform.parent.GetComponent<AttackTeamSlot>().TeamID == -1)
			{
				return;
			}
			if(Hero.playerData.TeamManager.TeamDataList.Count <=1)
			{
				return;
			}
			Global.Send(new PK_DismissTeam_SYN(){TeamID = gameObject.transform.parent.GetComponent<AttackTeamSlot>().TeamID});
		break;
		//改变编辑界面的阵法小队序号为上次的状态
		case "Retrun":
			// Without a selected team the click returns. Otherwise the team id is picked from
			// SelectTeamID, or from the first team when isRank is set.
			if(Hero.playerData.TeamManager.SelectTeamID == -1)
			{
				return;
			}
			int curTeamID = -1;
			if(!GameGlobal.isRank)
			{
				curTeamID = Hero.playerData.TeamManager.SelectTeamID;
			}
			else
			{
				curTeamID = Hero.playerData.TeamManager.TeamDataList[0].TeamID;
			}
			TeamData others = Hero.playerData.TeamManager.GetOtherTeam(curTeamID);
			UiCtrl plantSet = (FindObjectOfType(typeof(UiCtrl)) as UiCtrl);
		break;
		//改变编辑界面的出阵顺序为空
		case "CancelChangePos":
		// Leaves the formation view: the battle type goes back to City, and the camera returns to
		// the pose saved by EditTeamPos. The ChangePos(Clone) object must exist here, as nothing
		// checks for it.
		GameGlobal.EnterBattleType = GameGlobal.BattleType.City;
		GameObject changePos1 = GameObject.Find("ChangePos(Clone)");
		GameObject orginalPos = changePos1.transform.FindChild("OrginalCameraPos").gameObject;
		GameObject.Find("Camera_3D").transform.position = orginalPos.transform.position;
		GameObject.Find("Camera_3D").transform.rotation = orginalPos.transform.rotation;
		// Removes layer 18 from the culling mask in the same way ShowMainCity does.
		GameObject.Find("Camera_3D").GetComponent<Camera>().cullingMask -= (1 << 18);
		Destroy(changePos1);
		// Shows again what EditTeamPos hid, using the cached UI_Back, and redraws the team.
		FindObjectOfType<UI_TeamEdit>().UI_TeamEdit_1.SetActive(true);
		FindObjectOfType<UI_TeamEdit>().Side.SetActive(true);
		FindObjectOfType<UiCtrl>().Camera_OnlyPlayer.SetActive(true);
		FindObjectOfType<UiCtrl>().UI_Back.SetActive(true);
		FindObjectOfType<UI_TeamEdit>().UpdateTeam();
		break;
		
		//换取出阵列表里的机体
		case "ChangeRobot":
			// Change mode is set before the slot check. A slot with no machine or no position
			// still leaves IsChangeRobot true, but the target fields are not updated.
			GameGlobal.IsChangeRobot = true;
			if(gameObject.GetComponent<EditTeam>().MachineIndex == -1 || gameObject.GetComponent<EditTeam>().MachinePos == -1)
            {
                return;
            }
			// Remembers the slot position and the machine in it as the one to be replaced.
			GameGlobal.ChangeMachinePos = gameObject.GetComponent<EditTeam>().MachinePos;
		GameGlobal.ChangeRobotIndex = gameObject.GetComponent<EditTeam>().MachineIndex;
		break;
		//更换机体装备
		case "ChangeEquipItem":
		// Equips onto the selected machine. Both the machine index and its definition are
		// validated first.
		if(GameGlobal.SelectMachineIndex < 0 || GameGlobal.SelectMachineIndex >= Hero.playerData.MachineDataList.Count)
		{
			return;
		}
		MachineData machineItem = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex];
		if(!MachineParser.MachineDefInfos.ContainsKey(machineItem.MachineDefID))
		 {
			return;
		 }
		 // The parent BagItem tells whether the item is already worn by some machine
		 // (isHaveEquiped) or sits in the inventory. Worn items take their slot from their own
		 // definition.
		 BagItem bagItem = transform.parent.GetComponent<BagItem>();
		 int machineToIndex = bagItem.MachineIndex;
		 int itemIndex = bagItem.ItemIndex;
		 // Starts as EquipPos -1, a value outside the named positions, and gets a real position
		 // only in the worn branch.
		 EquipPos currEquipPos = unchecked((EquipPos)(-1));
		 bool isHaveEquiped = bagItem.isHaveEquiped;
		 MachineDef curMachineDef = MachineParser.MachineDefInfos[machineItem.MachineDefID];
		 ItemData currItem = null;
		 if(isHaveEquiped)
		 {	
		 	currItem = bagItem.curItemData;
			if(!ItemParser.ItemDefInfos.ContainsKey(currItem.DefId))
		 	{
		 		return;
		 	}
		 	ItemDef itemDef = ItemParser.ItemDefInfos[currItem.DefId];
		 	currEquipPos = itemDef.EquipPos;
		 }
		 else
		 {
		 	currItem = Hero.playerData.InventoryBag.items[itemIndex];
		 }
		 if(!ItemParser.ItemDefInfos.ContainsKey(currItem.DefId))
		 {
		 	return;
		 }
		 ItemDef itemDef1 = ItemParser.ItemDefInfos[currItem.DefId];
		 // A weapon must match the selected machine's weapon type; a mismatch shows a reminder and
		 // sends nothing. Other equipment types are not checked.
		 if(itemDef1.EquipPos == EquipPos.Weapon && itemDef1.weaponType != curMachineDef.weaponType)
		 {
		 	GameGlobal.Remind("武器类型不同");
		 	return;
		 }
		 if(isHaveEquiped)
		 {
		 	// A worn item becomes a swap between the two machines at the same equipment position.
		 	// The change is applied locally through Game_RecvState first, then sent to the server.
		 	PK_ItemEquipSwap_CMD info = new PK_ItemEquipSwap_CMD();
		 	info.CurMachineIndex = GameGlobal.SelectMachineIndex;
		 	info.TargetMachineIndex = machineToIndex;
		 	info.CurEquipPos = currEquipPos;
		 	info.TargetEquipPos = currEquipPos;
		 	Game_RecvState.ItemEquipSwap_CMD(info);
		 	Global.Send(info);
		 }	
		 else
		 {
		 	// An inventory item is equipped at GameGlobal.curEquipPos, which is chosen elsewhere.
		 	// It is also applied locally before sending.
		 	PK_ItemEquip_CMD info = new PK_ItemEquip_CMD();
		 	info.MachineIndex = GameGlobal.SelectMachineIndex;
		 	info.ItemIndex = itemIndex;
		 	info.EquipPos = GameGlobal.curEquipPos;
		  	Game_RecvState.ItemEquip_CMD(info);
 			Global.Send(info, false);
		 }
		 break;
		 //跳过天体展示
		case "SkipExhibition":
			// Skipping the intro goes straight to the login scene.
			GameGlobal.LoadLevelLogin();
		break;
		//选择开启的机甲
		case "SelectEmptyRobot":
			// Clears change mode and both target fields, so the next machine picked fills an empty
			// slot instead of replacing one.
			GameGlobal.IsChangeRobot = false;
            GameGlobal.ChangeRobotIndex = -1;
			GameGlobal.ChangeMachinePos = -1;
		break;
		//上一个开孔机体
		case "LastAddPointInfo":
		// Every Last/Next pair below steps curSelectIndex through AllMachineIndexs, stopping at 0
		// and at Count - 1 without wrapping. With [4, 7, 9] and position 1, Next moves to position
		// 2 and selects machine 9, and a further Next does nothing.
		if(GameGlobal.curSelectIndex <= 0)
			{
				return;
			}
			GameGlobal.curSelectIndex--;
			// ChangeMachinePos moves with the index only when no screen is hidden in CurEnableObj,
			// so team slot and list position stay aligned during team editing.
			if(GameGlobal.CurEnableObj == null)
			{
				GameGlobal.ChangeMachinePos--;
			}
			// The selected machine is always read from the list at the new position. This pair
			// refreshes the add-point view.
			GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[GameGlobal.curSelectIndex];
			GameGlobal.UpdateAddPointUI();
		break;
		//下一个开孔机体
		case "NextAddPointInfo":
		if(GameGlobal.curSelectIndex >= GameGlobal.AllMachineIndexs.Count - 1)
			{
				return;
			}
			GameGlobal.curSelectIndex++;
			if(GameGlobal.CurEnableObj == null)
			{
				GameGlobal.ChangeMachinePos++;
			}
			GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[GameGlobal.curSelectIndex];
			GameGlobal.UpdateAddPointUI();
		break;
		//上一个进阶机体
		case "LastMachinePhaseUpInfo":
		if(GameGlobal.curSelectIndex <= 0)
			{
				return;
			}
			GameGlobal.curSelectIndex--;
			if(GameGlobal.CurEnableObj == null)
			{
				GameGlobal.ChangeMachinePos--;
			}
			GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[GameGlobal.curSelectIndex];
			// Refreshes the phase-up view for the newly selected machine.
			GameGlobal.UpdatePhaseUpInfo();
		break;
		//下一个进阶机体
		case "NextMachinePhaseUpInfo":
		if(GameGlobal.curSelectIndex >= GameGlobal.AllMachineIndexs.Count - 1)
			{
				return;
			}
			GameGlobal.curSelectIndex++;
			if(GameGlobal.CurEnableObj == null)
			{
				GameGlobal.ChangeMachinePos++;
			}
			GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[GameGlobal.curSelectIndex];
			GameGlobal.UpdatePhaseUpInfo();
		break;
		//上一个机体升级
		case "LastMachineLevelUpInfo":
		if(GameGlobal.curSelectIndex <= 0)
			{
				return;
			}
			GameGlobal.curSelectIndex--;
			if(GameGlobal.CurEnableObj == null)
			{
				GameGlobal.ChangeMachinePos--;
			}
			GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[GameGlobal.curSelectIndex];
			// Refreshes the level-up view for the newly selected machine.
			GameGlobal.UpdateLevelUpInfo();
		break;
		//下一个机体升级
		case "NextMachineLevelUpInfo":
		if(GameGlobal.curSelectIndex >= GameGlobal.AllMachineIndexs.Count - 1)
			{
				return;
			}
			GameGlobal.curSelectIndex++;
			if(GameGlobal.CurEnableObj == null)
			{
				GameGlobal.ChangeMachinePos++;
			}
			GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[GameGlobal.curSelectIndex];
			GameGlobal.UpdateLevelUpInfo();
		break;
		//上一个切换的机体
		case "LastMachineInTeam":
		if(GameGlobal.curSelectIndex <= 0)
			{
				return;
			}
			GameGlobal.curSelectIndex--;
			if(GameGlobal.CurEnableObj == null)
			{
				GameGlobal.ChangeMachinePos--;
			}
			GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[GameGlobal.curSelectIndex];
			// Team and machine-bag navigation refresh both the role info and the selected machine
			// view.
			GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, true);
			GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
		break;
		//下一个切换的机体
		case "NextMachineInTeam":
		if(GameGlobal.curSelectIndex >= GameGlobal.AllMachineIndexs.Count - 1)
			{
				return;
			}
			GameGlobal.curSelectIndex++;
			if(GameGlobal.CurEnableObj == null)
			{
				GameGlobal.ChangeMachinePos++;
			}
			GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[GameGlobal.curSelectIndex];
			GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, true);
			GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
		break;
		//上一个机库中的机体
		case "LastMachineInMachineBag":
		if(GameGlobal.curSelectIndex <= 0)
			{
				return;
			}
			GameGlobal.curSelectIndex--;
			if(GameGlobal.CurEnableObj == null)
			{
				GameGlobal.ChangeMachinePos--;
			}
			GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[GameGlobal.curSelectIndex];
			GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, true);
			GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
		break;
		//下一个机库中的机体
		case "NextMachineInMachineBag":
		if(GameGlobal.curSelectIndex >= GameGlobal.AllMachineIndexs.Count - 1)
			{
				return;
			}
			GameGlobal.curSelectIndex++;
			if(GameGlobal.CurEnableObj == null)
			{
				GameGlobal.ChangeMachinePos++;
			}
			GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[GameGlobal.curSelectIndex];
			GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, true);
			GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
		break;
		case "CheckZhenXingInfo":
			// Opens the formation info panel over the 3D formation view and hides that view's UI
			// and root. CommandPosGroup is rebuilt from the main team in the same way as in
			// EditTeamPos, then the head images are updated.
			FindObjectOfType<UI_TeamEdit>().UI_TeamEdit_3.SetActive(true);
			FindObjectOfType<UI_TeamEdit>().Side.SetActive(true);
			FindObjectOfType<ChangePos>().UIRoot.SetActive(false);
			FindObjectOfType<ChangePos>().Root.SetActive(false);
			for(int num=0;num<GameGlobal.CommandPosGroup.Length;num++)
			{
				GameGlobal.CommandPosGroup[num] = -1;
			}
			int curNum = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
			for(int index=0; index < curNum;index++)
			{
				int tempPos = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[index].pos;
				GameGlobal.CommandPosGroup[tempPos] = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[index].MachineIndex;
			}
			GameGlobal.UpdateCommandHeadImg();
		break;
		case "CloseTeamInfoUI":
			// Returns from the info panel to the 3D formation view. All six PlayerPos objects are
			// emptied, every position is marked -1, and then the main team's models are reloaded.
			// This picks up any changes made in the panel.
			FindObjectOfType<UI_TeamEdit>().UI_TeamEdit_3.SetActive(false);
			FindObjectOfType<UI_TeamEdit>().Side.SetActive(false);
			FindObjectOfType<ChangePos>().UIRoot.SetActive(true);
			FindObjectOfType<ChangePos>().Root.SetActive(true);
			for(int pos = 0; pos < 6; pos++)
			{
				GameObject player = GameObject.Find("PlayerPos_" + pos);
				Common.Helper.DestroyChildren(player);
			}
			int teamPosCount =  Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
			ChangeMachineInfo[]  posChange = FindObjectsOfType<ChangeMachineInfo>();
			for(int i = 0; i < posChange.Length; i++)
			{
				posChange[i].MachineIndex = -1;
			}
			for(int index = 0; index < teamPosCount; index++)
			{
				int machineIndex = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[index].MachineIndex;
				int machinePos = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[index].pos;
				MachineData machineData = Hero.playerData.MachineDataList[machineIndex];
				if(!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
				{
					continue;
				}
				MachineDef machineDef = MachineParser.MachineDefInfos[machineData.MachineDefID];
				GameObject player;
				player = GameObject.Find("PlayerPos_" + machinePos);
				if(player == null)
				{
					continue;
				}
				player.GetComponent<ChangeMachineInfo>().MachineIndex = machineIndex;
				GameGlobal.LoadChangePos(player, machineDef.PrefabName);
			}
		break;
		case "SelectEmptyMachineOK":
			// isFirstChange blocks further selections after a cross-team change until it is
			// cleared elsewhere.
			if(GameGlobal.isFirstChange)
			{
				return;
			}
			int beforeWhichTeam = -1;
			GameGlobal.isFirstChange = false;
			
			// A pending new machine forces append mode by clearing ChangeMachinePos.
			if(GameGlobal.AddNewMachineIndex != -1)
			{
				GameGlobal.ChangeMachinePos = -1;
			}
			PK_EditTeam_CMD info5 = new PK_EditTeam_CMD();
			// The chosen machine comes from the MachineItem_Bag on the parent and is also recorded
			// as ChangeOtherMachineIndex. -1 means an empty entry.
			GameGlobal.SelectEmptyMachineIndex = gameObject.transform.parent.gameObject.GetComponent<MachineItem_Bag>().MachineIndex;
			GameGlobal.ChangeOtherMachineIndex = GameGlobal.SelectEmptyMachineIndex;
			if(GameGlobal.SelectEmptyMachineIndex == -1)
			{
				return;
			}
			// A machine with a different weapon type goes through a confirmation dialog instead,
			// since its old weapon would be removed. That dialog's delegate continues the edit.
			if(!GameGlobal.IsWeaponTypeSame(GameGlobal.SelectMachineIndex, GameGlobal.SelectEmptyMachineIndex))
			{
				GameGlobal.UpdateConfirm("更换角色武器类型不同，旧的武器将被卸下，确定更换角色吗？", UI_Confirm.ConfirmEditTeam);
				return;
			}
			// Ore guard editing needs a chosen guard position. Without IsAddNewRole, the machine
			// at that position is replaced and the old one remembered in ChangeCurrMachineIndex;
			// with it, the new machine is appended at that position.
			if(GameGlobal.IsOreOpenMahineBag)
			{
				if(GameGlobal.OreGuardianIndex == -1)
				{
					return;
				}
				//以前的队伍信息
				List<TeamPos> teamOre = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Ore].TeamPosList;
				//以前队伍的机体数量
				int teamNum = teamOre.Count;
				beforeWhichTeam = (int)TeamType.Ore;
				if(!GameGlobal.IsAddNewRole)
				{
					for(int index=0;index<teamOre.Count;index++)
					{
						TeamPos pos = new TeamPos();
						if(GameGlobal.OreGuardianIndex == teamOre[index].pos)
						{
							//记录以前的队友
							GameGlobal.ChangeCurrMachineIndex = teamOre[index].MachineIndex;
							//改变为新的
							pos.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
							pos.pos = GameGlobal.OreGuardianIndex;
						}
						else
						{
							pos.MachineIndex = teamOre[index].MachineIndex;
							pos.pos = teamOre[index].pos;
						}
						info5.TeamPosList.Add(pos);
					}
				}
				else
				{
					for(int index = 0; index < teamNum; index++)
					{
						TeamPos pos = new TeamPos();
						pos.MachineIndex = teamOre[index].MachineIndex;
						pos.pos = teamOre[index].pos;
						info5.TeamPosList.Add(pos);
					}
					GameGlobal.ChangeCurrMachineIndex = -1;
					//新添加机体
					TeamPos pos1 = new TeamPos();
					pos1.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
					pos1.pos = GameGlobal.OreGuardianIndex;
					info5.TeamPosList.Add(pos1);
					// The ore team is capped at 5 entries: a sixth appended machine returns
					// without sending.
					if(info5.TeamPosList.Count > 5)
					{
						return;
					}
				}
				// The ore team id is used and the guard position is cleared, so the next guard
				// edit must choose again.
				info5.TeamID = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Ore].TeamID;
				GameGlobal.OreGuardianIndex = -1;
			}
			else
			{
				// Main team editing requires at least one existing member. ChangeMachinePos of -1
				// appends the new machine to the first free pos from 0 to 5. Any other value
				// replaces the member at that list index, not at that pos.
				if(GameGlobal.IsSmallPartern == false)
				{
					int num = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamPosList.Count;
					beforeWhichTeam = (int)TeamType.Main;
					List<int> currMachine = new List<int>();
					if(num > 0)
					{
						for(int i = 0; i < num; i++)
						{
							int tempM = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamPosList[i].MachineIndex;
							currMachine.Add(tempM);
						}
					}
					
					if(num <= 0)
					{
						return;
					}
					if(GameGlobal.ChangeMachinePos == -1)
					{
						List<int> pos = new List<int>();
						int max = num + 1;
						if(GameGlobal.AddNewMachineIndex == -1)
						{
							return;
						}
						// Copies the current members and collects their positions, then puts the
						// new machine at the lowest unused pos. With members at pos 0 and 2, the
						// new machine goes to pos 1. If all six are taken nothing is appended.
						for(int index = 0; index < max; index++)
						{
							TeamPos pos2 = new TeamPos();
							if(index < num)
							{
								pos2.MachineIndex = currMachine[index];
								pos2.pos = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamPosList[index].pos;
								pos.Add(Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamPosList[index].pos);
								info5.TeamPosList.Add(pos2);
							}
							else
							{
								for(int i=0;i<6;i++)
								{
									bool ishave = false;
									for(int j=0;j<pos.Count;j++)
									{
										if(i == pos[j])
										{
											ishave = true;
										}
									}
									if(!ishave)
									{
										GameGlobal.ChangeCurrMachineIndex = -1;
										pos2.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
										pos2.pos = i;
										info5.TeamPosList.Add(pos2);
										break;
									}
								}
							}
						}	
					}
					else
					{
						for(int index = 0; index < num; index++)
						{
							TeamPos pos = new TeamPos();
							// Replacement keeps every pos unchanged and swaps only the machine at
							// list index ChangeMachinePos, recording the replaced machine.
							if(index == GameGlobal.ChangeMachinePos)
							{
								pos.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
								//记录以前的队友
								GameGlobal.ChangeCurrMachineIndex = currMachine[index];
							}
							else
							{
								pos.MachineIndex = currMachine[index];
							}
							pos.pos = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamPosList[index].pos;
							info5.TeamPosList.Add(pos);
						}
					}
					info5.TeamID = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.Main].TeamID;
					if(info5.TeamPosList.Count == 0)
					{
						return;
					}
					// The main team is capped at 4 entries; a longer request is not sent.
					if(info5.TeamPosList.Count > 4)
					{
						return;
					}
					GameGlobal.SelectEmptyMachineIndex = -1;
				}
				else
				{
					// Small partner editing needs a chosen partner position. An empty team gets
					// one entry. Otherwise the machine at the chosen position is replaced, or the
					// new machine is appended there if no entry uses it. The list is capped at 8.
					if(GameGlobal.SelectSmallPartenIndex == -1)
					{
						return;
					}
					beforeWhichTeam = (int)TeamType.SmallPartern;
					//获取小伙伴队伍机体总数
					int num = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPartern].TeamPosList.Count;
					info5.TeamID = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPartern].TeamID;
					if(num == 0)
					{
						GameGlobal.ChangeCurrMachineIndex = -1;
						TeamPos pos = new TeamPos();
						pos.pos = GameGlobal.SelectSmallPartenIndex;
						pos.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
						info5.TeamPosList.Add(pos);
					}
					else
					{
						bool IsHave = false;
						for(int i = 0; i < num; i++)
						{
							if(Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPartern].TeamPosList[i].pos == GameGlobal.SelectSmallPartenIndex)
							{
								IsHave = true;
							}
						}
						if(IsHave)
						{
							for(int i = 0; i < num; i++)
							{
								TeamPos pos = new TeamPos();
								if(Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPartern].TeamPosList[i].pos == GameGlobal.SelectSmallPartenIndex)
								{
									pos.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
									GameGlobal.ChangeCurrMachineIndex = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPartern].TeamPosList[i].MachineIndex;
								}
								else
								{
									pos.MachineIndex = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPartern].TeamPosList[i].MachineIndex;
								}
								pos.pos = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPartern].TeamPosList[i].pos;
								info5.TeamPosList.Add(pos);
							}
						}
						else
						{
							for(int i = 0; i < num; i++)
							{
								TeamPos pos = new TeamPos();
								pos.pos = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPartern].TeamPosList[i].pos;
								pos.MachineIndex = Hero.playerData.TeamManager.TeamDataList[(int)TeamType.SmallPartern].TeamPosList[i].MachineIndex;
								info5.TeamPosList.Add(pos);
							}
							GameGlobal.ChangeCurrMachineIndex = -1;
							TeamPos pos1 = new TeamPos();
							pos1.pos = GameGlobal.SelectSmallPartenIndex;
							pos1.MachineIndex = GameGlobal.SelectEmptyMachineIndex;
							info5.TeamPosList.Add(pos1);
						}
					}
					if(info5.TeamPosList.Count > 8)
					{
						return;
					}
				}
				
			}
			// Marks the change in progress and works out which team the chosen machine already
			// belongs to. If that is a different team, isFirstChange is set, which blocks this
			// event until it is cleared.
			GameGlobal.IsChangingRole = true;
			GameGlobal.GetBelongToTeamIndex();
			if(GameGlobal.OtherTeamIndex != -1)
			{
				//如果Newteam中其他队伍内有要替换上，以前的机体即为序号已确定的队伍内的机甲
				if(beforeWhichTeam != GameGlobal.OtherTeamIndex)
				{
					GameGlobal.isFirstChange = true;
				}
			}
			// The edit is applied locally through Game_RecvState before it is sent. The ore path
			// then returns, skipping the post-action list step that main and partner edits still
			// get.
			Game_RecvState.EditTeam_CMD(info5);
			Global.Send(info5,false);
			if(beforeWhichTeam == (int)TeamType.Ore)
			{
				return;
			}
		break;
		case "ChangeSpeed":
			// BattleSpeed is incremented before ChangeBattleSpeed applies it; any wrap or limit on
			// the value is left to ChangeBattleSpeed.
			GameGlobal.BattleSpeed++;
			GameGlobal.ChangeBattleSpeed();
		break;
		case "CancelEdit":
			// Leaves command editing and clears the selected command position.
			GameGlobal.IsSelectCommand = false;
			GameGlobal.SelectCommandPos = -1;
		break;
		case "ChangeXianFeng":
			//改变状态是否为先锋
			CommandPosPress[] command = FindObjectsOfType<CommandPosPress>();
			foreach(CommandPosPress pos in command)
			{
				pos.HeadImg.GetComponent<UITexture>().depth = 26;
				pos.HeadKuang.GetComponent<UITexture>().depth = 25;
				pos.NameLbl.GetComponent<UILabel>().depth = 26;
				pos.NameBg.GetComponent<UITexture>().depth = 25;
				pos.XianFengIcon.GetComponent<UITexture>().depth = 28;
				pos.gameObject.GetComponent<BoxCollider>().enabled = false;
			}
			GameGlobal.IsChangeXianFeng = true;
			break;
		case "CancelChange":
			GameGlobal.IsChangeXianFeng = false;
			CommandPosPress[] command1 = FindObjectsOfType<CommandPosPress>();
			foreach(CommandPosPress pos in command1)
			{
				pos.gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			break;
		//重置
		case "Reset":
			// Clears every command position and unchecks the matching toggle. This expects
			// CommandPosList to have at least as many entries as CommandPosGroup. Reset also
			// clears MachineIndex; CloseEditOrCreate does not.
			for(int num = 0; num < GameGlobal.CommandPosGroup.Length; num ++)
			{
				GameGlobal.CommandPosGroup[num] = -1;
				List<UIToggle> teamPos = FindObjectOfType<UI_TeamEdit>().CommandPosList;
				teamPos[num].GetComponent<UIToggle>().value = false;
			}
			GameGlobal.MachineIndex = -1;
			break;
		case "ItemWay":
		{
			bool find = false;
			// The stage is reachable if it is already in BattleList or listed in
			// CanAttackBattleIDList. An unreachable stage shows a reminder and breaks, so the list
			// step still runs.
			if(!Hero.playerData.battleData.BattleList.ContainsKey(GameGlobal.EnterBattleID))
			{
				if(Hero.playerData.battleData.CanAttackBattleIDList.Contains(GameGlobal.EnterBattleID))
				{
					find = true;	
				}
			}
			else
			{
				find = true;
			}
			if(find == false)
			{
				GameGlobal.Remind("您现在还不能挑战此关卡，赶快去探索吧！");
				break;
			}
			GameGlobal.IsJumpScene = true;
			// Stage ids whose hundreds part is 1 to 6, for example 305, go back to the city scene.
			// Others load Room_City_copy. IsJumpScene is set first for the scene that loads.
			if(GameGlobal.EnterBattleID / 100 >= 1 && GameGlobal.EnterBattleID / 100 <= 6)
			{
				GameGlobal.GoRoomCity();
			}
			else
			{
				GameGlobal.LoadLevel("Room_City_copy");
			}
		}
		break;
		case "ItemUse":
		break;
		//退出编辑
		case "CloseEditOrCreate":
			for(int num = 0; num < GameGlobal.CommandPosGroup.Length; num ++)
			{
				GameGlobal.CommandPosGroup[num] = -1;
				List<UIToggle> teamPos = FindObjectOfType<UI_TeamEdit>().CommandPosList;
				teamPos[num].GetComponent<UIToggle>().value = false;
			}
		break;
		case "ChangeSnatchScene":
		// After a snatch battle from the ore screen, the Cave scene is loaded directly through
		// Application.LoadLevel. Any other snatch returns to the city and destroys this object.
		// IsSnatchCard is cleared on both paths.
		if(GameGlobal.EnterBattleType == GameGlobal.BattleType.PVP_Ore)
		{
			GameGlobal.EnterBattleType = GameGlobal.BattleType.Cave;
			Application.LoadLevel("Cave");
		}
		else
		{
			GameGlobal.GoRoomCity();
			Destroy(this.gameObject);
		}
		GameGlobal.IsSnatchCard = false;
		break;
		//改变当前为征服场景
		case "ChangeScene":
		// A pending main-role level-up screen takes priority, opening with type 0 and returning.
		// Otherwise quick battles return to the hard-select map, stage ids of 103000 and above
		// load the Guild scene, and the rest return to the city.
		if(GameGlobal.IsOpenMainRoleLevelUp())
		{
			GameGlobal.MainRoleLevelUpType =0;
			GameGlobal.OpenMainRoleLevelUpUI();
			return;
		}
		//快速征服时返回
		if(GameGlobal.isQuickBattle)
		{
			GameGlobal.OpenInterface("UI_LevelMap_HardSelect", true);
		}
		else if(GameGlobal.EnterBattleID >= 103000)
		{
			GameGlobal.EnterBattleType = GameGlobal.BattleType.Guild;
            GameGlobal.LoadLevel("Guild");
		}
		else
		{
			GameGlobal.GoRoomCity();
		}
		// In every non-returning path the scene-change flag is set, time scale is restored to 1
		// and this object is destroyed.
		GameGlobal.ReturnSecneChange = true;
		Time.timeScale = 1f;
		Destroy(this.gameObject);
		break;
		//关闭机库选择界面
		case "CloseMachineSelect":
		break;
		case "GoToSecretShop":
		// The secret shop is activity page 6, set before UI_Activity opens.
		GameGlobal.ActivityIndex = 6;
		GameGlobal.OpenInterface("UI_Activity", true);
		break;
		case "GoToAnalyze":
		GameGlobal.OpenInterface("UI_Analyze", true);
		break;
		//上一个装备
		case "LastMachineEquipment":
		// Equipment slots from index 6 upward that hold an item are collected in order. The
		// selection steps back through them and wraps: with slots [6, 8, 9], selecting 6 moves to
		// 9 and selecting 9 moves to 8. A selection not in the list stays as it is.
		List<int> itemsIndex = new List<int>();
		for(int num = 6; num < Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex].EquipBag.items.Length; num++)
		{
			if(Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex].EquipBag.items[num] != null)
			{
				itemsIndex.Add(num);	
			}
		}
		itemsIndex.Sort();
		for(int num = 0; num < itemsIndex.Count; num++)
		{
			if(GameGlobal.SelectItem_ItemIndex == itemsIndex[num])
			{
				if(num == 0)
				{
					GameGlobal.SelectItem_ItemIndex = itemsIndex[itemsIndex.Count-1];
				}
				else
				{
					GameGlobal.SelectItem_ItemIndex = itemsIndex[num-1];
				}
				break;
			}
		}
		GameGlobal.UpdateSelectEquipment();
		break;
		//下一个装备
		case "NextMachineEquipment":
		// Forward version of LastMachineEquipment with wraparound. With slots [6, 8, 9], selecting
		// 9 moves to 6.
		List<int> itemsIndex1 = new List<int>();
		for(int num = 6; num < Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex].EquipBag.items.Length; num++)
		{
			if(Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex].EquipBag.items[num] != null)
			{
				itemsIndex1.Add(num);	
			}
		}
		itemsIndex1.Sort();
		for(int num = 0; num < itemsIndex1.Count; num++)
		{
			if(GameGlobal.SelectItem_ItemIndex == itemsIndex1[num])
			{
				if(num == itemsIndex1.Count - 1)
				{
					GameGlobal.SelectItem_ItemIndex = itemsIndex1[0];
				}
				else
				{
					GameGlobal.SelectItem_ItemIndex = itemsIndex1[num+1];
				}
				break;
			}
		}
		GameGlobal.UpdateSelectEquipment();
		break;
		case "CloseMachineEquipment":
		break;
		case "LastEquipment":
		{
			// Steps backward through a combined run of inventory items and the equipment of each
			// machine, using SelectItem_ItemIndex as the position. The view is refreshed with
			// UpdateSelectEquipment at the end.
			if(GameGlobal.SelectItem_ItemIndex == -1)
			{
				for(int num = 0; num < Hero.playerData.InventoryBag.items.Count; num++)
				{
					if(GameGlobal.SelectItem_ItemIndex == num)
					{
						if(num == 0)
						{
							if(Hero.playerData.MachineDataList.Count > 0)
							{
								GameGlobal.SelectItem_ItemIndex = Hero.playerData.MachineDataList.Count -1;
								List<int> tempLast = new List<int>();
								for(int num1 = 0; num1 < Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items.Length; num1++)
								{
									if(num1 < 6)
									{
										continue;
									}
									if(Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items[num1] != null)
									{
										tempLast.Add(num1);	
									}
								}
								GameGlobal.SelectItem_ItemIndex = tempLast[tempLast.Count-1];
							}
							else
							{
								GameGlobal.SelectItem_ItemIndex = Hero.playerData.InventoryBag.items.Count -1;
							}
						}
						else
						{
							GameGlobal.SelectItem_ItemIndex--;
						}
						break;
					}
				}
			}
			else
			{

				for(int num = 0; num < Hero.playerData.MachineDataList.Count; num++)
				{
					if(num != GameGlobal.SelectItem_ItemIndex)
					{
						continue;
					}
					MachineData tempData = Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex];
					List<int> tempLast = new List<int>();
					for(int num1 = 0; num1 < tempData.EquipBag.items.Length; num1++)
					{
						if(num1 < 6)
						{
							continue;
						}
						if(tempData.EquipBag.items[num1] != null)
						{
							tempLast.Add(num1);	
						}
					}
					for(int num1 = 0; num1 < tempLast.Count; num1++)
					{
						if(GameGlobal.SelectItem_ItemIndex != tempLast[num1])
						{
							continue;
						}
						if(num1 == 0)
						{
							if(GameGlobal.SelectItem_ItemIndex == 0)
							{
								if(Hero.playerData.InventoryBag.items.Count > 0)
								{
									GameGlobal.SelectItem_ItemIndex = -1;
									GameGlobal.SelectItem_ItemIndex = Hero.playerData.InventoryBag.items.Count -1;									
								}
								else
								{
									GameGlobal.SelectItem_ItemIndex = Hero.playerData.MachineDataList.Count -1;
									List<int> tempLast1 = new List<int>();
									for(int num2 = 0; num2 < Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items.Length; num2++)
									{
										if(num2 < 6)
										{
											continue;
										}
										if(Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items[num2] != null)
										{
											tempLast1.Add(num2);	
										}
									}
									GameGlobal.SelectItem_ItemIndex = tempLast1[tempLast1.Count-1];
								}
							}
							else
							{
								GameGlobal.SelectItem_ItemIndex--;
								List<int> tempLast1 = new List<int>();
								for(int num2 = 0; num2 < Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items.Length; num2++)
								{
									if(num2 < 6)
									{
										continue;
									}
									if(Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items[num2] != null)
									{
										tempLast1.Add(num2);	
									}
								}
								GameGlobal.SelectItem_ItemIndex = tempLast1[tempLast1.Count-1];
							}
						}
						else
						{
							GameGlobal.SelectItem_ItemIndex = tempLast[num1-1];
						}
						break;
					}
				}
			}
			
			GameGlobal.UpdateSelectEquipment();
		}
		break;
		case "NextEquipment":
		{
			// Forward version of LastEquipment over the same combined run. It returns early when
			// the inventory is empty and SelectItem_ItemIndex is -1.
			if(GameGlobal.SelectItem_ItemIndex == -1)
			{
				if(Hero.playerData.InventoryBag.items.Count <= 0)
				{
					return;
				}
				for(int num = 0; num < Hero.playerData.InventoryBag.items.Count; num++)
				{
					if(GameGlobal.SelectItem_ItemIndex == num)
					{
						if(num == Hero.playerData.InventoryBag.items.Count - 1)
						{
							if(Hero.playerData.MachineDataList.Count > 0)
							{
								GameGlobal.SelectItem_ItemIndex = 0;
								List<int> tempLast = new List<int>();
								for(int num1 = 0; num1 < Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items.Length; num1++)
								{
									if(num1 < 6)
									{
										continue;
									}
									if(Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items[num1] != null)
									{
										tempLast.Add(num1);	
									}
								}
								GameGlobal.SelectItem_ItemIndex = tempLast[0];
							}
							else
							{
								GameGlobal.SelectItem_ItemIndex = 0;
							}
						}
						else
						{
							GameGlobal.SelectItem_ItemIndex++;
						}
						break;
					}
				}
			}
			else
			{
				for(int num = 0; num < Hero.playerData.MachineDataList.Count; num++)
				{
					if(num != GameGlobal.SelectItem_ItemIndex)
					{
						continue;
					}
					MachineData tempData = Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex];
					List<int> tempLast = new List<int>();
					for(int num1 = 0; num1 < tempData.EquipBag.items.Length; num1++)
					{
						if(num1 < 6)
						{
							continue;
						}
						if(tempData.EquipBag.items[num1] != null)
						{
							tempLast.Add(num1);	
						}
					}
					for(int num1 = 0; num1 < tempLast.Count; num1++)
					{
						if(GameGlobal.SelectItem_ItemIndex != tempLast[num1])
						{
							continue;
						}
						if(num1 == tempLast.Count - 1)
						{
							if(GameGlobal.SelectItem_ItemIndex == Hero.playerData.MachineDataList.Count - 1)
							{
								if(Hero.playerData.InventoryBag.items.Count > 0)
								{
									GameGlobal.SelectItem_ItemIndex = -1;
									GameGlobal.SelectItem_ItemIndex = 0;
								}
								else
								{
									GameGlobal.SelectItem_ItemIndex = 0;
									List<int> tempLast1 = new List<int>();
									for(int num2 = 0; num2 < Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items.Length; num2++)
									{
										if(num2 < 6)
										{
											continue;
										}
										if(Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items[num2] != null)
										{
											tempLast1.Add(num2);	
										}
									}
									GameGlobal.SelectItem_ItemIndex = tempLast1[0];
								}
							}
							else
							{
								GameGlobal.SelectItem_ItemIndex++;
								List<int> tempLast1 = new List<int>();
								for(int num2 = 0; num2 < Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items.Length; num2++)
								{
									if(num2 < 6)
									{
										continue;
									}
									if(Hero.playerData.MachineDataList[GameGlobal.SelectItem_ItemIndex].EquipBag.items[num2] != null)
									{
										tempLast1.Add(num2);	
									}
								}
								GameGlobal.SelectItem_ItemIndex = tempLast1[0];
							}
						}
						else
						{
							GameGlobal.SelectItem_ItemIndex = tempLast[num1+1];
						}
						break;
					}	
				}
			}
			GameGlobal.UpdateSelectEquipment();
		}
		break;

		case "NextPictureMachine":
			// Picture navigation stays within 0 to CurrPictureMachineDefs.Count - 1 without
			// wrapping, and refreshes the picture view after each step.
			if(GameGlobal.curSelectPictureMachineIndex >= GameGlobal.CurrPictureMachineDefs.Count-1)
			{
				return;
			}
			GameGlobal.curSelectPictureMachineIndex++;
			GameGlobal.UpdateSelectPictureMachine();
			break;
		
		case "LastPictureMachine":
			if(GameGlobal.curSelectPictureMachineIndex <= 0)
			{
				return;
			}
			GameGlobal.curSelectPictureMachineIndex--;
			GameGlobal.UpdateSelectPictureMachine();
			break;			
			
		//搜索适合自己的机体
		case "Serch_1":
			// Marks the search as a conquest search.
			GameGlobal.IsZhengFu = true;
			break;
		case "Serch":
			break;
		
		//指令技能
		case "CommandSkill":
			// Marks the jump as coming from the city before loading the command room.
			GameGlobal.IsCityJump= true;
			GameGlobal.LoadLevel("Room_Command");
			break;
		//征服返回城市
		case "BackCity":
			// Returning from conquest clears the city-jump flag, goes to the city and clears the
			// conquest flag.
			GameGlobal.IsCityJump = false;
			GameGlobal.GoRoomCity();
			GameGlobal.IsZhengFu = false;
			break;
		case "InPvPFight":
			break;
		case "City_Btn":
			// After an offline PvP win the player must draw a card first, so leaving is refused
			// with a reminder.
			if(GameGlobal.IsUnlinePvPWin)
			{
				GameGlobal.Remind("请抽牌");
				return;
			}
			// The position arrow is detached and hidden before the scene changes. City_Btn,
			// Warehouse_Btn, Bag and ShopOpen_3 all do this.
			if((FindObjectOfType(typeof(UiCtrl)) as UiCtrl).MyPosArrow != null)
			{
				GameObject temp = (FindObjectOfType(typeof(UiCtrl)) as UiCtrl).MyPosArrow;
				temp.transform.parent = null;
				temp.SetActive(false);
			}
			// Resets AI control, city-jump, player clicking, object attributes, time scale,
			// conquest and return-to-command state, so nothing from the battle carries into the
			// city.
			GameGlobal.IsPlayerAI = false;
			GameGlobal.IsCityJump = false;
			GameGlobal.GoRoomCity();
			GameGlobal.IsCanClickPlayer = false;
			GameGlobal.ClearAllObjAttribity();
			Time.timeScale = 1f;
			GameGlobal.IsZhengFu = false;
			GameGlobal.IsReturnCommand = false;
			break;
		
		case "LoadAllMachine":
		// Each machine-bag filter button sets one field to a concrete value and the other to Max.
		// It returns when that exact pair is already active, which avoids a reload. Otherwise it
		// resets paging with DoSomethingBeforeLoadMore(0, false) and reloads the list from the
		// start.
		if(GameGlobal.SortWithWeaponType == WeaponType.Max && GameGlobal.SortWithItemLevel == Robot.ItemLevel.Max)
		{
			return;
		}
		GameGlobal.DoSomethingBeforeLoadMore(0, false);
		GameGlobal.SortWithWeaponType = WeaponType.Max;
		GameGlobal.SortWithItemLevel = Robot.ItemLevel.Max;
		FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(true);
		break;
		
		case "LoadZiMachine":
		if(GameGlobal.SortWithWeaponType == WeaponType.Max && GameGlobal.SortWithItemLevel == Robot.ItemLevel.Biology)
		{
			return;
		}
		GameGlobal.DoSomethingBeforeLoadMore(0, false);
		GameGlobal.SortWithWeaponType = WeaponType.Max;
		GameGlobal.SortWithItemLevel = Robot.ItemLevel.Biology;
		FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(true);
		break;
		
		case "LoadChengMachine":
		if(GameGlobal.SortWithWeaponType == WeaponType.Max && GameGlobal.SortWithItemLevel == Robot.ItemLevel.Macrobiotic)
		{
			return;
		}
		GameGlobal.DoSomethingBeforeLoadMore(0, false);
		GameGlobal.SortWithWeaponType = WeaponType.Max;
		GameGlobal.SortWithItemLevel = Robot.ItemLevel.Macrobiotic;
		FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(true);
		break;
		
		case "LoadGoldMachine":
		if(GameGlobal.SortWithWeaponType == WeaponType.Max && GameGlobal.SortWithItemLevel == Robot.ItemLevel.Legendary)
		{
			return;
		}
		GameGlobal.DoSomethingBeforeLoadMore(0, false);
		GameGlobal.SortWithWeaponType = WeaponType.Max;
		GameGlobal.SortWithItemLevel = Robot.ItemLevel.Legendary;
		FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(true);
		break;
		
		case "LoadChangBingMachine":
		// The weapon filters set SortWithWeaponType and leave SortWithItemLevel at Max, the
		// reverse of the level filters above.
		if(GameGlobal.SortWithWeaponType == WeaponType.Range && GameGlobal.SortWithItemLevel == Robot.ItemLevel.Max)
		{
			return;
		}
		GameGlobal.DoSomethingBeforeLoadMore(0, false);
		GameGlobal.SortWithWeaponType = WeaponType.Range;
		GameGlobal.SortWithItemLevel = Robot.ItemLevel.Max;
		FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(true);
		break;
		
		case "LoadDuanBingMachine":
		if(GameGlobal.SortWithWeaponType == WeaponType.Melee && GameGlobal.SortWithItemLevel == Robot.ItemLevel.Max)
		{
			return;
		}
		GameGlobal.DoSomethingBeforeLoadMore(0, false);
		GameGlobal.SortWithWeaponType = WeaponType.Melee;
		GameGlobal.SortWithItemLevel = Robot.ItemLevel.Max;
		FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(true);
		break;
		
		case "LoadFaQiMachine":
		if(GameGlobal.SortWithWeaponType == WeaponType.Control && GameGlobal.SortWithItemLevel == Robot.ItemLevel.Max)
		{
			return;
		}
		GameGlobal.DoSomethingBeforeLoadMore(0, false);
		GameGlobal.SortWithWeaponType = WeaponType.Control;
		GameGlobal.SortWithItemLevel = Robot.ItemLevel.Max;
		FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(true);
		break;
		
		case "LoadFaZhangMachine":
		if(GameGlobal.SortWithWeaponType == WeaponType.Area && GameGlobal.SortWithItemLevel == Robot.ItemLevel.Max)
		{
			return;
		}
		GameGlobal.DoSomethingBeforeLoadMore(0, false);
		GameGlobal.SortWithWeaponType = Robot.WeaponType.Area;
		GameGlobal.SortWithItemLevel = Robot.ItemLevel.Max;
		FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(true);
		break;
		
		case "LoadAnQiMachine":
		if(GameGlobal.SortWithWeaponType == WeaponType.Dark && GameGlobal.SortWithItemLevel == Robot.ItemLevel.Max)
		{
			return;
		}
		GameGlobal.DoSomethingBeforeLoadMore(0, false);
		GameGlobal.SortWithWeaponType = WeaponType.Dark;
		GameGlobal.SortWithItemLevel = Robot.ItemLevel.Max;
		FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(true);
		break;
		
		case "LoadBiShouMachine":
		if(GameGlobal.SortWithWeaponType == WeaponType.Conceal && GameGlobal.SortWithItemLevel == Robot.ItemLevel.Max)
		{
			return;
		}
		GameGlobal.DoSomethingBeforeLoadMore(0, false);
		GameGlobal.SortWithWeaponType = WeaponType.Conceal;
		GameGlobal.SortWithItemLevel = Robot.ItemLevel.Max;
		FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(true);
		break;
		

		//开启机库
		case "MachineBag":
			// Flags the machine bag as opened directly, then opens UI_MachineBag through an
			// OpenInterface created in code.
			GameGlobal.IsOpenMachineBag = true;
			OpenInterface machineBagUI = new OpenInterface();
			machineBagUI.EventName = "UI_MachineBag";
			machineBagUI.OnClick();
		break;			
		case "Warehouse_Btn":
			if((FindObjectOfType(typeof(UiCtrl)) as UiCtrl).MyPosArrow != null)
			{
				GameObject temp = (FindObjectOfType(typeof(UiCtrl)) as UiCtrl).MyPosArrow;
				temp.transform.parent = null;
				temp.SetActive(false);
			}
			// Leaving for the warehouse resets the shown group and selected machine, clears the
			// city-jump flag, and sets JumpShowGroupNum after requesting the Room_Machine load.
			GameGlobal.ShowGroupNum = 0;
			GameGlobal.SelectMachineIndex = -1;
			GameGlobal.IsCityJump = false;
			GameGlobal.LoadLevel("Room_Machine");
			GameGlobal.JumpShowGroupNum = true;
			break;
		case "ItemPowerUpClose":
		break;
		//进阶冒险材料界面单次进阶选择
		case "LevelUp_1":
			// Sets the level-up step count, 1 or 5, then refreshes the slot and runs the level-up
			// with that count.
			GameGlobal.LeveUpAddNum = 1;
			FindObjectOfType<EquipmentItemSlot>().UpdateItem();
			FindObjectOfType<EquipmentItemSlot>().LevelUpItem();
			break;
		//进阶冒险材料界面五倍进阶选择
		case "LevelUp_5":
			GameGlobal.LeveUpAddNum = 5;
			FindObjectOfType<EquipmentItemSlot>().UpdateItem();
			FindObjectOfType<EquipmentItemSlot>().LevelUpItem();
			break;
		//熔炼冒险材料界面单次熔炼选择
		case "SmeltUpType_1":
			// Smelt types 1, 2 and 3 only change the mode and refresh the smelt view; nothing is
			// smelted.
			GameGlobal.SmeltUpType = 1;
			FindObjectOfType<EquiptmentItemSmelt>().UpdateItem();
			break;
		//熔炼冒险材料页面十次熔炼选择
		case "SmeltUpType_2":
			GameGlobal.SmeltUpType = 2;
			FindObjectOfType<EquiptmentItemSmelt>().UpdateItem();
			break;
		//熔炉部件五次熔炼选择 
		case "SmeltUpType_3":
			GameGlobal.SmeltUpType = 3;
			FindObjectOfType<EquiptmentItemSmelt>().UpdateItem();
			break;
		//进阶冒险材料
		case "ItemLevelUp":
			FindObjectOfType<EquipmentItemSlot>().LevelUpItem();
			break;
		//熔炼冒险材料
		case "ItemSmeltUp":
			// The single, five and ten smelt buttons set curSmeltUpNum to 1, 5 or 10 before
			// LevelUpItem runs.
			FindObjectOfType<EquiptmentItemSmelt>().curSmeltUpNum = 1;
			FindObjectOfType<EquiptmentItemSmelt>().LevelUpItem();
			break;
		//五次熔炼冒险材料
		case "ItemSmeltUpFiveTime": 
			FindObjectOfType<EquiptmentItemSmelt>().curSmeltUpNum = 5;
			FindObjectOfType<EquiptmentItemSmelt>().LevelUpItem();
			break;
		//熔炉十次熔炼
		case "ItemSmeltUpTenTime":
			FindObjectOfType<EquiptmentItemSmelt>().curSmeltUpNum = 10;
			FindObjectOfType<EquiptmentItemSmelt>().LevelUpItem();
			break;
			
		//分解物品
		case "AnalyzeItem":
			// Opening the analyze view clears both pending selections before redrawing; the item
			// sub-tabs only redraw.
			GameGlobal.ConfirmAnalyzeItems.Clear();
			GameGlobal.ConfirmAnalyzeMachine.Clear();
			FindObjectOfType<UI_Analyze>().UpdateAnalyzeItem();
			break;
		//分解孔洞材料
		case "AnalyzeItem_1":
			FindObjectOfType<UI_Analyze>().UpdateAnalyzeItem();
			break;
		//分解装备道具
		case "AnalyzeItem_2":
			FindObjectOfType<UI_Analyze>().UpdateAnalyzeItem();
			break;


		case "CloseChangeEquip":
			// When equipment was not being changed from a team member, the attack team view is
			// redrawn. Otherwise the item tool reloads for the remembered equip position and
			// title.
			if(!GameGlobal.isEquipInTeam)
			{
				FindObjectOfType<UI_TeamEdit>().UpdateAttackTeam();
			}
			else
			{
                
				GameGlobal.LoadItemToolType(GameGlobal.SelectEquipPos, GameGlobal.DetailName);
			}
			break;
		//强化物品界面
		case "PowerUp":
			// Power-up and smelt switch the open item tool's mode string by origin, team or bag.
			// OnEnable is called directly to rebuild the window in the new mode, which is how
			// CloseItemTool later returns to the detail mode.
			GameGlobal.IsOpenBag = false;
			UI_ItemTool temp2 = FindObjectOfType<UI_ItemTool>();
			if(!GameGlobal.IsFromBag)
			{
				GameGlobal.curOpenItemTool = "ItemPowerUpInTeam";
			}
			else
			{
				GameGlobal.curOpenItemTool = "ItemPowerUpInBag";
			}
			temp2.OnEnable();
			break;
		//物品进阶条 
		case "PhaseUp":
			GameGlobal.IsOpenBag = false;
			// Phase-up records its origin in curOpenMachineInfoType so RestartOpenMachineBag knows
			// where to return, then opens UI_PlayerPhaseUp.
			if(!GameGlobal.IsFromBag)
			{
				GameGlobal.curOpenMachineInfoType = "ItemPhaseUpInTeam";
			}
			else
			{
				GameGlobal.curOpenMachineInfoType = "ItemPhaseUp";
			}
			GameGlobal.OpenInterface("UI_PlayerPhaseUp", true);
			break;
		//物品熔炉条 
		case "SmeltUp":
			GameGlobal.IsOpenBag = false;
			UI_ItemTool temp3 = FindObjectOfType<UI_ItemTool>();
			if(!GameGlobal.IsFromBag)
			{
				GameGlobal.curOpenItemTool = "ItemSmeltUpInTeam";
			}
			else
			{
				GameGlobal.curOpenItemTool = "ItemSmeltUpInBag";
			}
			temp3.OnEnable();
			break;
		case "LevelUpItem":
			// Needs a selected item. The request is first checked and applied locally by
			// Game_RecvState.ItemLevelUp_CMD, and it is sent only when that returns true.
			if(GameGlobal.SelectItem_ItemIndex == -1)
			{
				return;
			}
			PK_ItemLevelUp_CMD levelUpInfo = new PK_ItemLevelUp_CMD();
			levelUpInfo.MachineIndex = GameGlobal.SelectItem_MachineIndex;
			levelUpInfo.ItemIndex = GameGlobal.SelectItem_ItemIndex;
			levelUpInfo.AddNum = 1;
			if(!Game_RecvState.ItemLevelUp_CMD(levelUpInfo))
			{
				return;
			}
			Global.Send(levelUpInfo, false);
			break;
		//打开背包
		case "Bag":
			// Opening the bag starts paging at item 0 with 10 shown, and flags every BagUpdate
			// entry so each section rebuilds. It then fires WasteBtn to load its default category.
			GameGlobal.CurBagItemIndex = 0;
			GameGlobal.ShowBagItemNum = 10;
			GameGlobal.AddSomeBagItems(false);
			if((FindObjectOfType(typeof(UiCtrl)) as UiCtrl).MyPosArrow != null)
			{
				GameObject temp = (FindObjectOfType(typeof(UiCtrl)) as UiCtrl).MyPosArrow;
				temp.transform.parent = null;
				temp.SetActive(false);
			}
			for(int num = 0; num < GameGlobal.BagUpdate.Length; num++)
			{
				GameGlobal.BagUpdate[num] = true;
			}
			GameObject wasteBtn = GameObject.Find("WasteBtn");
			if(wasteBtn == null)
			{
				return;
			}
			wasteBtn.GetComponent<BagItemBtn>().OnClick();
		break;
		//加载更多成就物品
		case "LoadMoreAchieve":
			// Achievement paging hides the current rows, then grows the shown count by 10. The
			// start index advances only once 20 or more were shown. From 10 shown: more gives
			// start +0 and 20 shown; more again gives start +10 and 30 shown.
			foreach(GameObject item in GameGlobal.BagItems)
			{
				item.SetActive(false);
			}
			if(GameGlobal.ShowBagItemNum >= 20)
			{
				GameGlobal.curStartIndex += 10;
			}
			GameGlobal.CurBagItemIndex = 0;
			GameGlobal.ShowBagItemNum += 10;
			GameGlobal.AddSomeAchieveItems();
			FindObjectOfType<UI_Achievement>().OpenOtherAchieveList(false);
			break;
		//加载更少成就物品
		case "LoadLessAchieve":
			// Going back shrinks the count by 10 and moves the start back 10 when 30 or more were
			// shown. From 30 shown with start 10, this gives start 0 and 20 shown.
			foreach(GameObject item in GameGlobal.BagItems)
			{
				item.SetActive(false);
			}
			if(GameGlobal.ShowBagItemNum >= 30)
			{
				GameGlobal.curStartIndex -= 10;
			}
			GameGlobal.CurBagItemIndex = 0;
			GameGlobal.ShowBagItemNum -= 10;
			FindObjectOfType<UI_Achievement>().OpenOtherAchieveList(false);
			break;
		//加载更多邮件
		case "LoadMoreMail":
			// Mail paging passes +1 or -1 to DoSomethingBeforeLoadMore before rebuilding the mail
			// list.
			GameGlobal.DoSomethingBeforeLoadMore(1, false);
			FindObjectOfType<UI_Mail>().OpenMailList(false);
			break;
		//加载更少邮件
		case "LoadLessMail":
			GameGlobal.DoSomethingBeforeLoadMore(-1, false);
			FindObjectOfType<UI_Mail>().OpenMailList(false);
			break;
		//加载更多物品
		case "LoadMoreItem":
		{
			// The analyze screen, if present, pages through its own list. Otherwise the bag
			// reloads its filtered inventory, or, with no bag either, the equipment list for the
			// selected position reloads.
			UI_Analyze temp4 = FindObjectOfType<UI_Analyze>();
			UI_Bag temp5 = FindObjectOfType<UI_Bag>();
			if(temp4 == null)
			{
				GameGlobal.DoSomethingBeforeLoadMore(1, false);
				if(temp5 == null)
				{
					GameGlobal.LoadEquipItem(GameGlobal.SelectEquipPos, true);
				}
				else
				{
					GameGlobal.LoadInventoryBag(GameGlobal.SelectItemTypeList, false);
				}
			}
			else
			{
				GameGlobal.DoSomethingBeforeLoadMore(1, false);
				temp4.LoadMoreObject();
			}
		}
		break;
		//加载更少物品
		case "LoadLessItem":
		{
			UI_Analyze temp4 = FindObjectOfType<UI_Analyze>();
			UI_Bag temp5 = FindObjectOfType<UI_Bag>();
			if(temp4 == null)
			{
				GameGlobal.DoSomethingBeforeLoadMore(-1, false);
				if(temp5 == null)
				{
					GameGlobal.LoadEquipItem(GameGlobal.SelectEquipPos, true);
				}
				else
				{
					GameGlobal.LoadInventoryBag(GameGlobal.SelectItemTypeList, false);
				}
			}
			else
			{
				GameGlobal.DoSomethingBeforeLoadMore(-1, false);
				temp4.LoadMoreObject();
			}
		}
		break;
		//加载更少装备碎片
		case "LoadLessMachinePiece":
			// Sell-list paging uses the same counters as achievement paging, with thresholds 20
			// and 30. The bag flag picks bag items or machine pieces.
			foreach(GameObject item in GameGlobal.SelectSellItems)
			{
				item.SetActive(false);
			}
			if(GameGlobal.ShowBagItemNum >= 30)
			{
				GameGlobal.curStartIndex -= 10;
			}
			GameGlobal.CurBagItemIndex = 0;
			GameGlobal.ShowBagItemNum -= 10;
			if(GameGlobal.IsOpenBag)
			{
				GameGlobal.LoadCouldSellItem(false);
			}
			else
			{
				GameGlobal.LoadCouldSellMachinePiece(false);
			}
			break;
		//加载更多装备碎片
		case "LoadMoreMachinePiece":
			foreach(GameObject item in GameGlobal.SelectSellItems)
			{
				item.SetActive(false);
			}
			if(GameGlobal.ShowBagItemNum >= 20)
			{
				GameGlobal.curStartIndex += 10;
			}
			GameGlobal.CurBagItemIndex = 0;
			GameGlobal.ShowBagItemNum += 10;
			if(GameGlobal.IsOpenBag)
			{
				GameGlobal.AddSomeSellItemInBag();
				GameGlobal.LoadCouldSellItem(false);
			}
			else
			{
				GameGlobal.AddSomeSellItem();
				GameGlobal.LoadCouldSellMachinePiece(false);
			}
			break;
		//加载更多排行榜
		case "LoadMoreRankingItem":
			// Ranking paging passes +1 or -1 and reloads the rank rows.
			GameGlobal.DoSomethingBeforeLoadMore(1, false);
			FindObjectOfType<UI_Ranking>().LoadRankItem(false);
			break;
		//加载更少排行榜
		case "LoadLessRankingItem":
			GameGlobal.DoSomethingBeforeLoadMore(-1, false);
			FindObjectOfType<UI_Ranking>().LoadRankItem(false);
			break;
		//加载更多机体
		case "LoadMoreMachineBag":
			// Hides all bag and piece rows, skipping destroyed ones. Then the active EnableEvent
			// tells which list is open: OpenMachineList pages machines, and OpenRecruitMachineList
			// pages pieces with its own count but the shared curStartIndex.
			foreach(GameObject item in GameGlobal.BagItems)
			{
				if(item == null)
				{
					continue;
				}
				item.SetActive(false);
			}
			foreach(GameObject item in GameGlobal.MachinePieceItems)
			{
				if(item == null)
				{
					continue;
				}
				item.SetActive(false);
			}
			
			UI_Analyze temp6 = FindObjectOfType<UI_Analyze>();
		
			if(temp6 == null)
			{
				EnableEvent temp7 = FindObjectOfType<EnableEvent>();
				if(temp7 != null)
				{
					if(temp7.EventName == "OpenMachineList")
					{
						if(GameGlobal.ShowBagItemNum >= 20)
						{
							GameGlobal.curStartIndex += 10;
						}
						GameGlobal.CurBagItemIndex = 0;
						GameGlobal.ShowBagItemNum += 10;
						GameGlobal.AddSomeMachineBagItems(false);
						FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(false);
					}
					if(temp7.EventName == "OpenRecruitMachineList")
					{
						if(GameGlobal.showMachinePieceNum >= 20)
						{
							GameGlobal.curStartIndex += 10;
						}
						GameGlobal.curMachinePieceIndex = 0;
						GameGlobal.showMachinePieceNum += 10;
						GameGlobal.AddSomeMachinePieceItem();
						GameGlobal.LoadMachineShardItem(false);
					}
				}	
			}
			else
			{
				// With the analyze screen open, paging goes through its LoadMoreObject instead.
				GameGlobal.DoSomethingBeforeLoadMore(1, false);
				temp6.LoadMoreObject();
			}
			break;
		//加载更少机体
		case "LoadLessMachineBag":
			// Reverse of LoadMoreMachineBag, moving the start back 10 once 30 or more were shown.
			// Going back does not add rows first, unlike going forward.
			foreach(GameObject item in GameGlobal.BagItems)
			{
				if(item == null)
				{
					continue;
				}
				item.SetActive(false);
			}
			foreach(GameObject item in GameGlobal.MachinePieceItems)
			{
				if(item == null)
				{
					continue;
				}
				item.SetActive(false);
			}
			UI_Analyze temp8 = FindObjectOfType<UI_Analyze>();
		
			if(temp8 == null)
			{
				EnableEvent temp5 = FindObjectOfType<EnableEvent>();
				if(temp5 != null)
				{
					if(temp5.EventName == "OpenMachineList")
					{
						if(GameGlobal.ShowBagItemNum >= 30)
						{
							GameGlobal.curStartIndex -= 10;
						}
						GameGlobal.CurBagItemIndex = 0;
						GameGlobal.ShowBagItemNum -= 10;
						FindObjectOfType<UI_MachineBag>().LoadMachineBagItem(false);
					}
					if(temp5.EventName == "OpenRecruitMachineList")
					{
						if(GameGlobal.showMachinePieceNum >= 30)
						{
							GameGlobal.curStartIndex -= 10;
						}
						GameGlobal.curMachinePieceIndex = 0;
						GameGlobal.showMachinePieceNum -= 10;
						GameGlobal.LoadMachineShardItem(false);
					}
				}	
			}
			else
			{
				GameGlobal.DoSomethingBeforeLoadMore(-1, false);
				temp8.LoadMoreObject();
			}
			break;
		//显示孔洞材料
		case "ShowInlay":
			// Shows inlay materials and level-up materials through their own refreshes.
			GameGlobal.UpdateItemInlay();
			break;
		//显示进阶材料
		case "ShowLevelUp":
			GameGlobal.UpdateItemLevelUp();
			break;
		//销毁提示
		case "DestroyRemind":
			// Destroys the parent, which holds the whole reminder, not just this button.
			Destroy(transform.parent.gameObject);
		break;
		//在工坊合成物品
		case "ComposeItem":	
		break;
		//更新工坊记录
		case "UpdateComposeList":
			// Reopens the current compose record.
			FindObjectOfType<UI_Compose>().OpenCurrCompose();
			break;
		//和聊天对像交谈
		case "PrivateTalk":
			// Starts a private talk with the current chat target.
			GameGlobal.PrivateTalk();
			break;
		//返回好友中心
		case "BackFriendCenter":
			// Returns to the good-friend list: paging is reset, the item pool under FriendOffset
			// is rebuilt, the type is set to GoodFriend and the friend view reopens.
			GameGlobal.DoSomethingBeforeLoadMore(0, false);
			GameGlobal.AddSomeItem("FriendOffset", "FriendItem");
			GameGlobal.MyFriendType = FriendType.GoodFriend;
			FindObjectOfType<UI_Friend>().OpenFriend();
			break;
		//清除聊天列表
		case "ClearChatList":
			// Empties the local chat list and redraws the chat window.
			GameGlobal.NowChatList.Clear();
			FindObjectOfType<UI_Chat>().UpdateChat();
			break;
		//聊天发送
		case "ChatSend":
			// Sending goes through the chat input's own submit handler.
			GameObject.Find("ChatInput").GetComponent<MyChatInput>().OnSubmit();
			break;
		//开启聊天
		case "OpenChat":
			FindObjectOfType<UI_Chat>().UpdateChat();
			break;
		//发送邮件
		case "DoSendMail":
			break;
		//邮件全部删除
		case "DeleteAllMail":
		{
			// Delete-all includes only mails with no attachments, so mails holding items are kept.
			// GetAllMail is the complement and claims only mails with attachments.
			PK_DelMail_CMD info = new PK_DelMail_CMD();
			foreach(MailData temp in Hero.playerData.MyMailList)
			{
				if(temp.MailItems.Count != 0)
				{
					continue;
				}
				info.MailIdList.Add(temp._id);
			}
			Global.Send(info);
		break;
		}
		//批量领取邮件
		case "GetAllMail":
		{
			PK_GetMail_CMD info = new PK_GetMail_CMD();
			foreach(MailData temp in Hero.playerData.MyMailList)
			{
				if(temp.MailItems.Count == 0)
				{
					continue;
				}
				info.MailIdList.Add(temp._id);
			}
			Global.Send(info);	
		}
		break;
		//领取邮件
		case "GetMail":
			// The claim is sent once for each mail in the list whose id matches MailID. Nothing is
			// sent when it matches none.
			foreach(MailData temp in Hero.playerData.MyMailList)
			{
				if(temp._id == GameGlobal.MailID)
				{
					Global.Send(new PK_GetMail_CMD() {MailIdList = {GameGlobal.MailID}});
				}
			}
		break;
		//未读右侧显示隐藏
		case "MailListShow_NoRead":
			GameGlobal.OpenMail(true);
			break;
		//退出邮件详细信息
		case "OpenMailGrid":
			// Clears the sender, title and body labels of the detail view.
			GameObject.Find("SendPlayerNameTxt").GetComponent<UILabel>().text = string.Empty;
			GameObject.Find("MailNameTxt").GetComponent<UILabel>().text = string.Empty;	
			GameObject.Find("MailStringInfoTxt").GetComponent<UILabel>().text = string.Empty;
			break;
		//邮件全选
		case "MailAllSelect":
		{
			GameObject MailOffset = GameObject.Find("MailOffset");
			// Ticks the selection box of every mail row under MailOffset. Each child must carry a
			// MailItem.
			for(int index = 0; index < MailOffset.transform.GetChildCount(); index++)
			{
				MailItem childTemp = MailOffset.transform.GetChild(index).gameObject.GetComponent<MailItem>();
				childTemp.IsSelect.isChecked = true;
			}	
		}
		break;
		//邮件删除
		case "MailDelete":
		{
			GameObject MailOffset = GameObject.Find("MailOffset");
		}
			break;
		//邮件领取
		case "MailGet":
		{
			GameObject MailOffset = GameObject.Find("MailOffset");
		}
			break;
		//切换好友中心
		case "SelectGoodFriend":
			// Switching between good and bad friends resets paging, rebuilds the item pool and
			// sets the type before reopening the list.
			GameGlobal.DoSomethingBeforeLoadMore(0, false);
			GameGlobal.AddSomeItem("FriendOffset", "FriendItem");
			GameGlobal.MyFriendType = FriendType.GoodFriend;
			FindObjectOfType<UI_Friend>().OpenFriendList(true);
			break;
		//切换黑名单中心
		case "SelectBadFriend":
			GameGlobal.DoSomethingBeforeLoadMore(0, false);
			GameGlobal.AddSomeItem("FriendOffset", "FriendItem");
			GameGlobal.MyFriendType = FriendType.BadFriend;
			FindObjectOfType<UI_Friend>().OpenFriendList(true);
			break;
		//切换陌生人列表
		case "SelectStrangerFriend":
			// The stranger list starts from page 0 with both lists cleared, then is requested
			// again.
			GameGlobal.MyFriendType = FriendType.Stranger;
			GameGlobal.StartNum = 0;
			GameGlobal.NotFriend.Clear();
			GameGlobal.GameFriend.Clear();
			GameGlobal.OpenStrangerFriend();
			break;
		//第一次开启好友情况
		case "OpenFriendGrid":
		{
			// The first opening of friends requests the list from the server.
			PK_SelectFriend_SYN info = new PK_SelectFriend_SYN();
			Global.Send(info);
		}
		break;
		//好友增加时自动重置
		case "OpenAddFriendGrid":
			// Clears both name inputs when their labels exist, so a new search starts empty.
			if(GameObject.Find("GoodFriendNameTxt"))
			{
				GameObject.Find("GoodFriendNameTxt").GetComponent<UILabel>().text = string.Empty;
			}
			if(GameObject.Find("BadFriendNameTxt"))
			{
				GameObject.Find("BadFriendNameTxt").GetComponent<UILabel>().text = string.Empty;
			}			
			break;
		//好友列表下一页
		case "OpenNext":
			// StartNum is the friend page. Next always advances it; Back only moves while it is
			// above 0. Both clear the cached lists and reload according to the current friend
			// type.
			GameGlobal.StartNum++;
			GameGlobal.NotFriend.Clear();
			GameGlobal.GameFriend.Clear();
			if(GameGlobal.MyFriendType == FriendType.Stranger)
			{
				GameGlobal.OpenStrangerFriend();
			}
			if(GameGlobal.MyFriendType == FriendType.GoodFriend || GameGlobal.MyFriendType == FriendType.BadFriend)
			{
				FindObjectOfType<UI_Friend>().OpenFriend();
			}
			break;
		//好友列表上一页
		case "OpenBack":
			if(GameGlobal.StartNum > 0)
			{
				GameGlobal.StartNum--;
				GameGlobal.NotFriend.Clear();
				GameGlobal.GameFriend.Clear();
				if(GameGlobal.MyFriendType == FriendType.Stranger)
				{
					GameGlobal.OpenStrangerFriend();
				}
				if(GameGlobal.MyFriendType == FriendType.GoodFriend || GameGlobal.MyFriendType == FriendType.BadFriend)
				{
					FindObjectOfType<UI_Friend>().OpenFriend();
				}
			}
			break;
			//从好友中心增加为好友
		case "FriendCenterAddFriend":
			// Adding needs a current talk partner name. If that name is already a good friend
			// nothing is sent. If it sits in another list, a delete for it is sent first, then the
			// add as GoodFriend, so the server moves it.
			if(GameGlobal.FriendTalkPlayerName == string.Empty)
			{
				return;
			}
			if(Hero.playerData.MyFriendList.Count > 0)
			{
				foreach(FriendData temp in Hero.playerData.MyFriendList)
				{
					if(temp.friendType == FriendType.GoodFriend)
					{
						if(temp.name == GameGlobal.FriendTalkPlayerName)
						{
							return;
						}
					}
					else
					{
						if(temp.name == GameGlobal.FriendTalkPlayerName)
						{
							Global.Send(new PK_DelFriend_SYN() {FriendName = GameGlobal.FriendTalkPlayerName } );	
						}
					}
				}
			}
			PK_AddFriend_SYN info1 = new PK_AddFriend_SYN();
			info1.FriendName = GameGlobal.FriendTalkPlayerName;
			info1.friendType = FriendType.GoodFriend;
			Global.Send(info1);
			break;
		//从好友中心增加为黑名单
		case "FriendCenterAddBadFriend":
			// Same flow as FriendCenterAddFriend with the roles swapped: already blacklisted
			// returns, a good friend is deleted first, then the add as BadFriend is sent.
			if(GameGlobal.FriendTalkPlayerName == string.Empty)
			{
				return;
			}
			if(Hero.playerData.MyFriendList.Count > 0)
			{
				foreach(FriendData temp in Hero.playerData.MyFriendList)
				{
					if(temp.friendType == FriendType.BadFriend)
					{
						if(temp.name == GameGlobal.FriendTalkPlayerName)
						{
							return;
						}
					}
					else
					{
						if(temp.name == GameGlobal.FriendTalkPlayerName)
						{
							Global.Send(new PK_DelFriend_SYN() {FriendName = GameGlobal.FriendTalkPlayerName } );	
						}
					}
				}
			}
			Global.Send(new PK_AddFriend_SYN() {FriendName = GameGlobal.FriendTalkPlayerName, friendType = FriendType.BadFriend} );
			break;
			
		case "FriendCenterAddFriendToStranger":
			// Removes the current talk partner from whichever list holds it, which returns them to
			// stranger status. A delete is sent for each matching entry.
			if(GameGlobal.FriendTalkPlayerName == string.Empty)
			{
				return;
			}
			if(Hero.playerData.MyFriendList.Count > 0)
			{
				foreach(FriendData temp in Hero.playerData.MyFriendList)
				{
					if(temp.name == GameGlobal.FriendTalkPlayerName)
					{
						Global.Send(new PK_DelFriend_SYN() {FriendName = GameGlobal.FriendTalkPlayerName } );	
					}
				}
			}
			break;
			
		case "ShowCurFriendItems":
		// The first call requests the full friend centre data and sets IsGetAllFriend. Later calls
		// show the items already received.
		if(! GameGlobal.IsGetAllFriend)
		{
		GameGlobal.IsGetAllFriend=true;
		PK_SelectFriendCenter_SYN selectInfo = new PK_SelectFriendCenter_SYN();
					Global.Send(selectInfo);
		}
			else
			{
				 FindObjectOfType<UI_Friend>().ShowFriendItems();
			}
			break;
			
		//查询好友
		case "SerchFiend":
		{
			// A search first checks the player's own lists. A name found there shows where it is
			// and returns without asking the server.
			string tempName = GameObject.Find("GoodFriendNameTxt").GetComponent<UILabel>().text;
			GameGlobal.isFriendExisted = false;
			if(tempName == string.Empty)
			{
				return;
			}
			GameGlobal.SearchFriendName = tempName;
			foreach(FriendData temp in Hero.playerData.MyFriendList)
			{
				if(temp.name == GameGlobal.SearchFriendName)
				{
					if(temp.friendType == FriendType.BadFriend)
					{
						FindObjectOfType<UI_Friend>().TheFriendNotExist.GetComponent<UILabel>().text = "该玩家已在黑名单";
						FindObjectOfType<UI_Friend>().TheFriendNotExist.SetActive(true);
                        FindObjectOfType<UI_Friend>().FriendItemsParent.SetActive(false);
                    }
					if(temp.friendType == FriendType.GoodFriend)
					{
						FindObjectOfType<UI_Friend>().TheFriendNotExist.GetComponent<UILabel>().text = "该玩家已在好友列表";
						FindObjectOfType<UI_Friend>().TheFriendNotExist.SetActive(true);
                        FindObjectOfType<UI_Friend>().FriendItemsParent.SetActive(false);
                    }
					return;
				}
			}
			// Otherwise the name must appear in the received friend centre list. Only then is it
			// stored, flagged and sent as a search request. A name missing there shows the
			// not-found text. An empty centre list shows nothing.
			if(Hero.MyFriendCenterList.Count > 0)
			{
				foreach(FriendCenterData temp in Hero.MyFriendCenterList)
				{
					if(temp.playername == tempName)
					{
						GameGlobal.mFriendCenterData = temp;
						GameGlobal.isFriendExisted = true;
						GameGlobal.isSearchFriend = true;
						FindObjectOfType<UI_Friend>().TheFriendNotExist.SetActive(false);
						Global.Send( new PK_SerchFriend_SYN() {FriendName = tempName} );	
						break;
					}
				}
				if(!GameGlobal.isFriendExisted)
				{
					FindObjectOfType<UI_Friend>().TheFriendNotExist.GetComponent<UILabel>().text = "没有该玩家";
					FindObjectOfType<UI_Friend>().TheFriendNotExist.SetActive(true);
					FindObjectOfType<UI_Friend>().SearchedFriend.SetActive(false);
                    FindObjectOfType<UI_Friend>().FriendItemsParent.SetActive(false);
                }
			}
		}
			break;
			
		//搜索好友为好友
		case "AddGoodFriend":
		{
			// Adding from the search box follows the same move-then-add flow as
			// FriendCenterAddFriend, using the typed name.
			string tempName = GameObject.Find("GoodFriendNameTxt").GetComponent<UILabel>().text;
			if(tempName == string.Empty)
			{
				return;
			}
			if(Hero.playerData.MyFriendList.Count > 0)
			{
				foreach(FriendData temp in Hero.playerData.MyFriendList)
				{
					if(temp.friendType == FriendType.GoodFriend)
					{
						if(temp.name == tempName)
						{
							return;
						}
					}
					else
					{
						if(temp.name == tempName)
						{
							Global.Send(new PK_DelFriend_SYN() {FriendName = tempName } );	
						}
					}
				}
			}
			PK_AddFriend_SYN info = new PK_AddFriend_SYN();
			info.FriendName = tempName;
			info.friendType = FriendType.GoodFriend;
			Global.Send(info);
		}
		break;
		
		//聊天界面 搜索好友为好友
		case "AddChatGoodFriend":
		{
			// The chat version takes the name from the chat window's ChatFriend. It shows a
			// reminder when the name is already a good friend.
			GameObject chatFriend = FindObjectOfType<UI_Chat>().ChatFriend;
			string tempName = chatFriend.GetComponent<ChatFriend>().ChatName;
			if(tempName == string.Empty)
			{
				return;
			}
			if(Hero.playerData.MyFriendList.Count > 0)
			{
				foreach(FriendData temp in Hero.playerData.MyFriendList)
				{
					if(temp.friendType == FriendType.GoodFriend)
					{
						if(temp.name == tempName)
						{
							GameGlobal.Remind("已在好友列表");
							return;
						}
					}
					else
					{
						if(temp.name == tempName)
						{
							Global.Send(new PK_DelFriend_SYN() {FriendName = tempName } );	
						}
					}
				}
			}
			PK_AddFriend_SYN info = new PK_AddFriend_SYN();
			info.FriendName = tempName;
			info.friendType = FriendType.GoodFriend;
			Global.Send(info);
		}
		break;
		
		//搜索增加为黑名单
		case "AddBadFriend":
		{
			// Blacklisting from the search box follows the same move-then-add flow, using the
			// typed name.
			string tempName = GameObject.Find("BadFriendNameTxt").GetComponent<UILabel>().text;
			if(tempName == string.Empty)
			{
				return;
			}
			if(Hero.playerData.MyFriendList.Count > 0)
			{
				foreach(FriendData temp in Hero.playerData.MyFriendList)
				{
					if(temp.friendType == FriendType.BadFriend)
					{
						if(temp.name == tempName)
						{
							return;
						}
					}
					else
					{
						if(temp.name == tempName)
						{
							Global.Send(new PK_DelFriend_SYN() {FriendName = tempName } );	
						}
					}
				}
			}
			Global.Send(new PK_AddFriend_SYN() {FriendName = tempName, friendType = FriendType.BadFriend} );
		}
		break;
		
		//聊天界面搜索增加为黑名单
		case "AddChatBadFriend":
		{
			// Blacklisting from chat uses the chat window's partner name.
			GameObject chatFriend = FindObjectOfType<UI_Chat>().ChatFriend;
			string tempName = chatFriend.GetComponent<ChatFriend>().ChatName;
			if(tempName == string.Empty)
			{
				return;
			}
			if(Hero.playerData.MyFriendList.Count > 0)
			{
				foreach(FriendData temp in Hero.playerData.MyFriendList)
				{
					if(temp.friendType == FriendType.BadFriend)
					{
						if(temp.name == tempName)
						{
							return;
						}
					}
					else
					{
						if(temp.name == tempName)
						{
							Global.Send(new PK_DelFriend_SYN() {FriendName = tempName } );	
						}
					}
				}
			}
			Global.Send(new PK_AddFriend_SYN() {FriendName = tempName, friendType = FriendType.BadFriend} );
		}
		break;
		
		//星系地图说明关闭
		case "CloseStarMapExplain":
			// Closing the star map help redraws the map for the current starID.
			FindObjectOfType<UI_LevelMap>().UpdateStarLevelMap(GameGlobal.starID);
			break;
		//天象转换
		case "RandomDoor":
			
			// Requests a teleport on the map; the packet carries no fields.
			PK_FPS_TeleportMap_SYN teleportInfo = new PK_FPS_TeleportMap_SYN();
			Global.Send(teleportInfo);
			break;
		//打开背包 
		case "BagOpen":
			GameGlobal.UpdateBagItem();
			break;
		case "UpdateBag":
			// UpdateBag marks pending bag changes. The redraw happens once and the flag is
			// cleared, so repeated clicks without new changes do nothing.
			if(GameGlobal.UpdateBag)
			{
				GameGlobal.UpdateBagItem();
				GameGlobal.UpdateBag = false;
			}
			break;
		//强化
		case "Intensify":
			// The lab scene load is requested and the flag marking a trip for strengthening is
			// set.
			GameGlobal.LoadLevel("Room_Lab");
			GameGlobal.IntensifySceneChage = true;
		break;
		//再次挑战
		case "Again":
			// Retrying returns to the city for stage ids whose hundreds part is 1 to 9 or 100 to
			// 19999, for example 305 or 12345. FightSceneAgain is set in every case.
			if(GameGlobal.EnterBattleID / 100 >= 1 && GameGlobal.EnterBattleID / 100 <= 9)
			{
				GameGlobal.GoRoomCity();
			}
			if(GameGlobal.EnterBattleID / 100 <= 19999 && GameGlobal.EnterBattleID / 100 >= 100)
			{
				GameGlobal.GoRoomCity();
			}
			
			GameGlobal.FightSceneAgain = true;
			break;
		//机体信息切换--右
		case "LastSelectMachine":
			// UpdateOtherInfo returns the new selection from AllMachineIndexList, updating the two
			// marks. Direction 1 is passed here and 2 for NextSelectMachine.
			GameGlobal.SelectMachineIndex = GameGlobal.UpdateOtherInfo(GameGlobal.AllMachineIndexList, GameGlobal.SelectMachineIndex, GameObject.Find("LeftMark"), GameObject.Find("RightMark"), 1);
			GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
			break;
		//机体信息切换--左
		case "NextSelectMachine":
			GameGlobal.SelectMachineIndex = GameGlobal.UpdateOtherInfo(GameGlobal.AllMachineIndexList, GameGlobal.SelectMachineIndex, GameObject.Find("LeftMark"), GameObject.Find("RightMark"), 2);
			GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
			break;
		//开启商店 
		case "OpenShopBtnNum":
			break;
		//商店物品
		case "ShopOpen_1":
			// Each shop tab returns when already showing, which avoids a needless rebuild. Tab 5
			// calls ShopChange instead of UpdateShop.
			if(GameGlobal.ShopID == 1)
			{
				return;
			}
			GameGlobal.ShopID = 1;
			FindObjectOfType<UI_Shop>().UpdateShop();
			break;
		
		//商店装备商品信息
		case "ShopOpen_2":
			if(GameGlobal.ShopID == 2)
			{
				return;
			}
			GameGlobal.ShopID = 2;
			FindObjectOfType<UI_Shop>().UpdateShop();
			break;
			
		//商城商店
		case "ShopOpen_3":
			if((FindObjectOfType(typeof(UiCtrl)) as UiCtrl).MyPosArrow != null)
			{
				GameObject temp = (FindObjectOfType(typeof(UiCtrl)) as UiCtrl).MyPosArrow;
				temp.transform.parent = null;
				temp.SetActive(false);
			}
			if(GameGlobal.ShopID == 3)
			{
				return;
			}
			GameGlobal.ShopID = 3;
			FindObjectOfType<UI_Shop>().UpdateShop();
			break;
			
		//活动商店
		case "ShopOpen_4":
			if(GameGlobal.ShopID == 4)
			{
				return;
			}
			GameGlobal.ShopID = 4;
			FindObjectOfType<UI_Shop>().UpdateShop();
			break;
		//商店物品替换按钮
		case "ShopOpen_5":
			if(GameGlobal.ShopID == 5)
			{
				return;
			}
			GameGlobal.ShopID = 5;
			FindObjectOfType<UI_Shop>().ShopChange();
			break;
		//黑市商店
		case "ShopOpen_6":
			if(GameGlobal.ShopID == 6)
			{
				return;
			}
			GameGlobal.ShopID = 6;
			FindObjectOfType<UI_Shop>().UpdateShop();
		break;
		//商店购买
		case "ShopBuyNum":
		// The entry is looked up by ShopID and BuyItemIndex. A full bag is refused with a
		// reminder. Only items with IsRMB false send a buy request here.
		List<ShopDef> tempBuy = ShopParser.ShopDefInfos[GameGlobal.ShopID];
		ShopDef buyItem = tempBuy[GameGlobal.BuyItemIndex];
		if(!Hero.playerData.InventoryBag.CanDoSomething())
			{
				GameGlobal.Remind("背包已满请速度清理");
				return;
			}
		if(!buyItem.IsRMB)
			{
				PK_Buy_SYN tempInfo = new PK_Buy_SYN();
				tempInfo.BuyItemIndex = GameGlobal.BuyItemIndex;
				tempInfo.ShopIndex = GameGlobal.ShopID;
				Global.Send(tempInfo);	
			}
			break;
			//配置表为5时，水晶制造机改变物品
			
			case "ShopChange01":
			// These two slots of shop 5 need money slot Hp at least the entry's CurStack. When it
			// is enough they only select the entry; nothing is bought here.
			List<ShopDef> change1 = ShopParser.ShopDefInfos[5];
			ShopDef changeOne = change1[0];
			if(Hero.playerData.Money[(int)MoneyType.Hp] < changeOne.CurStack)
			{
				GameGlobal.Remind("你所使用的水晶不足！");
				return;
			}
			GameGlobal.BuyItemIndex = 0;
			GameGlobal.ShopID = 5;
			break;
			
			case "ShopChange02":
			List<ShopDef> change2 = ShopParser.ShopDefInfos[5];
			ShopDef changeTwo = change2[1];
			if(Hero.playerData.Money[(int)MoneyType.Hp] < changeTwo.CurStack)
			{
				GameGlobal.Remind("你所使用的水晶不足！");
				return;
			}
			GameGlobal.BuyItemIndex = 1;
			GameGlobal.ShopID = 5;
		break;
			case "Close":
				break;
			//打开副本
			case "OpenCard":
			{
				// Re-triggers the card button whose selection matches the current one, stopping at
				// the first match.
				CardBtn[] cardBtns = FindObjectsOfType<CardBtn>();
				foreach(CardBtn temp in cardBtns)
				{
					if(temp.mCardSelectBtn == GameGlobal.curCardSelectBtn)
					{
						temp.OnClick();
						break;
					}
				}
			}
		break;
		//切换到下一个星球
		case "NextStarLevel":
		{
			// Resets the star level scroll view to the origin and to a fixed clip of 420 by 570.
			// starID is then incremented. The map is redrawn only if some battle id belongs to the
			// new star by its hundreds part, for example 305 for star 3.
			GameObject starLevle = GameObject.Find("StarLevelView");
			if(starLevle == null)
			{
				return;
			}
			starLevle.GetComponent<UIScrollView>().ResetPosition();
			starLevle.transform.localPosition = new Vector3(0f, 0f, 0f);
			starLevle.GetComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 420f, 570f);
			GameGlobal.starID ++;
			foreach(int temp in BattleParser.BattleDefInfos.Keys)
			{
				if(temp/100 != GameGlobal.starID)
				{
					continue;
				}
				FindObjectOfType<UI_LevelMap>().UpdateStarLevelMap(GameGlobal.starID);
				break;
			}
		}
		break;
		//更改名字
		case "ChangeNameConfirm":
			// The new name is the Machine_Name label text, sent unchanged without a local check.
			string newName = GameObject.Find("Machine_Name").GetComponent<UILabel>().text;
			Global.Send(new PK_ChangeName_SYN() { ChangeName = newName });
		break;
		//0级机体进入城市
		case "BackToCity":
			// Returns to the city and resets the shown group to 0.
			GameGlobal.GoRoomCity();
			GameGlobal.ShowGroupNum = 0;
		break;
		//熔炉增加合成数量
		case "FuseItemAddNum":
			// Needs a known fuse item id above 0. The total count is summed over every stack of
			// that id, so stacks of 3 and 4 give 7. The label value rises by one per click and
			// never exceeds that total.
			if(GameGlobal.FuseUseItemID <= 0)
			{
				return;
			}
			if(!ItemParser.ItemDefInfos.ContainsKey(GameGlobal.FuseUseItemID))
			{
				return;
			}
			ItemDef tempId = ItemParser.ItemDefInfos[GameGlobal.FuseUseItemID];
			bool haveItem = false;
			int maxNeedCount = 0;
			for(int index=0;index<Hero.playerData.InventoryBag.items.Count;index++)
			{
				ItemData temp = Hero.playerData.InventoryBag.items[index];
				if(temp.DefId == GameGlobal.FuseUseItemID)
				{
					maxNeedCount += temp.CurStack;
					if(!haveItem)
					{
						haveItem = true;	
					}
				}
			}
			// Holding no stack of the item shows a reminder built from its name and leaves the
			// count unchanged.
			if(!haveItem)
			{
				string name = "您背包中没有" + tempId.ItemName + ",赶快去收集吧！";
				GameGlobal.Remind(name);
				return;
			}
			GameObject Fuse = GameObject.Find("FuseItemNum");
			if(Fuse == null)
			{
				return;
			}
			// The count is stored only as the FuseItemNum label text and parsed back on each
			// click.
			int fuseNum =  int.Parse(Fuse.GetComponent<UILabel>().text);
			if(maxNeedCount > fuseNum)
			{
				fuseNum++;
			}
			Fuse.GetComponent<UILabel>().text = fuseNum.ToString();			
			break;
		//熔炉减少合成数量
		case "FuseItemMinNum":
			if(GameGlobal.FuseUseItemID <= 0)
			{
				return;
			}
			if(!ItemParser.ItemDefInfos.ContainsKey(GameGlobal.FuseUseItemID))
			{
				return;
			}
			// Decrement version with the same item checks. It does not go below 0, and it lowers
			// the count even when the total has changed.
			ItemDef tempId1 = ItemParser.ItemDefInfos[GameGlobal.FuseUseItemID];
			bool find1 = false;
			for(int index=0;index<Hero.playerData.InventoryBag.items.Count;index++)
			{
				ItemData temp = Hero.playerData.InventoryBag.items[index];
				if(temp.DefId == GameGlobal.FuseUseItemID)
				{
					if(!find1)
					{
						find1 = true;	
					}
				}
			}
			if(!find1)
			{
				string name = "您背包中没有" + tempId1.ItemName + ",赶快去收集吧！";
				GameGlobal.Remind(name);
				return;
			}
			GameObject Fuse1 = GameObject.Find("FuseItemNum");
			if(Fuse1 == null)
			{
				return;
			}
			int fuseNum1 =  int.Parse(Fuse1.GetComponent<UILabel>().text);
			if(fuseNum1>0)
			{
				fuseNum1--;
			}
			Fuse1.GetComponent<UILabel>().text = fuseNum1.ToString();
		break;
		//进入掠夺场景
		case "GoToSnatchScene":
			// The battle type is set before the checks, so it stays Snatch even when the click
			// returns. Battle definition 50 supplies the map. IsChangingScene prevents a second
			// load from starting.
			GameGlobal.EnterBattleType = GameGlobal.BattleType.Snatch;
			if(!BattleParser.BattleDefInfos.ContainsKey(50))
			{
				return;
			}
			if(GameGlobal.IsChangingScene)
			{
				return;
			}
			GameGlobal.IsChangingScene = true;
			BattleDef tempBattle = BattleParser.BattleDefInfos[50];
			// 复制的Loader按WillChangeScene下载并加载战斗场景
			GameGlobal.WillChangeScene = tempBattle.MapName;
			GameGlobal.CloneLoading();
		break;
		//研究书籍
		case "OpenBook":
			// Choose the compose list category, Book or Magic, then reopen the list.
			GameGlobal.curItemType = Robot.ItemType.Book;
			FindObjectOfType<UI_Compose>().OpenComposeList();
		break;
		//研究道具
		case "OpenMagic":
			GameGlobal.curItemType = Robot.ItemType.Magic;
			FindObjectOfType<UI_Compose>().OpenComposeList();
			break;
		//机体升级界面返回小队界面
		case "BackToTeam":
		// Closes the current interface and opens the team editor through an OpenInterface created
		// in code.
		Destroy(GameGlobal.LastOpenInterface);
		OpenInterface teamEditUI = new OpenInterface();
		teamEditUI.EventName = "UI_TeamEdit";
		teamEditUI.OnClick();
		break;
		//机体升级时更新机体信息
		case "UpdateMachineInfo":
			// Redraws the selected machine after an upgrade.
			GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
		break;
		//仓库机体信息返回
		case "WareHouseBack":
		{
			// Refreshes whichever view is open, the machine info panel or the warehouse scene. It
			// then reads the selected machine's first equipment slot and returns early when its
			// definition is unknown.
			if(GameObject.Find("SelectedMachineInfo") != null)
			{
				GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
			}
			else if(GameObject.Find("Scene") != null)
			{
				GameGlobal.UpdateWarehouseMachine();	
			}
			if(GameGlobal.SelectMachineIndex < 0 || GameGlobal.SelectMachineIndex >= Hero.playerData.MachineDataList.Count)
			{
				return;
			}
			MachineData currData = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex];
			bool isChange = false;
			if(currData.EquipBag.items[0] != null)
			{
				ItemData temp = currData.EquipBag.items[0];
				if(!ItemParser.ItemDefInfos.ContainsKey(temp.DefId))
				{
					return;
				}
				ItemDef temp1 = ItemParser.ItemDefInfos[temp.DefId];
			}
			// The change flag is cleared only when the warehouse scene is the open view.
			if(GameGlobal.IsChangeMachine || isChange)
			{
				if(GameObject.Find("SelectedMachineInfo") != null)
				{
					
				}
				else if(GameObject.Find("Scene") != null)
				{
					GameGlobal.IsChangeMachine = false;	
				}
			}
		}
			break;
		//机体胜利确认
		case "WeaponEquipConfirm":
			// Marks the weapon equip as checked and sends it, when an EquipWeapon component is
			// present.
			if(FindObjectOfType<EquipWeapon>() != null)
			{
				GameGlobal.WeaponEquipIsCheck = true;
				FindObjectOfType<EquipWeapon>().SendWeaponEquipInfo();
			}
		break;
		//进入战斗
		case "EnterLevelMap":
			// A stage must be already cleared or currently attackable before the level map opens
			// for it.
			if(!Hero.playerData.battleData.BattleList.ContainsKey(GameGlobal.EnterBattleID) && !Hero.playerData.battleData.CanAttackBattleIDList.Contains(GameGlobal.EnterBattleID))
			{
				return;
			}
			GameGlobal.EnterLevelMap(GameGlobal.EnterBattleID);
			break;
		//英雄级完成
		case "HeroFinish":
			// The Finish events use the same ScoreIndex numbering as the difficulty buttons, with
			// Hero as 4.
			GameGlobal.ScoreIndex = 4;
			GameGlobal.UpdateDifficultyLevelReward();
		break;
		//混沌级完成
		case "ChaosFinish":
			GameGlobal.ScoreIndex = 3;
			GameGlobal.UpdateDifficultyLevelReward();
		break;
		//完美级完成
		case "PerfectFinish":
			GameGlobal.ScoreIndex = 2;
			GameGlobal.UpdateDifficultyLevelReward();
		break;
		//精英级完成
		case "EliteFinish":
		GameGlobal.ScoreIndex = 1;
			GameGlobal.UpdateDifficultyLevelReward();
		break;
		//战斗级完成
		case "CommonFinish":
		GameGlobal.ScoreIndex = 0;
			GameGlobal.UpdateDifficultyLevelReward();
		break;
		//累加计划 
		case "ChangeScale":
			// Run the scale and position tweens.
			GameGlobal.TweenScaleChange();
			break;
		//右移动
		case "ChangePosition":
			GameGlobal.TweenPositionChange();
			break;
		}
		// Same list step as at the start of OnClick. It runs here only when AfterOpen is set, and
		// only for cases that ended with break, so the action sees the old visibility.
		if(AfterOpen)
		{
			if(IsCheck)
			{
				foreach(GameObject go in CheckInterfaces)
				{
					if(go == null)
					{
						continue;
					}
					else
					{
						if(go.activeSelf)
						{
							go.SetActive(false);
						}
						else
						{
							go.SetActive(true);	
						}
					}
				}
			}
			else
			{
				foreach(GameObject go in CloaseInterfaces)
				{
					if(go == null)
					{
						continue;
					}
					else
					{	
						go.SetActive(false);
					}
				}
				
				foreach(GameObject go in OpenInterfaces)
				{
					if(go == null)
					{
						continue;
					}
					else
					{
						go.SetActive(true);
					}
				}
			}
		}
	}
}
