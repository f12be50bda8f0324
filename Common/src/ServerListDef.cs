/*
 * Serializable server entry: display name and a connection address string.
 */
namespace Common
{
	using System;

	[global::System.Serializable]
	public class ServerListDef : IData
	{
		public string Name = "";
		public string LinkIP = "";
	}
}
