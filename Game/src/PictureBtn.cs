/*
 * A tab button for a picture list. Clicking it makes its category current in GameGlobal, shows
 * only the matching root under UI_Picture, and fills the grid under the object named "Offset_1".
 * The first fill instantiates one PictureItem for each qualifying machine def of the category's
 * camp list and links neighbors; later calls with a non-empty grid only refresh the existing
 * items.
 */
using UnityEngine;
using System.Collections.Generic;

public class PictureBtn : MonoBehaviour
{

    public PictureListType mPictureListType;
    public enum PictureListType
    {
        PeoplePicture,
        MonsterPicture,
        GodPicture
    }

    /// <summary>
    /// Keeps every item this button has created; refreshes skip items not parented under the
    /// current grid.
    /// </summary>
    List<PictureItem> PictureItems = new List<PictureItem>();

    /// <summary>
    /// Each FindObjectOfType call needs a UI_Picture in the scene; without one, the member access
    /// throws.
    /// </summary>
    void OnClick()
    {
        GameGlobal.curPictureListType = mPictureListType;
        FindObjectOfType<UI_Picture>().PeopleRoot.SetActive(false);
        FindObjectOfType<UI_Picture>().MonsterRoot.SetActive(false);
        FindObjectOfType<UI_Picture>().GodRoot.SetActive(false);
        switch (mPictureListType)
        {
            case PictureListType.PeoplePicture:
                FindObjectOfType<UI_Picture>().PeopleRoot.SetActive(true);
                break;
            case PictureListType.MonsterPicture:
                FindObjectOfType<UI_Picture>().MonsterRoot.SetActive(true);
                break;
            case PictureListType.GodPicture:
                FindObjectOfType<UI_Picture>().GodRoot.SetActive(true);
                break;
        }
        UpdatePictureList();
    }

    public void UpdatePictureList()
    {
        // Returns when another button's category is current, so only the active tab builds or
        // refreshes the grid.
        if (GameGlobal.curPictureListType != mPictureListType)
        {
            return;
        }
        GameObject tempObj = GameObject.Find("Offset_1");
        if (tempObj == null)
        {
            return;
        }
        // A grid that already has children is refreshed in place, not rebuilt.
        if (tempObj.transform.childCount != 0)
        {
            foreach (PictureItem PI in PictureItems)
            {
                if (PI.transform.parent != tempObj.transform)
                {
                    continue;
                }
                PI.UpdatePictureItem();
            }
            return;
        }
        List<Robot.MachineDef> tempDefs = new List<Robot.MachineDef>();
        switch (mPictureListType)
        {
            case PictureListType.PeoplePicture:
                tempDefs = Robot.MachineParser.MachineDefInfos_Camp_1;
                break;
            case PictureListType.MonsterPicture:
                tempDefs = Robot.MachineParser.MachineDefInfos_Camp_2;
                break;
            case PictureListType.GodPicture:
                tempDefs = Robot.MachineParser.MachineDefInfos_Camp_3;
                break;
        }
        tempDefs = GameGlobal.SortMachineDefs(tempDefs);
        int tempIndex = 0;
        foreach (Robot.MachineDef MD in tempDefs)
        {
            // Defs with DefID below 2000 are skipped, and index counts only the items created.
            if (MD.DefID < 2000)
            {
                continue;
            }
            GameObject tempPictureItemObj = Instantiate(Resources.Load(GameGlobal.GameUIPath + "PictureItem")) as GameObject;
            Common.Helper.Bind(tempObj.transform, tempPictureItemObj, false);
            PictureItem tempPictureItemScript = tempPictureItemObj.GetComponent<PictureItem>();
            tempPictureItemScript.mMachineDef = MD;
            tempPictureItemScript.index = tempIndex;
            tempPictureItemScript.UpdatePictureItem();
            tempIndex++;
            if (!PictureItems.Contains(tempPictureItemScript))
            {
                PictureItems.Add(tempPictureItemScript);
            }
        }
        // Tells the NGUI grid to lay out its children again.
        tempObj.GetComponent<UIGrid>().repositionNow = true;
        // Links each item to its list neighbors; the first has no left link and the last has no
        // right link.
        for (int i = 0; i < PictureItems.Count; i++)
        {
            if (i - 1 >= 0)
            {
                PictureItems[i].LeftPictureItem = PictureItems[i - 1];
            }
            if (i + 1 < PictureItems.Count)
            {
                PictureItems[i].RightPictureItem = PictureItems[i + 1];
            }
        }
    }
}
