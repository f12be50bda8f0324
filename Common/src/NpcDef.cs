/*
 * Serializable NPC row: name, description, model name and type.
 */
namespace Common
{
	using System;

	[global::System.Serializable]
	public class NpcDef : IData
	{
		public string NpcName = "";
		public string Desc = "";
		public string ModelName = "";
		public NpcType npcType = NpcType.NullType;
	}
}
