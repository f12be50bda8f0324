/*
 * Serializable packet with one friend name, shaped like PK_SerchFriend_ACK.
 */
namespace Common
{
    using System;

	/// <summary> 搜索好友 </summary>
	[global::System.Serializable]
	public class PK_SerchFriend_SYN : IUserPacket
	{
		public string FriendName = "";
    }

}
