/*
 * Keys maps by name, and the first row per name wins.
 */
namespace Common
{
	using System.Collections.Generic;
	using Common;

	public class MapParser : ConfigParserBase
	{
		public static Dictionary<string,MapDef> MapDefInfos = new Dictionary<string,MapDef>();

		public override void ReadOneLine()
		{
			MapDef MapDef = new MapDef();
			MapDef.MapId = base.ReadNumber();
			MapDef.MapName = base.ReadString();
			MapDef.MapMode= base.ReadString();

			if (MapDefInfos.ContainsKey(MapDef.MapName))
				return;
			MapDefInfos[MapDef.MapName] = MapDef;
		}

		/// <summary>
		/// Scans every value for the numeric id, returning the first match in dictionary order, or
		/// null.
		/// </summary>
		public static MapDef GetMap(int iMapId)
		{
			foreach (MapDef def in MapDefInfos.Values)
			{
				if (def.MapId == iMapId)
				{
					return def;
				}
			}
			return null;
		}
	}
}
