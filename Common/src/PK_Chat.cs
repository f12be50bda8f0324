/*
 * Serializable packet carrying one ChatItem, empty by default.
 */
namespace Common
{
	using System;

	[global::System.Serializable]
	public class PK_Chat : IUserPacket
	{
		public ChatItem item = new ChatItem();
	}

}
