/*
 * One slot of a skill list. SkillIdList holds the related skill IDs, and its first entry supplies
 * the name, icon and description. UpdateItem refreshes the display from the selected machine's
 * skill bag and resets SkillID to -1, and CheckItem picks the ID to use. OnClick shows the
 * description, moves the highlight to this slot and, when SkillID is set, shows the open button
 * and publishes SkillID to GameGlobal.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class SkillItemSlot : MonoBehaviour {
    public UISprite SkillImg;
    public UILabel SkillName;
    public GameObject SelectImg;
    public GameObject OpenSkillBtn;
    public GameObject IsEnableImg;
    [HideInInspector]
    public int SkillID = -1;
    public List<int> SkillIdList = new List<int>();

    public void OnClick()
    {
        // A click on the already highlighted slot is ignored.
        if (SelectImg.activeSelf)
        {
            return;
        }

        // SkillIdList must hold at least one entry, because its first ID is the key into
        // SkillDefInfos.
        if(!SkillParser.SkillDefInfos.ContainsKey( SkillIdList[0]))
        {
            return;
        }

        var curSkillData = SkillParser.SkillDefInfos[SkillIdList[0]];

        GameObject.Find("SkillDesc").GetComponent<UILabel>().text = curSkillData.Desc;

        // Every slot in the scene, this one included, loses its highlight and open button before
        // this one is highlighted.
        var SkillList = FindObjectsOfType<SkillItemSlot>();
        foreach(var i in SkillList)
        {
            i.SelectImg.SetActive(false);
            i.OpenSkillBtn.SetActive(false);
        }

        SelectImg.SetActive(true);

        if (SkillID == -1)
        {
            return;
        }

        OpenSkillBtn.SetActive(true);

        GameGlobal.SelectSkillID_Skill = SkillID;
    }

    public void UpdateItem()
    {
        if(!SkillParser.SkillDefInfos.ContainsKey(SkillIdList[0]))
        {
            return;
        }

        SkillDef curDef = SkillParser.SkillDefInfos[SkillIdList[0]];
        SkillImg.spriteName = curDef.ImageName.ToString();
        SkillName.text = curDef.SkillName;

        SelectImg.SetActive(false);
        OpenSkillBtn.SetActive(false);
        IsEnableImg.SetActive(true);

        SkillID = -1;

        MachineData curMachineData = Hero.playerData.MachineDataList[GameGlobal.SelectMachineID_Skill];
        if (curMachineData == null)
        {
            return;
        }

        bool IsHave = false;
        int curID = -1;
        // The loop keeps scanning, so curID ends as the last owned entry in SkillIdList.
        foreach (var data in SkillIdList)
        {
            if (curMachineData.SkillBag.IsHave(data))
            {
                IsHave = true;
                curID = data;
            }
        }

        // When nothing is owned, the first entry is not owned either, so here the name always
        // turns red.
        if(!IsHave)
        {
            if (!curMachineData.SkillBag.IsHave(SkillIdList[0]))
            {
                SkillName.text = "[FF0000]" + curDef.SkillName + "[-]";
            }

            return;
        }

        SkillName.text = "[C7C7C7]" + curDef.SkillName + "[-]";
        int nextSkillID = curID + 1;
    }

    public void CheckItem(MachineData curMachineData)
    {
        IsEnableImg.SetActive(true);
        // Defaults to the first ID, then the first owned entry decides: if ID+1 exists in
        // SkillDefInfos that next ID is used, else the owned ID itself. Owning 2001 with 2002
        // defined gives 2002.
        SkillID = SkillIdList[0];
        foreach (var data in SkillIdList)
        {
            if (curMachineData.SkillBag.IsHave(data))
            {
                var id = data + 1;

                if (!SkillParser.SkillDefInfos.ContainsKey(id))
                {
                    SkillID = data;
                }
                else
                {
                    SkillID = id;
                }
                IsEnableImg.SetActive(false);
                break;
            }
        }
    }

}
