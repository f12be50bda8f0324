/*
 * Reads reward definitions into a static dictionary keyed by the first column. Each row gives two
 * money amounts, then one item ID and count pair per ItemArray slot, then a machine ID.
 */
using System.Collections.Generic;
using Common;
using Robot;

namespace Robot {
    public class RewardParser : ConfigParserBase
    {
        public static Dictionary<int, RewardDef> RewardDefInfos = new Dictionary<int, RewardDef>();
        public override void ReadOneLine()
        {
            RewardDef curValue = new RewardDef();
            int DefID = ReadNumber();
            curValue.Rewards_Money1 = ReadNumber();
            curValue.Rewards_Money2 = ReadNumber();
            for (int i = 0; i < curValue.ItemArray.Length; i++)
            {
                // Each slot gets a fresh object, so rows never share item entries.
                curValue.ItemArray[i] = new ItemArrayDef();
                curValue.ItemArray[i].ItemID = ReadNumber();
                curValue.ItemArray[i].ItemNum = ReadNumber();
            }
            curValue.RewardsMachineID = ReadNumber();
            // The first row with an ID wins. Later duplicates are read fully and then dropped.
            if (RewardDefInfos.ContainsKey(DefID))
            {
                return;
            }
            RewardDefInfos[DefID] = curValue;
        }

        public override void OnReset()
        {
            RewardDefInfos.Clear();
        }
    }
}
