/*
 * Appends every row's string to LoadingNoticeDefInfos, duplicates included; GetRandomStr picks one
 * uniformly through GlobalDefine.rand.
 */
namespace Common
{
	using System;
	using System.Collections.Generic;
	using Common;

	public class LoadingNoticeParser : ConfigParserBase
	{
		public static List<string> LoadingNoticeDefInfos = new List<string>();

		public override void ReadOneLine()
		{
            string info = base.ReadString();
  

            LoadingNoticeDefInfos.Add(info);
		}

        public override void OnReset()
        {
            LoadingNoticeDefInfos.Clear();
        }

        public static string GetRandomStr()
        {
            // With an empty list, Next(0, 0) returns 0 and the indexer throws
            // ArgumentOutOfRangeException.
            int Id = GlobalDefine.rand.Next(0, LoadingNoticeDefInfos.Count);
            return LoadingNoticeDefInfos[Id];
        }
	}
}
