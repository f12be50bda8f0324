/*
 * Reads bond definitions into a static dictionary keyed by the row's first column. That key is not
 * stored on the definition. LimitMachine gets a fixed number of columns, set by its array length.
 */
using System.Collections.Generic;
using Common;
using Robot;

namespace Robot
{
    public class FettersParser : ConfigParserBase
    {
        public static Dictionary<int, FettersDef> FettersDefInfos = new Dictionary<int, FettersDef>();
        public override void ReadOneLine()
        {
            FettersDef curValue = new FettersDef();
            int DefID = ReadNumber();
            curValue.Name = ReadString();
            curValue.Desc = ReadString();
            curValue.curFettersType = (FettersType)ReadNumber();
            string strSkillShowData = ReadString();
            for (int i = 0; i < curValue.LimitMachine.Length; i++)
            {
                curValue.LimitMachine[i] = ReadNumber();
            }
            curValue.LimitItemDefID = ReadNumber();
            curValue.type = (FettersAttributeType)ReadNumber();
            curValue.AddRate = ReadNumber();

            // Every column is read before this check, so a repeated ID drops the row without
            // misaligning later ones; the first row with an ID wins.
            if (FettersDefInfos.ContainsKey(DefID))
            {
                return;
            }
            FettersDefInfos[DefID] = curValue;
        }

        public override void OnReset()
        {
            FettersDefInfos.Clear();
        }
    }
}
