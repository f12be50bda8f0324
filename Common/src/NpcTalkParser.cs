/*
 * Groups talk lines by NPC id, appending every row so that one id holds all its lines in file
 * order. GetTalk returns one at random, or an empty string for an unknown id.
 */
namespace Common
{
	using System.Collections.Generic;
	using Common;

	public class NpcTalkParser : ConfigParserBase
	{
		public static Dictionary<int,List<string>> NpcTalkInfos = new Dictionary<int,List<string>>();

		public override void ReadOneLine()
		{
			int Id = base.ReadNumber();
			string talk = base.ReadString();

			if (NpcTalkInfos.ContainsKey(Id))
			{
				NpcTalkInfos[Id].Add(talk);
			}
			else
			{
				List<string> talkStrings = new List<string>();
				talkStrings.Add(talk);
				NpcTalkInfos[Id] = talkStrings;
			}
		}

        public static string GetTalk(int curNpcTalkId)
        {
            string str = "";
            if (NpcTalkInfos.ContainsKey(curNpcTalkId))
            {
                List<string> ss = NpcTalkInfos[curNpcTalkId];

                // Next() is never negative, so the modulo gives 0 to Count-1; each list starts
                // with one line, so Count is never zero.
                int index = GlobalDefine.rand.Next() % ss.Count;

                return ss[index];
            }
            return str;
        }
	}
}
