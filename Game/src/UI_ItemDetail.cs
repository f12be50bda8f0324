/*
 * Fills an item detail panel from the item in curItemData. The caller sets curItemData, curItemPos
 * and isCouldUp, then calls UpDateItem, which looks up the item's definition in
 * ItemParser.ItemDefInfos. It writes the icon, description, name, level, star row and attribute
 * labels. The item type decides which stats appear and whether the regular attribute panel or the
 * alternate panel under CurAttribute_1 is shown, and a last step picks the upgrade and
 * change-equipment buttons. All state lives in the serialized fields below, so each call rewrites
 * the labels it reaches.
 */
using Common;
using Robot;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具详情显示
/// </summary>
public class UI_ItemDetail :MonoBehaviour {

    /// <summary>
    /// Rebuilds the panel for the current item. The four action buttons are hidden first, so an
    /// early return for a null item or an unknown DefId leaves them hidden while the labels keep
    /// what the previous call wrote.
    /// </summary>
    public void UpDateItem() {
        // The talisman, pavilion and currency-like branches clear this; while it stays true, the
        // final damage and final reduction rows are filled at the end.
        bool isHasAttribute = true;
        SmeltUp.SetActive(false);
        PowerUp.SetActive(false);
        PhaseUp.SetActive(false);
        ChangeEquip.SetActive(false);
        if (curItemData == null) {
            return;
        }
        if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
            return;

        // Defaults to the regular attribute panel. Only the talisman branch swaps to the alternate
        // one, so this reset stops a previous talisman view from lingering.
        CurAttribute.transform.parent.gameObject.SetActive(true);
        CurAttribute_1.transform.parent.gameObject.SetActive(false);
        ItemDef curItemDef = ItemParser.ItemDefInfos[curItemData.DefId];
        GameGlobal.SetItemIcon(ItemImg, curItemDef.ImageName);
        // The description is prefixed with two full-width spaces, which act as a first-line indent
        // in the label.
        ItemDec.GetComponent<UILabel>().text = ("　　" + curItemDef.Desc);
        ItemTypeInfo.text = curItemDef.Desc_2;
        WeaponInfo.text = string.Empty;
        // Reset on each call because the pavilion branch overwrites this heading with a different
        // title.
        Tit_1.text = "强化加成";
        // Shows only the star whose one-based position equals itemLevel. With itemLevel 3,
        // StarList[2] is turned on and every other star off; a level outside the list's range
        // leaves all stars off.
        foreach (var curgo in StarList) {
            curgo.SetActive(false);
            if (StarList.IndexOf(curgo) + 1 == (int)curItemDef.itemLevel)
                curgo.SetActive(true);
        }

        // Each type branch writes current values into CurAttribute and the definition's additions
        // into AddAttribute. A nonzero smelt bonus is appended after the base value: attack 120
        // with SmeltUpNum[0] = 15 reads 攻击:120    (   +15) followed by a newline.
        if (curItemDef.itemType == ItemType.IT_WeaponNear) {
            CurAttribute.GetComponent<UILabel>().text = ("攻击:" + curItemData.GetAttack());
            // Index 0 of SmeltUpNum is paired with attack here; the armor branches below pair
            // index 3 with life, 1 with physical defense and 2 with magic defense.
            if (curItemData.SmeltUpNum [0] != 0) {
                CurAttribute.GetComponent<UILabel>().text += ("    (   +" + curItemData.SmeltUpNum [0] + ")" + '\n');
            } else {
                CurAttribute.GetComponent<UILabel>().text += ('\n');
            }
            CurAttribute.GetComponent<UILabel>().text += ("命中:" + curItemData.GetAttackRate());
            AddAttribute.GetComponent<UILabel>().text = ("攻击加成:+" + curItemDef.Attack_Add + '\n');
            AddAttribute.GetComponent<UILabel>().text += ("命中加成:+" + curItemDef.AttackRate_Add);
            // Equipment shows LevelUpNum as its level, while talismans and pavilion items further
            // down show PhaseUpNum.
            CurLv.text = ("Lv：" + curItemData.LevelUpNum.ToString());
            Name.text = curItemDef.ItemName;
            WeaponInfo.text = GameGlobal.GetWeaponTypeInfo(curItemDef);
        } else if (curItemDef.itemType == ItemType.IT_ArmorDef) {
            CurAttribute.GetComponent<UILabel>().text = ("生命:" + curItemData.GetLife().ToString());
            if (curItemData.SmeltUpNum [3] != 0) {
                CurAttribute.GetComponent<UILabel>().text += ("    (   +" + curItemData.SmeltUpNum [3] + ")" + '\n');
            } else {
                CurAttribute.GetComponent<UILabel>().text += ('\n');
            }
            CurAttribute.GetComponent<UILabel>().text += ("物防:" + curItemData.GetDef().ToString());
            if (curItemData.SmeltUpNum [1] != 0) {
                CurAttribute.GetComponent<UILabel>().text += ("    (   +" + curItemData.SmeltUpNum [1] + ")");
            } else {
                CurAttribute.GetComponent<UILabel>().text += ('\n');
            }
     
            AddAttribute.GetComponent<UILabel>().text = ("生命加成:+" + curItemDef.Life_Add + '\n');
            AddAttribute.GetComponent<UILabel>().text += ("物防加成:+" + curItemDef.Def_Add);
            
            CurLv.text = ("Lv：" + curItemData.LevelUpNum.ToString());
            Name.text = curItemDef.ItemName;
        } else if (curItemDef.itemType == ItemType.IT_MagicArmorDef) {
            CurAttribute.GetComponent<UILabel>().text = ("生命:" + curItemData.GetLife().ToString());
            if (curItemData.SmeltUpNum [3] != 0) {
                CurAttribute.GetComponent<UILabel>().text += ("    (   +" + curItemData.SmeltUpNum [3] + ")" + '\n');
            } else {
                CurAttribute.GetComponent<UILabel>().text += ('\n');
            }
            CurAttribute.GetComponent<UILabel>().text += ("法防:" + curItemData.GetDefMagic().ToString());
            if (curItemData.SmeltUpNum [2] != 0) {
                CurAttribute.GetComponent<UILabel>().text += ("    (   +" + curItemData.SmeltUpNum [2] + ")");
            } else {
                CurAttribute.GetComponent<UILabel>().text += ('\n');
            }
         
            AddAttribute.GetComponent<UILabel>().text = ("生命加成:+" + curItemDef.Life_Add + '\n');
            AddAttribute.GetComponent<UILabel>().text += ("法防加成:+" + curItemDef.DefMagic_Add);
      
            CurLv.text = ("Lv：" + curItemData.LevelUpNum.ToString());
            Name.text = curItemDef.ItemName;
        } else if (curItemDef.itemType == ItemType.IT_WeaponFar) {
            CurAttribute.GetComponent<UILabel>().text = ("攻击:" + curItemData.GetAttack().ToString());
            if (curItemData.SmeltUpNum [0] != 0) {
                CurAttribute.GetComponent<UILabel>().text += ("    (   +" + curItemData.SmeltUpNum [0] + ")" + '\n');
            } else {
                CurAttribute.GetComponent<UILabel>().text += ('\n');
            }
            CurAttribute.GetComponent<UILabel>().text += ("回避:" + curItemData.GetDodgeRate().ToString());
            AddAttribute.GetComponent<UILabel>().text = ("攻击加成:+" + curItemDef.Attack_Add + '\n');
            AddAttribute.GetComponent<UILabel>().text += ("回避加成:+" + curItemDef.DodgeRate_Add);
            
            CurLv.text = ("Lv：" + curItemData.LevelUpNum.ToString());
            Name.text = curItemDef.ItemName;
        } else if (curItemDef.itemType == ItemType.IT_TalismanAttack) {
            CurAttribute.GetComponent<UILabel>().text = ("命中:" + curItemData.GetAttackRate().ToString() + '\n');
            CurAttribute.GetComponent<UILabel>().text += ("法防:" + curItemData.GetDefMagic().ToString());
            if (curItemData.SmeltUpNum [2] != 0) {
                CurAttribute.GetComponent<UILabel>().text += ("    (   +" + curItemData.SmeltUpNum [2] + ")");
            } else {
                CurAttribute.GetComponent<UILabel>().text += ('\n');
            }
           
            AddAttribute.GetComponent<UILabel>().text = ("命中加成:+" + curItemDef.AttackRate_Add + '\n');
            AddAttribute.GetComponent<UILabel>().text += ("法防加成:+" + curItemDef.DefMagic_Add);

            CurLv.text = ("Lv：" + curItemData.LevelUpNum.ToString());
            Name.text = curItemDef.ItemName;
        } else if (curItemDef.itemType == ItemType.IT_Talisman) {
            isHasAttribute = false;
            CurAttribute.transform.parent.gameObject.SetActive(false);
            CurAttribute_1.transform.parent.gameObject.SetActive(true);
            // Talismans use the alternate panel. When the definition lists a skill that
            // SkillParser knows, the first skill's description goes into the child named
            // SkillInfoAttribute. The Length check guards the index into AddSkillID, and without a
            // known skill that label is left unchanged.
            if (curItemDef.AddSkillID.Length > 0 && SkillParser.SkillDefInfos.ContainsKey(curItemDef.AddSkillID[0])) {
                var curLbl = CurAttribute_1.transform.parent.FindChild("SkillInfoAttribute").GetComponent<UILabel>();
                var curSkillDef = SkillParser.SkillDefInfos[curItemDef.AddSkillID[0]];
                curLbl.text = ("　　" + curSkillDef.Desc);
            }
            CurAttribute_1.GetComponent<UILabel>().text = ("攻击:" + curItemData.GetAttack().ToString() + '\n');
            CurAttribute_1.GetComponent<UILabel>().text += ("生命:" + curItemData.GetLife().ToString());
            
            AddAttribute_1.GetComponent<UILabel>().text = ("攻击加成:+" + curItemDef.Attack_Add + '\n');
            AddAttribute_1.GetComponent<UILabel>().text += ("生命加成:+" + curItemDef.Life_Add);
            
            CurLv.text = ("Lv：" + curItemData.PhaseUpNum.ToString());
            Name.text = curItemDef.ItemName;
        } else if (curItemDef.itemType == ItemType.IT_PavilionDef) {
            // Pavilion items show every value as a percentage and retitle the bonus heading; they
            // skip the final damage rows.
            Tit_1.text = "进阶加成";
            isHasAttribute = false;
            CurAttribute.GetComponent<UILabel>().text = ("攻击:" + curItemData.GetAttack() + "%"+'\n');
            CurAttribute.GetComponent<UILabel>().text += ("物防:" + curItemData.GetDef().ToString() + "%" + '\n');
            CurAttribute.GetComponent<UILabel>().text += ("法防:" + curItemData.GetDefMagic().ToString() + "%" + '\n');
            CurAttribute.GetComponent<UILabel>().text += ("生命:" + curItemData.GetLife() + "%");
            
            AddAttribute.GetComponent<UILabel>().text = ("攻击加成:+" + curItemDef.Attack_Add + "%" + '\n');
            AddAttribute.GetComponent<UILabel>().text += ("物防加成:+" + curItemDef.Def_Add + "%" + '\n');
            AddAttribute.GetComponent<UILabel>().text += ("法防加成:+" + curItemDef.DefMagic_Add + "%" + '\n');
            AddAttribute.GetComponent<UILabel>().text += ("生命加成:+" + curItemDef.Life_Add + "%");
            
            CurLv.text = ("Lv：" + curItemData.PhaseUpNum.ToString());
            Name.text = curItemDef.ItemName;
        } else if (curItemDef.itemType == ItemType.IT_Money ||
                   curItemDef.itemType == ItemType.IT_CardPiece ||
                   curItemDef.itemType == ItemType.IT_TalismanPart) {
            // Currency, card piece and talisman part items have no stats: the type line and both
            // attribute panels are blanked, and only the name and level remain.
            ItemTypeInfo.text = string.Empty;
            isHasAttribute = false;
            CurAttribute.GetComponent<UILabel>().text = string.Empty;
            CurAttribute_1.GetComponent<UILabel>().text = string.Empty;
            
            AddAttribute.GetComponent<UILabel>().text = string.Empty;
            AddAttribute_1.GetComponent<UILabel>().text = string.Empty;

            CurLv.text = ("Lv：" + curItemData.LevelUpNum.ToString());
            Name.text = curItemDef.ItemName;
        
        }
        // Index 4 feeds the final damage row and index 5 the final reduction row. Positive values
        // get an explicit plus sign and negative ones keep their minus: 5 shows +5, -3 shows -3,
        // and 0 shows 0.
        if (isHasAttribute) {
            TitText_3.text = "最终伤害：";
            TitText_4.text = "最终免伤：";
            Attribute_3.text = curItemData.SmeltUpNum [4].ToString();
            if (curItemData.SmeltUpNum [4] < 0) {
                Attribute_3.text = curItemData.SmeltUpNum [4].ToString();
            } else if (curItemData.SmeltUpNum [4] > 0) {
                Attribute_3.text = ("+" + curItemData.SmeltUpNum [4].ToString());
            }

            Attribute_4.text = curItemData.SmeltUpNum [5].ToString();
            if (curItemData.SmeltUpNum [5] < 0) {
                Attribute_4.text = curItemData.SmeltUpNum [5].ToString();
            } else if (curItemData.SmeltUpNum [5] > 0) {
                Attribute_4.text = ("+" + curItemData.SmeltUpNum [5].ToString());
            }
        } else {
            TitText_3.text = string.Empty;
            TitText_4.text = string.Empty;
            Attribute_3.text = string.Empty;
            Attribute_4.text = string.Empty;
        }

        // Upgrade buttons appear only when the opener allows upgrades. Currency-like types,
        // including IT_Coin, return with all buttons still hidden. Talisman and pavilion items get
        // the phase-up button, and every other type gets smelt and power-up.
        if (isCouldUp) {
            if (curItemDef.itemType == ItemType.IT_Money ||
                curItemDef.itemType == ItemType.IT_Coin ||
                curItemDef.itemType == ItemType.IT_CardPiece ||
                curItemDef.itemType == ItemType.IT_TalismanPart) {
                return;
            }
            if (curItemDef.itemType == ItemType.IT_Talisman ||
                curItemDef.itemType == ItemType.IT_PavilionDef) {
                PhaseUp.SetActive(true);
            } else {
                SmeltUp.SetActive(true);
                PowerUp.SetActive(true);
            }
            // ChangeEquip is offered only when curItemPos holds a slot other than EquipPos_NULL.
            if (curItemPos == EquipPos.EquipPos_NULL)
                return;
            ChangeEquip.SetActive(true);
        }
    }

	/// <summary>
	/// Set by whoever opens the panel; when false, UpDateItem leaves every action button hidden.
	/// </summary>
	public bool	isCouldUp;
	public GameObject 	ItemImg;
	public UILabel		ItemDec;
	public UILabel      WeaponInfo;
	public UILabel      ItemTypeInfo;
	public UILabel TitText_3;
	public UILabel TitText_4;
	public UILabel Attribute_3;
	public UILabel Attribute_4;
	public UILabel		CurLv;
	public UILabel		Name;
	/// <summary>
	/// Regular attribute label; its parent object is the panel toggled against the parent of
	/// CurAttribute_1.
	/// </summary>
	public UILabel CurAttribute;
	/// <summary>
	/// Alternate attribute label, used only for talismans; it shares a parent with the
	/// SkillInfoAttribute label.
	/// </summary>
	public UILabel CurAttribute_1;
	public UILabel AddAttribute;
	public UILabel AddAttribute_1;
	public UILabel Tit_1;
	/// <summary>
	/// The item to show. It must be set before UpDateItem, which only hides the buttons while it is
	/// null.
	/// </summary>
	public ItemData 	curItemData = null;
	public GameObject PowerUp;
	public GameObject SmeltUp;
	public GameObject PhaseUp;
	public GameObject ChangeEquip;
	/// <summary>
	/// Slot of the displayed item; any value but EquipPos_NULL shows the change-equipment button
	/// when upgrades are allowed.
	/// </summary>
	public EquipPos   curItemPos = EquipPos.EquipPos_NULL;
    /// <summary>
    /// Star objects in display order; each one's list position plus one is compared to the
    /// definition's itemLevel.
    /// </summary>
    public List<GameObject> StarList = new List<GameObject>();
}
