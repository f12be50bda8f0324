/*
 * Same row format as ExpParser, but fills the separate VIP_ExpDefInfos read by VIP_Data.AddExp.
 * The first row per level wins and OnReset clears it.
 */
namespace Common
{
	using System.Collections.Generic;
	using Common;

	public class VIP_ExpParser : ConfigParserBase
	{
		public static Dictionary<int,ExpDef> VIP_ExpDefInfos = new Dictionary<int,ExpDef>();

		public override void ReadOneLine()
		{
			ExpDef ExpDef = new ExpDef();
			ExpDef.level = base.ReadNumber();
			ExpDef.maxExp = base.ReadFloat();

			if (VIP_ExpDefInfos.ContainsKey(ExpDef.level))
				return;
			VIP_ExpDefInfos[ExpDef.level] = ExpDef;
		}

		public override void OnReset()
		{
			VIP_ExpDefInfos.Clear();
		}
	}
}
