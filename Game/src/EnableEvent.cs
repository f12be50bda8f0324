/*
 * Runs an action chosen by EventName each time the object is enabled. The actions close
 * battle-related windows, switch the card screen to its close button, or load the machine bag and
 * shard lists. The static GameGlobal.isEnableUpdate flag splits the two list cases. On an enable
 * while it is false, OpenMachineList does a one-off load with false and OpenRecruitMachineList
 * loads nothing. Both then set the flag, so later enables take the full reload path.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// 这里主要是UI打开时的监听
/// </summary>
public class EnableEvent : MonoBehaviour {

    public string EventName = string.Empty;
    static Dictionary<string, int> dic;

	public void OnEnable(){
	    switch (EventName)
        {
            case "ReturnCity":
                // When EnterBattleID is 0 no window is closed. Otherwise each window found is
                // closed by sending OnClick to its CloseBtn child.
                if (GameGlobal.EnterBattleID == 0) return;
                GameObject HardChoose = GameObject.Find("UI_LevelMap_HardSelect");
                if (HardChoose != null)
                {
                    GameObject CloseBtn = Common.Helper.FindChild(HardChoose, "CloseBtn");
                    // DontRequireReceiver means a missing OnClick handler raises no error.
                    CloseBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                //行动力不足时
                UI_LevelMap findLevelMap = FindObjectOfType<UI_LevelMap>();
                if (findLevelMap != null)
                {
                    GameObject objLevelMap = findLevelMap.gameObject;
                    GameObject CloseBtn = Common.Helper.FindChild(objLevelMap, "CloseBtn");
                    CloseBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                GameObject GuildFB = GameObject.Find("GuildFB");
                //行动力不足时
                if (GuildFB != null)
                {
                    GameObject CloseBtn = Common.Helper.FindChild(GuildFB, "CloseBtn");
                    CloseBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                // This last step needs an active object named CloseBtn somewhere in the scene.
                GameObject.Find("CloseBtn").SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                break;
            // Enabling with this name does nothing.
            case "CheckNewPlayerTeach":
                 break;
		
            // Both card cases do the same work, and each needs an active UI_Card in the scene.
            case "Card_1":
                FindObjectOfType<UI_Card>().SelectCardItems.SetActive(false);
                FindObjectOfType<UI_Card>().CloseBtn.SetActive(true);
                break;
        //有可能是5张卡，也有可能是10张卡
            case "Card_2":
                FindObjectOfType<UI_Card>().SelectCardItems.SetActive(false);
                FindObjectOfType<UI_Card>().CloseBtn.SetActive(true);
                break;
            case "OpenMachineList":
                UI_MachineBag bag = FindObjectOfType<UI_MachineBag>();
                if (!GameGlobal.isEnableUpdate && bag != null)
                {
                    GameGlobal.DoSomethingBeforeLoadMore(0,true);
                    bag.LoadMachineBagItem(false);
                    GameGlobal.isEnableUpdate = true;
                    return;
                }

                if(bag!=null){
                    GameGlobal.DoSomethingBeforeLoadMore(0, false);
                    // Items are added to MachineBagGrid only when BagItems is empty, so repeat
                    // enables reuse the existing items before reloading.
                    if(GameGlobal.BagItems.Count==0)
                        GameGlobal.AddSomeItem("MachineBagGrid", "UI_MachineItem");
                    bag.LoadMachineBagItem(true);
                }
                
                break;
            case "OpenRecruitMachineList":
                UI_MachineBag WareHouse = FindObjectOfType<UI_MachineBag>();
                // Unlike OpenMachineList, this case runs the reload below even when no
                // UI_MachineBag is found.
                if (!GameGlobal.isEnableUpdate && WareHouse != null)
                {
                    GameGlobal.isEnableUpdate = true;
                    return;
                }
                GameGlobal.DoSomethingBeforeLoadMore(0, false);
                // Shard items are created only when the list is empty.
                if (GameGlobal.MachinePieceItems.Count == 0)
                    GameGlobal.AddSomeMachinePieceItem();
                GameGlobal.LoadMachineShardItem(true);
                break;
        }
	}
}
