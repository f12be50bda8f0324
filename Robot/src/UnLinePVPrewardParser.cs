/*
 * Reads offline PVP rewards into a static dictionary keyed by the first column. Each row gives
 * three money amounts and one item reward. The lookup falls back to the entry with ID 500 when the
 * requested ID is missing.
 */
using System.Collections.Generic;
using Common;
using Robot;

namespace Robot {
    public class UnLinePVPrewardParser : ConfigParserBase
    {
        public static Dictionary<int,UnLinePVPrewardDef> UnLinePVPrewardDefInfos = new Dictionary<int, UnLinePVPrewardDef>();
        public override void ReadOneLine()
        {
            int DefID = ReadNumber();
            UnLinePVPrewardDef curValue = new UnLinePVPrewardDef();
            curValue.Money5 = ReadNumber();
            curValue.Money1 = ReadNumber();
            curValue.Money2 = ReadNumber();
            // curItemPreward is filled in place; no new object is created for it.
            curValue.curItemPreward.ItemID = ReadNumber();
            curValue.curItemPreward.ItemNum = ReadNumber();
            // When an ID appears twice, the first row is kept.
            if (UnLinePVPrewardDefInfos.ContainsKey(DefID))
            {
                return;
            }
            UnLinePVPrewardDefInfos[DefID] = curValue;
        }

        public override void OnReset()
        {
            UnLinePVPrewardDefInfos.Clear();
        }

        /// <summary>
        /// 有次等级 ， 每人都可以有
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static UnLinePVPrewardDef GetPVPscoreDef(int id)
        {
            // An ID found in the table is returned directly.
            if (UnLinePVPrewardDefInfos.ContainsKey(id))
            {
                return UnLinePVPrewardDefInfos[id];
            }
            //无此等级返回 最低一级
            return UnLinePVPrewardDefInfos[500];
        }
    }
}
