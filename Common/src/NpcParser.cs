/*
 * Keys NpcDef rows by the leading id, and the first row per id wins. The last column is cast
 * straight to NpcType, so numbers without a named member are kept as-is.
 */
namespace Common
{
	using System.Collections.Generic;
	using Common;

	public class NpcParser : ConfigParserBase
	{
		public static Dictionary<int,NpcDef> NpcDefInfos = new Dictionary<int,NpcDef>();

		public override void ReadOneLine()
		{
			NpcDef NpcDef = new NpcDef();
			int Id = base.ReadNumber();
			NpcDef.NpcName = base.ReadString();
			NpcDef.Desc = base.ReadString();
			NpcDef.ModelName = base.ReadString();
			NpcDef.npcType = (NpcType)base.ReadNumber();

			if (NpcDefInfos.ContainsKey(Id))
				return;
			NpcDefInfos[Id] = NpcDef;
		}
	}
}
