/*
 * Shows the machine selected by GameGlobal.SelectMachineIndex: its stat totals and added amounts,
 * its name, and a slot for each of five item ids the player owns. When none are owned, a fallback
 * panel is shown instead. ShowPlayerInfo runs on enable and sets curMachineDef, which LoadRobot
 * needs. AddAllItems sends one add-point command holding every owned count of those ids. CloseUI
 * hides this view and shows the selection panel again.
 */
using Robot;
using System.Collections.Generic;
using UnityEngine;

public class UI_AddPoint : MonoBehaviour {
    public GameObject LeftMark;
    public GameObject RightMark;
    public UILabel LifeLabel;
    public UILabel DefLabel;
    public UILabel DefMagicLabel;
    public UILabel AttackLabel;
    public UILabel SpeedLabel;
    public UILabel RobotName;

    public UILabel LifeInfo;
    public UILabel DefInfo;
    public UILabel DefMagicInfo;
    public UILabel AttackInfo;
    public UILabel SpeedInfo;

    public GameObject CloseBtn;
    public GameObject ItemList;
    public GameObject NoneItem;

    /// <summary>
    /// Assigned only by ShowPlayerInfo, and LoadRobot returns early while it is null.
    /// </summary>
    private MachineData curMachineData;
    private MachineDef curMachineDef;
    public List<GameObject> Items = new List<GameObject>();
    /// <summary>
    /// Rebuilt on each ShowPlayerInfo call. Its order decides which owned item fills which slot.
    /// </summary>
    public List<int> ItemDefIDs = new List<int>();//显示用的物品ID

    public void OnEnable() {
        ShowPlayerInfo();
    }

    public void ShowPlayerInfo()
    {
        bool hasItem = false;
        curMachineData = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex];

        // For an unknown definition id, the method returns before touching the lists or labels, so
        // they keep their earlier values.
        if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
        {
            return;
        }

        curMachineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];

         ItemDefIDs.Clear();
         ItemDefIDs.Add(3003);
         ItemDefIDs.Add(3000);
         ItemDefIDs.Add(3001);
         ItemDefIDs.Add(3002);
         ItemDefIDs.Add(3004);
        foreach (int id in ItemDefIDs)
        {
            if (Hero.playerData.InventoryBag.IsHave(id))
            {
                hasItem = true;
                break;
            }
        }

        if (hasItem)
        {
            ItemList.SetActive(true);
            NoneItem.SetActive(false);
            // All slots are hidden first, so slots left over from an earlier call with more owned
            // items do not stay visible.
            foreach(GameObject obj in Items)
            {
                obj.SetActive(false);
            }
            int j = 0;
            // j counts only owned ids, so slots fill without gaps. Example: owning just 3000 and
            // 3004 puts 3000 in Items[0] and 3004 in Items[1]. Items needs as many entries as
            // owned ids, which is at most five.
            for(int i=0;i<ItemDefIDs.Count;i++)
            {
                if (Hero.playerData.InventoryBag.IsHave(ItemDefIDs[i]))
                {
                    Items[j].SetActive(true);
                    Items[j].GetComponent<PictureEquipItem>().CurrMachieDef = curMachineDef;
                    Items[j].GetComponent<PictureEquipItem>().mItemDefID = ItemDefIDs[i];
                    Items[j].GetComponent<PictureEquipItem>().UpdateEquipItem();
                    j++;
                }
            }
        }
        else
        {           
            ItemList.SetActive(false);
            NoneItem.SetActive(true);
            Transform GoToPvP = NoneItem.transform.FindChild("GoToPvP");
            if (GoToPvP != null)
            {
                GoToPvP.gameObject.SetActive(true);
            }

            // GoToPvP is activated first and hidden again when the level is below 20, so it
            // appears at level 20 and above.
            if (Hero.playerData.GetPlayerMachineData().Level < 20)
            {
                if (GoToPvP != null)
                {
                    GoToPvP.gameObject.SetActive(false);
                }
            }


        }

        // Totals come from the getters, several of which take the team manager. The labels below
        // show only the machine's added fields.
        SpeedLabel.text = "先攻:" + curMachineData.GetSpeed();
        DefLabel.text = "物防:" + curMachineData.GetDef(Hero.playerData.TeamManager);
        DefMagicLabel.text = "法防:" + curMachineData.GetDefMagic(Hero.playerData.TeamManager);
        LifeLabel.text = "生命:" + curMachineData.GetLife(Hero.playerData.TeamManager);
        AttackLabel.text = "攻击:" + curMachineData.GetAttack(Hero.playerData.TeamManager);

        SpeedInfo.text = "+" + curMachineData.Speed;
        DefInfo.text = "+" + curMachineData.Def;
        DefMagicInfo.text = "+" + curMachineData.DefMagic;
        LifeInfo.text = "+" + curMachineData.Life;
        AttackInfo.text = "+" + curMachineData.Attack;

        RobotName.text = curMachineDef.MachineName;
    }

    /// <summary>
    /// Clears the RobotPos children before loading, so only the newly loaded model stays under it.
    /// </summary>
    public void LoadRobot() {
        if (curMachineDef == null) return;

        GameObject RobotPos = GameObject.Find("RobotPos");
        if (RobotPos == null) return;

        Common.Helper.DestroyChildren(RobotPos);
        GameGlobal.LoadDynamicModel(curMachineDef, RobotPos);
    }

    /// <summary>
    /// Zero counts are skipped, so the command lists only held items. Example: holding 5 of 3001
    /// and none of the others sends one entry, 3001 × 5. Game_RecvState.AddPoint_CMD receives the
    /// command before it is sent.
    /// </summary>
    public void AddAllItems()
    {
        PK_AddPoint_CMD cmd = new PK_AddPoint_CMD();
        cmd.MachineIndex = GameGlobal.SelectMachineIndex;
        Dictionary<int, int> AddItemList = new Dictionary<int, int>();
        AddItemList.Add(3000, Hero.playerData.InventoryBag.GetItemNum(3000));
        AddItemList.Add(3001, Hero.playerData.InventoryBag.GetItemNum(3001));
        AddItemList.Add(3002, Hero.playerData.InventoryBag.GetItemNum(3002));
        AddItemList.Add(3003, Hero.playerData.InventoryBag.GetItemNum(3003));
        AddItemList.Add(3004, Hero.playerData.InventoryBag.GetItemNum(3004));
        foreach (int i in AddItemList.Keys)
        {
            if (AddItemList[i] == 0)
            {
                continue;
            }
            ItemArrayDef itemArray = new ItemArrayDef();
            itemArray.ItemID = i;
            itemArray.ItemNum = AddItemList[i];
            cmd.ItemList.Add(itemArray);
        }

        Game_RecvState.AddPoint_CMD(cmd);
        Global.Send(cmd, false);
    }

    public void GoToShop()
    {
        GameGlobal.OpenInterface("UI_Shop", true);
    }

    public void GoToPvP()
    {
        GameGlobal.OpenInterface("UI_PvpUnline", true);
    }

    /// <summary>
    /// Deactivates this view, reactivates SelectMachineInfo on the UI_PlayerPhaseUp found in the
    /// scene, and refreshes the selected machine.
    /// </summary>
    public void CloseUI()
    {
        gameObject.SetActive(false);
        GameObject.FindObjectOfType<UI_PlayerPhaseUp>().SelectMachineInfo.SetActive(true);
        GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
    }
}
