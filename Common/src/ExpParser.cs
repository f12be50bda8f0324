/*
 * Fills static ExpDefInfos from rows of level and threshold, keeping the first row per level;
 * OnReset empties it.
 */
namespace Common
{
	using System.Collections.Generic;
	using Common;

	public class ExpParser : ConfigParserBase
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
