/*
 * Reads rows of a name and an MD5 string into the static DownloadDefInfos map.
 */
namespace Common
{
	using System.Collections.Generic;

	public class DownloadParser : ConfigParserBase
	{
		public static Dictionary<string,DownloadDef> DownloadDefInfos = new Dictionary<string,DownloadDef>();

		public override void ReadOneLine()
		{
			string modelName = base.ReadString();
			DownloadDef task = new DownloadDef();
			task.MD5_Code = base.ReadString();

			// Both columns are read before this check; the first row for a name wins.
			if (DownloadDefInfos.ContainsKey(modelName))
				return;
			DownloadDefInfos[modelName] = task;
		}
	}
}
