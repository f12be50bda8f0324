/*
 * Loads crafting recipes into a static dictionary keyed by recipe ID and answers recipe queries
 * from it. ReadOneLine reads one row's columns strictly in order, then stores the recipe unless
 * its ID is already present. GetComposeByType filters recipes by craft type. GetComposeByItemType
 * also checks each recipe's result against ItemParser or MachineParser, so those tables must
 * already be loaded when it runs. When asked, it can also keep only recipes for which the player
 * holds at least one listed material.
 */
using System.Collections.Generic;
using Common;
using Robot;

namespace Robot {
    public class ComposeParser : ConfigParserBase
    {
        /// <summary>
        /// Shared by every instance and read by the static queries; it stays filled until OnReset
        /// clears it.
        /// </summary>
        public static Dictionary<int, ComposeDef> ComposeDefInfos = new Dictionary<int, ComposeDef>();
        public override void ReadOneLine()
        {
            ComposeDef curValue = new ComposeDef();
            curValue._id = ReadNumber();
            curValue.ComposeFinishID = ReadNumber();
            curValue.composeType = (ComposeType)ReadNumber();
            curValue.NeedMachineID= ReadNumber();
            curValue.NeedMoney_1 = ReadNumber();
            curValue.NeedMoney_2 = ReadNumber();
            // The number of material pairs is fixed by the length of NeedComposeItems, not by the
            // row. Each pair takes two columns: item ID, then count.
            for (int i = 0; i < curValue.NeedComposeItems.Length;i++)
            {
                ComposeItem temp = new ComposeItem();
                temp.NeedItem = ReadNumber();
                temp.NeedItemNum = ReadNumber();
                curValue.NeedComposeItems[i] = temp;
            }
            // The whole row has already been read before this check, so a duplicate ID is dropped
            // without shifting later columns; the first row with an ID wins.
            if(ComposeDefInfos.ContainsKey(curValue._id))
            {
                return;
            }
            ComposeDefInfos[curValue._id] = curValue;
        }

        public override void OnReset()
        {
            ComposeDefInfos.Clear();
        }

        /// <summary>
        /// 合成选项
        /// </summary>
        /// <param name="curType"></param>
        /// <returns></returns>
        public static List<ComposeDef> GetComposeByType(ComposeType curType)
        {
            // Returns a new list that is empty when no recipe matches; order follows the
            // dictionary's enumeration.
            List<ComposeDef> listInfo = new List<ComposeDef>();

            foreach(var key in ComposeDefInfos.Values)
            {
                if (key.composeType != curType)
                {
                    continue;
                }
                listInfo.Add(key);
            }
            return listInfo;
        }

        /// <summary>
        /// 合成选项
        /// </summary>
        /// <param name="curType"></param>
        /// <returns></returns>
        public static List<ComposeDef> GetComposeByItemType(ComposeType curType,ItemType curItemType,bool GetHave)
        {
            List<ComposeDef> listInfo = new List<ComposeDef>();

            foreach (var key in ComposeDefInfos.Values)
            {
                // Recipes of other craft types are skipped before any table lookup is made.
                if (curType != key.composeType)
                {
                    continue;
                }
                if (key.composeType == ComposeType.ComposeType_ItemToItem)
                {
                    // Item recipes whose result ID is missing from ItemParser are skipped, as are
                    // those whose result is not of the requested item type.
                    if (!ItemParser.ItemDefInfos.ContainsKey(key.ComposeFinishID))
                        continue;
                    var t = ItemParser.ItemDefInfos[key.ComposeFinishID];
                    if (t.itemType != curItemType)
                        continue;
                }
                else
                {
                    // For any other craft type the item type is ignored, and the result only has
                    // to exist as a machine definition.
                    if (!MachineParser.MachineDefInfos.ContainsKey(key.ComposeFinishID))
                        continue;
                }
                if(GetHave)
                {
                    // A single owned material is enough: the break stops the scan once the recipe
                    // is added, so it appears only once. Materials that have no item definition
                    // are skipped.
                    foreach (var temp in key.NeedComposeItems)
                    {
                        if (!ItemParser.ItemDefInfos.ContainsKey(temp.NeedItem))
                            continue;
                        var tItemInfo = ItemParser.ItemDefInfos[temp.NeedItem];
                        // Piece items are looked up in the player's piece bag, all others in the
                        // main bag.
                        if (tItemInfo.IsPieceItem())
                        {
                            //拥有材料
                            if(Hero.playerData.InventoryBag_PieceItem.IsHave(temp.NeedItem))
                            {
                                listInfo.Add(key);
                                break;
                            }
                        }
                        else
                        {
                            //拥有材料
                            if (Hero.playerData.InventoryBag.IsHave(temp.NeedItem))
                            {
                                listInfo.Add(key);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    listInfo.Add(key);
                }
            }
            return listInfo;
        }
    }
}
