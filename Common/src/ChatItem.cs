/*
 * Serializable chat message: channel, target and sender names, text, plus the sender's avatar
 * name, level and power.
 */
namespace Common
{
	using System;

	[global::System.Serializable]
	public class ChatItem : IData
	{
		public ChatChannel channel;
		public string targetPlayerName = "";
		public string talker = "";
		public string text = "";
        public string HeadImgName = "";//朋友头像名字
        public int Level = 0;//朋友等级
        public int AttackPower = 0;//朋友战力
	}
}
