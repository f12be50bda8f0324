/*
 * Appends one ServerListDef per row, in file order with duplicates kept, to a static list that
 * OnReset empties.
 */
namespace Common
{
	using System.Collections.Generic;

	public class ServerListParser : ConfigParserBase
	{
		public static List<ServerListDef> ServerListDefInfos = new List<ServerListDef>();

		public override void ReadOneLine()
		{
			ServerListDef task = new ServerListDef();
			task.Name = base.ReadString();
			task.LinkIP = base.ReadString();

			ServerListDefInfos.Add(task);
		}

		public override void OnReset()
		{
			ServerListDefInfos.Clear();
		}
	}
}
