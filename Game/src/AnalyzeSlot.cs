/*
 * Drives one selectable row in the analyze list, bound either to a bag item through ItemIndex or
 * to a machine through MachineIndex. UpdateItem fills the name, icon, level, phase, analyze money
 * and star count from the matching definition. It also sets the toggle from whether the row's
 * index is in the start selection. SelectItem flips that index in the start selection and asks the
 * analyze panel to recompute what can be analyzed.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class AnalyzeSlot : MonoBehaviour {
    public List<GameObject> StarList = new List<GameObject>();
    public GameObject AnalyzeBtn;
    public GameObject HeadImg;

    /// <summary>
    /// -1 means unbound. ItemIndex is checked first, so a row with both indices set acts as an
    /// item.
    /// </summary>
    public int ItemIndex = -1;
    public int MachineIndex = -1;

    public UILabel LevelLabel;
    public UILabel PhaseLabel;
    public UILabel MoneyLabel;
    public UILabel NameLabel;

    ItemData curItemData;
    MachineData curMachineData;
    
    public void SelectItem()
    {
        int setIndex = -1;
        if(ItemIndex != -1)
        {
            setIndex = ItemIndex;
        }
        else if (MachineIndex != -1)
        {
            setIndex = MachineIndex;
        }

        // When both indices are -1, -1 itself is toggled in the set.
        if (GameGlobal.StartAnalyzeItems.Contains(setIndex))
        {
            GameGlobal.StartAnalyzeItems.Remove(setIndex);
        }
        else
        {
            GameGlobal.StartAnalyzeItems.Add(setIndex);
        }
        GameObject.FindObjectOfType<UI_Analyze>().UpdateCouldAnalyzeItems();
    }

    public void UpdateItem()
    {
        int Level = 0; 
        int PhaseUpNum = 0; 
        // Reset first, so a row that returns early, or whose index is not selected, shows as
        // unselected.
        AnalyzeBtn.GetComponent<UIToggle>().value = false;

        if (ItemIndex != -1)
        {
            // On an out-of-range index or an unknown definition, the method returns and the labels
            // keep their previous text.
            if (ItemIndex < 0 || ItemIndex >= Hero.playerData.InventoryBag.items.Count)
                return;
            curItemData = Hero.playerData.InventoryBag.items[ItemIndex];

            if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
                return;
            ItemDef item = ItemParser.ItemDefInfos[curItemData.DefId];
            PhaseUpNum = curItemData.PhaseUpNum;
            // Stars come from the definition's itemLevel, while the Lv label shows the instance's
            // own level.
            Level = (int)item.itemLevel;
            NameLabel.text = item.ItemName;
            GameGlobal.SetItemIcon(HeadImg, item.ImageName);
            LevelLabel.text = "Lv：" + curItemData.LevelUpNum.ToString();
            MoneyLabel.text = "可拆解 " + curItemData.GetAnalyzeMoney() + " 精魂";
            if (GameGlobal.StartAnalyzeItems.Contains(ItemIndex))
            {
                AnalyzeBtn.GetComponent<UIToggle>().value = true;
            }
        }
        else if (MachineIndex != -1)
        {
            if (MachineIndex < 0 || MachineIndex >= Hero.playerData.MachineDataList.Count)
                return;
            curMachineData = Hero.playerData.MachineDataList[MachineIndex];

            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
                return;
            MachineDef mMachine = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
            PhaseUpNum = curMachineData.PhaseUpNum;
            Level = (int)mMachine.itemLevel;
            NameLabel.text = mMachine.MachineName;
            GameGlobal.SetItemIcon(HeadImg, mMachine.ImageName);
            LevelLabel.text = "Lv：" + curMachineData.Level.ToString();
            MoneyLabel.text = "可拆解 " + curMachineData.GetAnalyzeMoney() + " 将魂";
            if (GameGlobal.StartAnalyzeItems.Contains(MachineIndex))
            {
                AnalyzeBtn.GetComponent<UIToggle>().value = true;
            }
        }
        // Zero phase shows as blank, while 2 shows as "+2".
        PhaseLabel.text = PhaseUpNum == 0 ? string.Empty : "+" + PhaseUpNum.ToString();

        for (int i = 0; i < StarList.Count; i++)
        {
            if (StarList[i] == null) continue;
            StarList[i].SetActive(false);
            // Every star is hidden, then those below Level are shown. For example, Level 3 with
            // five stars shows indices 0 to 2. Null entries are skipped.
            if (i >= Level) continue;
            StarList[i].SetActive(true);
        }
    }
}
