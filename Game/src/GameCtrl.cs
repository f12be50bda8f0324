/*
 * Sets up every scene that uses this controller. When the state machine is created, it frees the
 * previous scene's asset bundle and then branches on GameGlobal.EnterBattleType to build the city,
 * cave, guild, login, skill test or one of the battle setups. Battle setups reset the shared
 * GameGlobal battle state and call ResetBattleInfo for cameras, UI and battle states. They then
 * call LoadAllBundleFinish, which places enemies in the RobotPos_6 and higher slots before
 * GameGlobal.LoadPlayerMachine places the player's side. Each placed enemy is also copied into its
 * slot's SkipTestingData, which SkipBattle uses to settle a whole fight in one loop, while Send
 * and RecvFunc exchange JSON packets with the server over HTTP.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Robot;
using Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;
using Ionic.Zip;
using BestHTTP;
using Object = UnityEngine.Object;

/// <summary>
/// Nearly all state lives in static GameGlobal fields, not in this component, so the order of the
/// calls below matters: ResetBattleInfo must run before a battle is loaded, and the enemy loaders
/// must run before LoadPlayerMachine.
/// </summary>
public class GameCtrl : SceneScript
{
    public GameObject MapScene;
    public GameObject WinBGM;
    public GameObject LoseBGM;
    public string StateName = string.Empty;
    public List<GameObject> CameraPosList = new List<GameObject>();

    private GameObject NewPlayerTeach;
    /// <summary>
    /// Static, so it survives scene changes. LoadLevel appends each scene bundle here, and
    /// UnloadLastScene in the next scene frees the oldest entry.
    /// </summary>
    public static List<AssetBundle> DestroyBundleList_LastScene = new List<AssetBundle>();//上一新场景的ab包


    private static Dictionary<string, int> os;

    /// <summary>
    /// Countdown in seconds (2 * 60 = 120) until the next PK_AddVIT_CMD is sent. It only runs while
    /// Hero.playerData.VIT is below 100.
    /// </summary>
    private float AddVIT = 2 * 60;

    /// <summary>
    /// Runs once per scene when the state machine is created. It refreshes loading state, registers
    /// packet handlers if no user is known yet, frees the previous scene bundle and then does the
    /// work for the current EnterBattleType.
    /// </summary>
    public override void OnCreateMachine()
    {
        
        LoadManager.Check(); //联网每次更新
        // A UserID of 0 means no login has set it yet. Packet and receive handlers are therefore
        // registered here, before any packet can arrive.
        if(Global.UserID == 0)
        {
            GlobalFunc.RegPacket();
            Game_RecvState.RegRecvFuncs();
        }
       
        // Must run before the new scene allocates much. It frees the prior scene's bundle only
        // when at least two bundles are held.
        UnloadLastScene();//释放上一场景的内存

        // Clearing this flag lets the next scene change start. It is cleared before the per-type
        // setup, so a scene change begun during that setup is not blocked.
        GameGlobal.IsChangingScene = false; //场景已加载，可以进行下一场景的加载操作
        switch(GameGlobal.EnterBattleType)
        {
            case GameGlobal.BattleType.Cave:
                    GameObject uiOre = GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "UI_Ore", typeof(GameObject))) as GameObject;
                    uiOre.name = "UI_Ore";
                    OtherOpen();
                break;
            case GameGlobal.BattleType.Guild:
                    Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "UI_Guild", typeof(GameObject)));
                    // Battle IDs of 103000 and up open the guild instance panel directly.
                    // EnterBattleID is then zeroed so the panel is not opened again when the guild
                    // scene is next entered.
                    if(GameGlobal.EnterBattleID >= 103000)
                    {
                        GameObject uiGuild = Helper.FindChild(GameObject.Find("UI_Anchor_Center"), "UI_Guild");
                        uiGuild.GetComponent<UI_Guild>().OpenGuildFB();
                        GameGlobal.EnterBattleID = 0;
                    }
                    OtherOpen();
                break;
            case GameGlobal.BattleType.City:
                    DoThingsBeforeCity();
                    Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "UI_City", typeof(GameObject)));
                    DoRoomCityThings();
                    OtherOpen();
                break;
            // Skill testing only registers the battle states and collects the slot objects. It
            // does not call ResetBattleInfo, so cameras, UI_Battle and the enemy list are left as
            // the scene has them.
            case GameGlobal.BattleType.TestSkill:
                     SetupState();
                     for (int i = 0; i < 12; i++)
                     {
                         GameObject onePos = GameObject.Find("RobotPos_" + i);
                         if (onePos == null)
                         {
                             continue;
                         }
                         GameGlobal.AttackPosList.Add(onePos);
                     }
                break;
            // In exhibition mode, time runs at normal speed and a login is sent at once, using the
            // username saved in PlayerPrefs by SetUserID.
            case GameGlobal.BattleType.Login:                                       
                     Screen.sleepTimeout = SleepTimeout.NeverSleep;
                    if (GameGlobal.IsExhibition)
                    {
                        Time.timeScale = 1;
                        Global.Send(new PK_Login_SYN() { username = PlayerPrefs.GetString("username") }, true);
                    }
                break;
            // Each battle branch first clears the per-battle flags and counters in GameGlobal,
            // since those are static and would otherwise carry over from the last fight. The
            // branch then rebuilds the battle UI and loads the enemies.
            case GameGlobal.BattleType.PVE:
                     GameGlobal.IsSkipBattleEnd = false;
                     GameGlobal.BattleRound = 0;
                     GameGlobal.IsSkipBattle = false;
                     GameGlobal.IsLose= false;
                     GameGlobal.IsWin = false;
                     GameGlobal.IsUseMagicSkill = false;
                     GameGlobal.IsGoTestingBattle = false;
                     GameGlobal.SkipRound = 0;
                     GameGlobal.SkipBattleId = GlobalDefine.BattleTestingBeginID;
                     GameGlobal.AllMachineList.Clear();
                     GameGlobal.AllMachineListTest.Clear();
                     ResetBattleInfo();
                     // Exhibition battles play without player input, so the start text and the
                     // speed button are hidden. UiCtrl only exists after ResetBattleInfo has
                     // created UI_Battle.
                     if (GameGlobal.IsExhibition)
                     {
                         Object.FindObjectOfType<UiCtrl>().KaiZhanText.SetActive(false);
                         Object.FindObjectOfType<UiCtrl>().ChangeSpeedBtn.SetActive(false);
                    }
                     LoadAllBundleFinish("Battle");
                     Object.FindObjectOfType<UiCtrl>().MagicUI.SetActive(false);
                break;
            case GameGlobal.BattleType.Snatch:
                     GameGlobal.IsSkipBattleEnd = false;
                     GameGlobal.IsLose= false;
                     GameGlobal.IsWin = false;
                     GameGlobal.BattleRound = 0;
                     GameGlobal.IsSkipBattle = false;
                     GameGlobal.IsSnatchCard = false;
                     GameGlobal.IsUseMagicSkill = false;
                     GameGlobal.IsGoTestingBattle = false;
                     GameGlobal.SkipRound = 0;
                     GameGlobal.SkipBattleId = GlobalDefine.BattleTestingBeginID;
                     GameGlobal.AllMachineList.Clear();
                     GameGlobal.AllMachineListTest.Clear();
                     ResetBattleInfo();
                     LoadAllBundleFinish("Snatch");
                     Object.FindObjectOfType<UiCtrl>().MagicUI.SetActive(false);
                break;
            // A testing run also clears the random monster history that SkipBattle appends to, and
            // sets the index to -1 so that no entry is selected.
            case GameGlobal.BattleType.Testing:
                     GameGlobal.IsSkipBattleEnd = false;
                     GameGlobal.BattleRound = 0;
                     GameGlobal.IsSkipBattle = false;
                     GameGlobal.IsUseMagicSkill = false;
                     GameGlobal.IsLose = false;
                     GameGlobal.IsWin = false;
                     GameGlobal.TestRandomMonsterIndex = -1;
                     GameGlobal.TestRandomMonsterList.Clear();
                     GameGlobal.IsGoTestingBattle = true;
                     GameGlobal.SkipRound = 0;
                    // TestingType 1 starts the skip counter at BattleTestingBeginID. Any other
                    // type starts it at 101000, and SkipBattle checks type 2 against an upper
                    // bound of 101029.
                    if (GameGlobal.TestingType == 1)
                    {
                        GameGlobal.SkipBattleId = GlobalDefine.BattleTestingBeginID;
                    }
                    else
                    {
                        GameGlobal.SkipBattleId = 101000;
                    }
                     GameGlobal.AllMachineList.Clear();
                     GameGlobal.AllMachineListTest.Clear();
                     // From here on, the rest of the battle code, including the camera choice in
                     // ResetBattleInfo, sees PVE. IsGoTestingBattle, set above, is what marks the
                     // run as testing.
                     GameGlobal.EnterBattleType = GameGlobal.BattleType.PVE;
                     ResetBattleInfo();
                     // The round label is written as the wave text followed by the round text,
                     // with 30 as the round limit. This matches the BattleRound and SkipRound
                     // limit of 30 in SkipBattle.
                     GameObject RoundCountObj = Object.FindObjectOfType<UiCtrl>().RoundCount;
                     RoundCountObj.SetActive(true);
                    if(RoundCountObj != null)
                    {
                        RoundCountObj.GetComponent<UILabel>().text = "波数:0";
                        RoundCountObj.GetComponent<UILabel>().text += "回合:0/30";
                     }
                     // The label is shown while the testing monsters load and hidden again right
                     // after.
                     LoadAllBundleFinish("Testing");
                     RoundCountObj.SetActive(false);
	                 Object.FindObjectOfType<UiCtrl>().MagicUI.SetActive(false);
        		break;
            // An offline PVP fight loads another player's team when IsVsOtherPlayer is set, and
            // otherwise loads the monster list of EnterBattleID.
            case GameGlobal.BattleType.PVP_UnLine:
                     GameGlobal.IsSkipBattleEnd = false;
                     GameGlobal.BattleRound = 0;
                     GameGlobal.IsLose= false;
                     GameGlobal.IsWin = false;
                     GameGlobal.IsSkipBattle = false;
                     GameGlobal.IsGoTestingBattle = false;
                     GameGlobal.IsUseMagicSkill = false;
                     GameGlobal.SkipRound = 0;
                     GameGlobal.SkipBattleId = GlobalDefine.BattleTestingBeginID;
                     GameGlobal.AllMachineList.Clear();
                     GameGlobal.AllMachineListTest.Clear();
                     ResetBattleInfo();
                    // LoadAllBundleFinish maps "UnLinePVP" to LoadOtherPlayer and "Battle" to
                    // LoadMonster.
                    if(GameGlobal.IsVsOtherPlayer)
                    {
                      LoadAllBundleFinish("UnLinePVP");
                    }
                    else
                    {
                      LoadAllBundleFinish("Battle");
                    }

                     Object.FindObjectOfType<UiCtrl>().MagicUI.SetActive(false);
                break;
        }
    }

    // when open MainCity do something
    private void DoThingsBeforeCity()
    {				
    }
    
    // 检查新手引导
    private void CheckTeachAll()
    {
		// Checks each guide by ID in this order. The unconditional ones come first, followed by
		// guides tied to a cleared battle or to a level band.
		GameGlobal.CheckTeach(1);//视角引导
		GameGlobal.CheckTeach(10);//上阵引导
		GameGlobal.CheckTeach(17);//技能引导
        GameGlobal.CheckTeach(22);//三级引导
        GameGlobal.CheckTeach(28);//商店引导
        GameGlobal.CheckTeach(37);//背包引导
        GameGlobal.CheckTeach(41);//进阶引导
		GameGlobal.CheckTeach(42);//培养引导
		GameGlobal.CheckTeach(300);//奖励提示
		// Guide 43 is checked only once battle 151 is in the player's battle list.
		if(Hero.playerData.battleData.BattleList.ContainsKey(151))
		{
			GameGlobal.CheckTeach(43);//副本入口引导
		}       
		// The level bands are half-open and do not overlap. For example, level 9 matches only the
		// 8 to 9 band and checks guide 47, while level 10 moves on to guide 50.
		if(Hero.playerData.GetPlayerMachineData().Level >=5 && Hero.playerData.GetPlayerMachineData().Level <8)
		{
			GameGlobal.CheckTeach(32);//科技引导
		}         
		if(Hero.playerData.GetPlayerMachineData().Level >=8 && Hero.playerData.GetPlayerMachineData().Level <10)
		{
			GameGlobal.CheckTeach(47);//组合引导
		}    		
		if(Hero.playerData.GetPlayerMachineData().Level >=10 && Hero.playerData.GetPlayerMachineData().Level <13)
		{
			GameGlobal.CheckTeach(50);//商店打开引导
		}         
		if(Hero.playerData.GetPlayerMachineData().Level >=13 && Hero.playerData.GetPlayerMachineData().Level <15)
		{
			GameGlobal.CheckTeach(53);//删除邮件引导
		}    		      
		// From level 15 on, guides are tied to exact levels. A player at level 17 or 19 therefore
		// gets none of the level guides.
		if(Hero.playerData.GetPlayerMachineData().Level == 15)
		{
			GameGlobal.CheckTeach(57);//县城引导
		}     		      
		if(Hero.playerData.GetPlayerMachineData().Level == 16)
		{
			GameGlobal.CheckTeach(59);//商店折扣引导
		}    
		if(Hero.playerData.GetPlayerMachineData().Level == 18)
		{
			GameGlobal.CheckTeach(60);//背包整理引导
		}        
		if(Hero.playerData.GetPlayerMachineData().Level == 20)
		{
			GameGlobal.CheckTeach(62);//大州引导
		}     		       
		if(Hero.playerData.GetPlayerMachineData().Level == 22) 
		{
			GameGlobal.CheckTeach(65);//竞技场引导
		}        
		if(Hero.playerData.GetPlayerMachineData().Level == 25)
		{
			GameGlobal.CheckTeach(67);//精英副本引导
		}    		      
		if(Hero.playerData.GetPlayerMachineData().Level == 28)
		{
			GameGlobal.CheckTeach(69);//工会引导
		}    		      
		if(Hero.playerData.GetPlayerMachineData().Level == 30)
		{
			GameGlobal.CheckTeach(72);//大州商店引导
		}
    }


    /// <summary>
    /// Rebuilds the main city state on every city entry, then reopens the panel that matches the
    /// flags or the EnterBattleID the player came back from. Guide checks run last.
    /// </summary>
    private void DoRoomCityThings()
    {
        Time.timeScale = 1;
        GameGlobal.UI_PlayerMoney = GameObject.Find("UI_PlayerMoney");

        GameGlobal.BagItems.Clear();
        GameGlobal.ShopID = 6;
        GameGlobal.curItemType = ItemType.Tab_Machine;
        GameGlobal.IsSnatchCard = false;

        GameGlobal.MyFriendType = FriendType.Friend_Type_LIST;
        GameGlobal.JumpCommand = false;
        GameGlobal.DifficultyLevelSlotList.Clear();

        Object.FindObjectOfType<UI_MainCity>().OnEnable();

        // The BGM object may not exist, so a missing one is skipped. When present, it plays or
        // pauses to follow the music setting.
        GameObject BGMObj = GameObject.Find("BGM");
        if (BGMObj != null)
        {
            if (GameGlobal.IsMusicBg)
            {
                BGMObj.GetComponent<AudioSource>().Play();
            }
            else
            {
                BGMObj.GetComponent<AudioSource>().Pause();
            }
        }

        GameGlobal.UpdateSignBeginIndex();

        // Returning from the ore scene only clears the flag. The early return also skips the
        // first-entry level record and the guide checks below.
        if (GameGlobal.IsInOreScene)
        {
            GameGlobal.IsInOreScene = false;
            return;
        }
        else if(GameGlobal.IsBattleFailGoto || GameGlobal.IsFromSnatchToOtherUI)
        {
            // After a lost battle or leaving a snatch, a click on Team is simulated to reopen that
            // panel. If Team is not found, the flags stay set and are retried on the next city
            // entry.
            GameObject Team = GameObject.Find("Team");
            if (Team == null)
            {
                return;
            }

            Team.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

            GameGlobal.IsBattleFailGoto = false;
            GameGlobal.IsFromSnatchToOtherUI = false;
            return;
        }
        else if (GameGlobal.EnterBattleID > 0 && GameGlobal.EnterBattleID <= 10)
        {
            if (!GameGlobal.IsInOreScene)
            {
                // Battle IDs 1 to 10 come from the offline PVP panel, so the city is hidden and
                // that panel is reopened.
                GameGlobal.UI_MainCity.SetActive(false);
                if (GameGlobal.CityObj != null)
                {
                    GameGlobal.CityObj.SetActive(false);
                }

                GameGlobal.OpenInterface("UI_PvpUnline", false);
            }            
        }
        else if(GameGlobal.EnterBattleID >=50 && GameGlobal.EnterBattleID<60)     // 合成系统
        {
            // Battle IDs 50 to 59 return to the compose panel, which is then told to show its
            // list.
            GameGlobal.UI_MainCity.SetActive(false);
            if (GameGlobal.CityObj != null)
            {
                GameGlobal.CityObj.SetActive(false);
            }
            GameGlobal.OpenInterface("UI_Compose", false);

            Object.FindObjectOfType<UI_Compose>().OpenComposeList();

        }

        // main level
        else if ((GameGlobal.EnterBattleID > 100 ) && (GameGlobal.EnterBattleID < GlobalDefine.BattleTestingBeginID ) )
        {
            // For story battles, NextBattleID is divided down to a number that is compared with
            // starID.
            GameGlobal.UI_MainCity.SetActive(false);
            if (GameGlobal.CityObj != null)
            {
                GameGlobal.CityObj.SetActive(false);
            }

            BattleDef CurBattleDef = BattleParser.BattleDefInfos[GameGlobal.EnterBattleID];

            int NextID = 0;
            // IDs above 6000 are divided by 1000, and smaller ones by 100. For example, 6102 gives
            // 6 and 162 gives 1.
            if(CurBattleDef.NextBattleID > 6000) //修复Id为死城02星为162后，会去看死城03星
            {
                NextID = CurBattleDef.NextBattleID / 1000;
            }
            else  
                NextID = CurBattleDef.NextBattleID / 100;
            // If starID is 1, a next ID of 162 gives 1, which is not greater than 1, so the map
            // for the same value is opened too (UI_LevelMap_1). A first clear whose next ID gives
            // 2 opens only UI_StarLevel.
            if (NextID > GameGlobal.starID && GameGlobal.IsFirstPast)
            {
                GameGlobal.OpenInterface("UI_StarLevel", false);
            }
            else
            {
                GameGlobal.OpenInterface("UI_StarLevel", false);
                GameGlobal.OpenInterface("UI_LevelMap_" + GameGlobal.starID, false);
            }
        }
        // test level
        else if ((GameGlobal.EnterBattleID >= GlobalDefine.BattleTestingBeginID) && (GameGlobal.EnterBattleID < 103000))
        {
            // Testing battle IDs range from BattleTestingBeginID up to but excluding 103000. The
            // detail view is shown instead of the selection view.
            GameGlobal.UI_MainCity.SetActive(false);
            if (GameGlobal.CityObj != null)
            {
                GameGlobal.CityObj.SetActive(false);
            }
            GameGlobal.OpenInterface("UI_BattleTesting", false);
            Object.FindObjectOfType<UI_BattleTesting>().Select.SetActive(false);
            Object.FindObjectOfType<UI_BattleTesting>().Detail.SetActive(true);
            //最高波数
            GameObject bText = GameObject.Find("MaxBoShuTxt");
            // If the best-wave label is missing, the method returns here, which also skips guide
            // 132 and the guide checks at the end.
            if (bText == null)
            {
                return;
            }
            bText.GetComponent<UILabel>().text = "今日最高波数:" + Hero.playerData.battleData.BattleTestingNum;
            GameGlobal.CheckTeach(132);
        }




        // Without player machine data there is no level, so the first-entry record and all
        // level-based guides are skipped.
        MachineData md = Hero.playerData.GetPlayerMachineData();
        if (md == null)
        {
            return;
        }


        // Only the first city entry in a session records the starting level. isFirstEnterGame is
        // then set to true so later entries keep that value.
        if (!GameGlobal.isFirstEnterGame)
        {
            GameGlobal.isFirstEnterGame = true;
            GameGlobal.StartLevelValue = md.Level;
        }


        // A NewPlayerTeachID of 200 skips all guide checks. Any other value runs the full list.
        if (Hero.playerData.NewPlayerTeachID != 200)
        {// 大于200已经完全教学
            CheckTeachAll();
        }
    }
    /// <summary>
    /// Runs every frame. It calls the base update, then drives the VIT request timer, the shared
    /// currTime countdown and the quit key handling.
    /// </summary>
    public virtual void Update()
    {
        base.Update();
        // The timer only advances while VIT is below 100. At 100 or more, AddVIT keeps its last
        // value until VIT drops again.
        if (Hero.playerData.VIT<100)
        {
            AddVIT -= Time.deltaTime;
            // After 120 seconds of frames, one PK_AddVIT_CMD is sent and the timer goes back to
            // 120. A long frame that overshoots zero still sends only one request.
            if(AddVIT <= 0)
            {
                PK_AddVIT_CMD data = new PK_AddVIT_CMD();
                Global.Send(data, true);
                AddVIT = 2 * 60;
            }
            // The remaining time is published for UI. While AllRoleMessage exists, the city's role
            // info is refreshed every frame so the countdown stays current.
            GameGlobal.AddVITLeftTime = AddVIT;
            GameObject Anchor = GameObject.Find("AllRoleMessage");
            if(Anchor != null)
            {
               if( GameObject.FindObjectOfType<UI_MainCity>())
               {
                  GameObject.FindObjectOfType<UI_MainCity>().LookRoleInfo();
               }
            }
        }
        // currTime counts down only while positive. It can end slightly below zero by the last
        // frame's deltaTime.
        if (GameGlobal.currTime > 0)
        {
            GameGlobal.currTime -= Time.deltaTime;
        }
        // Escape, or the Home key, raises QuitTime. The first press only shows the confirm dialog.
        // Once QuitTime is above 1, a press calls Application.Quit.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            GameGlobal.QuitTime++;
            if (GameGlobal.QuitTime > 1)
            {
                Application.Quit();
            }
            GameGlobal.UpdateQuitConfirm("确认退出游戏？", UI_Confirm.GameQuit);
        }
    }

    /// <summary>
    /// Registers every battle state on the inherited state machine and pushes GamePause as the
    /// starting state. A battle's states are therefore in place before anything can change state.
    /// </summary>
    void SetupState()
    {
        machine.RegistSatate(new GamePause());
        machine.RegistSatate(new AttackTargetBefore());
        machine.RegistSatate(new DefMode());
        machine.RegistSatate(new SelectMyCtrl());
        machine.RegistSatate(new SelectMyCtrlReady());
        machine.RegistSatate(new AttackCD());
        machine.RegistSatate(new WaitMyAttack());
        machine.RegistSatate(new SelectAttackTarget());
        machine.RegistSatate(new JumpToTargetPos());
        machine.RegistSatate(new TurnNextPlayer());
        machine.RegistSatate(new FanJiState());
        machine.RegistSatate(new BackOriginalPos());
        machine.RegistSatate(new UseSkillState());
        machine.RegistSatate(new UseMagicSkill());
        machine.RegistSatate(new UseMagicSkillTime());
        machine.RegistSatate(new WaitGameBeforeEffect());
        machine.RegistSatate(new GameEnd());
        // The state is pushed by name. The string must match a state registered above.
        machine.Push("GamePause");
    }

    /// <summary>
    /// Prepares a fresh battle. It clears magic lists, picks the active camera, collects the slot
    /// objects, creates UI_Battle, sets up the state machine and empties the slots of earlier
    /// robots.
    /// </summary>
    public void ResetBattleInfo()
    {
        GameGlobal.MagicDict.Clear();
        GameGlobal.MagicIndexList.Clear();
        GameGlobal.MagicCDList.Clear();

        // In normal battles, the camera is chosen by the battle definition's CameraIndex. PVP,
        // snatch, testing and exhibition then override this with camera 0.
        int AllCount = CameraPosList.Count;
        if (!GameGlobal.IsExhibition && !GameGlobal.IsInOreScene)
        {
            // If EnterBattleID has no definition, the method returns here, before UI_Battle is
            // created, SetupState runs or the slots are cleared.
            if (!BattleParser.BattleDefInfos.ContainsKey(GameGlobal.EnterBattleID))
            {
                return;
            }
            BattleDef nowDef = BattleParser.BattleDefInfos[GameGlobal.EnterBattleID];
            //---------juqing镜头-------
            for (int i = 0; i < AllCount; i++) // 通过战斗ID 去判断播放哪一个摄影机
            {
                // Only the camera whose index equals CameraIndex stays active. For example,
                // CameraIndex 2 with four entries leaves index 2 on and indexes 0, 1 and 3 off. An
                // index outside the list turns all of them off.
                int CameraIndex = nowDef.CameraIndex;
                if (i == CameraIndex)
                {
                    CameraPosList[i].SetActive(true);
                }
                else
                {
                    CameraPosList[i].SetActive(false);
                }
            }
        }
        //---------PVP镜头-------
        if (GameGlobal.EnterBattleType == GameGlobal.BattleType.PVP_Ore ||  GameGlobal.EnterBattleType == GameGlobal.BattleType.PVP_UnLine || 
             GameGlobal.EnterBattleType == GameGlobal.BattleType.Snatch || GameGlobal.EnterBattleType == GameGlobal.BattleType.Testing || GameGlobal.IsExhibition)
        {
            // This runs after the story camera choice, so for these types camera 0 wins even when
            // the definition named another one.
            for (int i = 0; i < AllCount; i++) // 通过战斗ID 去判断播放哪一个摄影机
            {           
                if (i == 0)
                {
                    CameraPosList[i].SetActive(true);
                }
                else
                {
                    CameraPosList[i].SetActive(false);
                }
            }
        }

        // The speed and slot lists are rebuilt from scratch for each battle. The loaders below
        // append to them without checking for old entries.
        GameGlobal.EnemySpeedList.Clear();
        GameGlobal.PlayerSpeedList.Clear();
         GameGlobal.AttackPosList.Clear();
         // Slots RobotPos_0 to RobotPos_11 are collected in index order. Missing ones are skipped,
         // so list positions follow the found slots, not the slot numbers.
         for (int i = 0; i < 12; i++)
         {
             GameObject onePos = GameObject.Find("RobotPos_" + i);
             if (onePos == null)
             {
                 continue;
             }
             GameGlobal.AttackPosList.Add(onePos);
         }
         // The Instantiate result is renamed to drop the "(Clone)" suffix, so that later lookups
         // by the name UI_Battle find it.
         GameObject instance = GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "UI_Battle", typeof(GameObject))) as GameObject;
         instance.name = "UI_Battle";
         GameGlobal.curUictrl=Object.FindObjectOfType<UiCtrl>();
         GameGlobal.curUictrl.HpBarList.Clear();
         GameGlobal.IsPlayerAI = true;
         GameGlobal.JumpCommand = false;

         // 为状态机添加 技能状态
         SetupState();

         // The death count and the target and order lists are reset after the states are
         // registered. The 3D camera root is handed to the UI only if it exists.
         GameGlobal.DeadMonsterCount = 0;
         GameGlobal.ManyAttackList.Clear();
         GameGlobal.CalcSpeedList.Clear();
         GameObject Camera_T = GameObject.Find("CameraRoot");
         if (Camera_T != null)
         {
             GameGlobal.curUictrl.Camera_3D = Camera_T;
         }

         //pve 每次清除机器人
         for (int i = 0; i < 12; i++)
         {
             // Robots left under a slot from the previous battle are destroyed, so the loaders
             // start with empty slots.
             GameObject RemoveBing = GameObject.Find("RobotPos_" + i);
             if (RemoveBing == null)
             {
                 continue;
             }
             Helper.DestroyChildren(RemoveBing);
         }
         // OtherOpen hides loading only for non-battle types, so for battle types this call only
         // handles the server list UI.
         OtherOpen();	
    }

    //跳过战斗
    public void SkipBattle()
    {
        // Settles the remaining fight in one loop, using the SkipTestingData on each slot instead
        // of animated turns. Each pass checks the end conditions, then the current attacker uses a
        // skill and the next attacker is found.
        if (GameGlobal.AttackObj == null)
        {
            return;
        }
        // On the first call, the attacker is the slot above AttackObj. A non-AI attacker gets 25
        // extra Mp before the loop, and a target is picked for it.
        if (GameGlobal.Attack_S == null)
        {
           GameGlobal.Attack_S = GameGlobal.AttackObj.transform.parent.gameObject;
           // The 25 Mp bonus only applies when Attack_S was null on entry. Later calls, with an
           // attacker already set, do not add it again.
           if (!GameGlobal.Attack_S.GetComponent<CameraPos>().IsAI)
           {
               GameGlobal.Attack_S.GetComponent<SkipTestingData>().Mp += 25;
           }
           
           GameGlobal.Target_S = GameGlobal.FindTargetObjTest(GameGlobal.Attack_S);
        }
       UiCtrl Ctrl = Object.FindObjectOfType<UiCtrl>();
        // The loop has no exit condition of its own. Every exit is a return below, reached through
        // win, loss, round limit or a missing definition.
        while (true)
        {
            // When every target is dead, a normal battle ends as a win. A testing battle instead
            // moves to the next SkipBattleId and adds a new wave.
            if (GameGlobal.IsTargetAllDeadTest())      // 如果对方全死了
            {
                //测试副本
                if(!GameGlobal.IsGoTestingBattle)
                {
                    // The win is recorded even when UiCtrl is missing. The wrap-up that restores
                    // the camera animator, music and HP bars only runs while SkipBtn is hidden.
                    GameGlobal.IsSkipBattleEnd = true;                       
                    GameGlobal.IsWin = true;
                    if (Ctrl != null)
                    {
                        GameObject Btn = Ctrl.SkipBtn;
                        // Inside the ore scene, the camera path is ended instead of enabling the
                        // CameraPos animator. Both paths then add the team attributes.
                        if (!Btn.activeSelf)
                       {
                        if (!GameGlobal.IsInOreScene)
                        {
                           GameObject.Find("CameraPos").GetComponent<Animator>().enabled = true;
                           GameGlobal.LoadingHide();
                           GameGlobal.ClearMemory();
                           GameObject BgMusic = GameObject.Find("BGM");
                           AudioSource Aus = BgMusic != null ? BgMusic.GetComponent<AudioSource>() : null;
                           if (Aus != null) //当原来为静态的启动游戏的时候BGM为空
                           {
                               Aus.enabled = GameGlobal.IsMusicBg;
                           }
                           
                           Hp_barContrl[] hpContorls = GameObject.FindObjectsOfType<Hp_barContrl>();
                           foreach (Hp_barContrl one in hpContorls)
                           {
                               one.Command_Hp.SetActive(false);
                               one.Command_Mp.SetActive(false);
                               one.Command_MoreMp.SetActive(false);
                               one.HpBg.SetActive(false);
                           }
                        }
                        else
                        {
							GameObject.FindObjectOfType<CameraEvent>().CameraPathEnd();
                        }
                           GameGlobal.AddTeamAttribute();
                       }
                    }
                    return;
                }

                // 自动打boss
                GameGlobal.SkipBattleId++;
                // For TestingType 2, passing 101029 runs the same wrap-up as a win. The loop then
                // continues to the definition lookup, which returns when the new ID has no entry.
                if (GameGlobal.TestingType == 2 && GameGlobal.SkipBattleId>101029)
                {
                    GameObject.Find("CameraPos").GetComponent<Animator>().enabled = true;
                    GameGlobal.LoadingHide();
                    GameGlobal.ClearMemory();
                    GameObject BgMusic = GameObject.Find("BGM");
                    AudioSource Aus = BgMusic != null ? BgMusic.GetComponent<AudioSource>() : null;
                    if(Aus != null) //当原来为静态的启动游戏的时候BGM为空
                    {
                        Aus.enabled = GameGlobal.IsMusicBg;
                    }
                   
                    Hp_barContrl[] hpContorls = GameObject.FindObjectsOfType<Hp_barContrl>();
                    foreach (Hp_barContrl one in hpContorls)
                    {
                        one.Command_Hp.SetActive(false);
                        one.Command_Mp.SetActive(false);
                        one.Command_MoreMp.SetActive(false);
                        one.HpBg.SetActive(false);
                    }
                    GameGlobal.AddTeamAttribute();
                }                  

                // A missing battle definition, an empty first monster or an unknown first monster
                // ends the skip without a win or a loss.
                if (!BattleParser.BattleDefInfos.ContainsKey(GameGlobal.SkipBattleId))
                {
                    return;
                }
                BattleDef battleDef = BattleParser.BattleDefInfos[GameGlobal.SkipBattleId];
                BattleMonster[] battleMonsterList = battleDef.BattleMonsterList;

                // Only the first BattleMonster entry is checked. Its MachineDef is passed to
                // SetRelifeMonster, together with the random count list.
                if (battleMonsterList[0].MonsterID == 0)
                {
                    return;
                }

                if (!MachineParser.MachineDefInfos.ContainsKey(battleMonsterList[0].MonsterID))
                {
                    return;
                }

                MachineDef md = MachineParser.MachineDefInfos[battleMonsterList[0].MonsterID];
                // Each random count list is also appended to TestRandomMonsterList, so the waves
                // spawned during a skip are kept in order.
                List<int> randMonsterNum = GameGlobal.GetRandomRelifeMonsterNum();
                GameGlobal.TestRandomMonsterList.Add(randMonsterNum);

                GameGlobal.SetRelifeMonster(randMonsterNum, battleMonsterList, md, GameGlobal.Attack_S);
            }

            // If some other path has already decided the battle, the skip stops without running
            // the wrap-up again.
            if (GameGlobal.IsLose || GameGlobal.IsWin)
            {
                return;
            }

            // A loss is declared when the player side is all dead or BattleRound reaches 30. In
            // exhibition mode the wrap-up is skipped, so the exhibition flow keeps control.
            if (GameGlobal.IsPlayerAllDeadTest() ||  GameGlobal.BattleRound >= 30)
            {
                GameGlobal.IsSkipBattleEnd = true;
                GameGlobal.IsLose = true;
                if (Ctrl != null)
                {
                    GameObject Btn = Ctrl.SkipBtn;
                    if (!Btn.activeSelf && !GameGlobal.IsExhibition)
                    {
                        if (!GameGlobal.IsInOreScene)
                        {
                            GameObject.Find("CameraPos").GetComponent<Animator>().enabled = true;
                            GameGlobal.LoadingHide();
                            GameGlobal.ClearMemory();

                            GameObject BgMusic = GameObject.Find("BGM");
                            AudioSource Aus = BgMusic != null ? BgMusic.GetComponent<AudioSource>() : null;
                            if(Aus != null)//当原来为静态的启动游戏的时候BGM为空
                            {
                                Aus.enabled = GameGlobal.IsMusicBg;
                            }
                           
                            Hp_barContrl[] hpContorls = GameObject.FindObjectsOfType<Hp_barContrl>();
                            foreach (Hp_barContrl one in hpContorls)
                            {
                                one.Command_Hp.SetActive(false);
                                one.Command_Mp.SetActive(false);
                                one.Command_MoreMp.SetActive(false);
                                one.HpBg.SetActive(false);
                            }
                        }
                        else
                        {
							GameObject.FindObjectOfType<CameraEvent>().CameraPathEnd();
                        }
                        GameGlobal.AddTeamAttribute();
                    }
                }
                return;
            }

            // The attacker can become null through the skill and turn calls below. In that case
            // the skip stops, with IsWin and IsLose both unchanged.
            if (GameGlobal.Attack_S == null)
            {
                return;
            }
            if (GameGlobal.Target_S == null)
            {
                GameGlobal.Target_S = GameGlobal.FindTargetObjTest(GameGlobal.Attack_S);
            }
            // A testing run ends after 30 skip rounds without setting IsWin or IsLose. Only
            // IsSkipBattleEnd marks it finished.
            if (GameGlobal.IsGoTestingBattle && GameGlobal.SkipRound >= 30)
            {
                GameGlobal.IsSkipBattleEnd = true;
                if (Ctrl != null)
                {
                    GameObject Btn = Ctrl.SkipBtn;
                    if (!Btn.activeSelf)
                    {
                        if (!GameGlobal.IsInOreScene)
                        {
                            GameObject.Find("CameraPos").GetComponent<Animator>().enabled = true;
                            GameGlobal.LoadingHide();
                            GameGlobal.ClearMemory();

                            GameObject BgMusic = GameObject.Find("BGM");
                            AudioSource Aus = BgMusic != null ? BgMusic.GetComponent<AudioSource>() : null;
                            if (Aus != null) //当原来为静态的启动游戏的时候BGM为空
                            {
                                Aus.enabled = GameGlobal.IsMusicBg;
                            }
                           
                            Hp_barContrl[] hpContorls = GameObject.FindObjectsOfType<Hp_barContrl>();
                            foreach (Hp_barContrl one in hpContorls)
                            {
                                one.Command_Hp.SetActive(false);
                                one.Command_Mp.SetActive(false);
                                one.Command_MoreMp.SetActive(false);
                                one.HpBg.SetActive(false);
                            }
                        }
                        else
                        {
							GameObject.FindObjectOfType<CameraEvent>().CameraPathEnd();
                        }
                        GameGlobal.AddTeamAttribute();
                    }
                }
                return;
            }

            //每轮开始，都要判断下 Buff状态	
            GameGlobal.ResetBuffStateTest(GameGlobal.Attack_S);


            // The attacker's skills come from its machine definition. InitSkillID[0] is the normal
            // skill, and InitSkillID[1] is used once Mp reaches 100.
            int MachineDefID = GameGlobal.Attack_S.GetComponent<SkipTestingData>().curData.MachineDefID;
            if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
            {
                return;
            }
            MachineDef MachineDefData = MachineParser.MachineDefInfos[MachineDefID];
            int NormalSkillID = MachineDefData.InitSkillID[0];
            int mptoSkillID = MachineDefData.InitSkillID[1];


            // An attacker with Mp below 100 uses the normal skill. At 100 or more, a
            // SKILL_CHANGE_STATE buff is removed and the normal skill is used in its place. After
            // the skill, FindNextAttackerInSkip moves the turn on.
            if (GameGlobal.Attack_S.GetComponent<SkipTestingData>().Mp < 100)
            {
                GameGlobal.DoSkillTest(NormalSkillID, GameGlobal.Attack_S, GameGlobal.Target_S);      //使用技能
            }
            else
            {
                if (GameGlobal.IsHaveBuffStateTest(GameGlobal.Attack_S, AbilityState.SKILL_CHANGE_STATE))//如果有闷棍状态
                {
                    SkillAbility OneAbility = GameGlobal.GetAbilityByTypeTest(GameGlobal.Attack_S, AbilityState.SKILL_CHANGE_STATE);

                    GameGlobal.Attack_S.GetComponent<SkipTestingData>().curBuff.Remove(OneAbility);
                    GameGlobal.DoSkillTest(NormalSkillID, GameGlobal.Attack_S, GameGlobal.Target_S);      //使用技能
                }
                else
                {
                    GameGlobal.DoSkillTest(mptoSkillID, GameGlobal.Attack_S, GameGlobal.Target_S);      //使用技能
                }
            }

            //攻击执行完之后  找下一个 该谁攻击
            GameGlobal.FindNextAttackerInSkip(GameGlobal.Attack_S);

        }
    }

    // 加载对手数据
    void LoadOtherPlayer()
    {
        // Loads another player's team from OtherMachineDataList. Entry i goes into slot
        // RobotPos_(6 + OtherMachinePosList[i]), and the HUD, HP bar and SkipTestingData are all
        // set from the same MachineData.
        GameGlobal.FightOver = false;
        //GameGlobal.OtherMachineDataList为机器数据列表
        List<MachineData>  MachineDataList = GameGlobal.OtherMachineDataList;
        //对方编队 坐标List
        for (int i = 0; i < MachineDataList.Count; i++)
        {
            // Entries with a zero or unknown MachineDefID are skipped. Because i still advances,
            // the indexes stay aligned with OtherMachinePosList.
            if (MachineDataList[i].MachineDefID == 0)
            {
                continue;
            }

            if (!MachineParser.MachineDefInfos.ContainsKey(MachineDataList[i].MachineDefID))
            {
                continue;
            }

            MachineDef md = MachineParser.MachineDefInfos[MachineDataList[i].MachineDefID];
            GameObject oGJigu = null;
            // The model comes from "<persistentDataPath>/<PrefabName>.assetbundle". Unload(false)
            // frees the bundle but keeps the instantiated model.
            string filename = Application.persistentDataPath + "/" + md.PrefabName + ".assetbundle";
            AssetBundle assetbundle = AssetBundle.CreateFromFile(filename);
            oGJigu = (GameObject)GameObject.Instantiate(assetbundle.mainAsset);
            assetbundle.Unload(false);

            //排序列表
            CalcSpeed oneCalc = new CalcSpeed();
            // RobotIndex stores the list index, not the slot number. The speed list here takes the
            // machine's own GetSpeed value rather than the definition's Speed.
            oneCalc.RobotSpeed = md.Speed;
            oneCalc.RobotIndex = i;
            oneCalc.MachienID = MachineDataList[i].MachineDefID;
            //GameGlobal.EnemySpeedList 角色速度列表
            GameGlobal.EnemySpeedList.Add(MachineDataList[i].GetSpeed());
            //CalcSpeedList为排序列表
            GameGlobal.CalcSpeedList.Add(oneCalc);

            //赋值
            oGJigu.GetComponent<CharacterStatus>().MachineData = MachineDataList[i];//对方机器人数据
            // _id is overwritten with the definition ID after the data is assigned. EquipAllItem
            // runs before InitHUD below.
            oGJigu.GetComponent<CharacterStatus>().MachineData._id = MachineDataList[i].MachineDefID;
            oGJigu.GetComponent<CharacterStatus>().MachineIndex = i;
            oGJigu.GetComponent<CharacterStatus>().EquipAllItem();
            oGJigu.GetComponent<CharacterStatus>().RoundEnd = false;
            //亲密度技能
            oGJigu.GetComponent<CharacterStatus>().TalentSkillList = GameGlobal.AddTalentValue(MachineDataList[i]);

            GameObject RoleS = GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "RoleShadow", typeof(GameObject))) as GameObject;
            Helper.Bind(oGJigu.transform, RoleS, false);
            //GameGlobal.OtherMachinePosList为机器在编队中的位置
            int Pos = GameGlobal.OtherMachinePosList[i];

            // For example, a position value of 2 places the robot in RobotPos_8. The slot's
            // CameraPos.MyObj is pointed at it so slot-based code can reach the model.
            GameObject oPosZ = GameObject.Find("RobotPos_" + (6 + Pos));
           
            Helper.Bind(oPosZ.transform, oGJigu, false);
            oGJigu.name = "Robot_Guai";
            oPosZ.GetComponent<CameraPos>().MyObj = oGJigu;

            oGJigu.GetComponent<CharacterStatus>().InitHUD();
            GameGlobal.SetMachineHpAndDHp(oGJigu);
            int Hp = oGJigu.GetComponent<CharacterStatus>().HP;//对方机器人Hp值
            // An HP bar is created for each robot, but it is only parented and listed under
            // UI_Root when that object exists.
            GameObject go = GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "HpBar", typeof(GameObject))) as GameObject;//Hp UI
            GameObject UI_Root = GameObject.Find("UI_Root");
            if (UI_Root != null)
            {
                Helper.Bind(UI_Root.transform, go, false);
                go.GetComponent<Hp_barContrl>().curMachine = oGJigu;
                GameGlobal.curUictrl.HpBarList.Add(go);
            }
            // Both the visible robot and its slot data start the battle with 50 Mp.
            oGJigu.GetComponent<CharacterStatus>().MP = 50;//对方机器人Mp值
            


            // The slot's SkipTestingData is given the same data, HP and talents, so SkipBattle can
            // settle this fight without the models.
            MachineData md2 = MachineDataList[i];//对方机器人数据
            oPosZ.GetComponent<SkipTestingData>().curData = md2;
            oPosZ.GetComponent<SkipTestingData>().RoundEnd = false;
            oPosZ.GetComponent<SkipTestingData>().Hp = Hp;
            oPosZ.GetComponent<SkipTestingData>().MaxHp = Hp;
            oPosZ.GetComponent<SkipTestingData>().IsMonster = true;
            oPosZ.GetComponent<SkipTestingData>().Mp = 50;
            oPosZ.GetComponent<SkipTestingData>().TalentSkillList = GameGlobal.AddTalentValue(md2);

        }

        // The full list length is passed on, including skipped entries.
        GameGlobal.LoadPlayerMachine(GameGlobal.OtherMachineDataList.Count); //载入我方角色
    }

    //加载怪物展示
    void LoadMonster()
    {
        // Loads the enemies for a battle. Exhibition uses one fixed machine, and otherwise the
        // monster list of EnterBattleID is used. The count of enemies is then passed to
        // LoadPlayerMachine.
        int MonsterNum = 0;
        // The exhibition path requires definitions for battle 100 and machine 1005. It places a
        // single machine in RobotPos_7 without an HP bar or SkipTestingData.
        if (GameGlobal.IsExhibition)//对战动画
        {
            if (!BattleParser.BattleDefInfos.ContainsKey(100))
            {
                return;
            }
            if (!MachineParser.MachineDefInfos.ContainsKey(1005))
            {
                return;
            }
            // Both branches of IsDownLoad load from the same persistent bundle path.
            MachineDef md = MachineParser.MachineDefInfos[1005];
            
            GameObject oGJigu = null;
           
            if (GameGlobal.IsDownLoad)
            {
                string filename = Application.persistentDataPath + "/" + md.PrefabName + ".assetbundle";
                AssetBundle assetbundle = AssetBundle.CreateFromFile(filename);
                oGJigu = (GameObject)GameObject.Instantiate(assetbundle.mainAsset);
                assetbundle.Unload(false);
            }
            else
            {
                string filename = Application.persistentDataPath + "/" + md.PrefabName + ".assetbundle";
                AssetBundle assetbundle = AssetBundle.CreateFromFile(filename);
                oGJigu = (GameObject)GameObject.Instantiate(assetbundle.mainAsset);
                assetbundle.Unload(false);
            }
            
            GameGlobal.ClearMemory();
            oGJigu.GetComponent<CharacterStatus>().MachineData = GlobalFunc.GetMachine(1005);
            oGJigu.GetComponent<CharacterStatus>().MachineData._id = 1005;
            oGJigu.GetComponent<CharacterStatus>().MachineIndex = 0;
            oGJigu.GetComponent<CharacterStatus>().EquipAllItem();
            oGJigu.GetComponent<CharacterStatus>().RoundEnd = false;

            //对战datalist

            MachineData md2 = oGJigu.GetComponent<CharacterStatus>().MachineData;
            oGJigu.GetComponent<CharacterStatus>().TalentSkillList = GameGlobal.AddTalentValue(md2);

            GameObject RoleS2 = GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "RoleShadow", typeof(GameObject))) as GameObject;
            Helper.Bind(oGJigu.transform, RoleS2, false);

            //排序列表
            CalcSpeed oneCalc = new CalcSpeed();
            oneCalc.RobotSpeed = md.Speed;
            oneCalc.RobotIndex = 0;
            oneCalc.MachienID = 1005;
            GameGlobal.EnemySpeedList.Add(md.Speed);

            // The slot number 7 is fixed here. In the normal path, slots come from 6 + the monster
            // index.
            GameObject oPosZ = GameObject.Find("RobotPos_" + 7);
            Helper.Bind(oPosZ.transform, oGJigu, false);
            oGJigu.name = "Robot_Guai";
            oPosZ.GetComponent<CameraPos>().MyObj = oGJigu;

            oGJigu.GetComponent<CharacterStatus>().InitHUD();
            GameGlobal.SetMachineHpAndDHp(oGJigu);
            GameObject.FindObjectOfType<UiCtrl>().TeachBtn.SetActive(false);
            MonsterNum = 1;
        }

        else
        {
            // A battle ID of 0, or one without a definition, loads no enemies and also skips
            // LoadPlayerMachine.
            if (GameGlobal.EnterBattleID == 0)
            {
                return;
            }

            if (!BattleParser.BattleDefInfos.ContainsKey(GameGlobal.EnterBattleID))
            {
                return;
            }
            BattleDef bd = BattleParser.BattleDefInfos[GameGlobal.EnterBattleID]; //id 为从主地图进过来的stage
            BattleMonster[] bms = bd.BattleMonsterList;


            // Monster i always goes to RobotPos_(6 + i). Empty or unknown entries leave their slot
            // empty rather than shifting later monsters forward.
            for (int i = 0; i < bms.Length; i++)
            {
                if (bms[i].MonsterID == 0)
                {
                    continue;
                }

                if (!MachineParser.MachineDefInfos.ContainsKey(bms[i].MonsterID))
                {
                    continue;
                }
                //载入怪的模型
                MachineDef md = MachineParser.MachineDefInfos[bms[i].MonsterID];
                GameObject oGJigu = null;
                
                if (GameGlobal.IsDownLoad)
                {
                    string filename = Application.persistentDataPath + "/" + md.PrefabName + ".assetbundle";
                    AssetBundle assetbundle = AssetBundle.CreateFromFile(filename);
                    oGJigu = (GameObject)GameObject.Instantiate(assetbundle.mainAsset);
                    assetbundle.Unload(false);
                }
                else
                {
                    string filename = Application.persistentDataPath + "/" + md.PrefabName + ".assetbundle";
                    AssetBundle assetbundle = AssetBundle.CreateFromFile(filename);
                    oGJigu = (GameObject)GameObject.Instantiate(assetbundle.mainAsset);
                    assetbundle.Unload(false);
                }
                
                oGJigu.GetComponent<CharacterStatus>().MachineData = GlobalFunc.GetMachine(bms[i].MonsterID);
                oGJigu.GetComponent<CharacterStatus>().MachineData._id = bms[i].MonsterID;
                oGJigu.GetComponent<CharacterStatus>().MachineIndex = i;
                oGJigu.GetComponent<CharacterStatus>().EquipAllItem();
                oGJigu.GetComponent<CharacterStatus>().RoundEnd = false;
                GameObject RoleS = GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "RoleShadow", typeof(GameObject))) as GameObject;
                Helper.Bind(oGJigu.transform, RoleS, false);
                //对战datalist

                MachineData md2 = oGJigu.GetComponent<CharacterStatus>().MachineData;
                oGJigu.GetComponent<CharacterStatus>().TalentSkillList = GameGlobal.AddTalentValue(md2);

                //排序列表
                CalcSpeed oneCalc = new CalcSpeed();
                oneCalc.RobotSpeed = md.Speed;
                oneCalc.RobotIndex = i;
                oneCalc.MachienID = bms[i].MonsterID;
                GameGlobal.EnemySpeedList.Add(md.Speed);

                // For example, the third monster (i = 2) goes into RobotPos_8.
                GameObject oPosZ = GameObject.Find("RobotPos_" + (6 + i));
                Helper.Bind(oPosZ.transform, oGJigu, false);
                oGJigu.name = "Robot_Guai";
                oPosZ.GetComponent<CameraPos>().MyObj = oGJigu;

                oGJigu.GetComponent<CharacterStatus>().InitHUD();
                GameGlobal.SetMachineHpAndDHp(oGJigu);
                int Hp = oGJigu.GetComponent<CharacterStatus>().HP;
                // MonsterAddHP is a scale in thousandths. For example, 2000 HP with MonsterAddHP
                // 1500 gives 2000 * 0.5 = 1000 extra, for 3000 HP. Values of 1000 or less never
                // lower HP, and the fraction is dropped when cast to int.
                float oneValue = Hp * (bd.BattleMonsterList[i].MonsterAddHP / 1000.0f - 1.0f);
                if (oneValue > 0)
                {
                    Hp += (int)oneValue;
                    oGJigu.GetComponent<CharacterStatus>().HP = Hp;
                }
                 
                
                GameObject go = GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "HpBar", typeof(GameObject))) as GameObject;
                GameObject UI_Root = GameObject.Find("UI_Root");
                if (UI_Root != null)
                {
                    Helper.Bind(UI_Root.transform, go, false);
                    go.GetComponent<Hp_barContrl>().curMachine = oGJigu;
                    GameGlobal.curUictrl.HpBarList.Add(go);
                }
                // The slot's data is fetched again by monster ID, but its HP and MaxHp take the
                // scaled HP.
                oGJigu.GetComponent<CharacterStatus>().MP = 50;

                MachineData md22 = GlobalFunc.GetMachine(bms[i].MonsterID);
                oPosZ.GetComponent<SkipTestingData>().curData = md22;
                oPosZ.GetComponent<SkipTestingData>().RoundEnd = false;
                oPosZ.GetComponent<SkipTestingData>().Hp = Hp;
                oPosZ.GetComponent<SkipTestingData>().MaxHp = Hp;
                oPosZ.GetComponent<SkipTestingData>().IsMonster = true;
                oPosZ.GetComponent<SkipTestingData>().Mp = 50;
                oPosZ.GetComponent<SkipTestingData>().TalentSkillList = GameGlobal.AddTalentValue(md22);
            }
            // The array length is passed on, including empty or unknown entries.
            MonsterNum = bms.Length;
        }

        // The player's side is loaded only after the enemies, using the count worked out above.
        GameGlobal.LoadPlayerMachine(MonsterNum); //载入我方角色
    }

    //除登录外的其他场景的一些控制点任何ui也没有时调用 
    public void OtherOpen()
    {
        // If a server list is present, the login UI is opened and the Android SDK login is started
        // through the Java bridge.
        UI_ServerList svrlist = Object.FindObjectOfType<UI_ServerList>();
        if(svrlist != null)
        {
            svrlist.OpenLoginUI();
            Global.callAndroidJava("unityCallSdkLogin");
            GameGlobal.ClearMemory();
        }
        // For the non-battle types, the loading screen is hidden and memory is cleared once the
        // scene's UI exists. Battle types leave loading as it is here.
        if (GameGlobal.EnterBattleType == GameGlobal.BattleType.Cave || GameGlobal.EnterBattleType == GameGlobal.BattleType.City ||
            GameGlobal.EnterBattleType == GameGlobal.BattleType.Guild || GameGlobal.EnterBattleType == GameGlobal.BattleType.Login)
        {
			GameGlobal.LoadingHide();
			GameGlobal.ClearMemory();
        }
    }


    // 创建新手引导
    private void CreateTeachFunc()
    {
        // The guide prefabs come from one Teach bundle. The prefab name is "Teach_" followed by
        // the current ID, so ID 17 loads "Teach_17".
        string filename = Application.persistentDataPath + "/Teach.assetbundle";
        
        if (Hero.playerData.NewPlayerTeachID != 200)
        {
            AssetBundle assetbundle = AssetBundle.CreateFromFile(filename);
            // NewPlayerTeach must already have been set by CreateTeach, because the new guide is
            // parented under it.
            GameObject go = (GameObject)(assetbundle.Load("Teach_" + Hero.playerData.NewPlayerTeachID));
            GameObject Teach = (GameObject)Instantiate(go);
            Helper.Bind(NewPlayerTeach.transform, Teach, false);
            //计算位置
            UpdatePosition UpPos = Teach.GetComponent<UpdatePosition>();
            if (UpPos != null)
            {
                UpPos.UpdateArrowPos(Hero.playerData.Camp);
            }
            // The bundle is unloaded after the guide is instantiated and positioned. Unload(false)
            // leaves the live instance in place.
            assetbundle.Unload(false);
        }


    }

    // 创建新手引导
    public void CreateTeach()
    {
        // Builds the guide only for an ID that has a definition and only when a NewPlayerTeach
        // root exists. Any guide already shown is destroyed first, so only one is ever present.
        if (!NewPlayerTeachParser.NewPlayerTeachDefInfos.ContainsKey(Hero.playerData.NewPlayerTeachID))
        {
            return;
        }
        NewPlayerTeach = GameObject.Find("NewPlayerTeach");
        if (NewPlayerTeach == null)
        {
            return;
        }
        Helper.DestroyChildren(NewPlayerTeach);
        CreateTeachFunc();
    }
    

    // unload last scene
    private void UnloadLastScene()  //转换至新场景的时候把以前场景内存卸掉
    {
        // Unloads only when two or more bundles are held, and then only the oldest. For example,
        // [A] becomes [A, B] after LoadLevel(B), and B's OnCreateMachine frees A, leaving [B].
        if (DestroyBundleList_LastScene.Count >= 2)
        {
            if (DestroyBundleList_LastScene[0] != null)
            {
                // A null entry is still removed, so the list keeps shrinking even if a bundle
                // failed to load.
                DestroyBundleList_LastScene[0].Unload(false);
            }

            DestroyBundleList_LastScene.RemoveAt(0);
            GameGlobal.ClearMemory();
        }
    }

    // revise from loadAllScene,load one level
    public void LoadLevel(string scene)
    {
        //动态加载场景
        string SceneName = scene;
        // The scene bundle must be loaded before Application.LoadLevel so the scene is available.
        // It is kept in the static list so the next scene can free it.
        string path = Application.persistentDataPath + "/" + SceneName + ".unity3d";
        AssetBundle bundle = AssetBundle.CreateFromFile(path);
        Application.LoadLevel(scene);
        DestroyBundleList_LastScene.Add(bundle);
    
        Debug.Log("LoadAllScene Finish");
    }


    // revise from loadAllBundleFinish , choose one to load
    public void LoadAllBundleFinish(string sceneType)
    {
        // Maps a scene type string to its enemy loader. An unknown string loads nothing.
        switch (sceneType)
        {
            case "Battle":
                LoadMonster();
                break;
            case "UnLinePVP":
                LoadOtherPlayer();
                break;
            case "Snatch":
                // A snatch against a player sets IsVsOtherPlayer before loading, so later code
                // treats the fight as player against player.
                if (GameGlobal.IsSnatchMonster)//掠夺怪物
                {
                    LoadMonster();
                }
                else//掠夺玩家
                {
                    GameGlobal.IsVsOtherPlayer = true;
                    LoadOtherPlayer();
                }
                break;
            // Testing loads the next wave through GameGlobal. The player side is loaded only when
            // TestRandomMonster is positive.
            case "Testing":
                GameGlobal.IsShuaGuai = false;
                GameGlobal.LoadNextMonster(); // 喂怪
                if (GameGlobal.TestRandomMonster > 0)
                {
                    GameGlobal.LoadPlayerMachine(GameGlobal.TestRandomMonster);
                }
                break;
        }
    }

    public void Send(string sendString)
    {
        // Posts a JSON string to the server's WebRecv.ashx handler. The response is handled
        // asynchronously by RecvFunc.
        PackTool.IsCompress = true;
        // A server chosen earlier and saved as serverIndex replaces the configured IP before the
        // URL is built. The index must exist in ServerListDefInfos.
        if (PlayerPrefs.HasKey("serverIndex"))
        {
            int serverIndex = PlayerPrefs.GetInt("serverIndex");
            ServerListDef svc = ServerListParser.ServerListDefInfos[serverIndex];

            Global.Config.ServerIp = svc.LinkIP;
        }

        string url_send = string.Format("http://{0}/ashx/WebRecv.ashx", Global.Config.ServerIp);
        HTTPRequest request = new HTTPRequest(new Uri(url_send), HTTPMethods.Post, RecvFunc);
        if (PackTool.IsCompress)
        {
            request.RawData = CompressHelper.CompressString(sendString);
        }
        else
        {
            request.RawData = Encoding.UTF8.GetBytes(sendString);
        }
        request.Send();
    }

    /// <summary>
    /// Decodes a reply into a list of packets and passes each one to Game_RecvState in order. An
    /// empty reply, or a failed request, removes the sending indicator instead.
    /// </summary>
    private void RecvFunc(HTTPRequest request, HTTPResponse response)
    {
        if (response != null)
        {
            //parse the packet
            string strData = response.DataAsText;
            // The log line starts with the raw length and is followed by the packet types. For
            // example, "120----3,7" logs two packets.
            string ShowString = strData.Length + "----";
            if (!string.IsNullOrEmpty(strData))
            {
                if (PackTool.IsCompress)
                {
                    // When compressed, the body is JSON for a byte array. Newtonsoft turns it back
                    // into bytes, which are then decompressed into the packet list JSON.
                    byte[] bData = JsonConvert.DeserializeObject<byte[]>(strData);
                    strData = CompressHelper.DecompressString(bData);
                }
                else
                {
                    strData = Encoding.UTF8.GetString(response.Data);
                }

                // The reply is always a JSON array, even for a single packet.
                List<PK_JsonPack> packList  = JsonConvert.DeserializeObject<List<PK_JsonPack>>(strData);
                foreach(PK_JsonPack pack in packList)
                {
                    ShowString += pack.type + ",";
                    Game_RecvState.OnRecvPacket(pack);  
                }                
                ShowString = ShowString.TrimEnd(',');
                Debug.Log(ShowString);
            }
            else
            {
                // With an empty reply, the request's own body is decoded only to log which packet
                // type got no answer.
                if (PackTool.IsCompress)
                {
                    strData = CompressHelper.DecompressString(request.RawData);
                }
                else
                {
                    strData = Encoding.UTF8.GetString(request.RawData);
                }
                PK_JsonPack pack= JsonConvert.DeserializeObject<PK_JsonPack>(strData);                
                ShowString += pack.type;
                Debug.Log(ShowString);                
                GameGlobal.DestorySendingUI(); 
            }
        }
        else
        {
            // A null response means the request itself failed. The sending indicator is still
            // removed so the UI does not stay blocked.
            Debug.LogError("Request failed: " + request.Uri);
            GameGlobal.DestorySendingUI();
        }
    }

    // UI 直接调用的接口
    // for java ui callback
     void SetJavaPlatform(string strPlatformType)
    {
        // Called by name from the Java side. The platform string is later sent with purchases in
        // GetTradeMoney.
        GameGlobal.JavaPlatformType = strPlatformType;
    }
    
     void SetUserID(string UserID)
    {
        // The saved username is what the exhibition login in OnCreateMachine reads back.
        PlayerPrefs.SetString("username", UserID);
        GameObject label = GameObject.Find("UsernameTxt");
        if (label == null)
        {
            return;
        }
        label.GetComponent<UILabel>().text = PlayerPrefs.GetString("username");
    }
    
    private void GetTradeMoney(string str)
    {
        // Sends the purchase using the shop and item index stored in GameGlobal when the purchase
        // was started, plus the Java platform type.
        Global.Send(new PK_Buy_SYN { ShopIndex = GameGlobal.ShopID, BuyItemIndex = GameGlobal.BuyItemIndex, PlatformType = GameGlobal.JavaPlatformType }, true);
    }

    // 安卓手机 网络连接成功后 加载菊花提示 显示网络 通信繁忙
    public void LoadSendingUI()
    {
        // Shows at most one busy indicator under UI_Anchor_Center. The call does nothing without
        // the anchor or when one is already shown.
        GameObject Anchor = GameObject.Find("UI_Anchor_Center");
        if (Anchor == null)
        {
            return;
        }

        // This lookup only finds an existing indicator because of the rename below.
        GameObject UI_Send = GameObject.Find("UI_Send");
    
        if (UI_Send != null)
        {
            return;
        }

        UI_Send = (GameObject)GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "UI_Send", typeof(GameObject)));
        // Unity appends "(Clone)", which is 7 characters, so "UI_Send(Clone)" becomes "UI_Send".
        // This lets the Find above detect it.
        UI_Send.name = UI_Send.name.Substring(0, UI_Send.name.Length - 7); // 去掉(CLONE) 两字
        Common.Helper.Bind(Anchor.transform, UI_Send, false);
    }


    // 锻造屋安卓3D特效加载
    public void LoadMachine(bool IsCanUse = true)
    {
        // Loads the machine at SelectMachineIndex into the slots named with the "RobotPos" prefix.
        GameGlobal.LoadMachine(GameGlobal.SelectMachineIndex,IsCanUse,"RobotPos");
    }
}
