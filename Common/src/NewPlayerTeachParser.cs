/*
 * Maps the step id from the first column to a NewPlayerTeachDef. Later rows with the same id are
 * fully read but dropped, and OnReset empties the map.
 */
namespace Common
{
	using System.Collections.Generic;
	using Common;
	
	public class NewPlayerTeachParser : ConfigParserBase
	{
		public static Dictionary<int,NewPlayerTeachDef> NewPlayerTeachDefInfos = new Dictionary<int,NewPlayerTeachDef>();
		
		public override void ReadOneLine()
		{
			NewPlayerTeachDef task = new NewPlayerTeachDef();
			int type = base.ReadNumber();
			task.NextID = base.ReadNumber();
			task.JumpID = base.ReadNumber();
			task.SendID = base.ReadNumber();

			if (NewPlayerTeachDefInfos.ContainsKey(type))
				return;
			NewPlayerTeachDefInfos[type] = task;
		}

		public override void OnReset()
		{
			NewPlayerTeachDefInfos.Clear();
		}
	}
}
