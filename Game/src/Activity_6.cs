/*
 * Shows a secret shop that refreshes every two hours. Enabling shows two currency balances and
 * requests the shop. UpdateSecretShop fills pooled slots from shop 100 using
 * GameGlobal.CurrSecretShopIndexs, and Update redraws the refresh countdown once a second.
 * ResetSecretShop asks for confirmation before a paid refresh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Robot;
using Common;

public class Activity_6 : MonoBehaviour 
{
    public UILabel TimeText;
    private float ShowTime;
    /// <summary>
    /// Already set by OnEnable, so the timer runs before UpdateSecretShop has shown its label.
    /// </summary>
    public bool isStart;

    public UILabel MoneyLabel;
    public UILabel SoulLabel;

    public List<GameObject> SecretShopItems = new List<GameObject>();

    private void OnEnable()
    {
        isStart = true;
        TimeText.gameObject.SetActive(false);

        MoneyLabel.text = Robot.Hero.playerData.Money[3].ToString();
        SoulLabel.text = Robot.Hero.playerData.Money[2].ToString();
        PK_GetSecretShop_SYN cmd = new PK_GetSecretShop_SYN();
        Global.Send(cmd, true);
    }

    void Update()
    {
        if (!isStart)
            return;
        ShowTime -= Time.deltaTime;
        if (ShowTime <= 0)
        {
            // Counts down to two hours. After 0:45:30 elapsed this shows 1:14:29.
            TimeSpan curTime = DateTime.Now - Robot.Hero.playerData.activityData.SecretShopTime;
            TimeText.text = (1-curTime.Hours).ToString() + ":" + (60 - curTime.Minutes - 1).ToString() + ":" + (60 - curTime.Seconds - 1).ToString()+"后自动刷新";
            ShowTime = 1;

            // Once two hours have passed, the request is sent again on every one-second tick until
            // SecretShopTime moves forward.
            if (curTime.TotalHours >= 2)
            {
                PK_GetSecretShop_SYN cmd = new PK_GetSecretShop_SYN();
                Global.Send(cmd, true);
            }
        }
    }
   
    public void UpdateMoney()
    {
        MoneyLabel.text = Robot.Hero.playerData.Money[3].ToString();
        SoulLabel.text = Robot.Hero.playerData.Money[2].ToString();
    }

    public void UpdateSecretShop()
    {
        GameObject Items = GameObject.Find("ShopItems");
        if (Items == null)
            return;
        GameObject grid = GameObject.Find("Grid");
        // Ten slot objects are created only the first time. They are kept in SecretShopItems and
        // reused on later refreshes.
        if (grid.transform.childCount == 0)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject item = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "SecretShopItem",typeof(GameObject))));
                Helper.Bind(grid.transform, item, false);
                SecretShopItems.Add(item);
                item.SetActive(false);
            }
        }
        if (!Robot.ShopParser.ShopDefInfos.ContainsKey(100))
            return;

        List<ShopDef> curShopDefs = ShopParser.ShopDefInfos[100];
        int i2 = 0;
        //遍历每个格子
        foreach (int index in GameGlobal.CurrSecretShopIndexs)
        {
            // Each stored index selects a row of shop 100. If the row's item is not in
            // ItemDefInfos, the slot is skipped without advancing i2.
            ShopDef curShopDef = curShopDefs[index];
            if (!Robot.ItemParser.ItemDefInfos.ContainsKey(curShopDef.DefId))
                continue;
            Robot.ItemDef curItemDef = Robot.ItemParser.ItemDefInfos[curShopDef.DefId];

            GameObject Item = SecretShopItems[i2];
            Item.SetActive(true);
            Item.GetComponent<ShopItem>().index = index;
            Item.GetComponent<ShopItem>().DefID = curShopDef.DefId;
            Item.GetComponent<ShopItem>().ShopID = 100;
            Item.GetComponent<ShopItem>().UpdateItem();
            i2++;
        }
        // The scroll view and grid are reset so the refilled slots are laid out again.
        Items.GetComponent<UIScrollView>().ResetPosition();
        grid.GetComponent<UIGrid>().repositionNow = true;

        isStart = true;
        TimeText.gameObject.SetActive(true);
        TimeSpan curTime = DateTime.Now - Robot.Hero.playerData.activityData.SecretShopTime;
        TimeText.text = (1 - curTime.Hours).ToString() + ":" + (60 - curTime.Minutes - 1).ToString() + ":" + (60 - curTime.Seconds - 1).ToString() + "后自动刷新";
    }

    void ResetSecretShop()
    {
        // A refresh happens only through the confirm dialog's UI_Confirm.ResetSecretShop action.
        GameGlobal.UpdateConfirm("刷新将消耗10灵石，是否刷新？",UI_Confirm.ResetSecretShop);
    }
}
