/*
 * Same row format as ExpParser, but fills its own static table read by GuildData.AddExp. The first
 * row per level wins and OnReset clears it.
 */
namespace Common
{
	using System.Collections.Generic;
	using Common;

	public class GuildExpParser : ConfigParserBase
	{
		public static Dictionary<int,ExpDef> ExpDefInfos = new Dictionary<int,ExpDef>();

		public override void ReadOneLine()
		{
			ExpDef ExpDef = new ExpDef();
			ExpDef.level = base.ReadNumber();
			ExpDef.maxExp = base.ReadFloat();

			if (ExpDefInfos.ContainsKey(ExpDef.level))
				return;
			ExpDefInfos[ExpDef.level] = ExpDef;
		}

		public override void OnReset()
		{
			ExpDefInfos.Clear();
		}
	}
}
