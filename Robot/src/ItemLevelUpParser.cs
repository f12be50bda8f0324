/*
 * Reads level-up cost rows into a static dictionary keyed by CurLevel. Each row fills CostMoney
 * with as many columns as the array holds.
 */
using System.Collections.Generic;
using Common;
using Robot;

namespace Robot {
    public class ItemLevelUpParser : ConfigParserBase
    {
        public static Dictionary<int, ItemLevelUpDef> ItemLevelUpDefInfos = new Dictionary<int, ItemLevelUpDef>();
        public override void ReadOneLine()
        {
            ItemLevelUpDef curValue = new ItemLevelUpDef();
            curValue.CurLevel = ReadNumber();
            for (int i = 0; i < curValue.CostMoney.Length;i++)
            {
                curValue.CostMoney[i] = ReadNumber();
            }
            // When a level appears twice, the first row is kept.
            if(ItemLevelUpDefInfos.ContainsKey(curValue.CurLevel))
            { 
                return;
            }
            ItemLevelUpDefInfos[curValue.CurLevel] = curValue;
        }

        public override void OnReset()
        {
            ItemLevelUpDefInfos.Clear();
        }
    }
}
