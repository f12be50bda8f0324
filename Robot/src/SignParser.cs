/*
 * Reads daily sign-in rewards into a static dictionary keyed by DayIndex. The columns are read in
 * this order: item pairs for each ItemArray slot, two money amounts, one extra reward item, then a
 * machine ID.
 */
using System.Collections.Generic;
using Common;
using Robot;

namespace Robot {
    public class SignParser : ConfigParserBase
    {
        public static Dictionary<int, SignDef> SignDefInfos = new Dictionary<int, SignDef>();
        public override void ReadOneLine()
        {
            SignDef curValue = new SignDef();
            curValue.DayIndex = ReadNumber();
            for (int i = 0; i < curValue.ItemArray.Length; i++)
            {
                curValue.ItemArray[i] = new ItemArrayDef();
                curValue.ItemArray[i].ItemID = ReadNumber();
                curValue.ItemArray[i].ItemNum = ReadNumber();
            }
            curValue.Rewards_Money1 = ReadNumber();
            curValue.Rewards_Money2 = ReadNumber();
            // RewardsItem is written in place rather than created here, unlike the ItemArray slots
            // above.
            curValue.RewardsItem.ItemID = ReadNumber();
            curValue.RewardsItem.ItemNum = ReadNumber();
            curValue.RewardsMachineID = ReadNumber();
            // When a DayIndex appears twice, the first row is kept.
            if (SignDefInfos.ContainsKey(curValue.DayIndex))
            {
                return;
            }
            SignDefInfos[curValue.DayIndex] = curValue;
        }

        public override void OnReset()
        {
            SignDefInfos.Clear();
        }
    }
}
