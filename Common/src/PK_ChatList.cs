/*
 * Serializable packet holding a batch of chat items for one channel, with a flag for automatic
 * pushes.
 */
namespace Common
{
	using System;
	using System.Collections.Generic;

	/// <summary> 聊天列表的消息 </summary>
	[global::System.Serializable]
	public class PK_ChatList : IUserPacket
	{
        public bool IsAuto = false;//是否是自动推送的信息
		public ChatChannel ChatType = ChatChannel.General;

        public List<ChatItem> ChatList = new List<ChatItem>();
	}

}
