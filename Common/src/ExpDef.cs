/*
 * Serializable row pairing a level with the experience needed to leave it, used by three
 * experience tables.
 */
namespace Common
{
	[global::System.Serializable]
	public class ExpDef : IData
	{
		public int level = 0;
		public float maxExp = 0;
	}
}
