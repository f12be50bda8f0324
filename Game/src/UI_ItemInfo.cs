/*
 * Fills the name and two info labels of a popup from item or machine definitions, then destroys
 * the popup. UpdateInfo restarts the countdown each time it runs, and Update counts it down every
 * frame, calling OnClick once it reaches zero.
 */
using Common;
using Robot;
using UnityEngine;

/// <summary>
/// 点击后掉落箱显示物品属性面板
/// </summary>

public class UI_ItemInfo : MonoBehaviour {
    public UISprite Img;
    public UILabel Name;
    public UILabel info_1;
    public UILabel info_2;

    /// <summary>
    /// -1 means unset; with both ids at -1, UpdateInfo only restarts the timer.
    /// </summary>
    public int ItemDefID = -1;
    public int MachineDefID = -1;
    /// <summary>
    /// Starts at two seconds, so a panel that never gets UpdateInfo still closes itself.
    /// </summary>
    private float TimeDuration = 2.0f;

    void Update()
    {
        // Closes itself two seconds after the last UpdateInfo, which resets the timer.
        TimeDuration -= Time.deltaTime;
        if (TimeDuration > 0)
            return;
        OnClick();
    }

    /// <summary>
    /// InfoType 1 shows the item description, 2 the first linked skill's description; other values
    /// leave info_2 unchanged. ItemDefID takes precedence over MachineDefID.
    /// </summary>
    public void UpdateInfo(int InfoType)
    {
        TimeDuration = 2.0f;
        if(ItemDefID != -1)
        {
            // An unknown id returns after the timer reset and leaves the labels unchanged.
            if (!ItemParser.ItemDefInfos.ContainsKey(ItemDefID))
                return;
            ItemDef curItemDef = ItemParser.ItemDefInfos[ItemDefID];
            Name.text = curItemDef.ItemName;
            info_1.text = curItemDef.Desc_2;
            if(InfoType == 1)
            {
                info_2.text = "　　"+curItemDef.Desc;
            }
            else if(InfoType ==2)
            {
                // Guards against an empty AddSkillID array and unknown skills; in either case
                // info_2 keeps its previous text.
                if (curItemDef.AddSkillID.Length > 0 && SkillParser.SkillDefInfos.ContainsKey(curItemDef.AddSkillID[0]))
                {
                    SkillDef curSkillDef = SkillParser.SkillDefInfos[curItemDef.AddSkillID[0]];
                    info_2.text = "　　" + curSkillDef.Desc;
                }
            }
        }
        else if(MachineDefID != -1)
        {
            if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
                return;
            MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];
            Name.text = curMachineDef.MachineName;
            info_1.text = curMachineDef.Desc_2;
            info_2.text = "　　" + curMachineDef.Desc;
        }
    }

    public void OnClick()
    {
        Destroy(gameObject);
    }
}
