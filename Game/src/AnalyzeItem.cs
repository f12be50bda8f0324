/*
 * Shows one entry on the analyze screen and toggles it in the confirmed selection.
 * UpdateAnalyzeItem fills the icon and labels from the item or machine definition that matches the
 * current global mode, and adds the entry's analyze money to the panel's running total. OnClick
 * looks up the entry's index in the player's bag or machine list. If that index is already
 * confirmed, it removes it and refreshes the panel. Otherwise it opens the bag view, copies the
 * confirmed indices into the start selection and loads the hand-picking list.
 */
using UnityEngine;
using Robot;

public class AnalyzeItem : MonoBehaviour {
    public UILabel moneyLabel;
    public UILabel mLabel;
    public GameObject mSprite;
    public ItemData mItemData;
    public MachineData mMachineData;
	public void UpdateAnalyzeItem() 
    {
        // Blanked first so that an entry which returns early below shows nothing stale and adds no
        // money.
        GameGlobal.SetItemIcon(mSprite, string.Empty);
        mLabel.text = string.Empty;
        moneyLabel.text = string.Empty;
        int getMoney = 0;

        if(GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.GeneralSoul)
        {
            if (mMachineData == null)
                return;
            if (!MachineParser.MachineDefInfos.ContainsKey(mMachineData.MachineDefID))
                return;

            MachineDef machineDef = MachineParser.MachineDefInfos[mMachineData.MachineDefID];
            mLabel.text = machineDef.MachineName;
            GameGlobal.SetItemIcon(mSprite, machineDef.ImageName);
            getMoney = mMachineData.GetAnalyzeMoney();
        }
        else if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.SpriteSoul)
        {
            if (mItemData == null)
                return;
            if (!ItemParser.ItemDefInfos.ContainsKey(mItemData.DefId))
                return;

            ItemDef itemDef = ItemParser.ItemDefInfos[mItemData.DefId];
            mLabel.text = itemDef.ItemName;
            GameGlobal.SetItemIcon(mSprite, itemDef.ImageName);
            getMoney = mItemData.GetAnalyzeMoney();
        }
        // Zero shows as blank, while 25 shows as "+25".
        moneyLabel.text = getMoney == 0 ? string.Empty : "+" + getMoney.ToString();
        UI_Analyze mUI_Analyze = GameObject.FindObjectOfType<UI_Analyze>();
        // Adds rather than assigns, so the panel total is the sum over every entry refreshed since
        // it was last reset.
        mUI_Analyze.curGetMoney += getMoney;
	}

    void OnClick()
    {
        // Stays -1 when neither data is set or IndexOf finds no match, and -1 is then looked up in
        // the confirmed set like any other index.
        int setIndex = -1;
        if (mItemData != null)
        {
            setIndex= Hero.playerData.InventoryBag.items.IndexOf(mItemData);
        }
        else if (mMachineData != null)
        {
            setIndex = Hero.playerData.MachineDataList.IndexOf(mMachineData);
        }

        if (GameGlobal.ConfirmAnalyzeItems.Contains(setIndex))
        {
            GameGlobal.ConfirmAnalyzeItems.Remove(setIndex);
            GameObject.FindObjectOfType<UI_Analyze>().UpdateAnalyzeItem();
        }
        else
        {
            GameObject mBagRoot = GameObject.FindObjectOfType<UI_Analyze>().BagRoot;
            mBagRoot.SetActive(true);
            GameGlobal.DoSomethingBeforeLoadMore(0, false);
            GameGlobal.AddSomeItem("BagOffset_1", "AnalyzeItem");

            // Both branches copy the same way; any other mode leaves StartAnalyzeItems unchanged.
            if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.SpriteSoul)
            {
                GameGlobal.StartAnalyzeItems.Clear();
                foreach (int obj in GameGlobal.ConfirmAnalyzeItems)
                {
                    GameGlobal.StartAnalyzeItems.Add(obj);
                }
            }
            else if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.GeneralSoul)
            {
                GameGlobal.StartAnalyzeItems.Clear();
                foreach (int obj in GameGlobal.ConfirmAnalyzeItems)
                {
                    GameGlobal.StartAnalyzeItems.Add(obj);
                }
            }
            GameObject.FindObjectOfType<UI_Analyze>().LoadHandAnalyzeItem(true);
        }
    }
}
