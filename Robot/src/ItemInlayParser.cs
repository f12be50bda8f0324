/*
 * Stores one gem item ID per row in a static list, in file order. Rows with the same ID are all
 * kept.
 */
using System.Collections.Generic;
using Common;
using Robot;

namespace Robot {
    public class ItemInlayParser : ConfigParserBase
    {
        public static List<ItemInlayDef> ItemInlayDefInfos = new List<ItemInlayDef>();
        public override void ReadOneLine()
        {
            ItemInlayDef curValue = new ItemInlayDef();
            curValue.GemItemID = ReadNumber();
            ItemInlayDefInfos.Add(curValue); 
        }

        public override void OnReset()
        {
            ItemInlayDefInfos.Clear();
        }
    }
}
