/*
 * Builds a two-level text table from a key string, then a StringInfoType, to text. GetString
 * returns the stored text, or an empty string when either level is missing.
 */
namespace Common
{
	using System.Collections.Generic;

	/// <summary>
	/// StringInfos.xml读取工具
	/// </summary>
	public class StringInfoParser : ConfigParserBase
	{
		public static Dictionary<string,Dictionary<StringInfoType,string>> StringInfos = new Dictionary<string,Dictionary<StringInfoType,string>>();

		public override void ReadOneLine()
		{
			string strIndex = base.ReadString();
			// The number is cast straight to StringInfoType.
			StringInfoType curType = (StringInfoType)base.ReadNumber();

			string str = base.ReadString();

			Dictionary<StringInfoType,string> Dict;
			if(StringInfos.ContainsKey(strIndex)) //检测是否重复
			{
				Dict = StringInfos[strIndex];
				if(!Dict.ContainsKey(curType)) //类型不重复
				{
					Dict[curType] = str;
				}
			}
			else
			{
				Dict = new Dictionary<StringInfoType,string>();
				Dict[curType] = str;

				StringInfos[strIndex] = Dict;
			}
		}

		/// <summary> 得到Index下类型的文本 </summary>
		public static string GetString(string strIndex,StringInfoType curType)
		{
			// Rows ("a", 1, "x") and ("a", 1, "y") store "x"; GetString("a", (StringInfoType)2)
			// then returns an empty string.
			string str = "";
			if(StringInfos.ContainsKey(strIndex))
			{
				Dictionary<StringInfoType,string> Dict = StringInfos[strIndex];
				if(Dict.ContainsKey(curType))
				{
					return Dict[curType];
				}
			}
			return str;
		}
	}
}
