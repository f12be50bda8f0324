/*
 * Serializable map row: numeric id, name and mode, with the mode defaulting to TeamSurvivorMatch.
 */
namespace Common
{
	using System;

	[global::System.Serializable]
	public class MapDef : IData
	{
		public int MapId = 0;
		public string MapName = "";
		public string MapMode = "TeamSurvivorMatch";
	}
}
