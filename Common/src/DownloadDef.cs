/*
 * Serializable record holding one MD5 string, stored per name by DownloadParser.
 */
namespace Common
{
	using System;

	[global::System.Serializable]
	public class DownloadDef : IData
	{
		public string MD5_Code = "";
    }
}
