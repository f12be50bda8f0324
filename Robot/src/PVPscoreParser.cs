/*
 * Reads PVP score bands into a private list in file order. The row's first column is read but not
 * kept. GetPVPscoreDef maps a score to the band that contains it.
 */
using System;
using System.Collections.Generic;
using Common;
using Robot;

namespace Robot {
    public class PVPscoreParser : ConfigParserBase
    {
        private static List<PVPscoreDef> PVPscoreDefInfos = new List<PVPscoreDef>();
        public override void ReadOneLine()
        {
            PVPscoreDef curValue = new PVPscoreDef();
            int DefID = ReadNumber();
            curValue.Name = ReadString();
            curValue.MinScore = ReadNumber();
            curValue.MaxScore = ReadNumber();
            curValue.LoseNum = ReadNumber();
            curValue.LvUpLimitMaxNum = ReadNumber();
            curValue.LvUpLimitNeedNum = ReadNumber();
            curValue.LvUpLoseNum = ReadNumber();
            // List.Contains relies on PVPscoreDef's equality to decide whether a row is already
            // present.
            if (PVPscoreDefInfos.Contains(curValue))
            {
                return;
            }
            PVPscoreDefInfos.Add(curValue);
        }

        public override void OnReset()
        {
            PVPscoreDefInfos.Clear();
        }

        /// <summary>
        /// Both ends of a band are inclusive, and the first matching band in file order wins.
        /// Example: with bands 0–100 then 100–200, a score of 100 returns the first band. Returns
        /// null when no band covers the score.
        /// </summary>
        public static PVPscoreDef GetPVPscoreDef(int num)
        {
            foreach(var key in PVPscoreDefInfos)
            {
                if(key.MinScore <= num && num <= key.MaxScore)
                {
                    return key;
                }
            }
            return null;
        }
    }
}
