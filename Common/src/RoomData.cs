/*
 * Room listing: id, display name, map, password, and current and maximum player counts.
 */
namespace Common
{
	public class RoomData : IData
	{
		public int RoomID = 0;
		public string ShowName = "";
		public string MapName = "";
		public string Password = "";
		public int CurPeopleNum = 0;
		public int MaxPeopleNum = 0;
	}
}
