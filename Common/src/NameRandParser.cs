/*
 * Builds random names from three static word lists. Each of the three parser subclasses appends
 * its rows to one list and clears that list on reset. GetNewName always draws from list 1, then
 * appends a draw from list 2 when sex is 1 or from list 3 when sex is 2; any other sex gives only
 * the list-1 part.
 */
namespace Common
{
	using System;
	using System.Collections.Generic;
	using Common;

	public class NameRandParser
	{
		public static List<string> NameRandInfos_1 = new List<string>();
		public static List<string> NameRandInfos_2 = new List<string>();
		public static List<string> NameRandInfos_3 = new List<string>();

		/// <summary>
		/// If a list it draws from is empty, Next(0, 0) returns 0 and the indexer throws. Example:
		/// sex 2, list 1 ["A"], list 3 ["b"] gives "Ab".
		/// </summary>
		public static string GetNewName(int sex)
		{
			string str = "";
			int num1 = GlobalDefine.rand.Next(0, NameRandInfos_1.Count);
			str += NameRandInfos_1[num1];

			switch (sex)
			{
				case 1:
					int num2 = GlobalDefine.rand.Next(0, NameRandInfos_2.Count);
					str += NameRandInfos_2[num2];
					break;
				case 2:
					int num3 = GlobalDefine.rand.Next(0, NameRandInfos_3.Count);
					str += NameRandInfos_3[num3];
					break;
			}
			return str;
		}
	}

	public class NameRandParser_1 : ConfigParserBase
	{
		public override void ReadOneLine()
		{
            string info = base.ReadString();


            NameRandParser.NameRandInfos_1.Add(info);
		}

		public override void OnReset()
		{
			NameRandParser.NameRandInfos_1.Clear();
		}
	}

	public class NameRandParser_2 : ConfigParserBase
	{
		public override void ReadOneLine()
		{
            string info = base.ReadString();


            NameRandParser.NameRandInfos_2.Add(info);
		}

		public override void OnReset()
		{
			NameRandParser.NameRandInfos_2.Clear();
		}
	}

	public class NameRandParser_3 : ConfigParserBase
	{
		public override void ReadOneLine()
		{
            string info = base.ReadString();


            NameRandParser.NameRandInfos_3.Add(info);
		}

		public override void OnReset()
		{
			NameRandParser.NameRandInfos_3.Clear();
		}
	}
}
