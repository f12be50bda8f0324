/*
 * Drives the battle scene's UI. Start toggles the configured interface lists, skips the main city
 * panel depending on shared GameGlobal flags, and runs return handlers chosen by the range of
 * GameGlobal.EnterBattleID. PlayBeforeBattle plays the opening effect, switches HP bars to their
 * battle layout and moves the game state to SelectMyCtrl. ShowWinUIEffect chains timed coroutines
 * that slide in the reward panel, light win stars from a head count of the first six attack
 * positions, then reveal grouped rewards from GameGlobal.BattleRewardItem into named slots. The
 * other members forward to GameGlobal or send server commands.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[AddComponentMenu("魂塔战棋/战斗/UI控制")]
public class UiCtrl : MonoBehaviour
{
	// 刷新的列表
	public List<GameObject> CloaseInterfaces = new List<GameObject>();
	/// <summary>
	/// Start deactivates every non-null CloaseInterfaces entry and activates the OpenInterfaces
	/// entries, except entries named UI_MainCity under the flags checked there.
	/// </summary>
	public List<GameObject> OpenInterfaces = new List<GameObject>();

	public List<GameObject> SelectDetailList = new List<GameObject>();
	public List<GameObject> SelectMachineList = new List<GameObject>();
	public List<GameObject> SelectCommandList = new List<GameObject>();

	
	public List<GameObject> MagicNameList = new List<GameObject>();
	public List<GameObject> MagicList = new List<GameObject>();

	public List<GameObject> HpBarList = new List<GameObject>();
	public GameObject RobotPos;
	public GameObject MyPosArrow;
	public GameObject UI_SnatchEndUI;
	public GameObject UI_SnatchLose;
	public GameObject TeingEndUI;
	public GameObject SkipBtn;
	public GameObject RoundCount;
	public GameObject ChangeSpeedBtn;
	public GameObject Planet_3D;
	public GameObject PvPOreRewardUI;
	public GameObject PvPOreLoseUI;
    public GameObject KaiZhanText;
    public GameObject Camera_3D;
    public GameObject SkipExhibition;
    public GameObject TeachBtn;
	public GameObject Camera_OnlyPlayer;

	public int LifePlayerNum;//战斗中敌方玩家个数
	public GameObject UI_MaxSkill;
	public GameObject MyTeam;
	public GameObject OtherTeam;
	public GameObject UI_Back;
	public GameObject MagicUI;

    public List<GameObject> FlyEffctList = new List<GameObject>();

    public void Start() {
		foreach(GameObject curObj in CloaseInterfaces)
		{
            if (curObj == null)
            {
                continue;
            }
			curObj.SetActive(false);
		}

        foreach (GameObject curObj in OpenInterfaces)
        {
            if (curObj == null)
            {
                continue;
            }

            // The snatch flag is consumed here, so only the first UI_MainCity entry met is skipped
            // on its account.
            if (GameGlobal.IsFromSnatchToOtherUI && curObj.name == "UI_MainCity")
            {
                GameGlobal.IsFromSnatchToOtherUI = false;
                continue;
            }
            // Any positive battle ID keeps the main city panel off.
            if (GameGlobal.EnterBattleID > 0 && curObj.name == "UI_MainCity") {
                continue;
            }
            curObj.SetActive(true);
        }

        // IDs 1 to 999 run the PVE return handlers and 1001 to 19999 run the conquer handler; 0,
        // 1000 and anything from 20000 up run neither.
        if (GameGlobal.EnterBattleID < 1000 && GameGlobal.EnterBattleID > 0) {
            PVEBattleWinBack();
            PVEAgainBattle();
        }


        if (GameGlobal.EnterBattleID < 20000 && GameGlobal.EnterBattleID > 1000) {
            ConquerBattleLoseBack();
        }

        // The flag is cleared before the jump, so the jump happens once.
        if (GameGlobal.IsGetRoleFromOre)
        {
            GameGlobal.IsGetRoleFromOre = false;
            GameGlobal.GoCardFromMachineBag();
        }
	}

	public void ShowWinUIEffect(int BattleID) 
	{
		StartCoroutine(UpdateWinUI(BattleID));
	}


	public System.Collections.IEnumerator ShowWinStar(int BattleID)
	{
		Win_Star curWinStar = FindObjectOfType<Win_Star>();
		if(curWinStar == null){
			yield break;
		}


        // Counts living characters in the first six attack positions. AttackPosList must have at
        // least six entries, each with a CameraPos component.
        int DeadPlayer = 0;
        for (int i = 0; i < 6; i++)
        {
            GameObject curobj = null;
            curobj = GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj;
            if (curobj == null || curobj.GetComponent<CharacterStatus>().IsDead())
            {
                continue;
            }
			else
			{
                DeadPlayer++;
			}
        }

        int BattlePlayer = GameGlobal.curUictrl.LifePlayerNum;

        // A LifePlayerNum of zero shows no stars.
        if (BattlePlayer == 0)
        {
            yield break;
        }
        // Turns the count into LifePlayerNum minus the living. Example: LifePlayerNum 5 with 4
        // alive gives 1, which lights stars 3 and 4 0.2 s apart; a result of 0 lights all three; 2
        // or more, or a negative result, lights only star 3.
        DeadPlayer = BattlePlayer - DeadPlayer;
		if (DeadPlayer == 0) {
            curWinStar.WinStar_3.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            curWinStar.WinStar_4.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            curWinStar.WinStar_5.SetActive(true);
		}
		else if (DeadPlayer == 1) {
            curWinStar.WinStar_3.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            curWinStar.WinStar_4.SetActive(true);
		}
		else {
            curWinStar.WinStar_3.SetActive(true);
		}

	}

    //开战动画与提示
    public void PlayBeforeBattle(){
        StartCoroutine(WaitBeforeBattle());
    }


    public System.Collections.IEnumerator WaitBeforeBattle()
    {
        // The KaiZhanText label is blanked only if that object exists in the scene.
        if (GameObject.Find("KaiZhanText"))
        {
            GameObject.Find("KaiZhanText").GetComponent<UILabel>().text = string.Empty;
        }
        GameGlobal.IsEntering = false;
        GameObject BattleEffect = GameObject.Find("BattleEffect");
        // Without the effect object the state moves straight to SelectMyCtrl, and the HP bar and
        // team panel changes below are skipped.
        if(BattleEffect == null)
        {
            GameGlobal.SetGameState("SelectMyCtrl");
            yield break;
        }
        SpriteRenderer curSpriteRenderer = BattleEffect.GetComponent<SpriteRenderer>();
        curSpriteRenderer.enabled = true;
        BattleEffect.GetComponent<Animator>().enabled = true;
        // Unity's Play(ulong) overload delays the start by that many samples.
        BattleEffect.GetComponent<AudioSource>().Play(17000);

        // Polls each frame until something else disables the renderer; everything after, including
        // the state change, waits on that.
        while (curSpriteRenderer.enabled)
        {
            yield return null;
        }
        yield return StartCoroutine(WaitPlayOver(0.3f));

        // Every HP bar in the scene switches to its battle layout: HP, MP and extra MP shown, name
        // hidden.
        Hp_barContrl[] curHpBarList = FindObjectsOfType<Hp_barContrl>();
        foreach (Hp_barContrl curHpBar in curHpBarList)
        {
            curHpBar.Command_Hp.SetActive(true);
            curHpBar.Command_Mp.SetActive(true);
            curHpBar.Command_MoreMp.SetActive(true);
            curHpBar.Command_Name.SetActive(false);
            curHpBar.HpBg.SetActive(true);
        }
        // Uses the first UiCtrl found in the scene rather than this instance.
        FindObjectOfType<UiCtrl>().MyTeam.SetActive(false);
        FindObjectOfType<UiCtrl>().OtherTeam.SetActive(false);

        GameGlobal.SetGameState("SelectMyCtrl");


        // IsFirstChangeSpeed is cleared before ChangeBattleSpeed is called.
        GameGlobal.IsFirstChangeSpeed = false;
        GameGlobal.ChangeBattleSpeed();
    }


	/// <summary>
	/// Fixed delay; callers yield on StartCoroutine of it to pause for delayTime seconds.
	/// </summary>
	public System.Collections.IEnumerator WaitPlayOver(float delayTime){
		yield return new WaitForSeconds(delayTime);
	}


	public System.Collections.IEnumerator UpdateWinUI(int BattleID){
        // Timeline: wait 0.2 s, start the reward panel tween, wait 0.7 s, start the stars running
        // in parallel, wait 0.8 s, then reveal the reward items.
        yield return new WaitForSeconds(0.2f);
        GameObject RewardInfo = GameObject.Find("RewardInfo");
        if (RewardInfo == null)
        {
            yield break;
        }
        RewardInfo.GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(0.7f);
        StartCoroutine(ShowWinStar(BattleID));
        yield return new WaitForSeconds(0.8f);

		StartCoroutine(UpdateBattleItem());

	}

    public System.Collections.IEnumerator UpdateBattleItem()
    {
        GameGlobal.CheckTeach(8);
        GameGlobal.CheckTeach(21);
        GameObject OK_Btn = GameObject.Find("OK");
        // With no rewards the OK button is enabled at once; otherwise it is enabled only after
        // every reveal has finished.
        if (GameGlobal.BattleRewardItem.Count == 0)
        {
            if (OK_Btn != null)
            {
                OK_Btn.GetComponent<BoxCollider>().enabled = true;
            }
            yield break;
        }
        // Groups rewards by DefId into counts; for example, DefIds 5, 5, 7 become 5→2 and 7→1.
        Dictionary<int, int> RewardIDToNumDic = new Dictionary<int, int>();
        for (int i = 0; i < GameGlobal.BattleRewardItem.Count; i++)
        {
            int curItemID = GameGlobal.BattleRewardItem[i].DefId;
            if (RewardIDToNumDic.ContainsKey(curItemID))
            {
                RewardIDToNumDic[curItemID]++;
            }
            else
            {
                RewardIDToNumDic.Add(curItemID, 1);
            }
        }



        int RewardIndex = 0;
        foreach (int defid in RewardIDToNumDic.Keys)
        {
            // Slots are looked up by name using a running index.
            GameObject curRewardItem = GameObject.Find("BattleRewardItem_" + RewardIndex);

            if (curRewardItem != null)
            {
                int curItemID = defid;
                if (!Robot.ItemParser.ItemDefInfos.ContainsKey(curItemID))
                {
                    // An unknown item is skipped without advancing RewardIndex, so the next item
                    // reuses that slot; a missing slot object still advances it.
                    continue;
                }
                curRewardItem.GetComponent<ItemInfo>().Num = RewardIDToNumDic[curItemID];
                curRewardItem.GetComponent<ItemInfo>().ItemDefID = curItemID;
                curRewardItem.GetComponent<ItemInfo>().UpdateInfo();
                curRewardItem.GetComponent<TweenScale>().enabled = true;
                yield return new WaitForSeconds(0.2f);
            }
            RewardIndex++;
        }


        // add machine
        if (GameGlobal.AddMachineID != 0)
        {
            // The machine reward goes into the slot after the last item index, and AddMachineID is
            // reset only when it is actually shown.
            GameObject curRewardItem = GameObject.Find("BattleRewardItem_" + RewardIndex);

            if (curRewardItem != null && Robot.MachineParser.MachineDefInfos.ContainsKey(GameGlobal.AddMachineID))
            {
                curRewardItem.GetComponent<ItemInfo>().Num = 1;
                curRewardItem.GetComponent<ItemInfo>().MachineDefID = GameGlobal.AddMachineID;
                curRewardItem.GetComponent<ItemInfo>().UpdateInfo();
                curRewardItem.GetComponent<TweenScale>().enabled = true;
                GameGlobal.AddMachineID = 0;
            }
        }


        if (OK_Btn != null)
        {
            OK_Btn.GetComponent<BoxCollider>().enabled = true;
        }
        // Clearing here keeps the next reward screen from repeating these items.
        GameGlobal.BattleRewardItem.Clear();
    }

    public void UpdateSaoDangReward()
    {
        // Reuses the reward reveal without the panel tween or the stars.
        StartCoroutine(UpdateBattleItem());
    }

    IEnumerator WaitOpenMainRoleLevelUpUI(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        GameGlobal.OpenMainRoleLevelUpUI();
    }

    //打探返回
    void ConquerBattleLoseBack() {
        if (!GameGlobal.FightSceneAgain)
        {
            return;
        }
        // Example: EnterBattleID 1503 gives 15 by integer division, which is compared with
        // GameGlobal.starID.
        if (GameGlobal.EnterBattleID / 100 == GameGlobal.starID)
        {
            GameGlobal.ReturnSecneChange = false;
        }
    }
    //pve打赢返回
    void PVEBattleWinBack() {
        // Below teach ID 200 the return scene change flag is turned off.
        if (Robot.Hero.playerData.NewPlayerTeachID < 200)
        {
            GameGlobal.ReturnSecneChange = false;
            return;
        }

        if (!GameGlobal.ReturnSecneChange || GameGlobal.EnterBattleID == 0) {
            return;
        }
    }

    //pve失败再次挑战
    void PVEAgainBattle() {
        if (!GameGlobal.FightSceneAgain)
        {
            return;
        }
    }


    //匹配结束界面
    public void PVPMatchOK()
    {
        // Sends a ready command with no fields set.
        Robot.PK_BattleReady_CMD curCMD = new Robot.PK_BattleReady_CMD();
        Global.Send(curCMD, true);
    }


    /// <summary>
    /// 返回
    /// </summary>
    public void GameEnd()
    {
        GameGlobal.GameEnd();
    }
}
